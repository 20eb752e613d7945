// ギルドで定数的に使われるものはここに記述する
public partial class GuildDef
{
	// ギルドプロフィール編集（称号）
	public const int GUILD_PROFILE_TITLE_NONE    = -1;

	// ギルドプロフィール編集（参加条件）
	public const int GUILD_PROFILE_RANK_CONDITION_NONE     = 0;
	/// <summary>
	/// Rank thresholds step by 30, from 30 up to 120. NONE here is 0, not the -1 used by the other
	/// profile groups, so 0 means no rank requirement.
	/// </summary>
	public const int GUILD_PROFILE_RANK_CONDITION_RANK_30_OVER = 30;
	public const int GUILD_PROFILE_RANK_CONDITION_RANK_60_OVER = 60;
	public const int GUILD_PROFILE_RANK_CONDITION_RANK_90_OVER = 90;
	public const int GUILD_PROFILE_RANK_CONDITION_RANK_120_OVER = 120;

	// ギルドプロフィール編集（参加方針）
	public const int GUILD_PROFILE_POLICY_NONE = -1;
	/// <summary>
	/// The policy group uses -1 for unset, so 0 is a real choice (free) and cannot also stand for
	/// "not chosen".
	/// </summary>
	public const int GUILD_PROFILE_POLICY_FREE = 0;
	public const int GUILD_PROFILE_POLICY_EVENT = 1;
	public const int GUILD_PROFILE_POLICY_SEIHA = 2;
	public const int GUILD_PROFILE_POLICY_ARENA = 3;
	public const int GUILD_PROFILE_POLICY_MULTI = 4;
	public const int GUILD_PROFILE_POLICY_CHAT = 5;

	// ギルドプロフィール編集（参加承認）
	public const int GUILD_PROFILE_APPROVE_NONE = -1;
	/// <summary>
	/// This group has the same -1/0 split: 0 means manual approval, not an unset value.
	/// </summary>
	public const int GUILD_PROFILE_APPROVE_MANUAL = 0;
	public const int GUILD_PROFILE_APPROVE_AUTO = 1;
	
	// ギルドプロフィール編集（自由に会話を許可するか）
	public const int GUILD_PROFILE_CHAT_LIMIT_NONE = -1;
	/// <summary>
	/// OFF is 0 and ON is 1, with -1 kept for unset, so treating the value as a 0/1 flag only works
	/// once NONE has been ruled out.
	/// </summary>
	public const int GUILD_PROFILE_CHAT_LIMIT_OFF = 0;
	public const int GUILD_PROFILE_CHAT_LIMIT_ON = 1;
	
	// ギルド権限
	public const int GUILD_AUTHORITY_GUEST = 0;			// 権限無し
	/// <summary>
	/// These values are identifiers, not a ranking: member is 3 while master is 1, so a
	/// greater-than test does not mean more authority.
	/// </summary>
	public const int GUILD_AUTHORITY_MASTER = 1;		// マスター
	public const int GUILD_AUTHORITY_SUB_MASTER = 2;	// サブマスター
	public const int GUILD_AUTHORITY_MEMBER = 3;		// メンバー
	
	// ギルド内定数
	public const int GUILD_SUB_MASTER_MAX_NUM = 2;		// サブマスター最大人数
	/// <summary>
	/// The sub master limit above is a count of two and is unrelated to authority code 2. The name
	/// and comment limits are character counts of 15 and 140.
	/// </summary>
	public const int GUILD_NAME_MAX_LENGTH = 15;		// ギルド名文字数制限
	public const int GUILD_COMMENT_MAX_LENGTH = 140;	// ギルド概要文字数制限
	
	// ギルドログ定数
	public const int GUILD_LOG_TYPE_CREATE = 1;			// ギルド作成
	/// <summary>
	/// Log types run from 1 to 7, and no constant in this group uses 0.
	/// </summary>
	public const int GUILD_LOG_TYPE_JOIN = 2;			// ギルド参加
	public const int GUILD_LOG_TYPE_LEAVE = 3;			// ギルド途脱
	public const int GUILD_LOG_TYPE_FIRED = 4;			// ギルド除名
	public const int GUILD_LOG_TYPE_MOVE = 5;			// ギルド移動
	public const int GUILD_LOG_TYPE_BREAK_UP = 6;		// ギルド解散
	public const int GUILD_LOG_TYPE_AUTHORITY_CHENGE= 7;// 権限変更

