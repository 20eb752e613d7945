/// <summary>
/// A quest's progress (status): not yet played, played and not cleared, cleared
/// (GameDef.QUEST_STATUS_*).
/// </summary>
public enum QuestStatus
{
	NoClear = GameDef.QUEST_STATUS_INIT,
	Run = GameDef.QUEST_STATUS_NOT_CLEAR,
	Clear = GameDef.QUEST_STATUS_CLEARED,
}
