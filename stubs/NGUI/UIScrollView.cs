// Stand-in for NGUI's UIScrollView: moves its panel's content (the panel object itself, with the
// panel's clipOffset shifted back so that the clip window stays in place) and keeps its scroll
// bars in step. The content bounds are those of the widgets under it. It moves when the code asks
// it to (MoveRelative, SetDragAmount, ResetPosition, ShowTarget, Scroll, a scroll bar's value, a
// SpringPanel) and under a drag (Press, Drag, Press(false), from a UIDragScrollView); the momentum
// of a drag is gathered as NGUI gathers it, for what reads it on the drag's end, but does not carry
// the content on after the release.
using UnityEngine;

public class UIScrollView : MonoBehaviour
{
	public enum Movement
	{
		Horizontal,
		Vertical,
		Unrestricted,
		Custom,
	}

	public enum ShowCondition
	{
		Always,
		OnlyIfNeeded,
		WhenDragging,
	}

	public delegate void OnDragNotification();
	public delegate void OnDragUpdateNotification(Vector3 offset);

	public Movement movement = Movement.Horizontal;
	[SerializeField]
	float scrollWheelFactor = 0.25f;
	public float momentumAmount = 35f;
	public UIProgressBar horizontalScrollBar;
	public UIProgressBar verticalScrollBar;
	public ShowCondition showScrollBars = ShowCondition.OnlyIfNeeded;

	/// Called when a drag of the content ends.
	public OnDragNotification onDragFinished;
	/// Called with the offset each time a drag or a scroll moves the content.
	public OnDragUpdateNotification onDragUpdate;

	[System.NonSerialized]
	public Vector3 currentMomentum = Vector3.zero;

	/// While set, the scroll view neither follows its scroll bars nor calls onDragUpdate.
	[System.NonSerialized]
	public bool IgnoreCallbacks = false;

	[System.NonSerialized]
	UIPanel mPanel;
	[System.NonSerialized]
	bool mPressed = false;
	[System.NonSerialized]
	bool mDragStarted = false;
	[System.NonSerialized]
	bool mBarsHooked = false;

	public UIPanel panel
	{
		get
		{
			if (mPanel == null) mPanel = GetComponent<UIPanel>();
			return mPanel;
		}
	}

	public bool isDragging { get { return mPressed && mDragStarted; } }

	/// The bounds of the widgets under the scroll view, in its own space.
	internal Bounds bounds { get { return NGUIMath.CalculateRelativeWidgetBounds(transform, false); } }

	internal bool canMoveHorizontally { get { return movement == Movement.Horizontal || movement == Movement.Unrestricted; } }

	internal bool canMoveVertically { get { return movement == Movement.Vertical || movement == Movement.Unrestricted; } }

	void Start()
	{
		HookScrollBars();
		UpdateScrollbars(true);
	}

	void HookScrollBars()
	{
		if (mBarsHooked) return;
		mBarsHooked = true;
		if (horizontalScrollBar != null) EventDelegate.Add(horizontalScrollBar.onChange, OnScrollBar);
		if (verticalScrollBar != null) EventDelegate.Add(verticalScrollBar.onChange, OnScrollBar);
	}

	void OnScrollBar()
	{
		if (IgnoreCallbacks) return;
		float x = horizontalScrollBar != null ? horizontalScrollBar.value : 0f;
		float y = verticalScrollBar != null ? verticalScrollBar.value : 0f;
		SetDragAmount(x, y, false);
	}

	/// Moves the content by the offset (in the scroll view's parent space).
	public void MoveRelative(Vector3 relative)
	{
		transform.localPosition += relative;
		UIPanel p = panel;
		if (p != null)
		{
			Vector2 co = p.clipOffset;
			co.x -= relative.x;
			co.y -= relative.y;
			p.clipOffset = co;
		}
		UpdateScrollbars(false);
	}

	/// Places the scroll view at the local position, keeping the clip window where it is.
	public void ShowTarget(Vector3 localPosition)
	{
		MoveRelative(localPosition - transform.localPosition);
	}

