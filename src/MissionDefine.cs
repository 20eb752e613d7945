/// <summary>
/// ミッションの定義
/// </summary>
public class MissionDefine
{
	/// <summary>
	/// VariousMission に渡すミッション種別 (mtype). The code fixes no number for ranking viewing;
	/// 119 sits between the event screens' own calls (EventDetailMain: 118 on opening the event
	/// detail, 120 on opening its reward window).
	/// </summary>
	public static class VARIOUS_MISSION_TYPE
	{
		public const int EVENT_RANKING_REFER = 119;
	}
}
