// Stand-in for NGUI's UIButtonColor: gives the target widget a colour for each state of a button
// (normal, hover, pressed, disabled) as it is pressed and released.
using UnityEngine;

public class UIButtonColor : MonoBehaviour
{
	public enum State
	{
		Normal,
		Hover,
		Pressed,
		Disabled,
	}

	public GameObject tweenTarget;
	[SerializeField]
	Color hover = new Color(0.88f, 0.78f, 0.59f, 1f);
	[SerializeField]
	Color pressed = new Color(0.72f, 0.64f, 0.48f, 1f);
	public Color disabledColor = Color.grey;

	[System.NonSerialized]
	protected State mState = State.Normal;
	[System.NonSerialized]
	protected Color mDefaultColor;
	[System.NonSerialized]
	protected UIWidget mWidget;
	[System.NonSerialized]
	protected bool mInitDone = false;

	/// The colour of the normal state (the target widget's own colour at first).
	public Color defaultColor
	{
		get
		{
			if (!mInitDone) OnInit();
			return mDefaultColor;
		}
		set
		{
			if (!mInitDone) OnInit();
			mDefaultColor = value;
			if (mState == State.Normal && mWidget != null) mWidget.color = value;
		}
	}

	public State state
	{
		get { return mState; }
		set { SetState(value, false); }
	}

	protected virtual void OnInit()
	{
		mInitDone = true;
		if (tweenTarget == null) tweenTarget = gameObject;
		mWidget = tweenTarget.GetComponent<UIWidget>();
		mDefaultColor = mWidget != null ? mWidget.color : Color.white;
	}

	public virtual bool isEnabled
	{
		get { return enabled; }
		set { enabled = value; }
	}

	protected virtual void OnPress(bool isPressed)
	{
		if (isEnabled) SetState(isPressed ? State.Pressed : State.Normal, false);
	}

	/// Switches to the state; the colour is applied at once, as nothing is animated on screen.
	public virtual void SetState(State state, bool instant)
	{
		if (!mInitDone) OnInit();
		mState = state;
		if (mWidget == null) return;
		switch (state)
		{
			case State.Hover: mWidget.color = hover; break;
			case State.Pressed: mWidget.color = pressed; break;
			case State.Disabled: mWidget.color = disabledColor; break;
			default: mWidget.color = mDefaultColor; break;
		}
	}
}