	// 参加申請定数
	public const int GUILD_JOIN_REQUEST_ENABLE_TIME_HOUR = 3 * 24;	// 申請の猶予時間にHour数
	
	// 参加申請
	public const int GUILD_APPROVE_STATUS_NONE = 0;			// まだ作用されてない
	/// <summary>
	/// Status 0 means the request has not been acted on yet, and 1 to 5 are outcomes.
	/// GUILD_JOIN_REQUEST_ENABLE_TIME_HOUR above works out to 3 * 24 = 72 hours.
	/// </summary>
	public const int GUILD_APPROVE_STATUS_CONFIRM = 1;		// (マスターが)承認した
	public const int GUILD_APPROVE_STATUS_AUTO_CONFIRM = 2;	// 勝手に参加承認(メンバー数も）+参加ギルド数上限達成
	public const int GUILD_APPROVE_STATUS_REJECT = 3;		// (マスターが)拒否した
	public const int GUILD_APPROVE_STATUS_CANCEL = 4;		// 解散した時
	public const int GUILD_APPROVE_STATUS_TIME_OUT = 5;		// 操作不能な状態が期限超えて続いた時
	
	// フォロー
	public const int GUILD_FOLLOW_MAX_INDEX = 10;	// フォロー可能ギルド数
	
	// ギルドキャンペーン予約
	public const int GUILD_CAMPAIGN_SCHEDULE_STATUS_WAIT	= 0;	// 予約中
	/// <summary>
	/// WAIT (0) and EXEC (1) are the live states. 2 to 4 record how a schedule stopped: it was
	/// cancelled, points ran short, or it finished.
	/// </summary>
	public const int GUILD_CAMPAIGN_SCHEDULE_STATUS_EXEC	= 1;	// 適応中
	public const int GUILD_CAMPAIGN_SCHEDULE_STATUS_CANCEL	= 2;	// B権限でキャンセルした時
	public const int GUILD_CAMPAIGN_SCHEDULE_STATUS_LACK	= 3;	// ギルドポイント不足検知時
	public const int GUILD_CAMPAIGN_SCHEDULE_STATUS_END		= 4;	// キャンペーン終了
	

	//-------------------------------------------------------------------------
	// ギルドポイント
	public const int GUILD_PT = 5;
	/// <summary>
	/// The daily cap of 50 is ten times the GUILD_PT value of 5.
	/// </summary>
	public const int GUILD_PT_DAY_MAX = 50;

	// ログ -------------------------------------------
	// デバッグ
	public const int GUILD_POINT_LOG_DEBUG = 0;


	// 獲得
	public const int GUILD_POINT_LOG_ADD_QUEST = 1;


	// 消費　即時
	public const int GUILD_POINT_LOG_SUB_SOON_EXEC = 2;
	// 消費　タイマー
	public const int GUILD_POINT_LOG_SUB_TIMER_EXEC = 3;

