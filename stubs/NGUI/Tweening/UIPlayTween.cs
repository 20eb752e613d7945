// Stand-in for NGUI's UIPlayTween: plays the tweens of one tween group on a target object (and
// its children, with includeChildren) when its object is clicked or when Play is called, and
// runs its onFinished list once all of them have finished.
using System.Collections.Generic;
using UnityEngine;

public class UIPlayTween : MonoBehaviour
{
	public GameObject tweenTarget;
	public int tweenGroup = 0;
	[SerializeField]
	bool includeChildren = false;
	[SerializeField]
	bool resetOnPlay = false;
	public List<EventDelegate> onFinished = new List<EventDelegate>();

	[System.NonSerialized]
	List<UITweener> mPlaying = new List<UITweener>();

	void OnClick()
	{
		if (enabled) Play(true);
	}

	public void Play(bool forward)
	{
		GameObject go = tweenTarget == null ? gameObject : tweenTarget;
		if (!go.activeInHierarchy) return;

		UITweener[] tweens = includeChildren ? go.GetComponentsInChildren<UITweener>() : go.GetComponents<UITweener>();
		mPlaying.Clear();
		for (int i = 0; i < tweens.Length; ++i)
		{
			UITweener tw = tweens[i];
			if (tw.tweenGroup != tweenGroup) continue;
			if (resetOnPlay)
			{
				tw.Play(forward);
				tw.ResetToBeginning();
			}
			tw.Play(forward);
			mPlaying.Add(tw);
			EventDelegate.Add(tw.onFinished, () => OnTweenFinished(tw), true);
		}
		if (mPlaying.Count == 0) EventDelegate.Execute(onFinished);
	}

	void OnTweenFinished(UITweener tw)
	{
		if (!mPlaying.Remove(tw)) return;
		if (mPlaying.Count == 0) EventDelegate.Execute(onFinished);
	}
}
