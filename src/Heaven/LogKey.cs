namespace Heaven
{
	public static class LogKey
	{
		/// <summary>
		/// 操作ログの種類: ユニットクエスト
		/// </summary>
		public static class SSPlayerAction
		{
			public const int UnitQuestPlayer = 1;
		}
	}
}
