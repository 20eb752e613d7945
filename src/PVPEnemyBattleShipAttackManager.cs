/*
 * Enemy-side PVP ship attack manager published through a static Inst, which the constructor sets
 * to the most recently built instance and Destroy clears. The static checks return false when no
 * instance exists; otherwise they report whether the special attack is running or available.
 */
using Battle.UI;
using UnityEngine;

public class PVPEnemyBattleShipAttackManager : PVPBattleShipAttackManager
{
	private static PVPEnemyBattleShipAttackManager inst = null;

	public PVPEnemyBattleShipAttackManager()
	{
		inst = this;
	}

	public static PVPEnemyBattleShipAttackManager Inst { get { return inst; } }

	/// <summary>
	/// 必殺技実行中かを調べる
	/// </summary>
	/// <returns></returns>
	public static bool IsExec()
	{
		if (Inst == null)
			return false;

		return Inst.attack_exec_flag;
	}

	/// <summary>
	/// 必殺を使用可能かを返す
	/// </summary>
	/// <returns></returns>
	public static bool IsAttackActionReserve()
	{
		if (Inst == null)
			return false;

		return Inst.IsAttackActionEnable;
	}

	public override void SetCharaBehavior(CharaBehavior cb)
	{
		base.SetCharaBehavior(cb);
	}

	public override void Destroy()
	{
		inst = null;
	}
}
