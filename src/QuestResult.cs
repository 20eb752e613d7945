/// <summary>
/// Quest result: the kinds of result screen, by the quest that was played.
/// </summary>
public class QuestResult
{
	public enum ResultDispType
	{
		QUEST,
		QUEST_SEIHA,
		QUEST_RAID,
		QUEST_RAID_HELP,
		QUEST_ARENA_SEIHA,
		QUEST_VS
	}
}
