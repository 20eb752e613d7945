// Stand-in for NGUI's UIInput: a text field that keeps its value (each character checked by
// onValidate, at most characterLimit of them), shows it (or defaultText when empty) on its label,
// runs onChange when the value changes and onSubmit when it is submitted. There is no keyboard:
// text is entered by setting value and then calling Submit().
using System.Collections.Generic;
using UnityEngine;

public class UIInput : MonoBehaviour
{
	public delegate char OnValidate(string text, int charIndex, char addedChar);

	public UILabel label;
	public int characterLimit = 0;
	public Color activeTextColor = Color.white;
	public OnValidate onValidate;
	public List<EventDelegate> onSubmit = new List<EventDelegate>();
	public List<EventDelegate> onChange = new List<EventDelegate>();

	[System.NonSerialized]
	protected string mValue;
	[System.NonSerialized]
	protected string mDefaultText = "";
	[System.NonSerialized]
	protected Color mDefaultColor = Color.white;
	[System.NonSerialized]
	protected bool mDoInit = true;

	static UIInput selection;

	public string defaultText
	{
		get
		{
			if (mDoInit) Init();
			return mDefaultText;
		}
		set
		{
			if (mDoInit) Init();
			mDefaultText = value;
			UpdateLabel();
		}
	}

	public string value
	{
		get
		{
			if (mDoInit) Init();
			return mValue;
		}
		set
		{
			if (mDoInit) Init();
			value = Validate(value);
			if (mValue != value)
			{
				mValue = value;
				UpdateLabel();
				EventDelegate.Execute(onChange);
			}
		}
	}

	public bool isSelected { get { return selection == this; } }

	/// The text as the field accepts it: each character passed through onValidate (which drops
	/// it by answering 0), and no more than characterLimit characters when that is set.
	string Validate(string text)
	{
		if (string.IsNullOrEmpty(text)) return "";
		System.Text.StringBuilder sb = new System.Text.StringBuilder(text.Length);
		for (int i = 0; i < text.Length; ++i)
		{
			char c = text[i];
			if (onValidate != null) c = onValidate(sb.ToString(), sb.Length, c);
			if (c != 0) sb.Append(c);
		}
		if (characterLimit > 0 && sb.Length > characterLimit) sb.Length = characterLimit;
		return sb.ToString();
	}

	/// Takes the label's text as the default text and its colour as the default colour.
	protected void Init()
	{
		if (!mDoInit) return;
		mDoInit = false;
		if (mValue == null) mValue = "";
		if (label != null)
		{
			mDefaultText = label.text;
			mDefaultColor = label.color;
		}
	}

	protected void UpdateLabel()
	{
		if (label == null) return;
		if (string.IsNullOrEmpty(mValue))
		{
			label.text = mDefaultText;
			label.color = mDefaultColor;
		}
		else
		{
			label.text = mValue;
			label.color = activeTextColor;
		}
	}

	void Awake()
	{
		Init();
	}

	void OnSelect(bool isSelected)
	{
		if (isSelected) selection = this;
		else if (selection == this) selection = null;
	}

	void OnDisable()
	{
		if (selection == this) selection = null;
	}

	/// Runs the onSubmit list while the field is active.
	public void Submit()
	{
		if (gameObject.activeInHierarchy) EventDelegate.Execute(onSubmit);
	}
}
