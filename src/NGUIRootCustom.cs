using UnityEngine;

/// <summary>
/// Companion of the UI root: Inst is the root of the running scene, UIRoot its NGUI root, and
/// manualWidth the width of the UI in the root's virtual pixels (the root fixes the height).
/// </summary>
public class NGUIRootCustom : MonoBehaviour
{
	public static NGUIRootCustom Inst { get; private set; }

	private UIRoot uiRoot;

	public UIRoot UIRoot
	{
		get
		{
			if (uiRoot == null)
			{
				uiRoot = GetComponent<UIRoot>();
			}
			return uiRoot;
		}
	}

	/// <summary>
	/// The root's height scaled to the screen's aspect.
	/// </summary>
	public int manualWidth
	{
		get
		{
			if (UIRoot == null || Screen.height <= 0)
			{
				return 0;
			}
			return Mathf.RoundToInt(UIRoot.manualHeight * (float)Screen.width / Screen.height);
		}
	}

	private void Awake()
	{
		Inst = this;
	}

	private void OnDestroy()
	{
		if (Inst == this)
		{
			Inst = null;
		}
	}
}
