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
		// the gasha result's synthesize and sell buttons, numbered on from the above
		public const int ButtonClickID = 6;
		public const int ButtonClickRemoveID = 7;
	}
}
