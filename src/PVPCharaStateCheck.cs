/// <summary>
/// State of a unit in a PvP battle: puts the unit into the motion state requested of it, and into
/// the dead state once its HP is gone, as baseBehavior does outside PvP.
/// </summary>
public class PVPCharaStateCheck
{
	private CharaBehavior cb;

	public PVPCharaStateCheck(CharaBehavior cb)
	{
		this.cb = cb;
	}

	/// <summary>
	/// Plays the requested state; the request ends once the state's motion has ended (at once
	/// for Wait). A unit whose HP is gone goes into the dead state instead.
	/// </summary>
	public void Update()
	{
		if (DeadCheck())
		{
			return;
		}
		eCharaState request = cb._charaParamInfo.isStateReq;
		if (request == eCharaState.None || cb._animInfo.state == eCharaState.Dead)
		{
			return;
		}
		if (cb._animInfo.state != request)
		{
			cb._animInfo.SetState(request);
			return;
		}
		if (!cb._animInfo.IsAnimPlaying || request == eCharaState.Wait)
		{
			cb._charaParamInfo.isStateReq = eCharaState.None;
		}
	}

	/// <summary>
	/// Shows the state the unit is in at the start of its turn: stunned while paralyzed, else
	/// waiting; a dead unit stays dead.
	/// </summary>
	public void ShowCurrentEffect()
	{
		if (cb._animInfo.state == eCharaState.Dead)
		{
			return;
		}
		cb._charaParamInfo.isStateReq = cb.pvpCharaAction.StatusEffect.IsParalyzed ? eCharaState.Stun : eCharaState.Wait;
	}

	/// <summary>
	/// True when the unit's HP is gone; the first time, its status effects end and it goes into
	/// the dead state.
	/// </summary>
	public bool DeadCheck()
	{
		if (cb._battleParamInfo.hp > 0)
		{
			return false;
		}
		if (cb._animInfo.state != eCharaState.Dead)
		{
			cb.pvpCharaAction.StatusEffect.ResetAll(true);
			cb._charaParamInfo.isStateReq = eCharaState.None;
			cb._animInfo.SetState(eCharaState.Dead);
			// the searches by status (TagStatus.Alive: the wave's end, the targets) leave the unit
			Battle.CharaManager.UpdateChara(cb);
		}
		return true;
	}
}
