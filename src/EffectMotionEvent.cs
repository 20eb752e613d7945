using UnityEngine;

/// <summary>
/// Animation event receiver of a skill object's effect (barrier, funnel, area effect): knows the
/// unit the effect belongs to (for its sounds, CharaSEPlayer) and loops stretches of the effect's
/// animation between loop events, as AnimationLoopEvent does, until the loop is forced to end.
/// </summary>
public class EffectMotionEvent : MonoBehaviour
{
	private CharaBehavior cb;
	private AnimationLoopController m_controller;

	public CharaBehavior Cb
	{
		get { return cb; }
	}

	public void SetCharaBehavior(CharaBehavior chara)
	{
		cb = chara;
	}

	private void Awake()
	{
		m_controller = new AnimationLoopController(GetComponent<Animation>());
	}

	private void OnLoopBeginInfinite()
	{
		if (m_controller == null)
		{
			return;
		}
		m_controller.LoopBeginInfinite();
	}

	private void OnLoopBegin(int loopNum)
	{
		if (m_controller == null || loopNum < 0)
		{
			return;
		}
		m_controller.LoopBegin(loopNum);
	}

	private void OnLoopEnd()
	{
		if (m_controller == null)
		{
			return;
		}
		m_controller.LoopEnd();
	}

	/// <summary>
	/// Lets the running loop end at its next loop end.
	/// </summary>
	public void OnForceLoopEnd()
	{
		if (m_controller == null)
		{
			return;
		}
		m_controller.ForceEnd();
	}
}
