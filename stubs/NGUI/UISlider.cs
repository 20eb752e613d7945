// Stand-in for NGUI's UISlider: a progress bar that the player sets with a press and a drag on its
// background or its thumb (each needs a collider to take the touch). The value is the touch's place
// between the left and right edges of the background widget (else the foreground), and the thumb is
// put at the value's place on the bar.
using UnityEngine;

public class UISlider : UIProgressBar
{
	// the touch's place in the bar's own space
	Vector3 mTouch;

	// the value minus the value under the touch that pressed the thumb, so that a drag of the thumb
	// moves the value by the touch's movement
	float mOffset;

	protected override void Start()
	{
		base.Start();
		if (backgroundWidget != null)
		{
			UIEventListener bg = UIEventListener.Get(backgroundWidget.gameObject);
			bg.onPress += OnPressBackground;
			bg.onDrag += OnDragBackground;
		}
		if (thumb != null && (backgroundWidget == null || thumb != backgroundWidget.transform))
		{
			UIEventListener thumbListener = UIEventListener.Get(thumb.gameObject);
			thumbListener.onPress += OnPressThumb;
			thumbListener.onDrag += OnDragThumb;
		}
	}

	void OnPressBackground(GameObject go, bool isPressed)
	{
		if (isPressed) value = PressValue(go);
	}

	void OnDragBackground(GameObject go, Vector2 delta)
	{
		value = DragValue(delta);
	}

	void OnPressThumb(GameObject go, bool isPressed)
	{
		if (isPressed) mOffset = value - PressValue(go);
	}

	void OnDragThumb(GameObject go, Vector2 delta)
	{
		value = mOffset + DragValue(delta);
	}

	UIWidget bar { get { return backgroundWidget != null ? backgroundWidget : foregroundWidget; } }

	// A press: the touch lands on the pressed part's place (where UICamera's press puts it).
	float PressValue(GameObject go)
	{
		if (bar == null) return value;
		mTouch = bar.transform.InverseTransformPoint(go.transform.position);
		return TouchValue();
	}

	// A drag: the touch moves by the screen pixels in the interface's units, as a scroll view takes
	// them (UIRoot's pixel size).
	float DragValue(Vector2 delta)
	{
		if (bar == null) return value;
		UIRoot root = NGUITools.FindInParents<UIRoot>(gameObject);
		mTouch += new Vector3(delta.x, delta.y, 0f) * (root != null ? root.pixelSizeAdjustment : 1f);
		return TouchValue();
	}

	// The touch's place along the bar, from its left edge (0) to its right edge (1).
	float TouchValue()
	{
		Vector3[] corners = bar.localCorners;
		return Mathf.Clamp01((mTouch.x - corners[0].x) / (corners[2].x - corners[0].x));
	}

	protected override void ForceUpdate()
	{
		base.ForceUpdate();
		UIWidget w = bar;
		if (thumb == null || w == null || thumb == w.transform) return;
		Vector3[] corners = w.worldCorners;
		thumb.position = Vector3.Lerp((corners[0] + corners[1]) * 0.5f, (corners[2] + corners[3]) * 0.5f, value);
	}
}
