// Stand-in for NGUI's UIButton: a button that runs its onClick list when clicked while enabled,
// and shows a sprite (and colour) for each state. Enabled means the component is enabled and its
// collider, if it has one, is enabled too.
using System.Collections.Generic;
using UnityEngine;

public class UIButton : UIButtonColor
{
	public string normalSprite
	{
		get
		{
			if (!mInitDone) OnInit();
			return mNormalSprite;
		}
		set
		{
			if (!mInitDone) OnInit();
			mNormalSprite = value;
			if (mSprite != null && mState == State.Normal) mSprite.spriteName = value;
		}
	}

	public string hoverSprite;
	public string pressedSprite;
	[SerializeField]
	string disabledSprite;

	public List<EventDelegate> onClick = new List<EventDelegate>();

	[System.NonSerialized]
	string mNormalSprite;
	[System.NonSerialized]
	UISprite mSprite;

	/// Whether clicks reach the button: the component is enabled, and so is its collider if it
	/// has one. Setting it switches the collider and shows the normal or disabled state.
	public override bool isEnabled
	{
		get
		{
			if (!enabled) return false;
			Collider col = GetComponent<Collider>();
			return col == null || col.enabled;
		}
		set
		{
			if (isEnabled == value) return;
			Collider col = GetComponent<Collider>();
			if (col != null) col.enabled = value;
			else enabled = value;
			SetState(value ? State.Normal : State.Disabled, false);
		}
	}

	protected override void OnInit()
	{
		base.OnInit();
		mSprite = tweenTarget.GetComponent<UISprite>();
		if (mSprite != null && mNormalSprite == null) mNormalSprite = mSprite.spriteName;
	}

	public override void SetState(State state, bool instant)
	{
		base.SetState(state, instant);
		if (mSprite == null) return;
		string name = null;
		switch (state)
		{
			case State.Hover: name = hoverSprite; break;
			case State.Pressed: name = pressedSprite; break;
			case State.Disabled: name = disabledSprite; break;
		}
		mSprite.spriteName = string.IsNullOrEmpty(name) ? mNormalSprite : name;
	}

	protected virtual void OnClick()
	{
		if (isEnabled) EventDelegate.Execute(onClick);
	}
}
