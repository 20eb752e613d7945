// Stand-in for NGUI's UIToggle: a checkbox or tab that flips its value when clicked, shows its
// activeSprite only while on, and runs its onChange list each time the value changes. On Start it
// takes startsActive (or the value set before) and runs onChange once.
using System.Collections.Generic;
using UnityEngine;

public class UIToggle : MonoBehaviour
{
	public UIWidget activeSprite;
	public bool startsActive = false;
	public List<EventDelegate> onChange = new List<EventDelegate>();

	[System.NonSerialized]
	bool mIsActive = true;
	[System.NonSerialized]
	bool mStarted = false;

	public bool value
	{
		get { return mStarted ? mIsActive : startsActive; }
		set
		{
			if (!mStarted) startsActive = value;
			else Set(value);
		}
	}

	void Start()
	{
		if (mStarted) return;
		mIsActive = !startsActive;
		mStarted = true;
		Set(startsActive);
	}

	void OnClick()
	{
		if (enabled) value = !value;
	}

	void Set(bool state)
	{
		if (!mStarted)
		{
			startsActive = state;
			return;
		}
		if (mIsActive == state) return;
		mIsActive = state;
		if (activeSprite != null) activeSprite.alpha = state ? 1f : 0f;
		EventDelegate.Execute(onChange);
	}
}
