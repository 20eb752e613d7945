/// <summary>
/// Gasha list codes: what one draw costs (g1_type / g2_type, the server's GameDef.GACHA_POINT_TYPE_*).
/// </summary>
public class GachaList
{
	public enum Cost
	{
		Item = GameDef.GACHA_POINT_TYPE_ITEM,
		Stone = GameDef.GACHA_POINT_TYPE_CP,
		StoneAccounting = GameDef.GACHA_POINT_TYPE_CP_BUY,
	}
}
