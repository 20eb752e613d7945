/*
 * Player-side PVP ship attack manager published through a static Inst, which the constructor sets
 * to the most recently built instance and Destroy clears. The static checks return false when no
 * instance exists; otherwise they report the special attack's running flag or availability.
 */
using Battle.UI;
using UnityEngine;

public class PVPPlayerBattleShipAttackManager : PVPBattleShipAttackManager
{
	private static PVPPlayerBattleShipAttackManager inst = null;

	public PVPPlayerBattleShipAttackManager()
	{
		inst = this;
	}

	public static PVPPlayerBattleShipAttackManager Inst { get { return inst; } }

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

	/// <summary>
	/// クリア通知
	/// </summary>
	/// <param name="effect"></param>
	protected override void Clear(bool effect)
	{
		// Before the base clear runs, the special attack button is enabled only while the current
		// wave is not cleared.
		PVPInterfaceManager.Inst.BattleShipAttackBtnEnable(!PVPWaveManager.Inst.WaveClear);
		base.Clear(effect);
	}
}
