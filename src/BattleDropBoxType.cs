/// <summary>
/// Kind of a quest's drop (SSvQuestResultPrize.type): the server's prize types, GameDef.PRIZE_TYPE_*.
/// </summary>
public enum BattleDropBoxType
{
	UNIT = GameDef.PRIZE_TYPE_CARD_UNIT,
	REINFORCE_CARD = GameDef.PRIZE_TYPE_CARD_REINFORCE,
	ITEM = GameDef.PRIZE_TYPE_ITEM,
	PILOT_ELEMENT_ITEM = GameDef.PRIZE_TYPE_PILOT_CHIP,
}
