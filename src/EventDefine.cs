/// <summary>
/// 操作ログの種類: イベント
/// </summary>
public static class EventDefine
{
	public const int queue_clear = 0;
}
