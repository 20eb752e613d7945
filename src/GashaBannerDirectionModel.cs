/*
 * Plays a fixed banner sequence after Initialize has instantiated a mini character model under
 * modelParent. UpdateInternal polls the clips: first the banner catch-copy clip, then the
 * character's attack clip alongside the banner attack clip, then a turn to rotationStopAngle with
 * the landing idle and banner wait clips, and finally PlayEnd. Phase holds the current step. Stop
 * rewinds it to Ready so the same instance can be played again. IsReady requires both a loaded
 * model and the Ready phase.
 */
using System;
using UnityEngine;

public class GashaBannerDirectionModel : GashaBannerDirectionBase
{
	private enum Phase
	{
		None,
		Ready,
		CatchCopy,
		Attack,
		Wait,
		PlayEnd
	}

	[SerializeField]
	private Transform modelParent;

	[SerializeField]
	private AnimationClip clipCatchCopy;

	[SerializeField]
	private AnimationClip clipAttack;

	[SerializeField]
	private AnimationClip clipWait;

	[SerializeField]
	private GameObject miniPrefab;

	[SerializeField]
	private float rotationStopAngle;

	private CharaMinimumBehavior behavior;

	private GashaBannerDirectionModel.Phase phase;

	public override bool IsReady
	{
		get
		{
			// Both checks are needed because Stop sets Ready even when no model was loaded. The
			// phases below use behavior without a null check.
			return behavior != null && this.phase == GashaBannerDirectionModel.Phase.Ready;
		}
	}

	public override bool IsPlayEnd
	{
		get
		{
			return this.phase == GashaBannerDirectionModel.Phase.PlayEnd;
		}
	}

	public override void Stop()
	{
		base.Stop();
		this.anim.Stop();
		if (null != this.behavior)
		{
			this.behavior.bodyAnimation.Stop();
		}
		this.phase = GashaBannerDirectionModel.Phase.Ready;
	}

	public override void Initialize()
	{
		base.Initialize();
		this.LoadModel();
	}

	protected override void PlayInternal()
	{
		// Only the banner clip starts here. The character enters in UpdateInternal once this clip
		// has finished.
		this.anim.Play(this.clipCatchCopy.name);
		this.phase = GashaBannerDirectionModel.Phase.CatchCopy;
	}

	protected override void UpdateInternal()
	{
		switch (this.phase)
		{
		case GashaBannerDirectionModel.Phase.CatchCopy:
			if (!this.anim.IsPlaying(this.clipCatchCopy.name))
			{
				// The model is shown and reset to the same 90 degree yaw that LoadModel gives it,
				// so each play starts from the same pose even after a previous Wait phase turned
				// it.
				this.modelParent.gameObject.SetActive(true);
				this.behavior.transform.ResetLocalTransform();
				this.behavior.transform.localRotation = Quaternion.Euler(0f, 90f, 0f);
				this.behavior.bodyAnimation.Play(this.behavior.AttackClipName);
				this.anim.Play(this.clipAttack.name);
				this.phase = GashaBannerDirectionModel.Phase.Attack;
			}
			break;
		case GashaBannerDirectionModel.Phase.Attack:
		{
			bool bannerClipDone = !this.anim.IsPlaying(this.clipAttack.name);
			bool bodyClipDone = !this.behavior.bodyAnimation.IsPlaying(this.behavior.AttackClipName);
			// Both the banner clip and the character's attack clip must have finished, so the
			// longer of the two decides when the wait step begins.
			if (bannerClipDone && bodyClipDone)
			{
				// Turns the character about the vertical axis to rotationStopAngle over 0.25
				// seconds while it switches to its landing idle.
				TweenRotation.Begin(this.behavior.gameObject, 0.25f, Quaternion.AngleAxis(this.rotationStopAngle, Vector3.up));
				this.behavior.bodyAnimation.Play(this.behavior.LandWaitClipName);
				this.anim.Play(this.clipWait.name);
				this.phase = GashaBannerDirectionModel.Phase.Wait;
			}
			break;
		}
		case GashaBannerDirectionModel.Phase.Wait:
			// Only the banner wait clip ends this phase. The character's landing idle clip is not
			// checked.
			if (!this.anim.IsPlaying(this.clipWait.name))
			{
				this.phase = GashaBannerDirectionModel.Phase.PlayEnd;
			}
			break;
		}
	}

	protected override bool CheckEnd()
	{
		return this.phase == GashaBannerDirectionModel.Phase.PlayEnd;
	}

	private void LoadModel()
	{
		// Without miniPrefab, or when instantiation returns null, behavior stays null and IsReady
		// stays false.
		if (null != this.miniPrefab)
		{
			GameObject modelObj = UnityEngine.Object.Instantiate<GameObject>(this.miniPrefab);
			if (null != modelObj)
			{
				this.behavior = modelObj.GetComponent<CharaMinimumBehavior>();
				modelObj.SetParent(this.modelParent);
				modelObj.ResetLocalTransform();
				modelObj.transform.localRotation = Quaternion.Euler(0f, 90f, 0f);
				modelObj.SetLayerRecrusively(LayerMask.NameToLayer("gasha_3d"));
				this.phase = GashaBannerDirectionModel.Phase.Ready;
			}
		}
	}

	public void ComponentInitializeOnUnityEditor(Animation anim, Transform modelParent, AnimationClip clipCatchCopy, AnimationClip clipAttack, AnimationClip clipWait, GameObject miniPrefab)
	{
		// Calls the base overload that takes only the animation, then fills this class's
		// serialized references. rotationStopAngle is not set here.
		this.ComponentInitializeOnUnityEditor(anim);
		this.modelParent = modelParent;
		this.clipCatchCopy = clipCatchCopy;
		this.clipAttack = clipAttack;
		this.clipWait = clipWait;
		this.miniPrefab = miniPrefab;
	}
}
