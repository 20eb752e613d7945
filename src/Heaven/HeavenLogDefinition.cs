namespace Heaven
{
	public static class HeavenLogDefinition
	{
		/// <summary>
		/// 操作ログの種類: イベント
		/// </summary>
		public static class HeavenLogActions
		{
			public const int EV_2_9 = 1;	// マルチ: 撤退
		}
	}
}
