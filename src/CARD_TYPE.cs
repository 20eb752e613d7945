/// <summary>
/// Card kinds of the formation: a ship (the captain card), a unit and a support card share the
/// numbers of GameDef.CARD_TYPE_*; the auto formation reads the ship as the pilot-only card and
/// every unit as the other card. A mixed support unit has no number in the code and takes the
/// first one past the card types.
/// </summary>
public enum CARD_TYPE
{
	UNIT = GameDef.CARD_TYPE_UNIT,
	OTHER = GameDef.CARD_TYPE_UNIT,
	SHIP = GameDef.CARD_TYPE_CAPTAIN,
	TYPE_ONLY_PILOT = GameDef.CARD_TYPE_CAPTAIN,
	SUPPORT = GameDef.CARD_TYPE_SUPPORT,
	MIXED_UNIT = GameDef.CARD_TYPE_MAX,
}
