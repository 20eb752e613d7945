namespace Heaven
{
	public partial class ToolLog
	{
		/// <summary>
		/// 操作ログの種類: 強化合成
		/// </summary>
		public static class ACTION_TYPE
		{
			public const int PLAY_ENHANCED_BTN_CLICKED = 1;
			public const int PLAY_ENHANCED_MAT_AUTO_SELECT = 2;
			public const int PLAY_ENHANCED_MAT_SELECT = 3;
			public const int PLAY_ENHANCED_MAT_SELECTED = 4;
			public const int PLAY_ENHANCED_BASECARD_CLICKED = 5;
			public const int PLAY_ENHANCED_BASECARD_SELECTED = 6;
		}

		/// <summary>
		/// 操作ログの種類: ミッション (名前の数字がID)
		/// </summary>
		public static class ActionID
		{
			public const int opne_29 = 29;
			public const int tap130002 = 130002;
			public const int tap130003 = 130003;
			public const int tap130004 = 130004;
		}

		/// <summary>
		/// 操作ログの種類: エピソード
		/// </summary>
		public static class EventId
		{
			public const int SELECT_EPISODE_MAIN_STORY = 1;
			public const int SELECT_EPISODE_MAIN_STORY_VOLUME = 2;
			public const int SELECT_EPISODE_MAIN_STORY_CHAPTER = 3;
			public const int SELECT_EPISODE_MAIN_STORY_EPISODE = 4;
			public const int SELECT_EPISODE_SIDE_STORY = 5;
			public const int SELECT_EPISODE_SIDE_STORY_VOLUME = 6;
			public const int SELECT_EPISODE_SIDE_STORY_CHAPTER = 7;
			public const int SELECT_EPISODE_VIEW_MESSAGE = 8;
			public const int FINISH_EPISODE_VIEW_MESSAGE = 9;
		}

		/// <summary>
		/// 操作ログの種類: 対戦
		/// </summary>
		public static class LOG
		{
			public const int PVP_TOP = 1;
			public const int PVP_BACK = 2;
		}

		/// <summary>
		/// 操作ログの種類: ログイン
		/// </summary>
		public static class LogActionAPI
		{
			public const int NONE = 0;
			public const int LOGINSTAMP = 1;
			public const int LOGINNEWS = 2;
		}
	}
}
