/*
 * Builds an AnimationLoopController around this object's Animation in Awake. It forwards the
 * loop-begin and loop-end animation events to that controller. Each handler returns early while
 * the controller is null.
 */
using UnityEngine;

public class AnimationLoopEvent : MonoBehaviour
{
	private AnimationLoopController m_controller;

	private void Awake()
	{
		m_controller = new AnimationLoopController(GetComponent<Animation>());
	}

	private void OnLoopBeginInfinite()
	{
		if(m_controller == null)
		{
			return;
		}

		m_controller.LoopBeginInfinite();
	}

	private void OnLoopBegin(int loopNum)
	{
		if(m_controller == null)
		{
			return;
		}

		// Negative loop counts never reach the controller.
		if(loopNum < 0)
		{
			return;
		}

	    m_controller.LoopBegin(loopNum);
	}

	private void OnLoopEnd()
	{
		if(m_controller == null)
		{
			return;
		}

		m_controller.LoopEnd();
	}
}
