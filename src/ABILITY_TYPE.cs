/// <summary>
/// Ability conditions that bhSkill fires when a skill starts (BattleAbility.ExecParamAddAbility and
/// ExecParamUpAbility take the number). The values are GameDef's ABILITY_TYPE_* constants (named in each comment).
/// </summary>
public static class ABILITY_TYPE
{
	public const int BARRIER_2_DAMAGE = 114;	// ABILITY_TYPE_PARAM_ADD_SKILL_USE
	public const int SKILL_ATCBRV_DEFDR_CRIATC_UP = 163;	// ABILITY_TYPE_PARAM_UP_SKILL_USE
}
