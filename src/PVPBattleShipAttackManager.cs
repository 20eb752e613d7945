/// <summary>
/// Common base of the PvP battleship special attack managers of each side
/// (PVPPlayerBattleShipAttackManager, PVPEnemyBattleShipAttackManager): the battleship unit and
/// whether its special attack may run or is running.
/// </summary>
public class PVPBattleShipAttackManager
{
	/// <summary>
	/// True while the battleship's special attack runs.
	/// </summary>
	protected bool attack_exec_flag = false;

	private CharaBehavior chara = null;

	/// <summary>
	/// The battleship unit.
	/// </summary>
	public CharaBehavior Chara
	{
		get { return chara; }
	}

	/// <summary>
	/// True when the battleship's special attack has been made ready (BattleShipData).
	/// </summary>
	public bool IsAttackActionEnable
	{
		get
		{
			return chara != null && chara._battleShipData != null && chara._battleShipData.IsAttackActionEnable;
		}
	}

	public virtual void SetCharaBehavior(CharaBehavior cb)
	{
		chara = cb;
		attack_exec_flag = false;
	}

	public virtual void Destroy()
	{
	}

	/// <summary>
	/// The special attack starts; it runs until End.
	/// </summary>
	public void Exec()
	{
		attack_exec_flag = true;
	}

	/// <summary>
	/// The special attack has finished: the battleship's request is spent (BattleShipData.Clear, as
	/// the quest's skill end does) and the end is told.
	/// </summary>
	public void End()
	{
		if (chara != null && chara._battleShipData != null)
		{
			chara._battleShipData.Clear();
		}
		Clear(true);
	}

	/// <summary>
	/// The special attack has ended.
	/// </summary>
	protected virtual void Clear(bool effect)
	{
		attack_exec_flag = false;
	}

	/// <summary>
	/// Has the battleship play its appearance.
	/// </summary>
	public void ShowExAppear()
	{
		if (chara != null)
		{
			chara.SetExBehaviorMode(eBehaviorMode.exShipAppear);
		}
	}

	/// <summary>
	/// Under auto play, and for the enemy: true when the battleship has charged for its wait turns
	/// and may attack. The attack that follows counts as a use, as the button's does
	/// (BattleShipData.AttackActionEnable), so the battleship attacks at most AttackMax times.
	/// </summary>
	public bool AutoCondition()
	{
		if (chara == null || chara._battleShipData == null || chara._battleShipData.IsMax)
		{
			return false;
		}
		if (!chara._battleShipData.IsAutoTurnCondition())
		{
			return false;
		}
		chara._battleShipData.AttackNum++;
		return true;
	}
}
