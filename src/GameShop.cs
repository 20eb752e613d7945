/// <summary>
/// The game's shop.
/// </summary>
public class GameShop
{
	/// <summary>
	/// Item ids of the shop list. MAX_UNIT_RENTAL raises the unit limit (CardMax), the same id 1000
	/// as LimitExtensionWin's unit extension.
	/// </summary>
	public enum ItemId
	{
		MAX_UNIT_RENTAL = 1000
	}
}
