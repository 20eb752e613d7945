/// <summary>
/// Kind of a present (SSvPresentList.type): the server's prize types, GameDef.PRIZE_TYPE_*.
/// </summary>
public enum PresentType
{
	UNIT = GameDef.PRIZE_TYPE_CARD_UNIT,
	SHIP = GameDef.PRIZE_TYPE_CARD_CAPTAIN,
	SUPPORT = GameDef.PRIZE_TYPE_CARD_SUPPORT,
	UNIT_MATERIAL = GameDef.PRIZE_TYPE_CARD_REINFORCE,
	MSPARTS = GameDef.PRIZE_TYPE_PARTS,
	PILOT_CHIP = GameDef.PRIZE_TYPE_PILOT_CHIP,
	VPARTS = GameDef.PRIZE_TYPE_ARENA_PARTS,
}
