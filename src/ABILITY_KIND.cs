/// <summary>
/// Ability conditions that PVPCharaAttack counts up on a hit, an avoid, a guard, a barrier or a dodge
/// (PVPAdditionAbilityParam.ExecParamAdd takes the number). Where an ABILITY_TYPE_* constant of GameDef fits
/// it is named; the code fixes no number for the last three, which are numbered from ABILITY_TYPE_MAX up in
/// the order first seen, so no known server condition matches them.
/// </summary>
public static class ABILITY_KIND
{
	public const int PVP_BATTLE_UP = 47;	// ABILITY_TYPE_PARAM_ADD_HIT
	public const int PVP_AFTER_HIT_UP = 48;	// ABILITY_TYPE_PARAM_ADD_DAMAGED
	public const int PVP_BATTLE_DOWN_AVOID = 88;	// ABILITY_TYPE_PARAM_ADD_AVOID
	public const int PVP_POWER_UP = 89;	// ABILITY_TYPE_PARAM_ADD_GUARD
	public const int PVP_AFTER_BATTLE_UP = 171;
	public const int PVP_SHADOW_DODGE_UP = 172;
	public const int PVP_PROTECT_UP = 173;
}
