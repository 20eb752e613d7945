/// <summary>
/// Quest kinds as the quest list reads them (a quest's base type, GameDef.QUEST_TYPE_*), and the
/// pilot chip as a quest's prize type (GameDef.PRIZE_TYPE_PILOT_CHIP). Event and Server quests have
/// no number in GameDef's quest table and take the first ones past it.
/// </summary>
public enum AppearQuestType
{
	Challenge = GameDef.QUEST_TYPE_CHALLENGE,
	Touha = GameDef.QUEST_TYPE_TOUHA,
	Pilot = GameDef.PRIZE_TYPE_PILOT_CHIP,
	Event = GameDef.QUEST_TYPE_MAX,
	Server,
}
