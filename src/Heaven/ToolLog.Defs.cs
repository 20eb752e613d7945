/*
 * Groups ToolLog's operation-log ids by screen, as nested constant classes and enums. Constant
 * classes fix their values, mostly counting up from 0 or 1. Enums count from 0 in declaration
 * order, so inserting a member shifts every later value. ActionKind instead carries a GameDef help
 * type.
 */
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
			/// <summary>
			/// Values jump from 29 to the 130002 range, so these ids cannot be read as one
			/// contiguous range.
			/// </summary>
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
			/// <summary>
			/// Main-story ids take 1 to 4 and side-story ids 5 to 7; message view and finish close
			/// the range at 8 and 9.
			/// </summary>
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

		/// <summary>
		/// 操作ログの種類: 画面・機能 (値は呼び出し元から読めないため順番に採番)
		/// </summary>
		public static class ActionType
		{
			/// <summary>
			/// Other takes 0 ahead of the screen entries, which run 1 to 7.
			/// </summary>
			public const int Other = 0;
			public const int PilotMainMenu = 1;
			public const int PilotMainMenuEnd = 2;
			public const int PRESENT_BOX_HISTORY = 3;
			public const int PRESENT_BOX_RECV_ALL = 4;
			public const int PRESENT_BOX_RECV_SELECT = 5;
			public const int TAP_RETURNTOP = 6;
			public const int LOAD_START_ENHANCED = 7;
		}

		/// <summary>
		/// 操作ログの種類: ギルド画面
		/// </summary>
		public enum Action
		{
			/// <summary>
			/// Enum values are implied: SCRN_CLOSE_B is 0 and SCRN_OPEN_GUILD_SEARCH is 4, so
			/// reordering changes every value.
			/// </summary>
			SCRN_CLOSE_B,
			SCRN_OPEN_MYPAGE,
			SCRN_OPEN_GUILD,
			SCRN_OPEN_GUILD_MASCOT,
			SCRN_OPEN_GUILD_SEARCH,
		}

		/// <summary>
		/// 操作ログの種類: カードコレクション
		/// </summary>
		public enum ACTION_ID
		{
			/// <summary>
			/// Implied values run 0 to 3 in this order.
			/// </summary>
			CARD_COLLECTION_BACK_BUTTON,
			CARD_COLLECTION_BUILD,
			CARD_COLLECTION_TITLE_CLICK,
			CARD_COLLECTION_UNIT_CLICK,
		}

		/// <summary>
		/// ヘルプの種類: ギルド
		/// </summary>
		public static class ActionKind
		{
			public const int GuildCreateLogHelp = GameDef.HELP_DISP_TYPE_GUILD_CREATE;
		}

		/// <summary>
		/// 操作ログの種類: ガチャ・ユニット詳細
		/// </summary>
		public static class ACTION
		{
			/// <summary>
			/// These are uint, unlike the int ids beside them; passing one where an int is wanted
			/// needs an explicit cast.
			/// </summary>
			public const uint GASYA_CPHISTORY = 0;
			public const uint GASYA_LINEUP_OPEN = 1;
			public const uint GASYA_COIN_OPEN = 2;
			public const uint GASYA_GARA_OPEN = 3;
			public const uint GASYA_OMAKE_OPEN = 4;
			public const uint GASYA_CP_OPEN = 5;
			public const uint GASYA_DRAW_ANIMATION = 6;
			public const uint GASYA_LIMITED_DRAW = 7;
			public const uint GASYA_SAKABA_DRAW = 8;
			public const uint GASYA_FRIEND_DRAW = 9;
			public const uint GASYA_EVENT_DRAW = 10;
			public const uint GASYA_PICKUP_DRAW = 11;
			public const uint UNIT_DETAIL_CLOSE = 12;
		}

		/// <summary>
		/// 操作ログの種類: ユニット詳細
		/// </summary>
		public static class ACTION_CONTROL_TYPE
		{
			public const int PILOT_CLICK_FROM_UNIT_DETAIL_WINDOW = 0;
		}

		/// <summary>
		/// 操作ログの種類: 対戦中
		/// </summary>
		public enum ActionLog
		{
			/// <summary>
			/// PvPBattleGiveUp is 0; this enum shares its name with Heaven.ActionLog, so inside
			/// ToolLog the bare name ActionLog refers to this enum.
			/// </summary>
			PvPBattleGiveUp,
		}
	}
}
