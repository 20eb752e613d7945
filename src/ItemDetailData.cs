/// <summary>
/// Item detail constants: the prize kinds as the server numbers them (GameDef.PRIZE_TYPE_*).
/// </summary>
public static class ItemDetailData
{
	public static class PrizeType
	{
		public const int NONE = GameDef.PRIZE_TYPE_NONE;
	}
}
