/// <summary>
/// Item ids by kind: the trader's four materials are the lettered materials (ItemDef.MATERIAL_*).
/// </summary>
public class ItemData
{
	public static class ItemType
	{
		public const int TRADER_MATERIAL_ALPHA = ItemDef.MATERIAL_A;
		public const int TRADER_MATERIAL_BETA = ItemDef.MATERIAL_B;
		public const int TRADER_MATERIAL_GAMMA = ItemDef.MATERIAL_C;
		public const int TRADER_MATERIAL_DELTA = ItemDef.MATERIAL_D;
	}
}
