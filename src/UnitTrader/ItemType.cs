namespace UnitTrader
{
	/// <summary>
	/// Kind of a traded item (UnitData.ItemType, the server's prize types GameDef.PRIZE_TYPE_*): a
	/// unit card, or arms (a reinforce card), which has no title.
	/// </summary>
	public static class ItemType
	{
		public const int Unit = GameDef.PRIZE_TYPE_CARD_UNIT;
		public const int Arms = GameDef.PRIZE_TYPE_CARD_REINFORCE;
	}
}
