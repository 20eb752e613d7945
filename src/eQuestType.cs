/// <summary>
/// Quest kinds that carry event music (a quest's base type, GameDef.QUEST_TYPE_*): the raid and the
/// defence battle. The other defence-battle kinds have no number in GameDef's quest table and take
/// the first ones past it.
/// </summary>
public enum eQuestType
{
	TOUHA_DEFENCE = GameDef.QUEST_TYPE_TOUHA,
	RAID = GameDef.QUEST_TYPE_RAID,
	TOUHA_MEMORY = GameDef.QUEST_TYPE_MAX,
	TOUHA_EASY,
	TOUHA_INFINITY,
}
