/// <summary>
/// 制覇モードのデータ: 報酬種別とクエスト進行状態
/// </summary>
public partial class DominationDatamodel
{
    // 報酬種別 (値は景品タイプ GameDef.PRIZE_TYPE_*)
    public enum ArticleType
    {
        None = GameDef.PRIZE_TYPE_NONE,
    }

    // クエスト進行状態. Unfinished と Cleared は GameDef.QUEST_STATUS_NOT_CLEAR / CLEARED,
    // 残りはコードから値が読めないため順に採番
    public enum QuestStatus
    {
        Unfinished = GameDef.QUEST_STATUS_NOT_CLEAR,
        Cleared = GameDef.QUEST_STATUS_CLEARED,
        Special,
        WithoutDetailCleared,
    }
}
