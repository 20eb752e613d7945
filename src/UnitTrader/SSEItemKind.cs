namespace UnitTrader
{
	/// <summary>
	/// Kind of a traded item (its item_type, a prize type): a unit card, the one kind with a title.
	/// </summary>
	public enum SSEItemKind
	{
		ITEM_CARD = GameDef.PRIZE_TYPE_CARD_UNIT,
	}
}
