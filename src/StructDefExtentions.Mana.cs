using BattleData;

/// <summary>
/// The sprite of the mana a unit's skills cost, by the unit's role.
/// </summary>
public static partial class StructDefExtentions
{
	/// <summary>
	/// The mana sprite of a role's mana colour (BattleDataUtil: attacker red, shooter yellow, tank
	/// blue, the others every colour); empty for a role that has no job (no sprite is shown).
	/// </summary>
	public static string GetManaCostSpriteNameByRole(int role)
	{
		switch (role)
		{
		case GameDef.MACHINE_ROLE_TYPE_ATTACK:
		case GameDef.MACHINE_ROLE_TYPE_SHOOTER:
		case GameDef.MACHINE_ROLE_TYPE_TANK:
		case GameDef.MACHINE_ROLE_TYPE_BRAVE:
		case GameDef.MACHINE_ROLE_TYPE_CANNON:
		case GameDef.MACHINE_ROLE_TYPE_ALL_ATTACK:
		case GameDef.MACHINE_ROLE_TYPE_ALL_SHOOTER:
			return BattleDataUtil.GetManaSpriteName(BattleDataUtil.GetManaType(BattleDataUtil.GetJobType(role)), true);
		}
		return string.Empty;
	}

	/// <summary>
	/// The mana sprite of the unit's role; empty without base data.
	/// </summary>
	public static string GetManaCostSpriteNameByRole(this SSvUnitBaseData unit)
	{
		if (unit == null)
		{
			return string.Empty;
		}
		return GetManaCostSpriteNameByRole(unit.role);
	}
}
