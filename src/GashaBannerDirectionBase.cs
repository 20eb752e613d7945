using System;
using UnityEngine;

/// <summary>
/// One step of a gasha banner's direction: Play starts it, Update carries it on until CheckEnd says
/// it has ended, then the end callback runs once. The plain step plays the Animation's default
/// clip and ends when it stops.
/// </summary>
public class GashaBannerDirectionBase : MonoBehaviour
{
	[SerializeField]
	protected Animation anim;

	private bool isPlaying;

	private bool isPlayEnd;

	private Action onPlayEnd;

	public virtual bool IsReady
	{
		get { return true; }
	}

	public virtual bool IsPlayEnd
	{
		get { return isPlayEnd; }
	}

	/// <summary>
	/// Sets the step's Animation, as the editor does when it builds the banner.
	/// </summary>
	public void ComponentInitializeOnUnityEditor(Animation anim)
	{
		this.anim = anim;
	}

	public virtual void Initialize()
	{
		isPlaying = false;
		isPlayEnd = false;
		onPlayEnd = null;
	}

	public void Play(Action onEnd)
	{
		onPlayEnd = onEnd;
		isPlayEnd = false;
		isPlaying = true;
		PlayInternal();
	}

	public virtual void Stop()
	{
		isPlaying = false;
		onPlayEnd = null;
	}

	protected virtual void PlayInternal()
	{
		if (anim != null)
		{
			anim.Play();
		}
	}

	protected virtual void UpdateInternal()
	{
	}

	protected virtual bool CheckEnd()
	{
		return anim == null || !anim.isPlaying;
	}

	private void Update()
	{
		if (!isPlaying)
		{
			return;
		}
		UpdateInternal();
		if (CheckEnd())
		{
			isPlaying = false;
			isPlayEnd = true;
			Action onEnd = onPlayEnd;
			onPlayEnd = null;
			if (onEnd != null)
			{
				onEnd();
			}
		}
	}
}
