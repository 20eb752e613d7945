namespace UnitTrader
{
	/// <summary>
	/// Card detail category of a traded unit (the card types of CardDetailManager.ShowCardMaxDetail):
	/// a unit, or a chip (a reinforce card).
	/// </summary>
	public enum eCardCategory
	{
		UNIT = GameDef.CARD_TYPE_UNIT,
		CHIP = GameDef.CARD_TYPE_REINFORCE,
	}
}
