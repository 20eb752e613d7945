namespace CommonTrader
{
	/// <summary>
	/// A card got from a trade: its base id, its own id, its card type and whether it is new to the
	/// player. A pilot chip trade gives one pilot chip card.
	/// </summary>
	public class GetItem
	{
		public int BaseID { get; private set; }

		public long UniqID { get; private set; }

		public int CardType { get; private set; }

		public bool IsNew { get; private set; }

		public GetItem(SSvGetCard card)
		{
			BaseID = card.bid;
			UniqID = card.uid;
			CardType = card.type;
			IsNew = card.is_new != 0;
		}

		public GetItem(GamePilotChipChangeExecResponse response)
		{
			BaseID = response.bid;
			UniqID = response.uid;
			CardType = GameDef.CARD_TYPE_PILOT_CHIP;
			IsNew = response.is_new != 0;
		}
	}
}
