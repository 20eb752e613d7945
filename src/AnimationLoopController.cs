using UnityEngine;

/// <summary>
/// Loops a stretch of the playing animation clip between two animation events: LoopBegin marks
/// the start time (with a count, or endless), and each LoopEnd jumps back to it while loops remain.
/// ForceEnd lets the next LoopEnd pass.
/// </summary>
public class AnimationLoopController
{
	private Animation m_animation;
	private AnimationState m_loopState;
	private float m_loopBeginTime;
	private int m_loopCount;
	private bool m_isInfinite;
	private bool m_isLooping;

	public AnimationLoopController(Animation animation)
	{
		m_animation = animation;
	}

	public void LoopBeginInfinite()
	{
		if (BeginAt())
		{
			m_isInfinite = true;
		}
	}

	public void LoopBegin(int loopNum)
	{
		if (BeginAt())
		{
			m_isInfinite = false;
			m_loopCount = loopNum;
		}
	}

	public void LoopEnd()
	{
		if (!m_isLooping || m_loopState == null)
		{
			return;
		}
		if (m_isInfinite || m_loopCount > 0)
		{
			if (!m_isInfinite)
			{
				--m_loopCount;
			}
			m_loopState.time = m_loopBeginTime;
			return;
		}
		Reset();
	}

	public void ForceEnd()
	{
		m_isInfinite = false;
		m_loopCount = 0;
	}

	public void Reset()
	{
		m_loopState = null;
		m_loopBeginTime = 0f;
		m_loopCount = 0;
		m_isInfinite = false;
		m_isLooping = false;
	}

	/// <summary>
	/// Marks the time of the clip now playing as the loop start; false when none plays.
	/// </summary>
	private bool BeginAt()
	{
		AnimationState playing = GetPlayingState();
		if (playing == null)
		{
			return false;
		}
		m_loopState = playing;
		m_loopBeginTime = playing.time;
		m_isLooping = true;
		return true;
	}

	private AnimationState GetPlayingState()
	{
		if (m_animation == null)
		{
			return null;
		}
		foreach (AnimationState state in m_animation)
		{
			if (m_animation.IsPlaying(state.name))
			{
				return state;
			}
		}
		return null;
	}
}
