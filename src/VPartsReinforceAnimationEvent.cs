/*
 * Animation events set two static flags that other code can read. ClearFlag resets both, and the
 * flags are shared by all instances.
 */
using UnityEngine;

public class VPartsReinforceAnimationEvent : MonoBehaviour {

	private void AnimationEvent_ShowResult()
	{
		IsShowResult = true;
	}

	private void AnimationEvent_SubAppear()
	{
		IsSubAppear = true;
	}

	public static bool IsShowResult { get; private set; }
	public static bool IsSubAppear { get; private set; }

	public static void ClearFlag()
	{
		IsShowResult = false;
		IsSubAppear = false;
	}
}
