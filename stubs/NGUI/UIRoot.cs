// Stand-in for NGUI's UIRoot: the top of an interface, which scales it so that the screen is
// manualHeight units tall.
using System.Collections.Generic;
using UnityEngine;

public class UIRoot : MonoBehaviour
{
	public static List<UIRoot> list = new List<UIRoot>();

	public int manualHeight = 720;

	/// Interface units per screen pixel.
	internal float pixelSizeAdjustment
	{
		get
		{
			int h = Screen.height;
			if (h <= 0 || manualHeight <= 0) return 1f;
			return (float)manualHeight / h;
		}
	}

	void OnEnable()
	{
		if (!list.Contains(this)) list.Add(this);
	}

	void OnDisable()
	{
		list.Remove(this);
	}
}
