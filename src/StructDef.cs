/// <summary>
/// Card kinds of the server's card structures (SSvCard.type): a member is a unit card
/// (GameDef.CARD_TYPE_UNIT).
/// </summary>
public class StructDef
{
	public enum CardType
	{
		MEMBER = GameDef.CARD_TYPE_UNIT,
	}
}
