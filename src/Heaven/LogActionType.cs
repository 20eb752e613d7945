namespace Heaven
{
	/// <summary>
	/// 操作ログの種類: マルチロビー
	/// </summary>
	public static class LogActionType
	{
		public const int STATUS = 1;
		public const int SEARCH_ROOM = 2;
		public const int SEARCH_GUILD_ROOM = 3;
		public const int ROOM_IN = 4;
		public const int SHIP_SELECT = 5;
	}
}
