// Stand-in for NGUI's UISpriteAnimation: shows, in name order and at framesPerSecond, the sprites
// of the atlas whose names start with namePrefix on the sprite of its object, looping if loop.
using System.Collections.Generic;
using UnityEngine;

public class UISpriteAnimation : MonoBehaviour
{
	[SerializeField]
	protected int mFPS = 30;
	[SerializeField]
	protected string mPrefix = "";
	[SerializeField]
	protected bool mLoop = true;

	[System.NonSerialized]
	protected UISprite mSprite;
	[System.NonSerialized]
	protected float mDelta = 0f;
	[System.NonSerialized]
	protected int mIndex = 0;
	[System.NonSerialized]
	protected List<string> mSpriteNames = new List<string>();

	public string namePrefix
	{
		get { return mPrefix; }
		set
		{
			if (mPrefix != value)
			{
				mPrefix = value;
				RebuildSpriteList();
			}
		}
	}

	protected virtual void Start()
	{
		RebuildSpriteList();
	}

	protected virtual void Update()
	{
		if (mSpriteNames.Count < 2 || mFPS <= 0) return;
		mDelta += Time.deltaTime;
		float rate = 1f / mFPS;
		while (rate <= mDelta)
		{
			mDelta -= rate;
			if (mIndex + 1 >= mSpriteNames.Count)
			{
				if (!mLoop)
				{
					enabled = false;
					return;
				}
				mIndex = 0;
			}
			else
			{
				++mIndex;
			}
			mSprite.spriteName = mSpriteNames[mIndex];
		}
	}

	void RebuildSpriteList()
	{
		if (mSprite == null) mSprite = GetComponent<UISprite>();
		mSpriteNames.Clear();
		mIndex = 0;
		if (mSprite == null || mSprite.atlas == null) return;
		List<UISpriteData> sprites = mSprite.atlas.spriteList;
		for (int i = 0; i < sprites.Count; ++i)
		{
			UISpriteData sprite = sprites[i];
			if (sprite != null && (string.IsNullOrEmpty(mPrefix) || sprite.name.StartsWith(mPrefix))) mSpriteNames.Add(sprite.name);
		}
		// This stub sorts the names by character code (ordinal), whereas NGUI sorts them with the
		// default culture-aware string comparison, so names that differ in case or accents can
		// play in another order.
		mSpriteNames.Sort(string.CompareOrdinal);
		if (mSpriteNames.Count > 0) mSprite.spriteName = mSpriteNames[0];
	}
}
