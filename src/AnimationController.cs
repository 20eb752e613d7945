using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Plays the clips of the Animation on its object by number (the clips in the Animation's order)
/// and calls back when a clip starts and when it ends. A clip set to loop (SetMode) never ends.
/// </summary>
public class AnimationController : MonoBehaviour
{
	private Animation m_anim;

	private AnimationState m_current;

	private Action<GameObject> m_onFinish;

	private bool m_playing;

	private Animation Anim
	{
		get
		{
			if (m_anim == null)
			{
				m_anim = GetComponent<Animation>();
			}
			return m_anim;
		}
	}

	/// <summary>
	/// True from PlayAnim or CrossFade until the clip has ended or StopAnim is called.
	/// </summary>
	public bool IsPlaying
	{
		get { return m_playing; }
	}

	/// <summary>
	/// The state of clip number animNo, or null when the Animation has no such clip.
	/// </summary>
	private AnimationState GetState(int animNo)
	{
		Animation anim = Anim;
		if (anim == null || animNo < 0)
		{
			return null;
		}
		int i = 0;
		foreach (AnimationState state in anim)
		{
			if (i == animNo)
			{
				return state;
			}
			i++;
		}
		return null;
	}

	/// <summary>
	/// Plays clip animNo from startTime seconds (a negative time leaves the clip's time as it is) at
	/// the given speed. onStart is called at once, onFinish when the clip ends. stopOthers stops the
	/// Animation's other clips first.
	/// </summary>
	public void PlayAnim(int animNo, float startTime = 0f, Action<GameObject> onStart = null, Action<GameObject> onFinish = null, bool stopOthers = false, float speed = 1f)
	{
		AnimationState state = GetState(animNo);
		m_current = state;
		m_onFinish = onFinish;
		m_playing = true;
		if (state != null)
		{
			if (stopOthers)
			{
				Anim.Stop();
			}
			state.speed = speed;
			if (startTime >= 0f)
			{
				state.time = startTime;
			}
			Anim.Play(state.name);
		}
		if (onStart != null)
		{
			onStart(gameObject);
		}
	}

	/// <summary>
	/// Fades into clip animNo over fadeLength seconds; onFinish is called when the clip ends.
	/// </summary>
	public void CrossFade(int animNo, float fadeLength, Action<GameObject> onFinish = null)
	{
		AnimationState state = GetState(animNo);
		m_current = state;
		m_onFinish = onFinish;
		m_playing = true;
		if (state != null)
		{
			Anim.CrossFade(state.name, fadeLength);
		}
	}

	public void SetMode(int animNo, WrapMode mode)
	{
		AnimationState state = GetState(animNo);
		if (state != null)
		{
			state.wrapMode = mode;
		}
	}

	public void StopAnim()
	{
		m_playing = false;
		m_onFinish = null;
		if (Anim != null)
		{
			Anim.Stop();
		}
	}

	/// <summary>
	/// Current time of the playing clip (or of clip animNo when given), in seconds.
	/// </summary>
	public float AnimCurrentTime(int animNo = -1)
	{
		AnimationState state = (animNo >= 0) ? GetState(animNo) : m_current;
		return (state != null) ? state.time : 0f;
	}

	/// <summary>
	/// Length of the playing clip (or of clip animNo when given), in seconds.
	/// </summary>
	public float AnimMaxTime(int animNo = -1)
	{
		AnimationState state = (animNo >= 0) ? GetState(animNo) : m_current;
		return (state != null) ? state.length : 0f;
	}

	/// <summary>
	/// Moves the playing clip to the given time.
	/// </summary>
	public void SetCurrentTime(float time)
	{
		if (m_current != null)
		{
			m_current.time = time;
		}
	}

	/// <summary>
	/// Calls action once, after the given number of seconds.
	/// </summary>
	public void SpecifiedTimeCall(float time, Action action)
	{
		StartCoroutine(CallAfter(time, action));
	}

	private System.Collections.IEnumerator CallAfter(float time, Action action)
	{
		yield return new WaitForSeconds(time);
		if (action != null)
		{
			action();
		}
	}

	private void Update()
	{
		if (!m_playing)
		{
			return;
		}
		if (m_current != null && Anim != null && Anim.IsPlaying(m_current.name))
		{
			return;
		}
		m_playing = false;
		Action<GameObject> onFinish = m_onFinish;
		m_onFinish = null;
		if (onFinish != null)
		{
			onFinish(gameObject);
		}
	}
}