	// 数値変換用　ログタイプ ------------------------
	// チュートリアル
	public const int GUILD_POINT_QUEST_TYPE_TUTORIAL = 0;
	// ストーリー
	public const int GUILD_POINT_QUEST_TYPE_STORY = 1;
	// チャレンジ
	public const int GUILD_POINT_QUEST_TYPE_CHALLENGE = 2;
	// キャラクター
	public const int GUILD_POINT_QUEST_TYPE_CHARACTER = 3;
	// 曜日
	public const int GUILD_POINT_QUEST_TYPE_YOUBI = 4;
	// 東方 通常・Extra
	public const int GUILD_POINT_QUEST_TYPE_TOUHA = 5;
	// 東方 Prologue
	public const int GUILD_POINT_QUEST_TYPE_TOUHA_PROLOGUE = 6;
	// 東方 Epilogue
	public const int GUILD_POINT_QUEST_TYPE_TOUHA_EPILOGUE = 7;
	// REIDユニット
	public const int GUILD_POINT_QUEST_TYPE_RAID = 8;
	// RAIDボス
	public const int GUILD_POINT_QUEST_TYPE_RAID_BOSS = 9;
	// RAID Prologue
	public const int GUILD_POINT_QUEST_TYPE_RAID_PROLOGUE = 10;
	// RAID Epilogue
	public const int GUILD_POINT_QUEST_TYPE_RAID_EPILOGUE = 11;
	// 強襲攻略
	public const int GUILD_POINT_QUEST_TYPE_KOURIN = 12;
	// 聖杯戦争
	public const int GUILD_POINT_QUEST_TYPE_SEIHA = 13;
	// 東方クエストボーナス
	public const int GUILD_POINT_QUEST_TYPE_TOUHA_BONUS = 14;
	// RAIDクエストボーナス
	public const int GUILD_POINT_QUEST_TYPE_RAID_BONUS = 15;
	// 強襲クエストボーナス
	public const int GUILD_POINT_QUEST_TYPE_KOURIN_BONUS = 16;
	// 闘技場聖杯戦争
	public const int GUILD_POINT_QUEST_TYPE_ARENA_SEIHA = 17;
	// マルチバトル(討滅戦)
	public const int GUILD_POINT_QUEST_TYPE_MALTI_BATTLE = 18;
	
	/// <summary>
	/// Type 20 is the highest quest type, so GUILD_POINT_QUEST_TYPE_MAX below is 21, the count of
	/// types 0 through 20. If a new type is added, MAX must be raised so it stays one past the
	/// highest type.
	/// </summary>
	public const int GUILD_POINT_QUEST_TYPE_ARENA = 19;
	public const int GUILD_POINT_QUEST_TYPE_GEKITAI = 20;
	
	//-------------------------------------------------------------------------

	public const int GUILD_POINT_QUEST_TYPE_MAX = 21;	// 指定タイプの数字の最大値　※GUILD_POINT_QUEST_TYPE_～ここまで 計算用(ユーザーメッセージ表示とかで使用)
	
	//-------------------------------------------------------------------------
	
	// ギルドボタン有効無効
	public const int GUILD_BUTTON_DISABLE = 0;
	/// <summary>
	/// 0 means disabled and 1 means enabled.
	/// </summary>
	public const int GUILD_BUTTON_ENABLE = 1;
	
	// マスター以外のボタン
	public const int GUILD_JOIN_REQUEST_BUTTON_DISABLE = 0;		// 参加申請ボタンが不活性
	/// <summary>
	/// The join, follow and leave button groups each use 0 for disabled and 1 or 2 for an action. A
	/// value only has meaning within its own button group.
	/// </summary>
	public const int GUILD_JOIN_REQUEST_BUTTON_SEND_REQUEST = 1;// 参加申請する
	public const int GUILD_JOIN_REQUEST_BUTTON_ALREADY_REQUEST = 2;// 申請中
	public const int GUILD_FOLLOW_BUTTON_DISABLE = 0;			// フォローボタンが不活性
	public const int GUILD_FOLLOW_BUTTON_FOLLOW = 1;			// フォローする
	public const int GUILD_FOLLOW_BUTTON_UNFOLLOW = 2;			// 解除する
	public const int GUILD_LEAVE_BUTTON_DISABLE = 0;			// 退出ボタンが不活性
	public const int GUILD_LEAVE_BUTTON_LEAVE = 1;				// 自分が退出する
	public const int GUILD_LEAVE_BUTTON_FIRED = 2;				// マスターが除名する
	
	// マスター後引継ぎ地獄に該当しているとみなされる日数
	public const int GUILD_MASTER_CHANGE_LOGOUT_DAY = 30;
	
	// ギルドチャットのホットステータスへの移行を判定する時間と人数
	public const int GUILD_HOT_CHAT_MINUTES = 30;
	/// <summary>
	/// Both hot chat settings are 30, but one is minutes and the other a count, so they must be
	/// changed separately.
	/// </summary>
	public const int GUILD_HOT_CHAT_COUNT = 30;
	
	// ギルド検索画面のリロード間隔(minute)
	public const int GUILD_SEARCH_RELOAD_INTERVAL_MINUTES = 15;

}
