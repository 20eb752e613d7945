/// <summary>
/// ミッションの定義
/// </summary>
public class MissionDataDefine
{
	/// <summary>
	/// VariousMission に渡す達成条件の種別 (mtype)
	/// </summary>
	public enum VariousConditionType
	{
		OPTION_OPEN = 2,
	}
}
