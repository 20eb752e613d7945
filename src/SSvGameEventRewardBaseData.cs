/// <summary>
/// イベント報酬データ: Type names the event kind sent as event_type in the ranking reward request.
/// </summary>
public class SSvGameEventRewardBaseData
{
	public enum Type
	{
		GAME_RAID = 1,		// レイドイベント
		GAME_TOUHA = 2,		// 踏破イベント
	}
}
