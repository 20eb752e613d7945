// Stand-in for NGUI's UIToggle: a checkbox or tab that flips its value when clicked, shows its
// activeSprite only while on, and runs its onChange list each time the value changes. On Start it
// takes startsActive (or the value set before) and runs onChange once. Toggles of one group (a
// number other than 0, set in the panel) are a radio group: turning one on turns the others of its
// group off, and one that is on stays on when clicked or set off.
using System.Collections.Generic;
using UnityEngine;

public class UIToggle : MonoBehaviour
{
	// the enabled toggles, where a toggle turned on finds the others of its group
	static List<UIToggle> list = new List<UIToggle>();

	public int group = 0;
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
			else if (group == 0 || value) Set(value);
		}
	}

	void OnEnable()
	{
		list.Add(this);
	}

	void OnDisable()
	{
		list.Remove(this);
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
		if (group != 0 && state)
		{
			foreach (UIToggle other in list.ToArray())
			{
				if (other != this && other != null && other.group == group) other.Set(false);
			}
		}
		mIsActive = state;
		if (activeSprite != null) activeSprite.alpha = state ? 1f : 0f;
		EventDelegate.Execute(onChange);
	}
}
