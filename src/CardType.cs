/// <summary>
/// Card kinds (SSvCard.type, GameDef.CARD_TYPE_*): a unit, a ship's captain, a manning (support)
/// card and a reinforce card.
/// </summary>
public enum CardType
{
	UNIT = GameDef.CARD_TYPE_UNIT,
	CAPTAIN = GameDef.CARD_TYPE_CAPTAIN,
	MANNING = GameDef.CARD_TYPE_SUPPORT,
	REINFORCE = GameDef.CARD_TYPE_REINFORCE,
}
