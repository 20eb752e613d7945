using Battle;
using UnityEngine;

/// <summary>
/// Checks shared by the move behaviours (bhMoveNear, bhMoveWeak, bhMoveShip, bhMoveRandomShip,
/// bhMoveToPlayer).
/// </summary>
public static class bhCommon
{
	/// <summary>
	/// Whether a move may start: not before the walk time, and not while a near enemy (player
	/// side) or, when isShipCancel is set, the near ship cancels moving.
	/// </summary>
	public static bool IsMoveCheckEntry(CharaBehavior chara, bool isShipCancel)
	{
		if (BattleManager.Get()._battleTime < chara._moveInfo.walkTime)
		{
			return false;
		}
		if (chara._charaParamInfo.IsPlayerChara && chara._moveInfo.IsNearEnemyMoveCancel())
		{
			return false;
		}
		if (isShipCancel && chara._moveInfo.IsNearShipCancel())
		{
			return false;
		}
		return true;
	}

	/// <summary>
	/// Whether a running move is cancelled: the mover or the target is gone, or a near enemy
	/// (player side) or the near ship (enemy side) stops it.
	/// </summary>
	public static bool IsMoveExecute(CharaBehavior chara, CharaBehavior target)
	{
		if (!chara.IsAlive())
		{
			return true;
		}
		if (target == null || !target.IsAlive())
		{
			return true;
		}
		if (chara._charaParamInfo.IsPlayerChara && chara._moveInfo.IsNearEnemyMoveCancel())
		{
			return true;
		}
		if (chara._charaParamInfo.IsEnemyChara && chara._moveInfo.IsNearShipCancel())
		{
			return true;
		}
		return false;
	}

	/// <summary>
	/// Locks onto the nearest opposing character and sets it as the walk target.
	/// Returns false when there is none.
	/// </summary>
	public static bool LockNearCharacter(ref CharaBehavior lockCh, ref CharaBehavior chara, ref Vector3 target)
	{
		lockCh = FindChara.FindNearChara(chara, chara._charaParamInfo.TargetCharaType, true);
		if (lockCh == null)
		{
			return false;
		}
		target = lockCh._transform.position;
		chara._moveInfo.moveTarget = target;
		chara._moveInfo.returnTarget = target;
		chara._animInfo.SetState(eCharaState.Walk);
		return true;
	}

	/// <summary>
	/// Follows the locked character. Returns true when the lock is lost (the character is gone),
	/// which ends the move.
	/// </summary>
	public static bool MoveLockCharacter(ref CharaBehavior lockCh, ref Vector3 target)
	{
		if (lockCh == null || !lockCh.IsAlive())
		{
			lockCh = null;
			return true;
		}
		target = lockCh._transform.position;
		return false;
	}
}
