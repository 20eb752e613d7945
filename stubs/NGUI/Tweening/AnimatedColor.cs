// Stand-in for NGUI's AnimatedColor: copies its color (which an animation drives) to the widget
// on its object each frame.
using UnityEngine;

public class AnimatedColor : MonoBehaviour
{
	public Color color = Color.white;

	[System.NonSerialized]
	UIWidget mWidget;

	void OnEnable()
	{
		mWidget = GetComponent<UIWidget>();
		LateUpdate();
	}

	void LateUpdate()
	{
		if (mWidget != null) mWidget.color = color;
	}
}
