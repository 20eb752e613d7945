// Stand-in for NGUI's UITweener: the base of the tweens. While enabled it moves a factor from 0
// to 1 (or back, when played in reverse) over duration seconds of the engine's clock (unscaled
// time when ignoreTimeScale), after delay seconds, shaped by method and repeated by style, and
// applies the value between 'from' and 'to' that the factor gives. When a Once tween reaches its
// end it applies the end value, disables itself and runs its onFinished list.
using System.Collections.Generic;
using UnityEngine;

public abstract class UITweener : MonoBehaviour
{
	public enum Method
	{
		Linear,
		EaseIn,
		EaseOut,
		EaseInOut,
	}

	public enum Style
	{
		Once,
		Loop,
		PingPong,
	}

	public Method method = Method.Linear;
	public Style style = Style.Once;
	public bool ignoreTimeScale = true;
	public float delay = 0f;
	public float duration = 1f;
	/// Makes the eased methods steeper (cubic instead of quadratic).
	public bool steeperCurves = false;
	public int tweenGroup = 0;
	public List<EventDelegate> onFinished = new List<EventDelegate>();

	[System.NonSerialized]
	bool mStarted = false;
	[System.NonSerialized]
	float mDelayLeft = 0f;
	[System.NonSerialized]
	bool mForward = true;
	[System.NonSerialized]
	float mFactor = 0f;

	/// How far the tween has come, from 0 to 1.
	public float tweenFactor
	{
		get { return mFactor; }
		set { mFactor = Mathf.Clamp01(value); }
	}

	protected virtual void Update()
	{
		float delta = ignoreTimeScale ? Time.unscaledDeltaTime : Time.deltaTime;

		if (!mStarted)
		{
			mStarted = true;
			mDelayLeft = delay;
		}
		if (mDelayLeft > 0f)
		{
			mDelayLeft -= delta;
			if (mDelayLeft > 0f) return;
			delta = -mDelayLeft;
			mDelayLeft = 0f;
		}

		float step = duration > 0f ? delta / duration : 1f;
		mFactor += mForward ? step : -step;

		if (style == Style.Loop)
		{
			if (mFactor > 1f || mFactor < 0f) mFactor -= Mathf.Floor(mFactor);
		}
		else if (style == Style.PingPong)
		{
			if (mFactor > 1f)
			{
				mFactor = 2f - mFactor;
				mForward = false;
			}
			else if (mFactor < 0f)
			{
				mFactor = -mFactor;
				mForward = true;
			}
			mFactor = Mathf.Clamp01(mFactor);
		}

		if (style == Style.Once && (mFactor >= 1f && mForward || mFactor <= 0f && !mForward))
		{
			mFactor = Mathf.Clamp01(mFactor);
			Sample(mFactor, true);
			enabled = false;
			EventDelegate.Execute(onFinished);
		}
		else
		{
			Sample(mFactor, false);
		}
	}

	/// Replaces the onFinished list with the one callback.
	public void SetOnFinished(EventDelegate.Callback del)
	{
		EventDelegate.Set(onFinished, del);
	}

	public void AddOnFinished(EventDelegate.Callback del)
	{
		EventDelegate.Add(onFinished, del);
	}

	/// Applies the value for the factor, shaped by the method.
	public void Sample(float factor, bool isFinished)
	{
		float t = Mathf.Clamp01(factor);
		float val = t;
		if (method == Method.EaseIn)
		{
			val = steeperCurves ? t * t * t : t * t;
		}
		else if (method == Method.EaseOut)
		{
			float u = 1f - t;
			val = 1f - (steeperCurves ? u * u * u : u * u);
		}
		else if (method == Method.EaseInOut)
		{
			if (t < 0.5f)
			{
				float u = t * 2f;
				val = 0.5f * (steeperCurves ? u * u * u : u * u);
			}
			else
			{
				float u = (1f - t) * 2f;
				val = 1f - 0.5f * (steeperCurves ? u * u * u : u * u);
			}
		}
		OnUpdate(val, isFinished);
	}

	/// Plays the tween forward or in reverse from where it is.
	public void Play(bool forward)
	{
		mForward = forward;
		enabled = true;
	}

	public void PlayForward()
	{
		Play(true);
	}

	public void PlayReverse()
	{
		Play(false);
	}

	/// Goes back to the start of the current direction (the 'from' end when playing forward) and
	/// applies it; the delay runs again.
	public void ResetToBeginning()
	{
		mStarted = false;
		mFactor = mForward ? 0f : 1f;
		Sample(mFactor, false);
	}

	protected abstract void OnUpdate(float factor, bool isFinished);

	/// The object's tween of type T, added if it has none, set to run forward once and linearly
	/// over duration seconds, without delay; a tween of no duration is applied at once.
	public static T Begin<T>(GameObject go, float duration) where T : UITweener
	{
		T comp = go.GetComponent<T>();
		if (comp == null) comp = go.AddComponent<T>();
		comp.mStarted = false;
		comp.delay = 0f;
		comp.duration = duration;
		comp.mFactor = 0f;
		comp.mForward = true;
		comp.style = Style.Once;
		comp.method = Method.Linear;
		comp.enabled = true;
		return comp;
	}

	/// For Begin of the subclasses, once 'from' and 'to' are set.
	protected void BeginDone()
	{
		if (duration <= 0f)
		{
			Sample(1f, true);
			enabled = false;
		}
	}
}
