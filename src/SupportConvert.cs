/// <summary>
/// Gasha step codes: what a step-up draw costs (need_type, the server's GameDef.GACHA_POINT_TYPE_*):
/// a ticket (an item), paid gems only, or gems where free ones count too.
/// </summary>
public class SupportConvert
{
	public static class GACHA_NEED_TYPE
	{
		public const int GACHA_NEED_TYPE_TICKET = GameDef.GACHA_POINT_TYPE_ITEM;
		public const int GACHA_NEED_TYPE_FREE = GameDef.GACHA_POINT_TYPE_CP;
		public const int GACHA_NEED_TYPE_GEM_ONLY = GameDef.GACHA_POINT_TYPE_CP_BUY;
	}
}
