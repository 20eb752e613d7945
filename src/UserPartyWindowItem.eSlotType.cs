/// <summary>
/// Party window column: what kind of card a column holds.
/// </summary>
public partial class UserPartyWindowItem
{
	/// <summary>
	/// The card type of a column's slot (GameDef.CARD_TYPE_*): 0 a unit, 1 the ship (captain).
	/// </summary>
	public enum eSlotType
	{
		UNIT_MAIN = GameDef.CARD_TYPE_UNIT,
		SHIP = GameDef.CARD_TYPE_CAPTAIN,
	}
}
