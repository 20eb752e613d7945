/// <summary>
/// Element of a mana icon (ManaIcon.GetElementType). ALL is the all-element mana, index 10, as in
/// AbilityManager.IsManaUpper and BattleDataUtil.ManaType.ALMIGHTY.
/// </summary>
public enum eElementType
{
	ALL = 10,
}