	/// Moves the content so that the view shows the fraction (x from the left, y from the top)
	/// of the scrollable range.
	public void SetDragAmount(float x, float y, bool updateScrollbars)
	{
		UIPanel p = panel;
		if (p == null) return;
		Bounds b = bounds;
		if (b.size.x == 0f && b.size.y == 0f) return;
		Vector4 clip = p.finalClipRegion;
		float hx = clip.z * 0.5f;
		float hy = clip.w * 0.5f;
		float left = b.min.x + hx;
		float right = b.max.x - hx;
		float bottom = b.min.y + hy;
		float top = b.max.y - hy;
		if (p.clipping == UIDrawCall.Clipping.SoftClip)
		{
			Vector2 soft = p.clipSoftness;
			left -= soft.x;
			right += soft.x;
			bottom -= soft.y;
			top += soft.y;
		}
		float ox = Mathf.Lerp(left, right, x);
		float oy = Mathf.Lerp(top, bottom, y);
		Vector3 relative = new Vector3(canMoveHorizontally ? clip.x - ox : 0f, canMoveVertically ? clip.y - oy : 0f, 0f);
		transform.localPosition += relative;
		Vector2 co = p.clipOffset;
		co.x -= relative.x;
		co.y -= relative.y;
		p.clipOffset = co;
		if (updateScrollbars) UpdateScrollbars(false);
	}

	/// Brings the content back to its top left.
	public void ResetPosition()
	{
		SetDragAmount(0f, 0f, false);
		UpdateScrollbars(false);
	}

	public void UpdateScrollbars()
	{
		UpdateScrollbars(true);
	}

	/// Sets the scroll bars' values to the view's place within the content, without moving it.
	public void UpdateScrollbars(bool recalculateBounds)
	{
		UIPanel p = panel;
		if (p == null || (horizontalScrollBar == null && verticalScrollBar == null)) return;
		Bounds b = bounds;
		Vector4 clip = p.finalClipRegion;
		bool ignore = IgnoreCallbacks;
		IgnoreCallbacks = true;
		if (horizontalScrollBar != null)
		{
			float scrollable = b.size.x - clip.z;
			float viewLeft = clip.x - clip.z * 0.5f;
			horizontalScrollBar.value = scrollable > 0f ? Mathf.Clamp01((viewLeft - b.min.x) / scrollable) : 0f;
		}
		if (verticalScrollBar != null)
		{
			float scrollable = b.size.y - clip.w;
			float viewTop = clip.y + clip.w * 0.5f;
			verticalScrollBar.value = scrollable > 0f ? Mathf.Clamp01((b.max.y - viewTop) / scrollable) : 0f;
		}
		IgnoreCallbacks = ignore;
	}

	/// A press on the content (or its end): a press stops the content where it is.
	public void Press(bool pressed)
	{
		if (pressed)
		{
			currentMomentum = Vector3.zero;
			DisableSpring();
			mPressed = true;
			mDragStarted = false;
		}
		else
		{
			mPressed = false;
			if (mDragStarted)
			{
				mDragStarted = false;
				if (onDragFinished != null) onDragFinished();
			}
		}
	}

	/// A drag of the pressed content by the touch's move of delta screen pixels: the move in the
	/// interface's units (those of the root, as the panel's view size), along the scroll view's
	/// movement, added to the momentum and reported to onDragUpdate.
	public void Drag(Vector2 delta)
	{
		if (!enabled || !gameObject.activeInHierarchy || !mPressed) return;
		mDragStarted = true;
		UIRoot root = NGUITools.FindInParents<UIRoot>(gameObject);
		Vector3 offset = new Vector3(delta.x, delta.y, 0f) * (root != null ? root.pixelSizeAdjustment : 1f);
		if (!canMoveHorizontally) offset.x = 0f;
		if (!canMoveVertically) offset.y = 0f;
		currentMomentum = Vector3.Lerp(currentMomentum, currentMomentum + offset * (0.01f * momentumAmount), 0.67f);
		MoveRelative(offset);
		if (!IgnoreCallbacks && onDragUpdate != null) onDragUpdate(offset);
	}

	/// A scroll of the content by delta times scrollWheelFactor along its axis.
	public void Scroll(float delta)
	{
		if (!enabled || !gameObject.activeInHierarchy) return;
		float d = delta * scrollWheelFactor;
		Vector3 offset = Vector3.zero;
		if (canMoveVertically) offset.y = -d;
		else if (canMoveHorizontally) offset.x = -d;
		if (offset == Vector3.zero) return;
		MoveRelative(offset);
		if (!IgnoreCallbacks && onDragUpdate != null) onDragUpdate(offset);
	}

	/// Stops a SpringPanel that is moving the content.
	public void DisableSpring()
	{
		SpringPanel sp = GetComponent<SpringPanel>();
		if (sp != null) sp.enabled = false;
	}
}
