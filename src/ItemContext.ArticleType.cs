/// <summary>
/// Item information: the item-like prize kinds.
/// </summary>
public partial class ItemContext
{
	/// <summary>
	/// The prize kinds (DataItemCommon.PrizeType) other than cards that LoadTexture draws. Which of
	/// Exchange_Item and Ep_Material takes V_PARTS and which POWERUP is read from the names.
	/// </summary>
	public enum ArticleType
	{
		Item = DataItemCommon.PrizeType.ITEM,
		Exchange_Item = DataItemCommon.PrizeType.V_PARTS,
		Ep_Material = DataItemCommon.PrizeType.POWERUP,
		Cp_Item = DataItemCommon.PrizeType.POINT,
		Pilot_Chip = DataItemCommon.PrizeType.PILOT_CHIP,
	}
}
