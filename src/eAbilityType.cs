/// <summary>
/// Ability condition that CharaAttack fires on an avoid, a guard, a shadow-cloning dodge or a skill hit
/// (BattleAbility.ExecParamAddAbility, execCounter). The values are GameDef's ABILITY_TYPE_* constants
/// (named in each comment).
/// </summary>
public enum eAbilityType
{
	Avoid = 88,	// ABILITY_TYPE_PARAM_ADD_AVOID
	GuardCounter = 89,	// ABILITY_TYPE_PARAM_ADD_GUARD
	AttackMiss = 112,	// ABILITY_TYPE_PARAM_ADD_AVOIDED
	GuardCompat = 113,	// ABILITY_TYPE_PARAM_ADD_GUARDED
	DamageIndex = 115,	// ABILITY_TYPE_PARAM_ADD_SKILL_DAMAGED
	GuardAbnormal = 118,	// ABILITY_TYPE_GUARD_COUNTER_ATTACK
	AvoidCounter = 127,	// ABILITY_TYPE_AVOID_COUNTER_ATTACK
	ShadowCloningCounter = 149,	// ABILITY_TYPE_SHADOW_CLONING_COUNTER_ATTACK
}
