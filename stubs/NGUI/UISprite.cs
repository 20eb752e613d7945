// Stand-in for NGUI's UISprite: a widget that shows one named sprite of an atlas, with its type,
// flip and fill amount. Nothing is drawn.
using UnityEngine;

public class UISprite : UIWidget
{
	public enum Type
	{
		Simple,
		Sliced,
		Tiled,
		Filled,
		Advanced,
	}

	public enum Flip
	{
		Nothing,
		Horizontally,
		Vertically,
		Both,
	}

	[SerializeField]
	UIAtlas mAtlas;
	[SerializeField]
	string mSpriteName;
	[SerializeField]
	Type mType = Type.Simple;
	[SerializeField]
	Flip mFlip = Flip.Nothing;
	[SerializeField]
	float mFillAmount = 1f;

	public UIAtlas atlas
	{
		get { return mAtlas; }
		set
		{
			if (mAtlas != value)
			{
				mAtlas = value;
				MarkAsChanged();
			}
		}
	}

	public string spriteName
	{
		get { return mSpriteName; }
		set
		{
			if (mSpriteName != value)
			{
				mSpriteName = value;
				MarkAsChanged();
			}
		}
	}

	public Type type
	{
		get { return mType; }
		set { mType = value; MarkAsChanged(); }
	}

	public Flip flip
	{
		get { return mFlip; }
		set { mFlip = value; MarkAsChanged(); }
	}

	/// How much of a Filled sprite shows, from 0 to 1.
	public float fillAmount
	{
		get { return mFillAmount; }
		set
		{
			float v = Mathf.Clamp01(value);
			if (mFillAmount != v)
			{
				mFillAmount = v;
				MarkAsChanged();
			}
		}
	}

	public override Texture mainTexture
	{
		get { return mAtlas != null ? mAtlas.texture : null; }
		set { }
	}

	public override Material material
	{
		get { return mAtlas != null ? mAtlas.spriteMaterial : null; }
		set { }
	}

	/// The atlas entry of the current sprite, or null.
	internal UISpriteData GetAtlasSprite()
	{
		if (mAtlas == null || string.IsNullOrEmpty(mSpriteName)) return null;
		return mAtlas.GetSprite(mSpriteName);
	}

	/// Takes the sprite's own size from the atlas, as well as whole-pixel position.
	public override void MakePixelPerfect()
	{
		base.MakePixelPerfect();
		if (mType != Type.Simple && mType != Type.Filled) return;
		UISpriteData sp = GetAtlasSprite();
		if (sp == null) return;
		if (sp.width > 0 && sp.height > 0) SetDimensions(sp.width, sp.height);
	}
}
