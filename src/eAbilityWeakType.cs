/// <summary>
/// Event-specific damage-up conditions (Constants.IsEventBounsAbility: 28 and 75) that CharaAttack shows
/// as a weak-point hit. The values are GameDef's ABILITY_TYPE_* constants (named in each comment).
/// </summary>
public enum eAbilityWeakType
{
	Damage_Dynamic = 28,	// ABILITY_TYPE_DAMAGE_UP_SPECIFIC_EVENT
	WeekDmg = 75,	// ABILITY_TYPE_TOUHA_BONUS
}
