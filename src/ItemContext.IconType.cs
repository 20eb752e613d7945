/// <summary>
/// Item information: the kinds of icon LoadTexture draws.
/// </summary>
public partial class ItemContext
{
	/// <summary>
	/// LoadTexture's type: the prize kinds (DataItemCommon.PrizeType).
	/// </summary>
	public enum IconType
	{
		ITEM = DataItemCommon.PrizeType.ITEM,
	}
}
