/// <summary>
/// Drives a character's shadow clone through the ShadowCloningData held by its CharaBehavior, and
/// every method is a no-op unless the clone has both a body object and an Animation. The
/// constructor initializes that data once. StartShadowCloning applies _bodyTransform to the clone
/// via SetLocalTransform, shows only the meshes active on the main body, and plays the clip from
/// time zero. Each Update call then sets both the main and clone meshes to the clone colour's alpha
/// while the clip plays, and calls StopShadowCloning once it ends, which hides and deactivates the
/// clone. In PVP battles, mesh alpha is cached on start and reset on stop.
/// </summary>
public class CharaShadowCloning
{
	private CharaBehavior myBehavior;

	public bool HasClone
	{
		get
		{
			if (myBehavior != null && myBehavior._shadowCloning != null && myBehavior._shadowCloning._bodyObject != null)
			{
				return myBehavior._shadowCloning._cloneAnimation != null;
			}
			return false;
		}
	}

	public CharaShadowCloning(CharaBehavior chr)
	{
		myBehavior = chr;
		if (HasClone)
		{
			myBehavior._shadowCloning.Initialize();
		}
	}

	public void Update()
	{
		if (HasClone)
		{
			if (myBehavior._shadowCloning._cloneAnimation.isPlaying)
			{
				myBehavior._meshInfo.SetMeshAlpha(myBehavior._shadowCloning._color.Alpha);
				myBehavior._shadowCloning.SetMeshAlpha(myBehavior._shadowCloning._color.Alpha);
			}
			else
			{
				StopShadowCloning();
			}
		}
	}

	public void StartShadowCloning()
	{
		if (HasClone)
		{
			if (BattleDataManager.battle.rule.isPVP)
			{
				myBehavior._meshInfo.PVPMeshAlphaCache();
			}
			myBehavior._shadowCloning._bodyObject.transform.SetLocalTransform(myBehavior._bodyTransform);
			myBehavior._shadowCloning.HideAllMeshes();
			myBehavior._shadowCloning.SetMeshVisible(myBehavior._meshInfo.GetActiveMeshNames(), visible: true);
			myBehavior._shadowCloning._bodyObject.SetActive(true);
			myBehavior._shadowCloning._cloneAnimation[myBehavior._shadowCloning._cloneAnimation.clip.name].time = 0f;
			myBehavior._shadowCloning._cloneAnimation.Play();
		}
	}

	public void StopShadowCloning()
	{
		if (HasClone)
		{
			myBehavior._shadowCloning.HideAllMeshes();
			myBehavior._shadowCloning._cloneAnimation.Stop();
			myBehavior._shadowCloning._bodyObject.SetActive(false);
			if (BattleDataManager.battle.rule.isPVP)
			{
				myBehavior._meshInfo.ResetPVPCache();
			}
		}
	}
}
