namespace Heaven
{
	/// <summary>
	/// 操作ログの種類: イベント. Numbered by their names (event_24 is 24).
	/// </summary>
	public static class LogAction
	{
		public const int event_24 = 24;
		public const int event_27 = 27;
		public const int event_28 = 28;
	}
}
