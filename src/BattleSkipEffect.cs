/*
 * Plays a skip animation and calls onFinish once, on whichever comes first: the animation ending
 * or a tap on the next button.
 */
using System;
using UnityEngine;

public class BattleSkipEffect : MonoBehaviour
{
	#region UI Parts

	[SerializeField] private Animation skipAnim;
	[SerializeField] private UIEventListener nextEvent;

	#endregion

	/// <summary>
	/// Both callbacks share this flag, so the one that fires second does nothing; Play resets it.
	/// </summary>
	private bool isSkiped;

	#region Public methods

	public void Play(Action onFinish)
	{
		isSkiped = false;
		skipAnim.gameObject.AddComponentOnce<AnimationController>().PlayAnim(0, -1f, null, delegate(GameObject go) {
			if (isSkiped)
				return;
			isSkiped = true;
			if (onFinish != null)
				onFinish();
		}, true, 1f);

		nextEvent.onClick = delegate (GameObject self) {
			if (isSkiped)
				return;
			isSkiped = true;
			if (onFinish != null)
				onFinish();
		};
	}
	#endregion
}
