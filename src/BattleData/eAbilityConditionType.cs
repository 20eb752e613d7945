namespace BattleData
{
	/// <summary>
	/// Bounds of an ability's condition number (GameDef's ABILITY_TYPE_* constants), for the range check in
	/// AbilityMaker: None is ABILITY_TYPE_NONE and Num is ABILITY_TYPE_MAX, one past the highest condition.
	/// </summary>
	public enum eAbilityConditionType
	{
		None = 0,
		Num = 171,	// ABILITY_TYPE_MAX
	}
}
