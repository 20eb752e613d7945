// Stand-in for NGUI's UIPanel: the container of widgets with an alpha, a depth and an optional
// clipping rectangle (baseClipRegion: centre x, y and size z, w in the panel's space, shifted by
// clipOffset). A scroll view moves the panel and shifts the clip back. Nothing is drawn.
using UnityEngine;

public class UIPanel : UIRect
{
	[SerializeField]
	float mAlpha = 1f;
	[SerializeField]
	int mDepth = 0;
	[SerializeField]
	UIDrawCall.Clipping mClipping = UIDrawCall.Clipping.None;
	[SerializeField]
	Vector4 mClipRange = new Vector4(0f, 0f, 300f, 200f);
	[SerializeField]
	Vector2 mClipSoftness = new Vector2(4f, 4f);
	[SerializeField]
	Vector2 mClipOffset = Vector2.zero;

	public override float alpha
	{
		get { return mAlpha; }
		set { mAlpha = Mathf.Clamp01(value); }
	}

	public int depth
	{
		get { return mDepth; }
		set { mDepth = value; }
	}

	public UIDrawCall.Clipping clipping
	{
		get { return mClipping; }
		set { mClipping = value; }
	}

	public Vector4 baseClipRegion
	{
		get { return mClipRange; }
		set { mClipRange = value; }
	}

	public Vector2 clipOffset
	{
		get { return mClipOffset; }
		set { mClipOffset = value; }
	}

	public Vector2 clipSoftness
	{
		get { return mClipSoftness; }
		set { mClipSoftness = value; }
	}

	/// The visible rectangle in the panel's space: the clip region moved by the offset, or the
	/// whole screen when the panel does not clip.
	public Vector4 finalClipRegion
	{
		get
		{
			if (mClipping == UIDrawCall.Clipping.None)
			{
				Vector2 size = GetViewSize();
				return new Vector4(mClipOffset.x, mClipOffset.y, size.x, size.y);
			}
			return new Vector4(mClipRange.x + mClipOffset.x, mClipRange.y + mClipOffset.y, mClipRange.z, mClipRange.w);
		}
	}

	public float width { get { return GetViewSize().x; } }

	public float height { get { return GetViewSize().y; } }

	/// The size of the clip region, or of the screen in the root's units when nothing clips.
	public Vector2 GetViewSize()
	{
		if (mClipping != UIDrawCall.Clipping.None) return new Vector2(mClipRange.z, mClipRange.w);
		UIRoot root = NGUITools.FindInParents<UIRoot>(gameObject);
		float adjust = root != null ? root.pixelSizeAdjustment : 1f;
		return new Vector2(Screen.width * adjust, Screen.height * adjust);
	}

	/// Would rebuild the draw calls; nothing is drawn.
	public void Refresh()
	{
	}

	/// Would mark every widget of the panel for a rebuild; nothing is drawn.
	public void Invalidate(bool includeChildren)
	{
	}
}
