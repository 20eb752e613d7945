/*
 * Switches a UIWidget between colours from a serialized list. Writing NowColorIndex clamps the
 * index and applies that colour.
 */
using UnityEngine;

[RequireComponent(typeof(UIWidget))]
public class NGUIWidgetColorSwitch : MonoBehaviour
{
	[SerializeField]
	public int groupIndex = 0;
	[SerializeField]
	public Color[] switchColor;

	private UIWidget widget;

	private int nowColorIndex = 0;
	
	public int NowColorIndex
	{
		get { return nowColorIndex; }
		set {
			// With three colours, 7 clamps to 2 and -1 to 0. With an empty array, Mathf.Clamp(i,
			// 0, -1) gives -1, and SetColor then ignores it.
			nowColorIndex = ClampIndex(value);
			SetColor(nowColorIndex);
		}
	}

	public int Length {
		get {
			if(this.switchColor == null) {
				return 0;
			}
			return this.switchColor.Length;
		}
	}

	void Awake()
	{
		widget = GetComponent<UIWidget>();
	}
	
	public Color GetColor(int index)
	{
		// Unlike NowColorIndex, this does not clamp, so an index out of range throws.
		return switchColor[index];
	}

	int ClampIndex(int index)
	{
		if(switchColor == null) { return 0; }
		return Mathf.Clamp(index, 0, switchColor.Length - 1);
	}

	void SetColor(int index)
	{
		// An index with no colour (no colours at all) leaves the widget's current colour unchanged.
		if(index < 0 || index >= Length) {
			return;
		}
		// The widget is fetched again here in case the index is set before Awake has run.
		if(widget == null) {
			widget = GetComponent<UIWidget>();
		}
		widget.color = switchColor[index];
		widget.SetDirty();
	}


}
