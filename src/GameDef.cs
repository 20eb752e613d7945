/// <summary>
/// Collects the game's shared integer codes as public const fields of one class that has no methods
/// or state. The codes cover languages, platforms, server data tags, banners, shop, gacha,
/// presents, card filters and sorts, ability and skill ids, rarity tables, party slots, battle
/// rules and screen states. Most groups run through consecutive integers from 0 or 1, and some end
/// with a _MAX one past the last member. Every code is a plain int, so groups overlap and the
/// compiler cannot catch a code from the wrong group. C# copies const values into each use at
/// compile time, so a changed number reaches only recompiled code.
/// </summary>
public class GameDef
{
	// Common 

    // 言語定義
    public const int LANGUAGE_JA = 0;
    /// <summary>
    /// Languages are numbered from 0, so LANGUAGE_JA is also what an int field holds when it is
    /// left at its default value.
    /// </summary>
    public const int LANGUAGE_EN = 1;

    // プラットフォーム定義
    public const int PLATFORM_NONE = 0;
    /// <summary>
    /// Platform codes 1 to 3 match STORE_APP_STORE, STORE_GOOGLE_PLAY and STORE_PSSTORE
    /// numerically, and both groups put NONE at 0. Nothing ties the two lists together, so the
    /// match holds only while both are edited in step.
    /// </summary>
    public const int PLATFORM_IOS = 1;
    public const int PLATFORM_ANDROID = 2;
    public const int PLATFORM_VITA = 3;

    //通信応答コードのエラー状態定義
    public const int RES_CODE_STATE_NONE = 0;
    /// <summary>
    /// The response-code error states are three distinct values: 0 for no error state, 1 for the
    /// dialog state and 2 for the exit state. A single int field holds exactly one of them.
    /// </summary>
    public const int RES_CODE_STATE_DIALOG = 1;
    public const int RES_CODE_STATE_EXIT = 2;

    // ON-OFF スイッチ定義
    public const int OFF = 0;
    /// <summary>
    /// OFF is 0, so an int flag left at its default reads as OFF. ON is exactly 1, so a test
    /// against ON matches only that value and not every nonzero one.
    /// </summary>
    public const int ON = 1;

    // 不正対応
    public const int INVALID_USER_CAUSE_IP_ADDRESS					= 1; 
    /// <summary>
    /// Cause codes are sparse rather than consecutive. They use 1 to 3 for general access checks,
    /// 95 to 99 for timing, name and other causes, and then a block per quest kind starting at 101,
    /// 111, 121 and 131.
    /// </summary>
    public const int INVALID_USER_CAUSE_ACCESS_COUNT				= 2; 
    public const int INVALID_USER_CAUSE_BLACKLIST_IP				= 3; 
    /// <summary>
    /// QUEST_TIME2 takes 95, one below QUEST_TIME at 96, so the numeric order of these two does not
    /// follow their names.
    /// </summary>
    public const int INVALID_USER_CAUSE_QUEST_TIME2					= 95; 
    public const int INVALID_USER_CAUSE_QUEST_TIME					= 96; 
    public const int INVALID_USER_CAUSE_TUTORIAL_TIME				= 97; 
    public const int INVALID_USER_CAUSE_NAME						= 98; 
    public const int INVALID_USER_CAUSE_OTHER						= 99; 
    /// <summary>
    /// In the SEIHA block the last digit picks the check: 1 user rank, 2 clear time, 3 team member
    /// count, 4 LEVEL_ST and 5 LEVEL_ALL. The TOUHA and ARENA_SEIHA blocks reuse the same digits,
    /// so clear time is 102, 122 and 132.
    /// </summary>
    public const int INVALID_USER_CAUSE_QUEST_SEIHA_USER_RANK		= 101;
    public const int INVALID_USER_CAUSE_QUEST_SEIHA_CLEAR_TIME		= 102;
    public const int INVALID_USER_CAUSE_QUEST_SEIHA_TEAM_IN_NUM		= 103;
    public const int INVALID_USER_CAUSE_QUEST_SEIHA_TEAM_LEVEL_ST	= 104;
    public const int INVALID_USER_CAUSE_QUEST_SEIHA_TEAM_LEVEL_ALL	= 105;
    /// <summary>
    /// The RAID block opens with a general cause at 111, which shifts every RAID check one digit
    /// later than in the other blocks. User rank is 112 here but 101, 121 and 131 elsewhere. RAID
    /// also adds USE_BP and HELP at 118 and 119, codes that the other blocks lack.
    /// </summary>
    public const int INVALID_USER_CAUSE_QUEST_RAID					= 111;
    public const int INVALID_USER_CAUSE_QUEST_RAID_USER_RANK		= 112;
    public const int INVALID_USER_CAUSE_QUEST_RAID_CLEAR_TIME		= 113;
    public const int INVALID_USER_CAUSE_QUEST_RAID_TEAM_IN_NUM		= 114;
    public const int INVALID_USER_CAUSE_QUEST_RAID_TEAM_LEVEL_ST	= 115;
    public const int INVALID_USER_CAUSE_QUEST_RAID_TEAM_LEVEL_ALL	= 116;
    public const int INVALID_USER_CAUSE_QUEST_RAID_TOKKOU_UNIT		= 117;
    public const int INVALID_USER_CAUSE_QUEST_RAID_USE_BP			= 118;
    public const int INVALID_USER_CAUSE_QUEST_RAID_HELP				= 119;
    public const int INVALID_USER_CAUSE_QUEST_TOUHA_USER_RANK		= 121;
    public const int INVALID_USER_CAUSE_QUEST_TOUHA_CLEAR_TIME		= 122;
    public const int INVALID_USER_CAUSE_QUEST_TOUHA_TEAM_IN_NUM		= 123;
    public const int INVALID_USER_CAUSE_QUEST_TOUHA_TEAM_LEVEL_ST	= 124;
    public const int INVALID_USER_CAUSE_QUEST_TOUHA_TEAM_LEVEL_ALL	= 125;
    public const int INVALID_USER_CAUSE_QUEST_TOUHA_TOKKOU_UNIT		= 126;
    /// <summary>
    /// The ARENA_SEIHA block mirrors the SEIHA block with 30 added to each code, e.g. TEAM_IN_NUM
    /// is 103 in SEIHA and 133 here.
    /// </summary>
    public const int INVALID_USER_CAUSE_QUEST_ARENA_SEIHA_USER_RANK		= 131;
    public const int INVALID_USER_CAUSE_QUEST_ARENA_SEIHA_CLEAR_TIME	= 132;
    public const int INVALID_USER_CAUSE_QUEST_ARENA_SEIHA_TEAM_IN_NUM	= 133;
    public const int INVALID_USER_CAUSE_QUEST_ARENA_SEIHA_TEAM_LEVEL_ST	= 134;
    public const int INVALID_USER_CAUSE_QUEST_ARENA_SEIHA_TEAM_LEVEL_ALL	= 135;

    /// <summary>
    /// A two-valued completion state for the drop prize set, 0 while incomplete and 1 once
    /// complete, numbered like OFF and ON.
    /// </summary>
    public const int DROP_PRIZE_NOT_COMPLETE	= 0;
    public const int DROP_PRIZE_COMPLETE		= 1;

    // STORE定義
    public const int STORE_NONE			= 0;    // 未定義
    public const int STORE_APP_STORE	= 1;    // AppStore
    public const int STORE_GOOGLE_PLAY	= 2;    // GooglePlay
	public const int STORE_PSSTORE		= 3;   // PSStore
    /// <summary>
    /// STORE_MAX is one past the last store code. An array of length 4 indexed by store code
    /// therefore has slots 0 to 3, with slot 0 left for STORE_NONE.
    /// </summary>
    public const int STORE_MAX			= 4;

	// ここまで Common

	// バナー表示タイプ
	public const int TELOP_DISP_TYPE_HOME		= 0;
	/// <summary>
	/// Telop display types have only two values. HOME is 0 here, as in BANNER_DISP_TYPE_HOME, but 1
	/// is GACHA here and EVENT among the banner display types, so the two groups cannot be swapped.
	/// </summary>
	public const int TELOP_DISP_TYPE_GACHA		= 1;

	/// <summary>
	/// Banner display types name the screen a banner belongs to and run without gaps from 0 to 13.
	/// No _MAX closes the group, so the next free code is 14.
	/// </summary>
	public const int BANNER_DISP_TYPE_HOME				= 0;
	public const int BANNER_DISP_TYPE_EVENT				= 1;
	public const int BANNER_DISP_TYPE_EVENT_WEEK		= 2;
	public const int BANNER_DISP_TYPE_EVENT_TOUHA_TOP	= 3;
	public const int BANNER_DISP_TYPE_EVENT_TOUHA_DETAIL= 4;
	public const int BANNER_DISP_TYPE_EVENT_RAID_TOP	= 5;
	public const int BANNER_DISP_TYPE_EVENT_RAID_DETAIL	= 6;
	public const int BANNER_DISP_TYPE_EVENT_KOURIN		= 7;
	public const int BANNER_DISP_TYPE_CPSHOP			= 8;
	public const int BANNER_DISP_TYPE_PILOT_CHIP_MAIN	= 9;
	public const int BANNER_DISP_TYPE_DOMINATION_MAIN	= 10;
	public const int BANNER_DISP_TYPE_DOMINATION_VS_MAIN= 11;
	public const int BANNER_DISP_TYPE_EVENT_GEKITAI_TOP	= 12;
	public const int BANNER_DISP_TYPE_LAUNCHER			= 13;


	/// <summary>
	/// Banner action types run without gaps from 0 to 27. NONE is 0, so an action field left at its
	/// default reads as NONE.
	/// </summary>
	public const int BANNER_ACTION_TYPE_NONE					= 0;
	public const int BANNER_ACTION_TYPE_QUEST_STORY				= 1;
	public const int BANNER_ACTION_TYPE_QUEST_CHALLENGE			= 2;
	public const int BANNER_ACTION_TYPE_QUEST_CHARACTER			= 3;
	public const int BANNER_ACTION_TYPE_QUEST_EVENT				= 4;
	public const int BANNER_ACTION_TYPE_UNIT_TOP				= 5;
	public const int BANNER_ACTION_TYPE_UNIT_COMBINE			= 6;
	public const int BANNER_ACTION_TYPE_UNIT_REMODEL			= 7;
	public const int BANNER_ACTION_TYPE_UNIT_DEVELOP			= 8;
	/// <summary>
	/// The GASHA actions are split over two runs, 9 to 12 and 22 to 25. A test for any gacha action
	/// therefore needs both ranges rather than one.
	/// </summary>
	public const int BANNER_ACTION_TYPE_GASHA_CP				= 9;
	public const int BANNER_ACTION_TYPE_GASHA_FRIEND			= 10;
	public const int BANNER_ACTION_TYPE_GASHA_TICKET			= 11;
	public const int BANNER_ACTION_TYPE_GASHA_EVENT				= 12;
	public const int BANNER_ACTION_TYPE_SHOP					= 13;
	public const int BANNER_ACTION_TYPE_URL						= 14;
	public const int BANNER_ACTION_TYPE_EVENT_TOUHA				= 15;
	public const int BANNER_ACTION_TYPE_EVENT_TOUHA_DETAIL		= 16;
	public const int BANNER_ACTION_TYPE_EVENT_RAID				= 17;
	public const int BANNER_ACTION_TYPE_EVENT_RAID_DETAIL		= 18;
	public const int BANNER_ACTION_TYPE_WEBVIEW					= 19;
	public const int BANNER_ACTION_TYPE_INVITE					= 20;
	public const int BANNER_ACTION_TYPE_QUESTIONNAIRE			= 21;
	public const int BANNER_ACTION_TYPE_GASHA_ZCHIP_UNIT		= 22;
	public const int BANNER_ACTION_TYPE_GASHA_ZCHIP_ITEM		= 23;
	public const int BANNER_ACTION_TYPE_GASHA_ECHIP_UNIT		= 24;
	public const int BANNER_ACTION_TYPE_GASHA_ECHIP_ITEM		= 25;
	public const int BANNER_ACTION_TYPE_TWITTER_CAMPAIGN		= 26;
	public const int BANNER_ACTION_TYPE_QUEST_WEEK				= 27;

	/// <summary>
	/// Unlike the small action and display codes, this is an id. It lies far above their 0 to 27
	/// range, so it cannot be mistaken for one of them when both share an int.
	/// </summary>
	public const int BANNER_ID_RAID	= 700000;

    // 通信コードタイプ・通信コードの末尾タグ定義
    public const int RES_TYPE_NONE					= -1;
    /// <summary>
    /// Response type tags start at -1 for none, which keeps 0 as a real tag. The tags then run
    /// without gaps to 21, twenty-two in all, with no closing _MAX.
    /// </summary>
    public const int RES_TYPE_USER_DATA				= 0;    // ユーザーデータ
    public const int RES_TYPE_CARD_LIST				= 1;    // カードリスト
    public const int RES_TYPE_ITEM_LIST				= 2;    // アイテムリスト
    public const int RES_TYPE_FRIEND_LIST			= 3;    // フレンドリスト
    public const int RES_TYPE_PLACE_LIST			= 4;    // 配置リスト
    public const int RES_TYPE_QUEST_STORY_LIST		= 5;    // ストーリークエストリスト
    public const int RES_TYPE_QUEST_CHALLENGE_LIST	= 6;    // チャレンジクエストリスト
    public const int RES_TYPE_QUEST_CHARACTER_LIST	= 7;    // キャラクタークエストリスト
    public const int RES_TYPE_QUEST_EVENT_LIST		= 8;    // イベントクエストリスト
    public const int RES_TYPE_HELP_LIST				= 9;    // ヘルプリスト
    public const int RES_TYPE_FRIEND_OFFERED_LIST	= 10;   // フレンド関連のリクエスト・オファーリストリスト
    public const int RES_TYPE_RAID_BOSS_LIST		= 11;   // レイドのボスリスト
    public const int RES_TYPE_GET_CARD_ID			= 12;   // 取得したカードID（主にガチャ時に返却）
    public const int RES_TYPE_TMP_DATA				= 13;   // 一時的に呼び出したデータ
    public const int RES_TYPE_PRESENT_LIST			= 14;   // プレゼントリスト
    public const int RES_TYPE_GAME_DATA				= 15;   // ゲームデータ(PVPセットデータ以外)
    public const int RES_TYPE_STONE_CNT				= 16;   // 錬成石数
    public const int RES_TYPE_EVENT_PLACE_LIST		= 17;   // 配置リスト（イベント便）
    public const int RES_TYPE_EVENT_USER_DATA		= 18;   // ユーザーデータ（イベント便）
    public const int RES_TYPE_RAID_USER_DATA		= 19;   // ユーザーデータ（レイド便）
    public const int RES_TYPE_USER_PARAM			= 20;   // 所持パラメータ
    public const int RES_TYPE_USER_DECK				= 21;   // デッキ

    // 処理タイプ定義
    public const int RES_PROC_REPLACE = 0;
    /// <summary>
    /// The processing modes are four distinct codes, 0 to 3. REPLACE is 0, so a mode field left at
    /// its default reads as REPLACE.
    /// </summary>
    public const int RES_PROC_OVERRIDE = 1;
    public const int RES_PROC_APPEND = 2;
    public const int RES_PROC_REMOVE = 3;

    //--------------------------------------------------

    public const int PRESENT_BOX_MAX_SIZE			= 200;
    public const int PRESENT_BOX_HISTORY_MAX_SIZE	= 200;
    public const int PRESENT_RECV_MAX_SIZE			= 200;

    /// <summary>
    /// The bulk-receive modes use 0 for nothing and 1 for everything. Codes 2 to 9 each select one
    /// category, and the numbering carries no grouping beyond that.
    /// </summary>
    public const int PRESENT_ALL_RECV_NONE = 0;
    public const int PRESENT_ALL_RECV_ALL = 1;
    public const int PRESENT_ALL_RECV_UNIT_ALL = 2;
    public const int PRESENT_ALL_RECV_PARTS_ALL = 3;
    public const int PRESENT_ALL_RECV_MATERIAL_ALL = 4;
    public const int PRESENT_ALL_RECV_ITEM_ALL = 5;
    public const int PRESENT_ALL_RECV_PILOT_CHIP = 6;
    public const int PRESENT_ALL_RECV_VPARTS_ALL = 7;
    public const int PRESENT_ALL_RECV_SHIP_ALL = 8;
    public const int PRESENT_ALL_RECV_SUPPORT_ALL = 9;

    // カードリストフィルターフラグ
    public const int CARD_LIST_FILTER_ALL = 0;
    /// <summary>
    /// Card list filters run 0 to 9, with ALL at 0, so a filter field left at its default reads as
    /// ALL. TEAM at 7 and NOT_TEAM at 8 are the two halves of one split.
    /// </summary>
    public const int CARD_LIST_FILTER_UNIT = 1;
    public const int CARD_LIST_FILTER_UNIT_FIGHTER = 2;
    public const int CARD_LIST_FILTER_UNIT_SHOOTER = 3;
    public const int CARD_LIST_FILTER_SHIP = 4;
    public const int CARD_LIST_FILTER_SUPPORT = 5;
    public const int CARD_LIST_FILTER_UNIT_SUPPORT = 6;
    public const int CARD_LIST_FILTER_TEAM = 7;
    public const int CARD_LIST_FILTER_NOT_TEAM = 8;
    public const int CARD_LIST_FILTER_EVOLUTION = 9;
    // カードリストソートフラグ
    public const int CARD_LIST_SORT_NONE = 0;
    /// <summary>
    /// Sort orders come in pairs: each key's HIGH order is odd and its LOW order is the next even
    /// number, e.g. HP_HIGH 9 and HP_LOW 10. Flipping direction is therefore a step of one, and
    /// every HIGH code satisfies code % 2 == 1. The pattern holds for every pair from 1/2 to 47/48.
    /// </summary>
    public const int CARD_LIST_SORT_GET_NEW_ORDER = 1;
    public const int CARD_LIST_SORT_GET_OLD_ORDER = 2;
    public const int CARD_LIST_SORT_RARITY_HIGH_ORDER = 3;
    public const int CARD_LIST_SORT_RARITY_LOW_ORDER = 4;
    public const int CARD_LIST_SORT_LEVEL_HIGH_ORDER = 5;
    public const int CARD_LIST_SORT_LEVEL_LOW_ORDER = 6;
    public const int CARD_LIST_SORT_TOTAL_HIGH_ORDER = 7;
    public const int CARD_LIST_SORT_TOTAL_LOW_ORDER = 8;
    public const int CARD_LIST_SORT_HP_HIGH_ORDER = 9;
    public const int CARD_LIST_SORT_HP_LOW_ORDER = 10;
    public const int CARD_LIST_SORT_ATK_HIGH_ORDER = 11;
    public const int CARD_LIST_SORT_ATK_LOW_ORDER = 12;
    public const int CARD_LIST_SORT_DEF_HIGH_ORDER = 13;
    public const int CARD_LIST_SORT_DEF_LOW_ORDER = 14;
    public const int CARD_LIST_SORT_AGI_HIGH_ORDER = 15;
    public const int CARD_LIST_SORT_AGI_LOW_ORDER = 16;
    public const int CARD_LIST_SORT_COST_HIGH_ORDER = 17;
    public const int CARD_LIST_SORT_COST_LOW_ORDER = 18;

    /// <summary>
    /// The VS keys, 19 to 46, repeat the base stats with a VS prefix. They also add move, critical,
    /// resist, hit, avoid, guard and kill keys, which have no non-VS counterpart.
    /// </summary>
    public const int CARD_LIST_SORT_VS_TOTAL_HIGH_ORDER		= 19;
    public const int CARD_LIST_SORT_VS_TOTAL_LOW_ORDER		= 20;
    public const int CARD_LIST_SORT_VS_HP_HIGH_ORDER		= 21;
    public const int CARD_LIST_SORT_VS_HP_LOW_ORDER			= 22;
    public const int CARD_LIST_SORT_VS_ATK_HIGH_ORDER		= 23;
    public const int CARD_LIST_SORT_VS_ATK_LOW_ORDER		= 24;
    public const int CARD_LIST_SORT_VS_DEF_HIGH_ORDER		= 25;
    public const int CARD_LIST_SORT_VS_DEF_LOW_ORDER		= 26;
    public const int CARD_LIST_SORT_VS_AGI_HIGH_ORDER		= 27;
    public const int CARD_LIST_SORT_VS_AGI_LOW_ORDER		= 28;
    public const int CARD_LIST_SORT_VS_MOVE_HIGH_ORDER		= 29;
    public const int CARD_LIST_SORT_VS_MOVE_LOW_ORDER		= 30;
    public const int CARD_LIST_SORT_VS_CRT_RATE_HIGH_ORDER	= 31;
    public const int CARD_LIST_SORT_VS_CRT_RATE_LOW_ORDER	= 32;
    public const int CARD_LIST_SORT_VS_CRT_DMG_HIGH_ORDER	= 33;
    public const int CARD_LIST_SORT_VS_CRT_DMG_LOW_ORDER	= 34;
    public const int CARD_LIST_SORT_VS_RESIST_GRANT_HIGH_ORDER	= 35;
    public const int CARD_LIST_SORT_VS_RESIST_GRANT_LOW_ORDER	= 36;
    public const int CARD_LIST_SORT_VS_RESIST_RATE_HIGH_ORDER	= 37;
    public const int CARD_LIST_SORT_VS_RESIST_RATE_LOW_ORDER	= 38;
    public const int CARD_LIST_SORT_VS_HIT_RATE_HIGH_ORDER	= 39;
    public const int CARD_LIST_SORT_VS_HIT_RATE_LOW_ORDER	= 40;
    public const int CARD_LIST_SORT_VS_AVOID_HIGH_ORDER		= 41;
    public const int CARD_LIST_SORT_VS_AVOID_LOW_ORDER		= 42;
    public const int CARD_LIST_SORT_VS_GUARD_HIGH_ORDER		= 43;
    public const int CARD_LIST_SORT_VS_GUARD_LOW_ORDER		= 44;
    public const int CARD_LIST_SORT_VS_KILL_HIGH_ORDER		= 45;
    public const int CARD_LIST_SORT_VS_KILL_LOW_ORDER		= 46;

    public const int CARD_LIST_SORT_PRANK_HIGH_ORDER		= 47;
    public const int CARD_LIST_SORT_PRANK_LOW_ORDER			= 48;

    // パーツマスター
    public const int PARTS_LIST_FILTER_ALL				= 0;
    /// <summary>
    /// Parts filters pair each stat as UP on an odd code and DOWN on the next even code, e.g.
    /// ATK_UP 3 and ATK_DOWN 4, up to MOVE_SPEED at 9 and 10. MULTIPLE_EFFECT 11 and OTHER 12 fall
    /// outside the pairing.
    /// </summary>
    public const int PARTS_LIST_FILTER_HP_UP			= 1;
    public const int PARTS_LIST_FILTER_HP_DOWN			= 2;
    public const int PARTS_LIST_FILTER_ATK_UP			= 3;
    public const int PARTS_LIST_FILTER_ATK_DOWN			= 4;
    public const int PARTS_LIST_FILTER_DEF_UP			= 5;
    public const int PARTS_LIST_FILTER_DEF_DOWN			= 6;
    public const int PARTS_LIST_FILTER_AGI_UP			= 7;
    public const int PARTS_LIST_FILTER_AGI_DOWN			= 8;
    public const int PARTS_LIST_FILTER_MOVE_SPEED_UP	= 9;
    public const int PARTS_LIST_FILTER_MOVE_SPEED_DOWN  = 10;
    public const int PARTS_LIST_FILTER_MULTIPLE_EFFECT	= 11;
    public const int PARTS_LIST_FILTER_OTHER			= 12;

    /// <summary>
    /// Parts types start at 1 and have no 0 member, so a parts type left at 0 matches none of these
    /// five codes.
    /// </summary>
    public const int PARTS_TYPE_ATTACK		= 1;
    public const int PARTS_TYPE_DEFENCE		= 2;
    public const int PARTS_TYPE_MOBILITY	= 3;
    public const int PARTS_TYPE_HP			= 4;
    public const int PARTS_TYPE_SPECIAL		= 5;

    public const int PARTS_COST_MAX = 6;

    //--------------------------------------------------

	// フィニッシュタイプ
	// 20190306 パススキル導入でUIを入れ替える必要があるので一旦こちらの定義を活かす
    public const int FINISH_TYPE_NONE					= 0;
    /// <summary>
    /// Finish types run from 1 to 21 after NONE at 0. Melee, shooting and buff kinds are mixed
    /// rather than grouped, so a test for one kind must list codes one by one. For example,
    /// STATUS_UP is 14, while its area, all and others variants are 19 to 21.
    /// </summary>
    public const int FINISH_TYPE_ATTACK_NORMAL			= 1;        // 強制移動付きの通常近接攻撃
    public const int FINISH_TYPE_ATTACK_FRONT_AREA		= 2;        // 3マス近接攻撃
    public const int FINISH_TYPE_ATTACK_FUNNEL			= 3;        // ファンネル攻撃
    public const int FINISH_TYPE_ATTACK_BLOCK_AREA_EFFECT = 4;      // ブロック接触型攻撃(エフェクト)
    public const int FINISH_TYPE_ATTACK_BLOCK_AREA_MOTION = 5;      // ブロック接触型攻撃(機体モーション)
    public const int FINISH_TYPE_SHOOT_NORMAL			= 6;        // 直線射撃
    public const int FINISH_TYPE_BARRIER_ALL			= 7;        // 全体バフ
    public const int FINISH_TYPE_ATTACK_RANBU			= 8;        // 乱舞攻撃
    public const int FINISH_TYPE_ATTACK_RANDOM_GRID		= 9;        // 範囲一体攻撃
    public const int FINISH_TYPE_ATTACK_DASH			= 10;       // 移動攻撃
    public const int FINISH_TYPE_SHOOT_RANBU			= 11;       // 乱射
    public const int FINISH_TYPE_ATTACK_NAGE			= 12;       // 投げ攻撃
    public const int FINISH_TYPE_ATTACK_NAGE_AROUND		= 13;       // 周囲投げ攻撃
    public const int FINISH_TYPE_STATUS_UP				= 14;       // 自分ステータスアップ
    public const int FINISH_TYPE_ATTACK_AREA_DAMAGE		= 15;       // 周辺ダメージ
    public const int FINISH_TYPE_ATTACK_DASH_RANBU		= 16;       // 移動乱舞
    public const int FINISH_TYPE_SHOOT_RANBU_MOTION		= 17;       // 乱射(モーション)
    public const int FINISH_TYPE_ATTACK_BOMB_AREA		= 18;       // 爆撃
    public const int FINISH_TYPE_STATUS_UP_AREA			= 19;       // ステータスアップ(範囲)
    public const int FINISH_TYPE_STATUS_UP_ALL			= 20;       // ステータスアップ(全体)
    public const int FINISH_TYPE_STATUS_UP_AREA_OTHERS	= 21;       // ステータスアップ(範囲 他者)

    //--------------------------------------------------

	// マインドタイプ
    public const int MIND_TYPE_NONE				= 0;
    /// <summary>
    /// Mind types run from 0 to 6. SUPPORT_WEAK at 6 follows the two debuff codes, so the support
    /// codes are 1 to 3 plus 6 rather than one run.
    /// </summary>
    public const int MIND_TYPE_SUPPORT_OWN		= 1;	// マインド・自己バフ
    public const int MIND_TYPE_SUPPORT_AREA		= 2;	// マインド・エリアバフ
    public const int MIND_TYPE_SUPPORT_ALL		= 3;	// マインド・全体バフ
    public const int MIND_TYPE_DEBUFF_AREA		= 4;	// マインド・エネミーデバフ(周囲)
    public const int MIND_TYPE_DEBUFF_ALL		= 5;	// マインド・エネミーデバフ(全体)
    public const int MIND_TYPE_SUPPORT_WEAK		= 6;	// マインド・HP中回復

    //--------------------------------------------------

	// アビリティタイプ
    public const int ABILITY_TYPE_NONE						= 0;
    /// <summary>
    /// Ability type ids run without gaps from NONE at 0 to 170. Many conditions come as a base,
    /// _ALL and _OTHERS form on three consecutive codes, e.g. SPECIFIC_STAGE 9, SPECIFIC_STAGE_ALL
    /// 10 and SPECIFIC_STAGE_OTHERS 11.
    /// </summary>
    public const int ABILITY_TYPE_PARAM_UP_ALWAYS			= 1;    // 常時発動ステータスアップ
    public const int ABILITY_TYPE_PARAM_UP_ALWAYS_ALL		= 2;    // 常時発動ステータスアップ
    public const int ABILITY_TYPE_PARAM_UP_ALWAYS_OTHERS	= 3;    // 指定ユニット
    public const int ABILITY_TYPE_PARAM_UP_HP_UPPER			= 4;    // HP閾値以上
    public const int ABILITY_TYPE_PARAM_UP_HP_UNDER			= 5;    // HP閾値以下
    public const int ABILITY_TYPE_PARAM_UP_BOSS_WAVE		= 6;    // 特定ウェーブ
    public const int ABILITY_TYPE_PARAM_UP_BOSS_WAVE_ALL	= 7;    // 特定ウェーブ
    public const int ABILITY_TYPE_PARAM_UP_BOSS_WAVE_OTHERS	= 8;    // 指定ユニット@特定ウェーブ
    public const int ABILITY_TYPE_PARAM_UP_SPECIFIC_STAGE	= 9;    // 特定ステージ
    public const int ABILITY_TYPE_PARAM_UP_SPECIFIC_STAGE_ALL	= 10;    // 特定ステージ
    public const int ABILITY_TYPE_PARAM_UP_SPECIFIC_STAGE_OTHERS= 11;    // 指定ユニット@特定ステージ
    public const int ABILITY_TYPE_PARAM_UP_SPECIFIC_FIELD		= 12;    // 特定フィールド
    public const int ABILITY_TYPE_PARAM_UP_SPECIFIC_FIELD_ALL	= 13;   // 全体バフ
    public const int ABILITY_TYPE_PARAM_UP_SPECIFIC_FIELD_OTHERS= 14;   // 指定ユニット
    public const int ABILITY_TYPE_PARAM_UP_SPECIFIC_JOB			= 15;    // 特定職業
    public const int ABILITY_TYPE_PARAM_UP_SPECIFIC_JOB_ALL		= 16;    // 特定職業
    public const int ABILITY_TYPE_PARAM_UP_SPECIFIC_JOB_OTHERS	= 17;    // 指定ユニット
    public const int ABILITY_TYPE_PARAM_UP_SHIP_HP_UPPER		= 18;    // 母艦HP閾値以上
    public const int ABILITY_TYPE_PARAM_UP_SHIP_HP_UPPER_ALL	= 19;
    public const int ABILITY_TYPE_PARAM_UP_SHIP_HP_UNDER		= 20;    // 母艦HP閾値以下
    public const int ABILITY_TYPE_PARAM_UP_SHIP_HP_UNDER_ALL	= 21;
    public const int ABILITY_TYPE_PARAM_UP_HANGER				= 22;   // 格納数
    public const int ABILITY_TYPE_PARAM_UP_PLAYER_AREA			= 23;   // エリア(プレイヤー軍)
    public const int ABILITY_TYPE_PARAM_UP_PLAYER_AREA_ALL		= 24;   // エリア(プレイヤー軍)
    public const int ABILITY_TYPE_PARAM_UP_ENEMY_AREA			= 25;	// エリア(エネミー軍)
    public const int ABILITY_TYPE_PARAM_UP_ENEMY_AREA_ALL		= 26;	// エリア(エネミー軍)
    public const int ABILITY_TYPE_PARAM_UP_DEAD					= 27;   // ユニット撃破時
    public const int ABILITY_TYPE_DAMAGE_UP_SPECIFIC_EVENT		= 28;
    public const int ABILITY_TYPE_DAMAGE_UP_BOSS				= 29;

    // ここから
    public const int ABILITY_TYPE_DAMAGE_UP_ATTRIBUTE = 30; // 特定属性(キャラ指定)
    /// <summary>
    /// Numbering continues straight on from 29 through DAMAGE_UP_ATTRIBUTE at 30, so the codes
    /// below share one id space with the ones above.
    /// </summary>
    public const int ABILITY_TYPE_REGIST_UP_ALWAYS = 31; // 常時発動ステータスアップ(耐性)
    public const int ABILITY_TYPE_REGIST_UP_HP_UNDER = 32; // HP閾値以下(耐性)
    public const int ABILITY_TYPE_UNIQUE_SKILL_ALWAYS = 33; // 必殺技条件付加(常時)
    public const int ABILITY_TYPE_UNIQUE_SKILL_HP_UPPER = 34; // 必殺技条件付加(HP閾値以上)
    public const int ABILITY_TYPE_UNIQUE_SKILL_HP_UNDER = 35; // 必殺技条件付加(HP閾値以下)
    public const int ABILITY_TYPE_ABNORMAL_ATTACK_ALWAYS = 36; // 攻撃時異常付加(常時)
    public const int ABILITY_TYPE_ABNORMAL_ATTACK_HP_UPPER = 37; // 攻撃時異常付加(HP閾値以上)
    public const int ABILITY_TYPE_ABNORMAL_ATTACK_HP_UNDER = 38; // 攻撃時異常付加(HP閾値以下)
    public const int ABILITY_TYPE_ABNORMAL_ATTACK_CRITICAL = 39; // 攻撃時異常付加(クリティカル時)
    /// <summary>
    /// HEAL_WAVE_START 40, _ALL 41 and _WEAK 42 follow the same base, all and narrower-target
    /// pattern as PARAM_UP_TURN_START at 92 to 94.
    /// </summary>
    public const int ABILITY_TYPE_HEAL_WAVE_START = 40; // WAVE開始時回復
    public const int ABILITY_TYPE_HEAL_WAVE_START_ALL = 41; // WAVE開始時回復
    public const int ABILITY_TYPE_HEAL_WAVE_START_WEAK = 42; // WAVE開始時回復
    public const int ABILITY_TYPE_REGENERATE = 43; // 毎ターン回復
    public const int ABILITY_TYPE_PARAM_ADD_KILL = 44; // 撃破時ステータスアップ
    public const int ABILITY_TYPE_PARAM_ADD_WAVE_START = 45; // WAVE開始時ステータスアップ
    public const int ABILITY_TYPE_PARAM_ADD_WAVE_START_ALL = 46; // WAVE開始時ステータスアップ
    public const int ABILITY_TYPE_PARAM_ADD_HIT = 47; // 攻撃時ステータスアップ
    public const int ABILITY_TYPE_PARAM_ADD_DAMAGED = 48; // 被攻撃時ステータスアップ
    public const int ABILITY_TYPE_PARAM_ADD_FRIEND_DEAD = 49; // 味方ユニット撃破時ステータスアップ
    public const int ABILITY_TYPE_PARAM_UP_ABNORMAL = 50; // 自身が異常状態時ステータスアップ
    public const int ABILITY_TYPE_DAMAGE_UP_ABNORMAL_ENEMY = 51; // 異常状態のエネミーへダメージアップ
    public const int ABILITY_TYPE_SKILL_DAMAGE_UP = 52; // スキルダメージアップ
    public const int ABILITY_TYPE_SKILL_TIME_ADD = 53; // 戦闘終了時+スキル発動時間延長
    public const int ABILITY_TYPE_SKILL_ADD_ABNORMAL = 54; // 戦闘終了時スキル発動時間延長+異常付加
    public const int ABILITY_TYPE_SKILL_CHANGE_COST = 55; // 戦闘終了時スキル発動時間延長+コストチェンジ
    public const int ABILITY_TYPE_MANA_STARTUP = 56; // 初期MP分布比率変更
    public const int ABILITY_TYPE_MANA_GET_RATE_UP_OWN = 57; // MP上昇率アップ（自身のみ）
    public const int ABILITY_TYPE_MANA_GET_RATE_UP_ALMIGHTY = 58; // MP上昇率アップ（無属性）
    public const int ABILITY_TYPE_GUARD_RATE_CHANGE = 59; // ガード発動確率変更
    public const int ABILITY_TYPE_SHIP_HEAL_UP_PLAYER_AREA = 60; // 戦艦回復量UP(自軍周囲 ※今は使われてない)
    public const int ABILITY_TYPE_SHIP_HANGER_HEAL_UP = 61; // ユニット回復時の戦艦回復量アップ
    public const int ABILITY_TYPE_SHIP_MANA_TIME_SUB = 62; // 戦艦SP奥義ゲージ減少時間短縮
    public const int ABILITY_TYPE_BARRIER_ALWAYS = 63; // バフ無効発動（常時）
    public const int ABILITY_TYPE_BARRIER_HP_UPPER = 64; // バフ無効発動(HP閾値以上)
    public const int ABILITY_TYPE_BARRIER_HP_UNDER = 65; // バフ無効発動(HP閾値以下)
    public const int ABILITY_TYPE_DAMAGE_UP_SHIP = 66; // 戦艦へのダメージ上昇
    public const int ABILITY_TYPE_GOLD_UP = 67; // クエスト報酬ゴールドアップ
    public const int ABILITY_TYPE_EXP_UP = 68; // 経験値アップ
    public const int ABILITY_TYPE_TREASURE_UP = 69; // お宝アップ
    public const int ABILITY_TYPE_AWAKE_PARAM_HP_UNDER = 70;	// 覚醒時ステータスアップ(HP閾値以下)
    public const int ABILITY_TYPE_AWAKE_PARAM_SHIP_UNDER = 71; // 覚醒時ステータスアップ(戦艦HP閾値以下)
    public const int ABILITY_TYPE_AWAKE_PARAM_KILL = 72; // 覚醒時ステータスアップ(撃破時)
    public const int ABILITY_TYPE_AWAKE_ABNORMAL_ATTACK_HP_UNDER = 73; // 覚醒時攻撃時異常付加(HP以下)
    public const int ABILITY_TYPE_PARAM_UP_ACTIVE = 74; // 特定レベルでのステータスアップ
    public const int ABILITY_TYPE_TOUHA_BONUS = 75; // 東京防衛ランキング人数分ステータスアップ
    public const int ABILITY_TYPE_ATTACK_DAMAGE_SPECIFIC_TYPE = 76; // 通常攻撃と属性があったときに属性側優先
    public const int ABILITY_TYPE_DEFENCE_DAMAGE_SPECIFIC_TYPE = 77; // 受けるダメージアビリティが複数ある場合、属性に一致している方を優先する
    public const int ABILITY_TYPE_DEFENCE_DAMAGE_ATTRIBUTE = 78; // 属性に対する耐性
    public const int ABILITY_TYPE_GUARD_GENERATE_CHANGE = 79; // ガード時、生成マナを変動
    public const int ABILITY_TYPE_ANTI_MULTI_HIT = 80; // マルチヒット攻撃を受けるダメージ(アビリティなし操縦者ボーナスあり)
    public const int ABILITY_TYPE_PARAM_UP_TIME = 81;//特定時間で能力アップ
    public const int ABILITY_TYPE_ATTACK_ACTIVE = 82;//特定時間で攻撃アップ
    public const int ABILITY_TYPE_CRITICAL_ACTIVE = 83;//特定時間でクリアカル発生
    public const int ABILITY_TYPE_SKILL_ACTIVE = 84;//特定時間でスキル発動
    public const int ABILITY_TYPE_SKILL_CRITICAL_ACTIVE = 85;//特定時間でスキルクリアカル発生
    public const int ABILITY_TYPE_AVOID_ACTIVE = 86;//特定時間でアビリティ回避
    public const int ABILITY_TYPE_GUARD_ACTIVE = 87;//特定時間でガード発生
    public const int ABILITY_TYPE_PARAM_ADD_AVOID = 88;//アビリティ回避成功時ステータスアップ
    public const int ABILITY_TYPE_PARAM_ADD_GUARD = 89;//ガード成功時ステータスアップ
    public const int ABILITY_TYPE_DAMAGE_UP_ENEMY_HP_UPPER = 90;//エネミーHP閾値以上のエネミーに対してダメージアップ
    public const int ABILITY_TYPE_DAMAGE_UP_ENEMY_HP_UNDER = 91;//エネミーHP閾値以下のエネミーに対してダメージアップ
    public const int ABILITY_TYPE_PARAM_UP_TURN_START = 92;//ターン開始時ステータスアップ
    public const int ABILITY_TYPE_PARAM_UP_TURN_START_ALL = 93;//ターン開始時ステータスアップ
    public const int ABILITY_TYPE_PARAM_UP_TURN_START_WEAK = 94;//ターン開始時ステータスアップ（指定対象）
    public const int ABILITY_TYPE_START_MOVE_GAUGE = 95;//バトル開始時移動力最大値固定
    public const int ABILITY_TYPE_RAID_BONUS = 96;//レイドボーナス
    public const int ABILITY_TYPE_KOURIN_BONUS = 97;//コウリンボーナス
    /// <summary>
    /// The REGIST_UP codes are scattered: 31 and 32 near the start, 98 to 103 with _ALL and single
    /// forms interleaved, and 160 and 161 for titles. A test for every resistance ability must list
    /// all of them.
    /// </summary>
    public const int ABILITY_TYPE_REGIST_UP_ALWAYS_ALL = 98;//常時耐性アップ(全体)
    public const int ABILITY_TYPE_REGIST_UP_HP_UNDER_ALL = 99;//HP閾値以下耐性アップボーナス(全体)
    public const int ABILITY_TYPE_REGIST_UP_HP_UPPER_ALL = 100;//HP閾値以上耐性アップボーナス(全体)
    public const int ABILITY_TYPE_REGIST_UP_BOSS_WAVE_ALL = 101;//特定ウェーブ耐性アップ(全体)
    public const int ABILITY_TYPE_REGIST_UP_BOSS_WAVE = 102;//特定ウェーブ耐性アップ
    public const int ABILITY_TYPE_REGIST_UP_HP_UPPER = 103;//HP閾値以上耐性アップボーナス
    /// <summary>
    /// Damage-up codes 104 to 107 and param-up codes 108 to 111 cover the same four states in the
    /// same order. A state's param-up code is therefore its damage-up code plus four, e.g. poison
    /// is 105 and 109.
    /// </summary>
    public const int ABILITY_TYPE_DAMAGE_UP_PARALYZE_ENEMY = 104;//麻痺状態のエネミーに対してダメージアップ
    public const int ABILITY_TYPE_DAMAGE_UP_POISON_ENEMY = 105;//毒状態のエネミーに対してダメージアップ
    public const int ABILITY_TYPE_DAMAGE_UP_BLIND_ENEMY = 106;//盲目状態のエネミーに対してダメージアップ
    public const int ABILITY_TYPE_DAMAGE_UP_SLOW_ENEMY = 107;//減速状態のエネミーに対してダメージアップ
    public const int ABILITY_TYPE_PARAM_UP_PARALYZE = 108;//麻痺状態で能力アップ
    public const int ABILITY_TYPE_PARAM_UP_POISON = 109;//毒状態で能力アップ
    public const int ABILITY_TYPE_PARAM_UP_BLIND = 110;//盲目状態で能力アップ
    public const int ABILITY_TYPE_PARAM_UP_SLOW = 111;//減速状態で能力アップ
    public const int ABILITY_TYPE_PARAM_ADD_AVOIDED = 112;//避けられている能力アップ
    public const int ABILITY_TYPE_PARAM_ADD_GUARDED = 113;//ガードされている能力アップ
    public const int ABILITY_TYPE_PARAM_ADD_SKILL_USE = 114;//スキルを使用している能力アップ
    public const int ABILITY_TYPE_PARAM_ADD_SKILL_DAMAGED = 115;//スキルで被ダメージしている能力アップ
    public const int ABILITY_TYPE_REFLECT_DAMAGE = 116;//ダメージ反射
    public const int ABILITY_TYPE_PARAM_UP_SPECIFIC_JOB_ENEMY = 117;//エネミー特定職業で能力アップ
    public const int ABILITY_TYPE_GUARD_COUNTER_ATTACK = 118;//ガード時の反撃
    public const int ABILITY_TYPE_REFLECT_SKILL_DAMAGE = 119;//スキルダメージ反射
    public const int ABILITY_TYPE_PARAM_UP_CORE_UPPER = 120;//コア数により攻撃力変動
    /// <summary>
    /// The GEKITAI phase abilities occupy 121 to 125 in phase order: battle start, player turn,
    /// enemy turn, turn end and result.
    /// </summary>
    public const int ABILITY_TYPE_GEKITAI_BATTLE_PHASE = 121;//撃退戦開始直後のフェーズアビリティ
    public const int ABILITY_TYPE_GEKITAI_BATTLE_TURN_PLAYER = 122;//撃退戦ターンごとのフェーズアビリティ（プレイヤー軍）
    public const int ABILITY_TYPE_GEKITAI_BATTLE_TURN_ENEMY = 123;//撃退戦ターンごとのフェーズアビリティ（エネミー軍）
    public const int ABILITY_TYPE_GEKITAI_BATTLE_TURN_END = 124;//撃退戦ターン終了時のフェーズアビリティ
    public const int ABILITY_TYPE_GEKITAI_BATTLE_RESULT = 125;//撃退戦終了時のフェーズアビリティ
    public const int ABILITY_TYPE_PARAM_UP_SPECIFIC_ABILITY_NULL = 126;//アビリティ無しで能力アップ
    public const int ABILITY_TYPE_AVOID_COUNTER_ATTACK = 127;//アビリティ回避成功時の反撃
    public const int ABILITY_TYPE_PARAM_UP_NUMBER_OF_ALLIES = 128;//自軍ユニットの数により能力アップ
    public const int ABILITY_TYPE_PARAM_UP_NUMBER_OF_ALLIES_FIELD = 129;//同じフィールド自軍ユニットの数により能力アップ
    public const int ABILITY_TYPE_ABNORMAL_DEATH = 130;//異常状態時被ダメージ増加（被死亡率増加）
    public const int ABILITY_TYPE_MIND_FREQUENCY = 131;//マインド発動率
    public const int ABILITY_TYPE_PARAM_UP_PLAYER_AREA_ALL_UNIT = 132;//指定ユニットが周囲にいると、全てのユニットが能力アップ
    public const int ABILITY_TYPE_PARAM_UP_ENEMY_AREA_ALL_UNIT = 133;//指定ユニットがエネミー範囲内にいると、全ユニットが能力アップ
    public const int ABILITY_TYPE_PARAM_UP_HP_UPPER_ALL = 134;//指定ユニットのHP閾値以上で、全ユニットが能力アップ
    public const int ABILITY_TYPE_PARAM_UP_HP_UNDER_ALL = 135;//指定ユニットのHP閾値以下で、全ユニットが能力アップ
    public const int ABILITY_TYPE_GET_DAMAGE_LIMIT = 136;//受けるダメージ上限
    public const int ABILITY_TYPE_ATTACK_UP_PER_MAXHP = 137;//MaxHPで攻撃力アップ
    public const int ABILITY_TYPE_ATTACK_UP_PER_HP = 138;//現在のHPで攻撃力アップ
    public const int ABILITY_TYPE_ATTACK_UP_PER_DEF = 139;//防御力で攻撃力アップ
    public const int ABILITY_TYPE_ATTACK_UP_PER_AGI = 140;//機動で攻撃力アップ
    public const int ABILITY_TYPE_PARAM_UP_FLYING_TYPE = 141;//飛行タイプで能力アップ
    public const int ABILITY_TYPE_PARAM_UP_FLYING_TYPE_ALL = 142;//飛行タイプで能力アップ（全体）
    public const int ABILITY_TYPE_RUSH_ATTACK = 143;//攻撃力が覚醒後のみ3倍（マルチヒット攻撃）
    public const int ABILITY_TYPE_ADD_ATTACK = 144;//覚醒前は通常と同じ3連撃を受けて、覚醒後は5連撃（マルチヒット攻撃）
    public const int ABILITY_TYPE_COMBO_ATTACK = 145;//コンボ攻撃
    public const int ABILITY_TYPE_PARAM_UP_POSITION = 146;//ポジションでの能力アップ
    public const int ABILITY_TYPE_GUTS_HP_UPPER = 147;//HPがHP閾値以上の時に覚醒前はHP1でとどまる
    public const int ABILITY_TYPE_DAMAGE_REDUCED_SPECIFIC_JOB = 148;//指定職業からのダメージ軽減。
    public const int ABILITY_TYPE_SHADOW_CLONING_COUNTER_ATTACK = 149;//分身反撃
    public const int ABILITY_TYPE_PARAM_UP_ATTACK_INTERVAL = 150;//画面内の待機エネミー数による能力アップ
    public const int ABILITY_TYPE_REGENERATE_ALL = 151;//毎ターン回復(全体)
    public const int ABILITY_TYPE_DAMAGE_UP_VOID = 152;//特殊な状態による連戦毎のダメージ上昇
    public const int ABILITY_TYPE_BARRIER_ACTIVE = 153;//指定ターンでBarrier状態
    public const int ABILITY_TYPE_SHADOW_CLONING_ACTIVE = 154;//指定ターンで影分身状態
    public const int ABILITY_TYPE_MIND_ACTIVE = 155;//指定ターンでマインド状態
    public const int ABILITY_TYPE_MIND_ACTIVE_OTHERS = 156;//指定ユニットが指定ターンでマインド状態
    public const int ABILITY_TYPE_PARAM_UP_SPECIFIC_TITLE = 157;//二つ名による能力アップ
    public const int ABILITY_TYPE_PARAM_UP_SPECIFIC_TITLE_ALL = 158;//二つ名による能力アップ
    public const int ABILITY_TYPE_PARAM_UP_SPECIFIC_TITLE_OTHERS = 159;//二つ名による能力アップ
    public const int ABILITY_TYPE_REGIST_UP_ALWAYS_TITLE = 160;//二つ名による耐性アップ
    public const int ABILITY_TYPE_REGIST_UP_ALWAYS_TITLE_ALL = 161;//二つ名による耐性アップ
    public const int ABILITY_TYPE_CROSSCOMBO_DAMAGE_DOWN = 162;//クロスコンボダメージ減少
    public const int ABILITY_TYPE_PARAM_UP_SKILL_USE = 163;//スキル発動回数による能力アップ
    /// <summary>
    /// The three WIDE_ATTACK codes repeat the ALWAYS, HP_UPPER, HP_UNDER trio used earlier by
    /// UNIQUE_SKILL at 33 to 35, ABNORMAL_ATTACK at 36 to 38 and BARRIER at 63 to 65.
    /// </summary>
    public const int ABILITY_TYPE_WIDE_ATTACK_ALWAYS = 164;//ワイド攻撃
    public const int ABILITY_TYPE_WIDE_ATTACK_HP_UPPER = 165;//ワイド攻撃
    public const int ABILITY_TYPE_WIDE_ATTACK_HP_UNDER = 166;//ワイド攻撃
    public const int ABILITY_TYPE_PARAM_UP_ALWAYS_GUARDIAN = 167;//守護神ステータスアップ
    public const int ABILITY_TYPE_DAMAGE_ACTIVE = 168;//特定ターンで被ダメージアップ
    public const int ABILITY_TYPE_USE_CORE_REDUCED_DAMAGE = 169;//コア消費数によるダメージ減少
    public const int ABILITY_TYPE_GUTS_ACTIVE = 170;//特定ターンでギリギリ1で耐える
    /// <summary>
    /// ABILITY_TYPE_MAX is one past GUTS_ACTIVE at 170, so an array of length ABILITY_TYPE_MAX has
    /// a slot for every ability id from 0 to 170. An ability added at 171 needs MAX raised to 172,
    /// or it falls outside such arrays.
    /// </summary>
    public const int ABILITY_TYPE_MAX						= 171;
    //--------------------------------------------------

	// CSVで指定するスキルタイプ 「ここから」以後は再定義
    public const int SKILL_TYPE_NONE						= 0;
    /// <summary>
    /// Skill types run from NONE at 0 to 249, with no _MAX. They reuse the numbers of the ability
    /// ids above but form a separate space: 1 is STRENGTH_UP_VAL here and PARAM_UP_ALWAYS there.
    /// </summary>
    public const int SKILL_TYPE_STRENGTH_UP_VAL				= 1;    // 与ダメージUP
    public const int SKILL_TYPE_DEFENCE_UP_VAL				= 2;
    public const int SKILL_TYPE_AGI_UP_VAL					= 3;
    public const int SKILL_TYPE_HP_UP_VAL					= 4;
    public const int SKILL_TYPE_ATK_LENGTH_UP_VAL			= 5;
    public const int SKILL_TYPE_MOVE_SPEED_VAL				= 6;
    public const int SKILL_TYPE_CRITICAL_UP_VAL				= 7;
    public const int SKILL_TYPE_STRENGTH_DOWN_ENEMY_VAL		= 8;
    public const int SKILL_TYPE_DEFENCE_DOWN_ENEMY_VAL		= 9;
    public const int SKILL_TYPE_AGI_DOWN_ENEMY_VAL			= 10;
    public const int SKILL_TYPE_HP_DOWN_ENEMY_VAL			= 11;
    /// <summary>
    /// The _PER codes 12 to 15 follow the _VAL codes 1 to 4 stat for stat in the same order:
    /// strength, defence, agi, hp. Each _PER code is therefore its _VAL code plus 11, e.g.
    /// DEFENCE_UP_VAL 2 and DEFENCE_PER 13.
    /// </summary>
    public const int SKILL_TYPE_STRENGTH_PER				= 12;
    public const int SKILL_TYPE_DEFENCE_PER					= 13;
    public const int SKILL_TYPE_AGI_PER						= 14;
    public const int SKILL_TYPE_HP_PER						= 15;
    public const int SKILL_TYPE_ATK_DAMAGE_PER				= 16;
    public const int SKILL_TYPE_DEF_DAMAGE_PER				= 17;   // 受けるダメージ倍率
    public const int SKILL_TYPE_EXP_UP_PER					= 18;
    public const int SKILL_TYPE_GOLD_UP_PER					= 19;
    public const int SKILL_TYPE_ATK_SPEED_PER				= 20;
    public const int SKILL_TYPE_MOVE_SPEED_PER				= 21;
    public const int SKILL_TYPE_ATK_LENGTH					= 22;
    public const int SKILL_TYPE_ATK_RANGE					= 23;
    public const int SKILL_TYPE_BOX_WIDTH					= 24;
    public const int SKILL_TYPE_BOX_HEIGHT					= 25;
    public const int SKILL_TYPE_HEAL_PER					= 26;
    public const int SKILL_TYPE_HEAL_VAL					= 27;
    public const int SKILL_TYPE_REGENERATE_PER				= 28;
    public const int SKILL_TYPE_REGENERATE_VAL				= 29;
    public const int SKILL_TYPE_SHADOW_CLONING_RATE			= 30;
    public const int SKILL_TYPE_KNOCK						= 31; // バフ類
    public const int SKILL_TYPE_TIME						= 32;
    public const int SKILL_TYPE_CANCEL_DAMAGE				= 33;
    public const int SKILL_TYPE_CHARGE_TIME					= 34;
    public const int SKILL_TYPE_PROBABILITY					= 35;
    public const int SKILL_TYPE_BARRIER_TYPE				= 36;
    public const int SKILL_TYPE_BARRIER_ACTIVE_TYPE			= 37;
    public const int SKILL_TYPE_BARRIER_DAMAGE_VAL			= 38;
    public const int SKILL_TYPE_BARRIER_DAMAGE_PER			= 39;
    public const int SKILL_TYPE_DURABLE						= 40;
    public const int SKILL_TYPE_AWAKING						= 41;   // 覚醒スキル
    public const int SKILL_TYPE_HITUP_COUNT					= 42;   // 被弾上昇
    public const int SKILL_TYPE_HITUP_MAX					= 43;
    /// <summary>
    /// The four older ailments keep one order, paralyze, poison, blind, slow, across three blocks.
    /// Inflict codes are 44 to 47, resist codes 48 to 51 and recover codes 73 to 76, so each resist
    /// code is its inflict code plus 4.
    /// </summary>
    public const int SKILL_TYPE_PARALYZE					= 44;
    public const int SKILL_TYPE_POISON						= 45;
    public const int SKILL_TYPE_BLIND						= 46;
    public const int SKILL_TYPE_SLOW						= 47;
    public const int SKILL_TYPE_PARALYZE_RESIST				= 48;
    public const int SKILL_TYPE_POISON_RESIST				= 49;
    public const int SKILL_TYPE_BLIND_RESIST				= 50;
    public const int SKILL_TYPE_SLOW_RESIST					= 51;
    public const int SKILL_TYPE_INVISIBLE					= 52;
    public const int SKILL_TYPE_DESTROY_CHANGE				= 53;
    public const int SKILL_TYPE_RE_ACTION					= 54;   // 行動回数復活
    public const int SKILL_TYPE_FIELD_SPACE					= 55;
    /// <summary>
    /// The field codes 55 to 58 run space, air, land, water. MAPCHIP_TYPE runs field 0, sea 1, sky
    /// 2, space 3, so the two sets cannot be converted by one offset.
    /// </summary>
    public const int SKILL_TYPE_FIELD_AIR					= 56;
    public const int SKILL_TYPE_FIELD_LAND					= 57;
    public const int SKILL_TYPE_FIELD_WATER					= 58;
    public const int SKILL_TYPE_HIT_DOWN_VAL				= 59;
    public const int SKILL_TYPE_HIT_UP_VAL					= 60;
    public const int SKILL_TYPE_AVOID_DOWN_VAL				= 61;
    public const int SKILL_TYPE_AVOID_UP_VAL				= 62;
    public const int SKILL_TYPE_MALTI_HIT					= 63;
    public const int SKILL_TYPE_SKILL_DAMAGE_RATE			= 64;
    public const int SKILL_TYPE_SKILL_ATTACK_COUNT			= 65;
    public const int SKILL_TYPE_BLOW_RESIST					= 66;
    public const int SKILL_TYPE_SHOOT_DAMAGES_RESIST		= 67;
    public const int SKILL_TYPE_INTERVAL					= 68;
    public const int SKILL_TYPE_STATUS_RECOVER				= 69;
    public const int SKILL_TYPE_RANBU_DAMAGE_RATE			= 70;
    public const int SKILL_TYPE_ATK_SPEED_VAL				= 71;
    public const int SKILL_TYPE_ALL_RESIST					= 72;
    public const int SKILL_TYPE_PARALYZE_RECOVER			= 73;
    public const int SKILL_TYPE_POISON_RECOVER				= 74;
    public const int SKILL_TYPE_BLIND_RECOVER				= 75;
    public const int SKILL_TYPE_SLOW_RECOVER				= 76;
    public const int SKILL_TYPE_PROVOKE						= 77;
    public const int SKILL_TYPE_GET_MANA_ALL				= 78;
    public const int SKILL_TYPE_GET_MANA_OWN				= 79;
    public const int SKILL_TYPE_BARRIER_VOID				= 80;
    public const int SKILL_TYPE_CRITICAL_DAMAGE_UP_PER		= 81;
    public const int SKILL_TYPE_SKILL_COST_CHANGE			= 82;
    public const int SKILL_TYPE_MANA_START					= 83;
    public const int SKILL_TYPE_MANA_RATE					= 84;
    public const int SKILL_TYPE_CHANGE_GUARD_RATE			= 85;
    public const int SKILL_TYPE_TREASURE_UP_PER				= 86;
    public const int SKILL_TYPE_SHIP_HEAL_PER				= 87;
    public const int SKILL_TYPE_ATTACK_MOTION_SPEED			= 88;
    public const int SKILL_TYPE_PARAM_ADD_COUNT_MAX			= 89;
    public const int SKILL_TYPE_TOUHA_POINT_UP				= 90;
    public const int SKILL_TYPE_TOUHA_RING_UP				= 91;
    public const int SKILL_TYPE_HP_UP_PER					= 92;
    public const int SKILL_TYPE_DEF_DAMAGE_RATE				= 93;
    public const int SKILL_TYPE_ADD_GUARD_RATE				= 94;
    public const int SKILL_TYPE_SHIP_HEAL_VAL				= 95;
    public const int SKILL_TYPE_DROP_MANA_ALL				= 96;
    public const int SKILL_TYPE_MOVE_UP_VAL					= 97;
    public const int SKILL_TYPE_POISON_DAMAGE_RATE			= 98;
    public const int SKILL_TYPE_POISON_DAMAGE_VALUE			= 99;
    public const int SKILL_TYPE_SLOW_RATE					= 100;
    public const int SKILL_TYPE_BLIND_RATE					= 101;
    /// <summary>
    /// Each ban ailment takes three consecutive codes in the order inflict, resist, recover:
    /// SKILL_BAN 102 to 104 and MIND_BAN 105 to 107.
    /// </summary>
    public const int SKILL_TYPE_SKILL_BAN					= 102;
    public const int SKILL_TYPE_SKILL_BAN_RESIST			= 103;
    public const int SKILL_TYPE_SKILL_BAN_RECOVER			= 104;
    public const int SKILL_TYPE_MIND_BAN					= 105;
    public const int SKILL_TYPE_MIND_BAN_RESIST				= 106;
    public const int SKILL_TYPE_MIND_BAN_RECOVER			= 107;
    public const int SKILL_TYPE_POISON_REDUCTION			= 108;
    public const int SKILL_TYPE_BLIND_REDUCTION				= 109;
    public const int SKILL_TYPE_SLOW_REDUCTION				= 110;
    public const int SKILL_TYPE_TIME_REDUCTION				= 111;
    /// <summary>
    /// Quest-kind restriction codes take 112 to 118. QUEST_TYPE_SEIHA_VS at 184 and
    /// QUEST_TYPE_MULTI at 210 sit outside that run, so a range test over 112 to 118 does not see
    /// them.
    /// </summary>
    public const int SKILL_TYPE_QUEST_TYPE_ALL				= 112; // 全クエスト
    public const int SKILL_TYPE_QUEST_TYPE_STORY			= 113; // ストーリークエストのみ
    public const int SKILL_TYPE_QUEST_TYPE_CHARACTER		= 114; // キャラクタークエストのみ
    public const int SKILL_TYPE_QUEST_TYPE_CHALLENGE		= 115; // チャレンジクエストのみ
    public const int SKILL_TYPE_QUEST_TYPE_SEIHA			= 116; // 聖杯クエストのみ
    public const int SKILL_TYPE_QUEST_TYPE_EVENT			= 117; // イベントクエスト
    public const int SKILL_TYPE_QUEST_TYPE_ARENA			= 118;
    // ----
    public const int SKILL_TYPE_TARGET_DEF_DOWN_VAL			= 119;
    public const int SKILL_TYPE_TARGET_DEF_DOWN_PER			= 120;
    public const int SKILL_TYPE_CRITICAL_DAMAGE_DOWN		= 121;
    public const int SKILL_TYPE_DAMAGE_DOWN					= 122;
    public const int SKILL_TYPE_CRITICAL_AVOID				= 123;
    public const int SKILL_TYPE_HEAL_BAN					= 124;
    public const int SKILL_TYPE_KEEP_HP_PER					= 125;
    public const int SKILL_TYPE_SHADOW_CLONING_VOID			= 126;
    public const int SKILL_TYPE_GUARD_VOID					= 127;
    public const int SKILL_TYPE_STRENGTH_DOWN_PER			= 128;
    public const int SKILL_TYPE_POISON_NUM					= 129;
    public const int SKILL_TYPE_CRITICAL_DOWN_VAL			= 130;
    public const int SKILL_TYPE_DEFENCE_DOWN_PER			= 131;
    public const int SKILL_TYPE_DEFENCE_DOWN_VAL			= 132;
    public const int SKILL_TYPE_MOVE_SPEED_DOWN_VAL			= 133;
    public const int SKILL_TYPE_STRENGTH_DOWN_VAL			= 134;
    public const int SKILL_TYPE_AVOID_UP_ENEMY_VAL			= 135;
    public const int SKILL_TYPE_AVOID_DOWN_ENEMY_VAL		= 136;
    public const int SKILL_TYPE_DEFENCE_DOWN_ENEMY_PER		= 137;
    public const int SKILL_TYPE_STRENGTH_DOWN_ENEMY_PER		= 138;
    public const int SKILL_TYPE_CRITICAL_UP_SKILL			= 139;
    public const int SKILL_TYPE_DEF_VOID					= 140;
    public const int SKILL_TYPE_REDUCED_MOVE_GAUGE			= 141;
    public const int SKILL_TYPE_REMOVE_BUFF					= 142;
    /// <summary>
    /// The TIME_REDUCTION codes 143 to 148 list the ailments as poison, slow, blind, paralyze,
    /// skill ban, mind ban. That order differs from the one used at 44 to 51, so these codes cannot
    /// be derived from those by an offset.
    /// </summary>
    public const int SKILL_TYPE_POISON_TIME_REDUCTION		= 143;
    public const int SKILL_TYPE_SLOW_TIME_REDUCTION			= 144;
    public const int SKILL_TYPE_BLIND_TIME_REDUCTION		= 145;
    public const int SKILL_TYPE_PARALYZE_TIME_REDUCTION		= 146;
    public const int SKILL_TYPE_SKILL_BAN_TIME_REDUCTION	= 147;
    public const int SKILL_TYPE_MIND_BAN_TIME_REDUCTION		= 148;
    public const int SKILL_TYPE_CHANGE_BARRIER_RATE_PER		= 149;
    public const int SKILL_TYPE_CHANGE_BARRIER_RATE_VAL		= 150;
    public const int SKILL_TYPE_HEAL_BAN_RECOVER			= 151;
    public const int SKILL_TYPE_CHANGE_CORE_COLOR			= 152;
    public const int SKILL_TYPE_BARRIER_UNBREAKABLE			= 153;
    public const int SKILL_TYPE_SKILL_DAMAGE_CUT_PER		= 154;
    public const int SKILL_TYPE_RAID_BOSS_DROP_UP			= 155;
    public const int SKILL_TYPE_RAID_BOSS_APPEAR_UP			= 156;
    // ここから
    public const int SKILL_TYPE_TOUHA_FEVER_RATE_UP	= 157; // 東京防衛ランキングフィーバー率アップ
    /// <summary>
    /// Numbering passes the marker without a gap, from 156 to 157, so the codes from here to 249
    /// continue the same id space.
    /// </summary>
    public const int SKILL_TYPE_EVENT_TREASURE_UP_PER		= 158; // イベント用のお宝アップ
    public const int SKILL_TYPE_RAID_RING_UP				= 159; // レイドリング
    public const int SKILL_TYPE_KOURIN_RING_UP				= 160; // 光臨リング
    public const int SKILL_TYPE_SPLASH_RANGE_CHANGE				= 161; // 攻撃範囲変更
    public const int SKILL_TYPE_RANGE_DAMAGE_PER				= 162; // 周囲のダメージ変更
    public const int SKILL_TYPE_REFLECT_DAMAGE_VAL				= 163; // 固定ダメージ反射
    public const int SKILL_TYPE_REFLECT_DAMAGE_PER				= 164; // 割合ダメージ反射
    public const int SKILL_TYPE_HEAL_BAN_RESIST 				= 165; // 回復量ダウン無効耐性
    public const int SKILL_TYPE_DEBUFF_NORMAL	 				= 166; // 通常弱体 
    public const int SKILL_TYPE_DEBUFF_SKILL	 				= 167; // スキル弱体 
    public const int SKILL_TYPE_GET_HIT_UP_VAL					= 168; // 被攻撃UP(固定値)
    public const int SKILL_TYPE_GET_GUARD_VOID					= 169; // ガード無効(全般)
    public const int SKILL_TYPE_GET_BARRIER_VOID				= 170; // Barrier無効(全般)
    public const int SKILL_TYPE_GET_SHADOW_CLONING_VOID			= 171; // 分身無効(全般)
    public const int SKILL_TYPE_GET_DEF_VOID					= 172; // 防御低下無効(全般)
    public const int SKILL_TYPE_BARRIER_BREAK					= 173; // BARRIER貫通
    public const int SKILL_TYPE_SHADOW_CLONING_BREAK			= 174; // 分身貫通
    public const int SKILL_TYPE_GUARD_BREAK						= 175; // ガード貫通
    public const int SKILL_TYPE_UNCONTROL = 176;				//スキル以外行動不能
    public const int SKILL_TYPE_NUMBER_OF_CORE = 177;		//コア数指定
    public const int SKILL_TYPE_GEKITAI_POINT_UP				= 178; // 撃退戦ボーナス
    public const int SKILL_TYPE_GEKITAI_RING_UP			= 179; // 討伐リング
    public const int SKILL_TYPE_SKILL_FINISH_UP_PER		= 180;	// スキル発動時のフィニッシュゲージ増加率
    public const int SKILL_TYPE_SKILL_FINISH_UP_VAL		= 181;	// スキル発動時のフィニッシュゲージ固定値増加
    public const int SKILL_TYPE_SKILL_FINISH_DAMAGE_PER	= 182;	// フィニッシャー
    public const int SKILL_TYPE_SKILL_FINISH_DAMAGE_VAL	= 183;	// フィニッシャー
    public const int SKILL_TYPE_QUEST_TYPE_SEIHA_VS       = 184; // 聖杯VS
    public const int SKILL_TYPE_REDUCED_MOVE_GAUGE_RESIST = 185;//減速耐性
    public const int SKILL_TYPE_STRENGTH_DOWN_RESIST = 186;//攻撃力低下無効耐性
    public const int SKILL_TYPE_DEFENCE_DOWN_RESIST = 187;//防御力低下無効耐性
    public const int SKILL_TYPE_AVID_DOWN_RESIST = 188;//回避確率低下無効耐性
    public const int SKILL_TYPE_ATTACK_INTERVAL = 189;//攻撃インターバル
    public const int SKILL_TYPE_SHADOW_CLONING_RESIST = 190;//被分身低下無効耐性
    public const int SKILL_TYPE_SUBSTITUTE = 191;//マルチヒット無効、DAMAGE_LIMIT適用されない
    public const int SKILL_TYPE_COUNTER_ATTACK = 192;//反撃
    public const int SKILL_TYPE_POISON_REDUCTION_VAL = 193;//被毒ダメージ固定ダメージ減少
    public const int SKILL_TYPE_BARRIER_COUNT = 194;//特定バリア状態ならダメージ一定回数身代わり
    public const int SKILL_TYPE_MACHINE_SIZE = 195;//機体のサイズなら有効
    public const int SKILL_TYPE_JOB_TYPE = 196;//職業なら有効
    public const int SKILL_TYPE_REDUCED_DAMAGE_PER				= 197; // 被ダメージ軽減(%)
    public const int SKILL_TYPE_REDUCED_DAMAGE_VAL				= 198; // 被ダメージ軽減(固定値)
    public const int SKILL_TYPE_HP_RATE							= 199; // 戦闘開始時のHP確率指定
    public const int SKILL_TYPE_DEBUFF_RECOVER					= 200; // 弱体回復
    /// <summary>
    /// Spark takes nine consecutive codes, 201 to 209: inflict, damage by rate, damage by value,
    /// count, resist, reduction, fixed reduction, recover and time reduction. The older ailments
    /// spread these settings over separate blocks instead.
    /// </summary>
    public const int SKILL_TYPE_SPARK=201;//感電付加
    public const int SKILL_TYPE_SPARK_DAMAGE_RATE=202;//感電ダメージ（スキル倍率）
    public const int SKILL_TYPE_SPARK_DAMAGE_VAL=203;//感電ダメージ（固定値）
    public const int SKILL_TYPE_SPARK_NUM=204;//感電回数
    public const int SKILL_TYPE_SPARK_RESIST=205;//感電成功率耐性
    public const int SKILL_TYPE_SPARK_REDUCTION=206;//感電軽減
    public const int SKILL_TYPE_SPARK_REDUCTION_VAL=207;//感電固定ダメージ軽減
    public const int SKILL_TYPE_SPARK_RECOVER=208;//感電回復
    public const int SKILL_TYPE_SPARK_TIME_REDUCTION=209;//感電時間減少
    public const int SKILL_TYPE_QUEST_TYPE_MULTI          = 210; // 協闘クエスト
    public const int SKILL_TYPE_HEAL_DOWN=211;//回復能力低下1
    public const int SKILL_TYPE_HEAL_DOWN_PER=212;//回復能力低下2
    public const int SKILL_TYPE_RESIST_DOWN=213;//スキル効果低下
    public const int SKILL_TYPE_RESIST_DOWN_PER=214;//スキル効果低下％
    public const int SKILL_TYPE_DEBUFF_RESIST=215;//弱体抵抗
    public const int SKILL_TYPE_SKILL_UP=216;//スキル上昇%
    public const int SKILL_TYPE_FLYING_TYPE=217;//飛行タイプによるダメージ増減
    public const int SKILL_TYPE_REDUCED_MIND_TIME=218;//スキルのクーリングタイムの短縮
    public const int SKILL_TYPE_MIND_TIME_LONGER=219;//スキルのクーリングタイムの増加
    /// <summary>
    /// In the cross-combo damage codes, the code minus 218 gives the combo count: 220 is for 2 and
    /// 223 for 5.
    /// </summary>
    public const int SKILL_TYPE_SKILL_DAMAGE_UP_CROSSCOMBO_2	= 220;//クロスコンボ2スキルダメージアップ
    public const int SKILL_TYPE_SKILL_DAMAGE_UP_CROSSCOMBO_3	= 221;//クロスコンボ3スキルダメージアップ
    public const int SKILL_TYPE_SKILL_DAMAGE_UP_CROSSCOMBO_4	= 222;//クロスコンボ4スキルダメージアップ
    public const int SKILL_TYPE_SKILL_DAMAGE_UP_CROSSCOMBO_5	= 223;//クロスコンボ5スキルダメージアップ
    public const int SKILL_TYPE_ADD_CROSSCOMBO_DAMAGE_RATE	= 224;//加算クロスコンボ
    public const int SKILL_TYPE_SKILL_CORE_USE_MAX = 225;//スキル発動時のコア消費数最大値
    public const int SKILL_TYPE_SKILL_DAMAGE_UP_CORE = 226;//スキルダメージアップをさせるがCORE消費する
    public const int SKILL_TYPE_COUNTER_ATTACK_VOID = 227;//反撃不可
    public const int SKILL_TYPE_REDUCED_DAMAGE_VOID = 228;//ダメージ減少不可
    public const int SKILL_TYPE_COUNTER_ATTACK_BREAK = 229;//反撃貫通
    public const int SKILL_TYPE_WIDE_ATTACK_RANGE = 230;//全体攻撃
    public const int SKILL_TYPE_GET_COUNTER_ATTACK_VOID = 231;//反撃無効(操縦者特技)
    public const int SKILL_TYPE_GET_REDUCED_DAMAGE_VOID = 232;//ダメージ軽減無効(操縦者特技)
    public const int SKILL_TYPE_WASTE_OF_CORE = 233;//一度に消費するコアを減らさず、増やす
    public const int SKILL_TYPE_BREAK_DAMAGE_HP_PER = 234;//相手のHPの割合での影響
    public const int SKILL_TYPE_BREAK_MAX_HP_PER = 235;//相手の最大HPの割合での影響
    /// <summary>
    /// Resist-down codes 236 to 243 run paralyze, poison, slow, blind, skill ban, mind ban, heal
    /// ban, spark, with ALL_RESIST_DOWN at 244 after them. Slow comes before blind here, the
    /// reverse of the order at 44 to 51.
    /// </summary>
    public const int SKILL_TYPE_PARALYZE_RESIST_DOWN = 236;//弱体耐性低下麻痺
    public const int SKILL_TYPE_POISON_RESIST_DOWN = 237;//弱体耐性低下毒
    public const int SKILL_TYPE_SLOW_RESIST_DOWN = 238;//弱体耐性低下減速
    public const int SKILL_TYPE_BLIND_RESIST_DOWN = 239;//弱体耐性低下盲目
    public const int SKILL_TYPE_SKILL_BAN_RESIST_DOWN = 240;//弱体耐性低下スキル封印
    public const int SKILL_TYPE_MIND_BAN_RESIST_DOWN = 241;//弱体耐性低下マインド封印
    public const int SKILL_TYPE_HEAL_BAN_RESIST_DOWN = 242;//弱体耐性低下回復能力低下1
    public const int SKILL_TYPE_SPARK_RESIST_DOWN = 243;//弱体耐性低下感電
    public const int SKILL_TYPE_ALL_RESIST_DOWN = 244;//弱体耐性低下全て
    public const int SKILL_TYPE_BAD_STAT = 245;//AIP
    public const int SKILL_TYPE_ABSOLUTE_AVOID = 246;//必中状態
    public const int SKILL_TYPE_BLIND_RATE_PER = 247;//相手周囲OR周囲への盲目附加(%)
    public const int SKILL_TYPE_ABSOLUTE_HIT = 248;//相手周囲への必中付与
    public const int SKILL_TYPE_HIT_DOWN_ENEMY_VAL = 249;//必中付与

    // このへんは0-1000という大きい桁で使われている。要注意

    //--------------------------------------------------


    public const int MIND_SKILL_MAX_LEVEL			= 2;    // マインドスキルの最大レベル
    public const int FINISHER_SKILL_MAX_LEVEL		= 6;    // フィニッシャースキルの最大レベル
    public const int FINISHER_SKILL_MAX_UP_RATIO	= 4;    // フィニッシャースキルの上昇倍率

    /// <summary>
    /// Skill points per rarity grow from 10 for C to 5000 for UR. The plus grades reuse their base
    /// value: R_P and R_PP equal R at 500, and SR_P and SR_PP equal SR at 1000.
    /// </summary>
    public const int SKILL_POINT_C      = 10;
    public const int SKILL_POINT_UC     = 50;
    public const int SKILL_POINT_R      = 500;
    public const int SKILL_POINT_SR     = 1000;
    public const int SKILL_POINT_SSR    = 2500;
    public const int SKILL_POINT_UR     = 5000;
    public const int SKILL_POINT_R_P    = 500;
    public const int SKILL_POINT_R_PP   = 500;
    public const int SKILL_POINT_SR_P   = 1000;
    public const int SKILL_POINT_SR_PP  = 1000;

	// マインドで確定取得するレベル
	// レート変動時はここも変動する
    public const int SKILL_RATE_UNDER = 7000;

    // マインド経験値タイプ
    public const int SKILL_EXP_TYPE_A = 0;
    public const int SKILL_EXP_TYPE_B = 1;
    public const int SKILL_EXP_TYPE_C = 2;
    public const int SKILL_EXP_TYPE_D = 3;
    public const int SKILL_EXP_TYPE_E = 4;

    // マインド色タイプ
    public const int SKILL_COLOR_RED = 0;
    /// <summary>
    /// Each colour's HALF variant is its base code plus 4, e.g. GREEN 1 and GREEN_HALF 5. Code % 4
    /// therefore gives the base colour, and code &gt;= 4 marks a half colour.
    /// </summary>
    public const int SKILL_COLOR_GREEN = 1;
    public const int SKILL_COLOR_YELLOW = 2;
    public const int SKILL_COLOR_BLUE = 3;
    public const int SKILL_COLOR_RED_HALF = 4;
    public const int SKILL_COLOR_GREEN_HALF = 5;
    public const int SKILL_COLOR_YELLOW_HALF = 6;
    public const int SKILL_COLOR_BLUE_HALF = 7;

    /// <summary>
    /// The first four levels share an increase of 10 and the last two 50. Added over all six
    /// levels, that gives 4 * 10 + 2 * 50 = 140.
    /// </summary>
    public const int CROSSOMEGA_UP_LV1  = 10;
    public const int CROSSOMEGA_UP_LV2  = 10;
    public const int CROSSOMEGA_UP_LV3  = 10;
    public const int CROSSOMEGA_UP_LV4  = 10;
    public const int CROSSOMEGA_UP_LV5  = 50;
    public const int CROSSOMEGA_UP_LV6  = 50;

    // フィニッシュスキル属性
    public const int SKILL_FINISHER_ATTR_NONE			= 0;
    /// <summary>
    /// Finisher attributes use the same four numbers as WEAPON_ATTR: NONE 0, NONE_SHOOT 1, BEAM 2
    /// and BEAM_SHOOT 3. Bit 0 therefore marks the SHOOT forms and bit 1 the BEAM forms, e.g. 3 has
    /// both bits set.
    /// </summary>
    public const int SKILL_FINISHER_ATTR_NONE_SHOOT		= 1;
    public const int SKILL_FINISHER_ATTR_BEAM			= 2;
    public const int SKILL_FINISHER_ATTR_BEAM_SHOOT		= 3;

    /// <summary>
    /// The captain attributes repeat the same four values, so a finisher attribute and a captain
    /// attribute compare directly as ints.
    /// </summary>
    public const int SKILL_FINISHER_CAPTAIN_ATTR_NONE      = 0;
    public const int SKILL_FINISHER_CAPTAIN_ATTR_NONE_SHOOT= 1;
    public const int SKILL_FINISHER_CAPTAIN_ATTR_BEAM      = 2;
    public const int SKILL_FINISHER_CAPTAIN_ATTR_BEAM_SHOOT= 3;

    // 機体サイズ
    public const int MACHINE_SIZE_NONE	= 0;	// なし
    /// <summary>
    /// Machine sizes grow with their code from SS at 1 to LL at 5, so sizes can be compared with
    /// &lt; and &gt;. MACHINE_SIZE_MAX at 6 is one past LL.
    /// </summary>
    public const int MACHINE_SIZE_SS	= 1;	// 超小パーツ(人)
    public const int MACHINE_SIZE_S		= 2;	// 小パーツ(人)
    public const int MACHINE_SIZE_M		= 3;	// 中パーツ
    public const int MACHINE_SIZE_L		= 4;	// 大パーツ
    public const int MACHINE_SIZE_LL	= 5;	// 超大パーツ(戦艦)
    public const int MACHINE_SIZE_MAX	= 6;	// 最大値

    // 機体 ユニットタイプ
    public const int MACHINE_TYPE_FIGHTER	= 0;	// 近接
    /// <summary>
    /// Machine types have three values, while pilot roles have eight. The first three roles use the
    /// same numbers 0 to 2 for the matching attack, shooter and tank kinds.
    /// </summary>
    public const int MACHINE_TYPE_SHOOTER	= 1;	// 遠距離
    public const int MACHINE_TYPE_TANK		= 2;	// 防御

    // 操縦者 ユニットロール
    public const int MACHINE_ROLE_TYPE_ATTACK	= 0;	// 攻撃
    public const int MACHINE_ROLE_TYPE_SHOOTER	= 1;	// 射撃
    public const int MACHINE_ROLE_TYPE_TANK		= 2;	// 耐久
    public const int MACHINE_ROLE_TYPE_BRAVE	= 3;	// 先駆
    public const int MACHINE_ROLE_TYPE_CANNON	= 4;	// 砲撃
    public const int MACHINE_ROLE_TYPE_ALL		= 5;	// 適用範囲が広い(汎用)
    public const int MACHINE_ROLE_TYPE_ALL_ATTACK	= 6;	// 通常攻撃ロール
    public const int MACHINE_ROLE_TYPE_ALL_SHOOTER	= 7;	// 通常射撃ロール

    //--------------------------------------------------

	// 改造コストタイプ
    public const int REMODEL_COST_TYPE_A1	= 0;	// 改造コストタイプA1
    /// <summary>
    /// Each remodel cost type encodes a letter and a digit as letter index * 3 + digit - 1, with A
    /// as 0. For example, C2 is 2 * 3 + 2 - 1 = 7 and E3 is 4 * 3 + 3 - 1 = 14.
    /// </summary>
    public const int REMODEL_COST_TYPE_A2	= 1;	// 改造コストタイプA2
    public const int REMODEL_COST_TYPE_A3	= 2;	// 改造コストタイプA3
    public const int REMODEL_COST_TYPE_B1	= 3;	// 改造コストタイプB1
    public const int REMODEL_COST_TYPE_B2	= 4;	// 改造コストタイプB2
    public const int REMODEL_COST_TYPE_B3	= 5;	// 改造コストタイプB3
    public const int REMODEL_COST_TYPE_C1	= 6;	// 改造コストタイプC1
    public const int REMODEL_COST_TYPE_C2	= 7;	// 改造コストタイプC2
    public const int REMODEL_COST_TYPE_C3	= 8;	// 改造コストタイプC3
    public const int REMODEL_COST_TYPE_D1	= 9;	// 改造コストタイプD1
    public const int REMODEL_COST_TYPE_D2	= 10;	// 改造コストタイプD2
    public const int REMODEL_COST_TYPE_D3	= 11;	// 改造コストタイプD3
    public const int REMODEL_COST_TYPE_E1	= 12;	// 改造コストタイプE1
    public const int REMODEL_COST_TYPE_E2	= 13;	// 改造コストタイプE2
    public const int REMODEL_COST_TYPE_E3	= 14;	// 改造コストタイプE3

    //--------------------------------------------------

	// 成長速度タイプ
    public const int GROWTH_TYPE_FAST		= 0;	// 速
    /// <summary>
    /// Growth speed runs from fast at 0 to slow at 2, while experience gain runs from little at 0
    /// to many at 2. A higher code therefore means slower growth but more experience.
    /// </summary>
    public const int GROWTH_TYPE_NORMAL		= 1;	// 普通
    public const int GROWTH_TYPE_SLOW		= 2;	// 遅

	// 経験値獲得タイプ
    public const int EXP_TYPE_LITTLE		= 0;	// 少
    public const int EXP_TYPE_NORMAL		= 1;	// 普通
    public const int EXP_TYPE_MANY			= 2;	// 多

    //--------------------------------------------------

	// 武器タイプ
	// （射程）
	public const int WEAPON_TYPE_NONE			= 0;	// なし
    /// <summary>
    /// Weapon range types are ST_SINGLE 1 and ST_THROUGH 2, with NONE at 0 for a weapon that has no
    /// range type.
    /// </summary>
    public const int WEAPON_TYPE_ST_SINGLE		= 1;	// 単体
    public const int WEAPON_TYPE_ST_THROUGH		= 2;	// 全貫

	// 武器属性
    public const int WEAPON_ATTR_NONE			= 0;	// 実体属性
    public const int WEAPON_ATTR_NONE_SHOOT		= 1;	// 実体射撃属性
    public const int WEAPON_ATTR_BEAM			= 2;	// ビーム属性
    public const int WEAPON_ATTR_BEAM_SHOOT		= 3;	// ビーム射撃属性

    //--------------------------------------------------

	// 特性ランク
    public const int ADAPT_RANK_NONE		= 0;	// なし
    /// <summary>
    /// Adapt ranks rise with the letter grade, from D at 1 to S at 5, so a higher code is a better
    /// rank. NONE at 0 sits below D.
    /// </summary>
    public const int ADAPT_RANK_D			= 1;	// D
    public const int ADAPT_RANK_C			= 2;	// C
    public const int ADAPT_RANK_B			= 3;	// B
    public const int ADAPT_RANK_A			= 4;	// A
    public const int ADAPT_RANK_S			= 5;	// S

	// 特性ランク別デバフ率
    public const int ADAPT_SPD_DOWN_NONE	= 30; // なし
    /// <summary>
    /// The debuff rates follow the ADAPT_RANK order. NONE and D share 30, and the rate rises
    /// through 50, 80 and 100 to 130 for S.
    /// </summary>
    public const int ADAPT_SPD_DOWN_D		= 30; // D
    public const int ADAPT_SPD_DOWN_C		= 50; // C
    public const int ADAPT_SPD_DOWN_B		= 80; // B
    public const int ADAPT_SPD_DOWN_A		= 100; // A
    public const int ADAPT_SPD_DOWN_S		= 130; // S

    //--------------------------------------------------

	// レアリティタイプ
    public const int RARITY_NONE	= 0;	// なし
    /// <summary>
    /// Base rarities C to UR take 1 to 6, and the plus grades R_P to SR_PP come after UR at 7 to
    /// 10. Numeric order is therefore not power order: RARITY_R_P (7) is greater than RARITY_UR
    /// (6).
    /// </summary>
    public const int RARITY_C		= 1;	// C
    public const int RARITY_UC		= 2;	// UC
    public const int RARITY_R		= 3;	// R
    public const int RARITY_SR		= 4;	// SR
    public const int RARITY_SSR		= 5;	// SSR
    public const int RARITY_UR		= 6;	// UR
    public const int RARITY_R_P		= 7;	// R+
    public const int RARITY_R_PP	= 8;	// R++
    public const int RARITY_SR_P	= 9;	// SR+
    public const int RARITY_SR_PP	= 10;	// SR++
    public const int RARITY_MAX		= 11;	// 最大値
    
    // アイテムレアリティタイプ
    public const int RARITY_ITEM_NONE	= 0;	// なし
    public const int RARITY_ITEM_ITEM	= 1;	// アイテム
    public const int RARITY_ITEM_MAX	= 2;	// 最大値

	// レアリティソートタイプ
    public const int RARITY_SORT_NONE	= 0;	// なし
    /// <summary>
    /// Sort order places each plus grade right after its base: R 3, R_P 4, R_PP 5, SR 6. For
    /// example, RARITY_R_P (7) sorts as RARITY_SORT_R_P (4). Both scales close with a MAX of 11.
    /// </summary>
    public const int RARITY_SORT_C		= 1;	// C
    public const int RARITY_SORT_UC		= 2;	// UC
    public const int RARITY_SORT_R		= 3;	// R
    public const int RARITY_SORT_R_P	= 4;	// R+
    public const int RARITY_SORT_R_PP	= 5;	// R++
    public const int RARITY_SORT_SR		= 6;	// SR
    public const int RARITY_SORT_SR_P	= 7;	// SR+
    public const int RARITY_SORT_SR_PP	= 8;	// SR++
    public const int RARITY_SORT_SSR	= 9;	// SSR
    public const int RARITY_SORT_UR		= 10;	// UR
    public const int RARITY_SORT_MAX	= 11;	// 最大値

	// レアリティ別MAXレベル
    public const int RARITY_MAXLV_C		= 20;	// C
    /// <summary>
    /// Max levels step by 10 per base rarity, from C at 20 to UR at 70. A single plus keeps the
    /// base cap (R_P 40, SR_P 50), and a double plus adds 5 (R_PP 45, SR_PP 55).
    /// </summary>
    public const int RARITY_MAXLV_UC	= 30;	// UC
    public const int RARITY_MAXLV_R		= 40;	// R
    public const int RARITY_MAXLV_SR	= 50;	// SR
    public const int RARITY_MAXLV_SSR	= 60;	// SSR
    public const int RARITY_MAXLV_UR	= 70;	// UR
    public const int RARITY_MAXLV_R_P	= 40;	// R+
    public const int RARITY_MAXLV_R_PP	= 45;	// R++
    public const int RARITY_MAXLV_SR_P	= 50;	// SR+
    public const int RARITY_MAXLV_SR_PP	= 55;	// SR++

    //--------------------------------------------------

	// 最大レベル
    public const int MAXLV = 99;

	// 母艦最大レベル
    public const int SHIP_MAXLV = 10;

	// 限界突破回数
    public const int LIMITBREAK_CNT = 4;
    // 限界突破によるレベル上昇値
    public const int LIMITBREAK_ADD_LEVEL = 5;
    
    // レアリティ別の最大改造回数
    public const int REMODEL_LIMIT_C = 2;
    /// <summary>
    /// Remodel limits rise from 2 for C to 6, which SSR and UR share. The plus grades keep their
    /// base limit: R_P and R_PP are 4, SR_P and SR_PP are 5.
    /// </summary>
    public const int REMODEL_LIMIT_UC = 3;
    public const int REMODEL_LIMIT_R = 4;
    public const int REMODEL_LIMIT_SR = 5;
    public const int REMODEL_LIMIT_SSR = 6;
    public const int REMODEL_LIMIT_UR = 6;
    public const int REMODEL_LIMIT_R_P = 4;
    public const int REMODEL_LIMIT_R_PP = 4;
    public const int REMODEL_LIMIT_SR_P = 5;
    public const int REMODEL_LIMIT_SR_PP = 5;

    //--------------------------------------------------

	// 改造時(ユニット系のみ)に選択可能となり、次改造時に変換される
	// 1以降の値は、次改造が限界を超えており選択可能属性にならない場合があり得るので注意
    public const int REMODEL_BONUS_TYPE_NONE	= 0;
    /// <summary>
    /// Bonus types 1 to 4 are HP, ATK, DEF and AGI, the same stat order as the card sort keys 9 to
    /// 16.
    /// </summary>
    public const int REMODEL_BONUS_TYPE_HP_UP	= 1;
    public const int REMODEL_BONUS_TYPE_ATK_UP	= 2;
    public const int REMODEL_BONUS_TYPE_DEF_UP	= 3;
    public const int REMODEL_BONUS_TYPE_AGI_UP	= 4;

    //--------------------------------------------------

	// 改造可能状況コード
    public const int UNIT_REMODEL_CODE_COMPLETE = 0;    // 改造対象機
    /// <summary>
    /// Remodel status codes run 0 to 2. COMPLETE is 0, so a status field left at its default reads
    /// as COMPLETE.
    /// </summary>
    public const int UNIT_REMODEL_CODE_INCOMPLETE = 1;  // 素材不足で改造対象外機
    public const int UNIT_REMODEL_CODE_BONUS_CHOOSE = 2; // ボーナス選択無し

    //--------------------------------------------------

	// 必要レベル
    public const int REMODEL_OPEN_LV =  10;

    //--------------------------------------------------

	// カード合成コスト基準値
    public const int COMBINE_COST = 100;
    //--------------------------------------------------

	// 武器ランク
    public const int WEAPON_RANK_NONE	= 0; // なし
    /// <summary>
    /// Weapon ranks rise C 1, B 2, A 3, so a larger code is a higher rank even though the letters
    /// run the other way.
    /// </summary>
    public const int WEAPON_RANK_C		= 1; // C
    public const int WEAPON_RANK_B		= 2; // B
    public const int WEAPON_RANK_A		= 3; // A

    //--------------------------------------------------

	// カードタイプ
    public const int CARD_TYPE_UNIT			= 0;	// 機体
    /// <summary>
    /// Card types run 0 to 4, with CARD_TYPE_MAX at 5. The prize and asset codes number the first
    /// four card kinds one higher, e.g. CARD_TYPE_SUPPORT 2 against PRIZE_TYPE_CARD_SUPPORT and
    /// ASSET_TYPE_SUPPORT, both 3.
    /// </summary>
    public const int CARD_TYPE_CAPTAIN		= 1;	// 管理者
    public const int CARD_TYPE_SUPPORT		= 2;	// サポート
    public const int CARD_TYPE_REINFORCE	= 3;	// 強化素材
    public const int CARD_TYPE_PILOT_CHIP	= 4;	// カードタイプ　パイロットデータ
    public const int CARD_TYPE_MAX			= 5;	// カードタイプ最大値

    //--------------------------------------------------

	// カードロックフラグ
    public const int CARD_LOCK_OFF		= 0;	// ロックなし
    /// <summary>
    /// Lock states are distinct values, so FAVORITE 2 does not pass a test of == CARD_LOCK_ON. A
    /// test of != CARD_LOCK_OFF is true for both the locked and favorite states.
    /// </summary>
    public const int CARD_LOCK_ON		= 1;	// ロック中
    public const int CARD_LOCK_FAVORITE	= 2;	// お気に入り

    //--------------------------------------------------

	// アイテムタイプ
    public const int ITEM_UNIT_NONE		= 0;	// なし
    public const int ITEM_UNIT_GOLD		= 1;	// Gold
    public const int ITEM_UNIT_KO		= 2;	// 光
    public const int ITEM_UNIT_MAI		= 3;	// マイ
    public const int ITEM_UNIT_TAI		= 4;	// タイ

    //--------------------------------------------------

	// 特定ガチャ引換タイプ
    public const int CP_SHOP_OFFER_GACHA_RARITY_C	= 0;	// ガチャ限定Cランク
    /// <summary>
    /// Offer types 0 to 4 follow rarities C to SSR in order, so for those five the offer code is
    /// the rarity code minus one, e.g. RARITY_SR 4 against GACHA_RARITY_SR 3. Codes 5 to 10 are
    /// offers of other kinds.
    /// </summary>
    public const int CP_SHOP_OFFER_GACHA_RARITY_UC	= 1;	// ガチャ限定Ucランク
    public const int CP_SHOP_OFFER_GACHA_RARITY_R	= 2;	// ガチャ限定Rランク
    public const int CP_SHOP_OFFER_GACHA_RARITY_SR	= 3;	// ガチャ限定SRランク
    public const int CP_SHOP_OFFER_GACHA_RARITY_SSR	= 4;	// ガチャ限定SSRランク
    public const int CP_SHOP_OFFER_GACHA_UNIT		= 5;	// ガチャ限定武者
    public const int CP_SHOP_OFFER_BATTLE_LOSE		= 6;	// バトル敗北時
    public const int CP_SHOP_OFFER_TUTORIAL			= 7;	// チュートリアル購入
    public const int CP_SHOP_OFFER_AWAKE_UNIT		= 8;	// 限定覚醒
    public const int CP_SHOP_OFFER_LOGIN			= 9;	// ログイン時
    public const int CP_SHOP_OFFER_PREMIUM			= 10;	// プレミアム購入

    //--------------------------------------------------

	// ショップ商品効果
    public const int SHOPITEM_EFFECT_NONE				= 0;
    /// <summary>
    /// Shop item effects 0 to 11 are general, and 12 to 16 are arena effects. COST_BOOSTER at 13
    /// sits inside the arena block even though it has no ARENA prefix.
    /// </summary>
    public const int SHOPITEM_EFFECT_ITEM				= 1;
    public const int SHOPITEM_EFFECT_CARD_CAPACITY_UP	= 2;
    public const int SHOPITEM_EFFECT_PARTS_CAPACITY_UP	= 3;
    public const int SHOPITEM_EFFECT_RECOVER_STAMINA	= 4;
    public const int SHOPITEM_EFFECT_RECOVER_POWER		= 5;
    public const int SHOPITEM_EFFECT_CONTINUE			= 6;
    public const int SHOPITEM_EFFECT_CARD_UNIT			= 7;
    public const int SHOPITEM_EFFECT_CARD_CAPTAIN		= 8;
    public const int SHOPITEM_EFFECT_CARD_SUPPORT		= 9;
    public const int SHOPITEM_EFFECT_PRIZE_PACK			= 10;
    public const int SHOPITEM_EFFECT_RECOVER_EP			= 11;

    // アリーナ
    public const int SHOPITEM_EFFECT_ARENA_MATCH_LIST_REMAKE				= 12;// 対戦機体リスト再抽選
    public const int SHOPITEM_EFFECT_COST_BOOSTER							= 13;// コストブースター
    public const int SHOPITEM_EFFECT_ARENA_PARTS_LIST_REMAKE				= 14;// 対戦パーツリスト再抽選
    public const int SHOPITEM_EFFECT_ARENA_PARTS_CP_REINFORCE				= 15;// パーツCP教練
    public const int SHOPITEM_EFFECT_ARENA_PARTS_CAPACITY_UP				= 16;// パーツ所持数拡張

    // SHOPITEM_BUY_CONDITION
    public const int SHOP_BUY_CONDITION_NONE				= 0;
    public const int SHOP_BUY_CONDITION_USER_COUNT			= 1;
    public const int SHOP_BUY_CONDITION_ALL_USER_SUM		= 2;

    //--------------------------------------------------

	// ショップ商品ラベル
    public const int SHOP_LABEL_NONE	= 0;	// なし
    /// <summary>
    /// For first-time, monthly and daily, the shop label is the CPSHOP_CAMPAIGN_TYPE code plus one:
    /// FIRST 2 against 1, MONTHLY 3 against ONCE_A_MONTH 2, DAILY 4 against 3.
    /// </summary>
    public const int SHOP_LABEL_CAMPAIGN= 1;	// キャンペーン
    public const int SHOP_LABEL_FIRST	= 2;	// 初回限定
    public const int SHOP_LABEL_MONTHLY	= 3;	// 月1回
    public const int SHOP_LABEL_DAILY	= 4;	// 毎日
    public const int SHOP_LABEL_EVENT	= 5;	// イベントショップ

    //--------------------------------------------------

	// CP購入用（Googleプレイのみ）
    public const int TUTORIAL_GACHA_ID = 2000000;

    //--------------------------------------------------

	// ガチャポイントタイプ
    public const int GACHA_POINT_TYPE_NONE		= 0;
    public const int GACHA_POINT_TYPE_FREE		= 1;
    public const int GACHA_POINT_TYPE_ITEM		= 2;
    public const int GACHA_POINT_TYPE_CP		= 3;
    public const int GACHA_POINT_TYPE_MATOME	= 4;
    public const int GACHA_POINT_TYPE_CP_BUY	= 5;

    // ガチャ：リスト用
    //（サーバー側の定義参照）
    public const int GACHA_DISP_GET_STATUS_DISP_NG_GET_NG			= 0; // 表示OK　引けない
    /// <summary>
    /// Status 0 cannot be drawn, and neither can 2 or 3, so a nonzero status alone does not mean
    /// the gacha can be drawn. Only 1 and 4 can, and 4 with tickets only.
    /// </summary>
    public const int GACHA_DISP_GET_STATUS_DISP_OK_GET_OK			= 1; // 表示OK　引ける
    public const int GACHA_DISP_GET_STATUS_DISP_OK_GET_NG_LEVEL		= 2; // 表示OK　引けない（Lvが足りない）
    public const int GACHA_DISP_GET_STATUS_DISP_OK_GET_NG_DUNGEON	= 3; // 表示OK　引けない（クエス未達成）
    public const int GACHA_DISP_GET_STATUS_DISP_OK_GET_OK_TICKET_ONLY=4; // 表示OK　引ける（ただしチケットのみ、無料は引けない）

    // ガチャ詳細画面用
    //（サーバー側の定義参照）
    public const int GACHA_DISCOUNT_TYPE_NONE			= 0;
    public const int GACHA_DISCOUNT_TYPE_FIRSTTIME		= 1; // 1回目無料
    public const int GACHA_DISCOUNT_TYPE_DAILY			= 2; // 毎日無料

    // ガチャ親定義
    public const int GACHA_TYPE_NONE						= 0;
    public const int GACHA_TYPE_FRIEND						= 1;
    public const int GACHA_TYPE_CAMPAIGN					= 2;
    public const int GACHA_TYPE_EVENT						= 3;
    public const int GACHA_TYPE_SAKABA						= 4;
    public const int GACHA_TYPE_PICKUP						= 5;


    // ガチャ 回数賞 残回数表示
    public const int GACHA_COUNT_BONUS_REMAIN_DISP_TYPE_NONE	= 0;
    public const int GACHA_COUNT_BONUS_REMAIN_DISP_TYPE_SSR		= 1;
    public const int GACHA_COUNT_BONUS_REMAIN_DISP_TYPE_TAIKI	= 2;
    public const int GACHA_COUNT_BONUS_REMAIN_DISP_TYPE_OMEGA	= 3;

    // ガチャ　ランケア押下時
    public const int GACHA_NEXT_STEP_NONE						= -1;

    //--------------------------------------------------

	// カードSTATUS
    public const int CARD_STATUS_NORMAL	= 0;	// 通常（なんともない）
    /// <summary>
    /// Card statuses are exclusive values rather than bit flags. One field cannot hold LOCK 1 and
    /// USED 2 together, since 1 | 2 would read as SOLD 3.
    /// </summary>
    public const int CARD_STATUS_LOCK	= 1;	// ロック
    public const int CARD_STATUS_USED	= 2;	// 消費予約（見かけ上消してるけど裏で動いてるかもしれないから消せないよ）
    public const int CARD_STATUS_SOLD	= 3;	// 売却済み

    //--------------------------------------------------

	// ログインスタンプ獲得条件種類
    public const int LOGIN_STAMP_TYPE_CONTINUE	= 0;
    public const int LOGIN_STAMP_TYPE_SPECIAL	= 1;
    public const int LOGIN_STAMP_TYPE_COMEBACK	= 2;
    public const int LOGIN_STAMP_TYPE_AWAKE 	= 3;

    //--------------------------------------------------

	// 景品タイプ
    public const int PRIZE_TYPE_NONE			= 0;
    /// <summary>
    /// Prize types 1 to 4 are the card types plus one and equal ASSET_TYPE 1 to 4. The match stops
    /// there: PRIZE_TYPE_ITEM is 6 but ASSET_TYPE_ITEM is 5, and CP is 7 here but 6 as an asset
    /// type.
    /// </summary>
    public const int PRIZE_TYPE_CARD_UNIT		= 1;
    public const int PRIZE_TYPE_CARD_CAPTAIN	= 2;
    public const int PRIZE_TYPE_CARD_SUPPORT	= 3;
    public const int PRIZE_TYPE_CARD_REINFORCE	= 4;
    public const int PRIZE_TYPE_PARTS			= 5;
    public const int PRIZE_TYPE_ITEM			= 6;
    public const int PRIZE_TYPE_CP				= 7;
    public const int PRIZE_TYPE_GOLD			= 8;
    public const int PRIZE_TYPE_PILOT_CHIP		= 9;
    public const int PRIZE_TYPE_ARENA_PARTS		= 10;
    public const int PRIZE_TYPE_MAX				= 11;

    //--------------------------------------------------

	// クエストタイプ
    public const int QUEST_TYPE_TUTORIAL			= 0;	// チュートリアル
    /// <summary>
    /// Quest types run 0 to 19, with QUEST_TYPE_MAX 20. The event kinds interleave: TOUHA uses 5 to
    /// 7 and 14, RAID 8 to 11 and 15, KOURIN 12 and 16. No event's codes form a single range.
    /// </summary>
    public const int QUEST_TYPE_STORY				= 1;	// ストーリークエスト
    public const int QUEST_TYPE_CHALLENGE			= 2;	// チャレンジクエスト
    public const int QUEST_TYPE_CHARACTER			= 3;	// キャラクタークエスト
    public const int QUEST_TYPE_YOUBI				= 4;	// 曜日クエスト
    public const int QUEST_TYPE_TOUHA				= 5;	// 東京防衛戦
    public const int QUEST_TYPE_TOUHA_PROLOGUE		= 6;	// 東京防衛戦：導入
    public const int QUEST_TYPE_TOUHA_EPILOGUE		= 7;	// 東京防衛戦：終了
    public const int QUEST_TYPE_RAID				= 8;	// 交流戦
    public const int QUEST_TYPE_RAID_BOSS			= 9;	// 交流戦BOSS
    public const int QUEST_TYPE_RAID_PROLOGUE		= 10;	// 交流戦：導入
    public const int QUEST_TYPE_RAID_EPILOGUE		= 11;	// 交流戦：終了
    public const int QUEST_TYPE_KOURIN				= 12; 	// 光臨クエスト
    public const int QUEST_TYPE_SEIHA				= 13;	// 聖杯クエスト
    public const int QUEST_TYPE_TOUHA_BONUS			= 14;	// 東京防衛戦ボーナス
    public const int QUEST_TYPE_RAID_BONUS			= 15;	//　交流戦情報圧勝ボーナス
    public const int QUEST_TYPE_KOURIN_BONUS		= 16;	//　光臨クエスト探索確定ボーナス
    public const int QUEST_TYPE_ARENA_SEIHA			= 17;	// 聖杯アリーナ戦
    public const int QUEST_TYPE_MALTI_BATTLE		= 18;	// マルチバトル
    public const int QUEST_TYPE_ARENA				= 19;	// アリーナ
    public const int QUEST_TYPE_MAX					= 20;	// クエストタイプ最大値

    //--------------------------------------------------

	// バトルタイプ
    public const int BATTLE_TYPE_NORMAL = 0;   // バトル
    public const int BATTLE_TYPE_VS = 1;   // バトル（VS）

    //--------------------------------------------------

	// クエストタブタイプ
    public const int QUEST_TAB_TYPE_ALL				= 0;	// すべて
    /// <summary>
    /// Quest tabs STORY, CHALLENGE and CHARACTER share the numbers 1 to 3 with their quest types.
    /// YOUBI is tab 6 but quest type 4, and tab 4 is EVENT, so tab and quest type codes cannot be
    /// used in place of each other.
    /// </summary>
    public const int QUEST_TAB_TYPE_STORY			= 1;	// ストーリー
    public const int QUEST_TAB_TYPE_CHALLENGE		= 2;	// チャレンジ
    public const int QUEST_TAB_TYPE_CHARACTER		= 3;	// キャラクター
    public const int QUEST_TAB_TYPE_EVENT			= 4;	// イベント
    public const int QUEST_TAB_TYPE_CHARACTER_TITLE	= 5;	// キャラクタータイトル
    public const int QUEST_TAB_TYPE_YOUBI			= 6;	// 曜日クエスト

    /// <summary>
    /// Weekdays count from Monday at 0 to Sunday at 6, unlike System.DayOfWeek, where Sunday is 0
    /// and Monday is 1. Converting (int)DayOfWeek d gives (d + 6) % 7, so Monday 1 becomes 0 and
    /// Sunday 0 becomes 6. NONE at -1 lies outside the week.
    /// </summary>
    public const int QUEST_WEEK_NONE	= -1;
    public const int QUEST_WEEK_MONDAY	= 0;
    public const int QUEST_WEEK_TUESDAY	= 1;
    public const int QUEST_WEEK_WEDNESDAY=2;
    public const int QUEST_WEEK_THURSDAY= 3;
    public const int QUEST_WEEK_FRIDAY	= 4;
    public const int QUEST_WEEK_SATURDAY= 5;
    public const int QUEST_WEEK_SUNDAY	= 6;

    //--------------------------------------------------

	// クエスト進行状態（ステータス）
    public const int QUEST_STATUS_INVALID	= -2;
    /// <summary>
    /// The two negative values are INVALID and INIT, 0 is not cleared, and CLEARED 1 and
    /// AFTER_BADGE 2 are the only values at or above CLEARED. A test of status &gt;=
    /// QUEST_STATUS_CLEARED therefore accepts both of them.
    /// </summary>
    public const int QUEST_STATUS_INIT		= -1;
    public const int QUEST_STATUS_NOT_CLEAR	= 0;
    public const int QUEST_STATUS_CLEARED	= 1;
    public const int QUEST_STATUS_AFTER_BADGE = 2;

    //--------------------------------------------------

	// ヘルパーモード
    public const int HELPER_MEMBER_AND_FRIEND_MAX	= 6;
    /// <summary>
    /// HELPER_MAX at 20 exceeds each partial cap: 6 for members and friends together, 8 for members
    /// and 16 for friends.
    /// </summary>
    public const int HELPER_MEMBER_MAX				= 8;
    public const int HELPER_MEMBER_FRIEND_MAX		= 16;
    public const int HELPER_MAX						= 20;    // ヘルパーモードにおける設定可能数

    // 貸主と借主のボーナス率
    public const int QUEST_HELP_BONUS_BORROWER			= 10;
    /// <summary>
    /// The borrower bonus rises from 10 to 25 for a friend and 30 for a guild member. The lender
    /// gets 25, the same as a friend borrower.
    /// </summary>
    public const int QUEST_HELP_BONUS_BORROWER_FRIEND	= 25;
    public const int QUEST_HELP_BONUS_BORROWER_GUILD	= 30;
    public const int QUEST_HELP_BONUS_LENDER			= 25;

    //--------------------------------------------------

	// ドラマパート戦闘種別
    public const int DRAMA_BATTLE_BEFORE	= 0;
    public const int DRAMA_BATTLE_AFTER		= 1;
    public const int DRAMA_BATTLE_RESULT	= 2;

    //--------------------------------------------------

	// アリーナドラマパート戦闘種別
    public const int ARENA_DRAMA_BATTLE_BEFORE	= 0; // 事前
    /// <summary>
    /// The arena drama types reuse 0 for before, as DRAMA_BATTLE does, but split the outcome into
    /// win 1 and lose 2, whereas DRAMA_BATTLE uses 1 for after and 2 for result.
    /// </summary>
    public const int ARENA_DRAMA_BATTLE_WIN		= 1; // 勝利
    public const int ARENA_DRAMA_BATTLE_LOSE	= 2; // 敗北

    //--------------------------------------------------

	// バトル結果
    public const int BATTLE_RESULT_LOSE	= 0;
    /// <summary>
    /// LOSE is 0, so a result field left at its default reads as a loss. BATTLE_RESULT_MAX at 3 is
    /// the count of results.
    /// </summary>
    public const int BATTLE_RESULT_WIN	= 1;
    public const int BATTLE_RESULT_TIMEUP=2;
    public const int BATTLE_RESULT_MAX	= 3;


    //--------------------------------------------------

	// バトルルール
    public const int BATTLE_RULE_BATTLE_SHIP		= 0;	// 艦隊VS
    /// <summary>
    /// Rules 0 to 5 are the non-PVP rules, and 6 to 8 are PVP variants, so a value &gt;=
    /// BATTLE_RULE_PVP_DEFAULT selects a PVP rule.
    /// </summary>
    public const int BATTLE_RULE_ORIGINAL			= 1;	// エリア奪取戦
    public const int BATTLE_RULE_BOTH_SIDES			= 2;	// 全滅戦
    public const int BATTLE_RULE_RAID				= 3;	// イベント戦闘
    public const int BATTLE_RULE_UNIT_DEATH			= 4;	// ユニット討伐戦
    public const int BATTLE_RULE_BATTLE_SHIP_DAMAGE = 5;	// 艦隊VS共通問題
    public const int BATTLE_RULE_PVP_DEFAULT = 6;//PVPデフォルトルール
    public const int BATTLE_RULE_PVP_NONE_CORE = 7;//PVPコア削除ルール
    public const int BATTLE_RULE_PVP_FULLAUTO = 8;//PVPフルオートルール

    //--------------------------------------------------

	// 戦闘グリッドタイプ
    public const int BATTLE_GRID_LINE4		= 0;	// ４×４
    /// <summary>
    /// Grid type codes do not encode dimensions. LINE3 1 and LINE3X3 6 are both described as 3 by
    /// 3, and LINE4_AREA1 at 9 comes after PVP at 8.
    /// </summary>
    public const int BATTLE_GRID_LINE3		= 1;	// 3×3
    public const int BATTLE_GRID_BOTH		= 2;	// ４×４ ３×３
    public const int BATTLE_GRID_LINE4X2	= 3;	// ４×２ ２×４
    public const int BATTLE_GRID_LINE4X3	= 4;	// ４×３ ３×４
    public const int BATTLE_GRID_LINE3X2	= 5;	// ３×２ ２×３
    public const int BATTLE_GRID_LINE3X3	= 6;	// 3×3
    public const int BATTLE_GRID_LINE4_AREA2= 7;	// ４×４ bit2を使用
    public const int BATTLE_GRID_PVP		= 8;    // PVP
    public const int BATTLE_GRID_LINE4_AREA1= 9;	// ４×４

    //--------------------------------------------------

	// 継続時の回答
    public const int BATTLE_CONTINUE_CP		= 100;
    /// <summary>
    /// REVIVE and NG are both 1, and CP 100 and REDUCE 10 share this group with the OK and NG
    /// answers. A stored 1 alone therefore does not say which meaning applies; the constant named
    /// where the value is used decides.
    /// </summary>
    public const int BATTLE_CONTINUE_REVIVE	= 1;
    public const int BATTLE_CONTINUE_REDUCE	= 10;
    public const int BATTLE_CONTINUE_OK		= 0;
    public const int BATTLE_CONTINUE_NG		= 1;
    //--------------------------------------------------

	// マップチップタイプ
    public const int MAPCHIP_TYPE_FIELD		= 0;
    public const int MAPCHIP_TYPE_SEA		= 1;
    public const int MAPCHIP_TYPE_SKY		= 2;
    public const int MAPCHIP_TYPE_SPACE		= 3;

    //--------------------------------------------------

	// バトルアトラス
    public const int BATTLE_ATLAS_CITY		= 0;	// 地上戦
    /// <summary>
    /// BATTLE_ATLAS_MAX at 2 is the count of atlas ids, so it can size an array indexed by 0 and 1.
    /// </summary>
    public const int BATTLE_ATLAS_HIGHWAY	= 1;	// 海上戦
    public const int BATTLE_ATLAS_MAX		= 2;

    //--------------------------------------------------

	// 勢力の種類
    public const int BATTLE_SEIRYOKU_ENEMY	= 0;	// 敵
    /// <summary>
    /// The force codes order enemy 0, neutral 1, player 2. The player side is the highest value,
    /// and a side field left at its default reads as enemy.
    /// </summary>
    public const int BATTLE_SEIRYOKU_3RD	= 1;	// 中立
    public const int BATTLE_SEIRYOKU_PLAYER	= 2;	// 自軍

    //--------------------------------------------------

	// ウェーブクリア条件(バトルシップではない場合のみ使用)
    public const int BATTLE_WIN_COND_DESTROY			= 0;	// 軍全ての撃破
    public const int BATTLE_WIN_COND_SHIP_DESTROY		= 1;	// 艦隊撃破（母艦を落とす）
    public const int BATTLE_WIN_COND_BOSS_DESTROY		= 2;	// ボス撃破（ボスを落とす）
    public const int BATTLE_WIN_COND_MAPCHIP_DESTROY	= 3;	// マップチップ撃破（陣地を奪う）
    public const int BATTLE_WIN_COND_MAPCHIP_GUARD		= 4;	// マップチップ死守（陣地を守る）

    //--------------------------------------------------

	// ウェーブ出現エネミータイプ
    public const int BATTLE_WAVE_ENEMY_TYPE_UNIT		= 0;	// ユニット
    /// <summary>
    /// Wave enemy types run 0 to 4. GEKITAI_BATTLE_ENEMY_TYPE uses the same 0 and 1 for unit and
    /// boss.
    /// </summary>
    public const int BATTLE_WAVE_ENEMY_TYPE_BOSS		= 1;	// ボス
    public const int BATTLE_WAVE_ENEMY_TYPE_SHIP		= 2;	// 母艦
    public const int BATTLE_WAVE_ENEMY_TYPE_MAPCHIP		= 3;	// マップチップ
    public const int BATTLE_WAVE_ENEMY_TYPE_RAID_BOSS	= 4;	// レイドボス

    //--------------------------------------------------

	// 属性
    public const int ELEMENT_TYPE_NONE		= -1;	// 属性なし
    /// <summary>
    /// Element codes are four colours at 0 to 3, then a gap to ALMIGHTY 10 and RANDOM 11, with NONE
    /// at -1. A loop from 0 to 3 covers only the colours, and an element field left at its default
    /// reads as YELLOW, not NONE.
    /// </summary>
    public const int ELEMENT_TYPE_YELLOW	= 0;	// 黄
    public const int ELEMENT_TYPE_RED		= 1;	// 赤
    public const int ELEMENT_TYPE_BLUE		= 2;	// 青
    public const int ELEMENT_TYPE_GREEN		= 3;	// 緑
    public const int ELEMENT_TYPE_ALMIGHTY	= 10;	// 特殊
    public const int ELEMENT_TYPE_RANDOM	= 11;	// ランダム

    //--------------------------------------------------

	// お宝取得した数
    public const int QUEST_TREASURE_COMPLETE_NUM = 4;

	// このタイムを超えていたらボーナス判定
    public const int QUEST_TIME_BONUS_BORDER = 10;


    // キャラクタークエストを開放するユーザーLv
    public const int QUEST_CHARACTER_OPEN_LV = 1;

    // チャレンジクエストを開放するユーザーLv
    public const int QUEST_CHALLENGE_OPEN_LV = 5;

    // VSモードを開放するLv
    public const int QUEST_VS_OPEN_LV = 3;

    //--------------------------------------------------

	// 宝箱類別
    public const int BOX_TYPE_NONE		= 0;
    /// <summary>
    /// Box types 0 to 3 use the same numbers as RAID_BOX_TYPE, GEKITAI_REWARD_BOX_TYPE,
    /// PREMIUM_BOX_TYPE and QUEST_BONUS_BOX_TYPE. BOX_TYPE calls 1 NORMAL where the others call it
    /// BRONZE.
    /// </summary>
    public const int BOX_TYPE_NORMAL	= 1;
    public const int BOX_TYPE_SILVER	= 2;
    public const int BOX_TYPE_GOLD		= 3;

    //--------------------------------------------------

	// クエスト関連の景品
    public const int QUEST_PRIZE_FIRST_CLEAR = 1;   // 初回クリア
    /// <summary>
    /// Quest prize kinds start at 1 and have no 0 member, so a field left at 0 matches none of
    /// them.
    /// </summary>
    public const int QUEST_PRIZE_SRANK_CLEAR = 2;   // SRANKクリア
    public const int QUEST_PRIZE_DROP_COMPLETE=3;   // ドロップコンプリート
    public const int QUEST_PRIZE_RANK_BONUS = 4;       // ランキングボーナス

    //--------------------------------------------------
    public const int USER_NAME_LENGTH_MAX		    = 12;	// ユーザー名文字列長

    /// <summary>
    /// Both recovery times use the same unit, and the power time of 1800 is 3.75 times the stamina
    /// time of 480.
    /// </summary>
    public const int STAMINA_RECOVERY_TIME		    = 480;	// ステミナ回復時間
    public const int POWER_RECOVERY_TIME		    = 1800;	// コスト回復時間

    public const int PRESENT_RECV_LIMIT				= 10;	// プレゼントの受け取れる上限
    /// <summary>
    /// The material selection and bulk sale limits equal PRESENT_RECV_LIMIT at 10. They are
    /// separate constants, so each can change alone.
    /// </summary>
    public const int ENHANCED_SELECT_LIMIT			= 10;	// 素材として同時に選択できる上限

    public const int SELL_UNIT_SELECT_LIMIT			= 10;	// ユニット一括売買時の同時に選択できる上限

    /// <summary>
    /// Card capacity starts at 150 and can rise to 3000, twenty times the default. Parts go from 50
    /// to 500, and vparts from 150 to 1000.
    /// </summary>
    public const int USER_CARD_CNT_DEFAULT			= 150;	// ユーザー保持カード数（デフォルト）
    public const int USER_CARD_CNT_MAX				= 3000;	// ユーザー保持カード数（最大）

    public const int USER_PARTS_CNT_DEFAULT			= 50;	// ユーザー保持アイテム数（デフォルト）
    public const int USER_PARTS_CNT_MAX				= 500;	// ユーザー保持アイテム数（最大）

	// ユーザー保持武器数は_Cardの数を共有する（本来とは異なる）

    public const int USER_VPARTS_CNT_DEFAULT		= 150;	// ユーザー保持Vパーツ数（デフォルト）
    public const int USER_VPARTS_CNT_MAX			= 1000;	// ユーザー保持Vパーツ数（最大）

    public const int USER_PROFILE_MESSAGE_LENGTH_MAX= 42;	// ユーザープロフィールメッセージ文字数

    /// <summary>
    /// 604800 is 7 * 24 * 60 * 60, the seconds in seven days, which matches ITEM_TERM_DATE at 7.
    /// </summary>
    public const int ITEM_EXP_UP_TIME				= 604800;// 経験値アップアイテムの増加時間（7日間）
    public const int ITEM_EXP_UP_FATE				= 1200;	// 経験値戦アップアイテムの増加運命力
    public const int ITEM_RAID_ATTACK_UP         	= 1100;	// レイドガチャアイテム種別
    /// <summary>
    /// The two pot ids repeat the numbers in their names, 10 and 1000, so a name and its value have
    /// to change together.
    /// </summary>
    public const int ITEM_POT_STAMINA_10            = 10;	// スペシャルアイテム:スタミナ回復のツボ種別
    public const int ITEM_POT_MP_1000               = 1000;	// スペシャルアイテム:コスト回復のツボ種別
	//--------------------------------------------------

	// ヘルパーに選出された際の有効期間 (24時間 24*60*60)
    public const int FRIEND_HELPER_LAST_TIME	= 86400;

    //--------------------------------------------------
    public const int FRIEND_HELPER_NG			= 99;

    //--------------------------------------------------

	// フレンドリストの有効期間(10分 10*60)
    public const int FRIEND_LIST_VALID_TIME			= 600;

	// フレンド申請一覧の有効期間(10分 10*60)
    public const int FRIEND_OFFERED_VALID_TIME		= 600;

	// フレンド申請数の有効期間(10分 10*60)
    public const int FRIEND_OFFERED_CNT_VALID_TIME	= 600;

    /// <summary>
    /// Friend offers are capped at 50, separate from the helper and list timing values above.
    /// </summary>
    public const int FRIEND_OFFER_MAX				= 50;
    //--------------------------------------------------

	// パーティータイプ(クエスト)
    public const int PARTY_TYPE_QUEST_NORMAL	= 0;	// 通常クエスト
    /// <summary>
    /// Party types run 0 to 5. VS is a single code, 1, here, while VS_PARTY_TYPE splits VS into
    /// attack and defence.
    /// </summary>
    public const int PARTY_TYPE_QUEST_VS		= 1;	// VS
    public const int PARTY_TYPE_ARENA_ATK		= 2;	// アリーナATK
    public const int PARTY_TYPE_ARENA_DEF		= 3;	// アリーナDEF
    public const int PARTY_TYPE_MULTI			= 4;	// 聖杯合戦
    public const int PARTY_TYPE_GUILD_DEF		= 5;	// ギルド防衛


    // パーティー番号
    public const int PARTY_NO_1		= 0;
    /// <summary>
    /// Party numbers are zero based: PARTY_NO_n is n - 1. PARTY_NO_MAX at 10 is both the party
    /// count and the exclusive bound of an index loop.
    /// </summary>
    public const int PARTY_NO_2		= 1;
    public const int PARTY_NO_3		= 2;
    public const int PARTY_NO_4		= 3;
    public const int PARTY_NO_5		= 4;
    public const int PARTY_NO_6		= 5;
    public const int PARTY_NO_7		= 6;
    public const int PARTY_NO_8		= 7;
    public const int PARTY_NO_9		= 8;
    public const int PARTY_NO_10	= 9;
    public const int PARTY_NO_MAX	= 10;

	// パーティー配置(クエスト)
    public const int PARTY_POSI_CAP		= 0;
    /// <summary>
    /// Slot 0 is the captain, units take 1 to 6 and supports 7 to 12, so UNITn is n and SUPn is n +
    /// 6. PARTY_POSI_MAX at 13 counts slots 0 to 12. FRIEND at 14 lies beyond it and leaves 13
    /// unused, so an array of PARTY_POSI_MAX entries has no FRIEND slot.
    /// </summary>
    public const int PARTY_POSI_UNIT1	= 1;
    public const int PARTY_POSI_UNIT2	= 2;
    public const int PARTY_POSI_UNIT3	= 3;
    public const int PARTY_POSI_UNIT4	= 4;
    public const int PARTY_POSI_UNIT5	= 5;
    public const int PARTY_POSI_UNIT6	= 6;
    public const int PARTY_POSI_SUP1	= 7;
    public const int PARTY_POSI_SUP2	= 8;
    public const int PARTY_POSI_SUP3	= 9;
    public const int PARTY_POSI_SUP4	= 10;
    public const int PARTY_POSI_SUP5	= 11;
    public const int PARTY_POSI_SUP6	= 12;
    public const int PARTY_POSI_MAX		= 13;

	// ヘルパー時に使用
    public const int PARTY_POSI_FRIEND	= 14;

	// パーティー配置(交流戦)
    public const int PARTY_MAIN_1st		= 0;
    /// <summary>
    /// Main slots run 0 to 3 with a MAX of 4, and sub slots run 0 to 5 with a MAX of 6. Both
    /// restart at 0, independent of PARTY_POSI.
    /// </summary>
    public const int PARTY_MAIN_2nd		= 1;
    public const int PARTY_MAIN_3rd		= 2;
    public const int PARTY_MAIN_4th		= 3;
    public const int PARTY_MAIN_MAX		= 4;

    public const int PARTY_SUB_1		= 0;
    public const int PARTY_SUB_2		= 1;
    public const int PARTY_SUB_3		= 2;
    public const int PARTY_SUB_4		= 3;
    public const int PARTY_SUB_5		= 4;
    public const int PARTY_SUB_6		= 5;
    public const int PARTY_SUB_MAX		= 6;

    /// <summary>
    /// NONE is 0, attack 1 and defence 2, so a party field left at its default takes part in no VS
    /// side.
    /// </summary>
    public const int VS_PARTY_TYPE_NONE		= 0;	// VS無し
    public const int VS_PARTY_TYPE_ATK		= 1;	// 攻め
    public const int VS_PARTY_TYPE_DEF		= 2;	// 守り

	// サポート出現確率（武将の数x上記の確率）
    public const int SUPPORT_RARE_RATIO_C	= 5;	// サポート出現確率（C）
    /// <summary>
    /// Support appearance ratios rise by 5 per base rarity, from 5 for C to 30 for UR. No values
    /// exist for the plus grades.
    /// </summary>
    public const int SUPPORT_RARE_RATIO_UC	= 10;	// サポート出現確率（UC）
    public const int SUPPORT_RARE_RATIO_R	= 15;	// サポート出現確率（R）
    public const int SUPPORT_RARE_RATIO_SR	= 20;	// サポート出現確率（SR）
    public const int SUPPORT_RARE_RATIO_SSR	= 25;	// サポート出現確率（SSR）
    public const int SUPPORT_RARE_RATIO_UR	= 30;	// サポート出現確率（UR）

	// カード合成コスト消費タイプEx
    public const int CONSUME_TYPE_CP		= 0;		// cp
    /// <summary>
    /// CONSUME_TYPE_MAX at 3 is the count of consume types and can size an array indexed by them.
    /// </summary>
    public const int CONSUME_TYPE_ITEM		= 1;		// item
    public const int CONSUME_TYPE_SYSTEM	= 2;		// システム
    public const int CONSUME_TYPE_MAX		= 3;


    // リンググループ
    public const int RING_GROUP_NONE			= 0;
    /// <summary>
    /// Ring groups pair item, unit and pilot variants for base, event, raid, kourin and special,
    /// but not at a fixed stride: EVENT_PILOT is 6 while RAID_PILOT is 16, apart from RAID_ITEM 7
    /// and RAID_UNIT 8.
    /// </summary>
    public const int RING_GROUP_ITEM			= 1;
    public const int RING_GROUP_UNIT			= 2;
    public const int RING_GROUP_EVENT_ITEM		= 3;
    public const int RING_GROUP_EVENT_UNIT		= 4;
    public const int RING_GROUP_PILOT           = 5;
    public const int RING_GROUP_EVENT_PILOT     = 6;
    public const int RING_GROUP_RAID_ITEM       = 7;
    public const int RING_GROUP_RAID_UNIT       = 8;
    public const int RING_GROUP_KOURIN_ITEM     = 9;
    public const int RING_GROUP_KOURIN_UNIT     = 10;
    public const int RING_GROUP_SS              = 11;   // SS用のリング
    public const int RING_GROUP_AWAKE           = 12;
    public const int RING_GROUP_SPECIAL_ITEM    = 13;       // 銀枠闘武絆装備（アイテム）
    public const int RING_GROUP_SPECIAL_UNIT    = 14;       // 銀枠闘武絆装備（機体）
    public const int RING_GROUP_SPECIAL_PILOT   = 15;       // 銀枠闘武絆装備（パイロット）
    public const int RING_GROUP_RAID_PILOT      = 16;
    public const int RING_GROUP_KOURIN_PILOT    = 17;
    public const int RING_GROUP_MAX             = 18;
    /// <summary>
    /// CROSSOMEGA takes 19, above RING_GROUP_MAX at 18, so an array or loop bounded by
    /// RING_GROUP_MAX does not reach it.
    /// </summary>
    public const int RING_GROUP_CROSSOMEGA      = 19;

	// リングExチェンジ
    public const int RING_CHANGE_NOT_MARK	= 0;  // えっくす付かない戦士
    /// <summary>
    /// Every mark pair in these groups uses 0 for not marked and 1 for marked, so each fits the
    /// same kind of int flag field.
    /// </summary>
    public const int RING_CHANGE_MARK		= 1;  // えっくす付いちゃった

    // ガチュミィEx
    public const int TICKET_AWAKE_CHANGE_NOT_MARK = 0;  // Exつかない
    public const int TICKET_AWAKE_CHANGE_MARK 	  = 1;  // Exついちゃった

    // Eキビィbーリング
    public const int CHIP_SPECIAL_CHANGE_NOT_MARK = 0;
    public const int CHIP_SPECIAL_CHANGE_MARK	  = 1;

    // パイロットチケット
    public const int TICKET_PILOT_CHANGE_NOT_MARK = 0;
    public const int TICKET_PILOT_CHANGE_MARK	  = 1;

    // メダルリング
    public const int MEDAL_CHANGE_NOT_MARK = 0;
    public const int MEDAL_CHANGE_MARK	  = 1;

    public const int CROSSOMEGA_CHANGE_NOT_MARK = 0;
    public const int CROSSOMEGA_CHANGE_MARK	    = 1;

	// アセットタイプ
    public const int ASSET_TYPE_NONE		= 0;
    /// <summary>
    /// Asset types share 1 to 4 with the card prize types and then diverge. Here ITEM is 5, CP 6,
    /// EVENT_POINT 7, GOLD 8 and PILOT 9, while the prize types have ITEM 6, CP 7 and GOLD 8.
    /// </summary>
    public const int ASSET_TYPE_UNIT		= 1;
    public const int ASSET_TYPE_CAPTAIN		= 2;
    public const int ASSET_TYPE_SUPPORT		= 3;
    public const int ASSET_TYPE_REINFORCE	= 4;
    public const int ASSET_TYPE_ITEM		= 5;
    public const int ASSET_TYPE_CP			= 6;
    public const int ASSET_TYPE_EVENT_POINT	= 7;
    public const int ASSET_TYPE_GOLD		= 8;
    public const int ASSET_TYPE_PILOT		= 9;

	// カード合成時成功度判定
    public const int CARD_COMBINE_EXP_SUCCESS1	= 0;		// 成功度1
    /// <summary>
    /// Combine success degrees are zero based, with SUCCESS1 at 0 and SUCCESS3 at 2, so degree n is
    /// stored as n - 1. The skill result pair uses 0 for failure and 1 for success.
    /// </summary>
    public const int CARD_COMBINE_EXP_SUCCESS2	= 1;		// 成功度2
    public const int CARD_COMBINE_EXP_SUCCESS3	= 2;		// 成功度3

    public const int CARD_COMBINE_SKILL_FAIL			= 0;	// 失敗
    public const int CARD_COMBINE_SKILL_SUCCESS			= 1;	// 成功

    /// <summary>
    /// The base costs differ by factors: evolve 5000, weapon reinforce 1000 and reinforce 100. An
    /// evolve base is fifty times a reinforce base.
    /// </summary>
    public const int COMBINE_EVOLVE_COST_BASE			= 5000;	// 進化	合成ベースコスト
    public const int COMBINE_REINFORCE_COST_BASE		= 100;	// 育成強化	合成ベースコスト
    public const int COMBINE_WEAPON_REINFORCE_COST_BASE	= 1000;	// 強化	合成ベースコスト

	// バナータイプ
    public const int BANNER_TYPE_SPECIAL_QUEST	= 0;	// 特別クエスト

    //--------------------------------------------------

	// 開発素材獲得数
    public const int DEVELOP_PARTS_DEFAULT	= 100;
    /// <summary>
    /// Each max is one below the next power of ten: parts default to 100 with a max of 999, and
    /// ships default to 1000 with a max of 9999. Both material steps are 10, so going from high to
    /// normal to low multiplies by 10 * 10 = 100.
    /// </summary>
    public const int DEVELOP_PARTS_MAX		= 999;
    public const int DEVELOP_SHIP_DEFAULT	= 1000;
    public const int DEVELOP_SHIP_MAX		= 9999;
    public const int DEV_MAT_HIGH_TO_NORMAL	= 10;
    public const int DEV_MAT_NORMAL_TO_LOW	= 10;
    //--------------------------------------------------

    public const int CP_BUY_PRIZE_ADD_TYPE_NONE		                = 0;    // 追加報酬なし
    /// <summary>
    /// Each MULTI type is its plain counterpart plus 3: DAILY 2 and DAILY_MULTI 5,
    /// FIRST_IN_CAMPAIGN 3 and its MULTI 6, FIRST_FROM_BEGIN 4 and its MULTI 7.
    /// </summary>
    public const int CP_BUY_PRIZE_ADD_TYPE_ALWAYS	                = 1;    // 毎回もらえる
    public const int CP_BUY_PRIZE_ADD_TYPE_DAILY	                = 2;    // 毎日1回もらえる
    public const int CP_BUY_PRIZE_ADD_TYPE_FIRST_IN_CAMPAIGN        = 3;    // 期間中初回のみ
    public const int CP_BUY_PRIZE_ADD_TYPE_FIRST_FROM_BEGIN         = 4;    // 初回のみ
    public const int CP_BUY_PRIZE_ADD_TYPE_DAILY_MULTI              = 5;    // 1日1回買い物すると（何回買っても）もらえる（今日初めてのときはAPPLY）
    public const int CP_BUY_PRIZE_ADD_TYPE_FIRST_IN_CAMPAIGN__MULTI = 6;    // キャンペーン期間中初回のみ買い物すると（何回買っても）もらえる（今回初めてのときはAPPLY）
    public const int CP_BUY_PRIZE_ADD_TYPE_FIRST_FROM_BEGIN_MULTI   = 7;    // 有史以来初回のみ買い物すると（何回買っても）もらえる（今回初めてのときはAPPLY）

    //--------------------------------------------------

	// キャンペーンタイプ
    public const int CPSHOP_CAMPAIGN_TYPE_NONE				= 0;    // 通常
    /// <summary>
    /// Campaign types run 0 to 4, with NONE 0 as the normal case, so a field left at its default
    /// reads as no campaign.
    /// </summary>
    public const int CPSHOP_CAMPAIGN_TYPE_FIRST				= 1;    // 初回限定
    public const int CPSHOP_CAMPAIGN_TYPE_ONCE_A_MONTH		= 2;    // 月1のみ
    public const int CPSHOP_CAMPAIGN_TYPE_DAILY				= 3;    // 毎日限定
    public const int CPSHOP_CAMPAIGN_TYPE_LIMITED_TIME		= 4;    // 期間終了近

    //--------------------------------------------------

	// 年齢認証進行状態
    public const int CPBUY_QUALIFY_STATE_NONE			= 0;    // 年齢未認証（取引確認もやってない）
    /// <summary>
    /// The states build on each other: 0 neither step, 1 confirmed only, 2 confirmed and age
    /// qualified. A test of state &gt;= CPBUY_QUALIFY_STATE_CONFIRMED is therefore true once the
    /// confirmation step is done.
    /// </summary>
    public const int CPBUY_QUALIFY_STATE_CONFIRMED		= 1;    // （年齢未認証だけど）取引確認はやった
    public const int CPBUY_QUALIFY_STATE_AGE_QUALIFIED	= 2;    // 年齢認証済み（取引確認もやった）

    //--------------------------------------------------

    public const int CP_DESTINATION_NONE = 0;   // 未指定
    /// <summary>
    /// NONE at 0 means no destination is chosen. The user resource and the present box are the only
    /// two real destinations.
    /// </summary>
    public const int CP_DESTINATION_USER_RESOURCE = 1;   // ユーザーに付与
    public const int CP_DESTINATION_PRESENTBOX = 2;   // プレゼントボックスに付与

    // CP購入エラー
    public const int CPBUY_FAILURE_NO_PRODUCT_ID	            = 11;               //商品なし
    /// <summary>
    /// Failure codes are grouped by hundreds: 11 to 13 for product and request problems, 101 for a
    /// store status, and 201 to 203 for receipt checks. Code / 100 gives the group, e.g. 202 / 100
    /// = 2.
    /// </summary>
    public const int CPBUY_FAILURE_TRANSACTIONID_MISMATCH	    = 12;               //トランザクションIDが異なる
    public const int CPBUY_FAILURE_REQUEST_NOT_REGISTERED		= 13;               //リクエストが無い
    public const int CPBUY_FAILURE_STATUS_CODE				    = 101;              //ストアからステータスコードが通知されてきた
    public const int CPBUY_FAILURE_VERIFICATION				    = 201;              //レシート署名検証失敗
    public const int CPBUY_FAILURE_NOT_PURCHASE				    = 202;              //レシート上に未購入の情報があった
    public const int CPBUY_FAILURE_ORDER_ALREADY_PROCESSED	    = 203;              //購入リクエストが処理済みだった
    //--------------------------------------------------
    public const int PARTY_COST_OVER_RATIO			= 1;	// パーティーコスト超過割合
    public const int PARTY_COST_OVER_RATIO_MAX		= 50;	// パーティーコスト超過割合上限
    //--------------------------------------------------

	// キャラクタークエスト達成状況
    public const int SKILL_NOT_RELEASE = 0;     // 未開放スキル
    public const int SKILL_RELEASE = 1;     // 開放済みスキル

    /// <summary>
    /// QUEST_CHARACTER_CLEAR at 99 lies far above QUEST_CHARACTER_SEQ_MAX at 20, so the cleared
    /// marker cannot collide with any sequence step.
    /// </summary>
    public const int QUEST_CHARACTER_CLEAR	= 99;	// キャラクタークエスト達成状況
    public const int QUEST_CHARACTER_SEQ_MAX= 20;	// キャラクタークエスト最大シーケンス数

    /// <summary>
    /// RAID_RESCUE_MAX equals RAID_RECEIVE_RESCUE_MAX at 20, so rescues made and received share one
    /// cap value.
    /// </summary>
    public const int RAID_RESCUE_MAX        = 20;   // レイドで救出できる数

    //--------------------------------------------------

	// 交流戦：定数定義
    public const int RAID_TIME_SOUL_1               = 90;	// SOUULを返すためのRAIDのスコア(90秒生き残ったら100:1:100)
    public const int RAID_TIME_SOUL_3               = 200;	// SOUULを返すためのRAIDのスコア(200秒生き残ったら100:3:200)
    /// <summary>
    /// The rare escape time of 1800 is a quarter of the normal 7200.
    /// </summary>
    public const int RAID_ESCAPE_TIME				= 7200;	// 味方討伐から敵出現までの秒数(2時間)
    public const int RAID_ESCAPE_TIME_RARE			= 1800;	// 味方討伐から敵出現までの秒数(30分)
    public const int RAID_RECEIVE_RESCUE_MAX        = 20;   // レイドで救出される数
    /// <summary>
    /// A regular BP pot restores 3, and POT_1 restores 1.
    /// </summary>
    public const int RAID_RECOVER_BP_POT            = 3;	// BPポット回復数
    public const int RAID_RECOVER_BP_POT_1          = 1;	// BPポット1回復数
    
    public const int RAID_ATTACK_BP_FIRST_HELP		= 0;	// 1回目の通常攻撃/高速攻撃以外で救出を行う遭遇の回数
    /// <summary>
    /// These counts, 0, 1 and 2, are the same numbers as RAID_ATTACK_TYPE FIRST_HELP, MIN and MAX,
    /// so each count shares a value with its attack type.
    /// </summary>
    public const int RAID_ATTACK_BP_MIN         	= 1;	// 囮の通常攻撃/高速攻撃で救出を行う遭遇の回数
    public const int RAID_ATTACK_BP_MAX         	= 2;	// BPが回復が必要な通常攻撃/高速攻撃で救出を行う遭遇の回数
    //--------------------------------------------------

    // イベント時間の状態
    public const int RAID_EVENT_TIME_NONE   = 0;
    /// <summary>
    /// The RAID, TOUHA and GEKITAI event time states all use 0 for none, 1 for during and 2 for
    /// result, so one switch over the values serves any of the three.
    /// </summary>
    public const int RAID_EVENT_TIME_DURING = 1;
    public const int RAID_EVENT_TIME_RESULT = 2;

    //--------------------------------------------------

	// レイドボスタイプ
    public const int RAID_BOSS_TYPE_NORMAL	= 0;	// 通常
    public const int RAID_BOSS_TYPE_RARE	= 1;	// レア

    //--------------------------------------------------

	// レイド攻撃タイプ
    public const int RAID_ATTACK_TYPE_FIRST_HELP	= 0;	// ファーストヘルプ（ 1 on 1 困ったときに助けて1回）
    public const int RAID_ATTACK_TYPE_MIN			= 1;	// ボトムライン（ 1 on N 左右上下から突かれても生き残れそうな時間で攻撃）
    public const int RAID_ATTACK_TYPE_MAX			= 2;	// 通常攻撃（ 1 on N1 on N1 on N・・・ の時間稼ぎのための攻撃）

    //--------------------------------------------------

	// レイド宝箱
    public const int RAID_BOX_TYPE_NONE		= 0;
    /// <summary>
    /// Raid box bronze to gold take 1 to 3, matching GEKITAI_REWARD_BOX_TYPE and PREMIUM_BOX_TYPE.
    /// </summary>
    public const int RAID_BOX_TYPE_BRONZE	= 1;
    public const int RAID_BOX_TYPE_SILVER	= 2;
    public const int RAID_BOX_TYPE_GOLD		= 3;

    //--------------------------------------------------

	// 東京防衛：定数定義
	// フィーバータイル
    public const int FEVER_TYPE_NONE	= 0; // まだなってない
    /// <summary>
    /// Fever types rise with strength: 0 means not yet, 1 normal and 2 the stronger effect.
    /// </summary>
    public const int FEVER_TYPE_NORMAL	= 1; // 通常フィーバー
    public const int FEVER_TYPE_GREAT	= 2; // 効果アップフィーバー

    //--------------------------------------------------

	// 東京防衛：イベント時間の状態
    public const int TOUHA_EVENT_TIME_NONE		= 0;
    public const int TOUHA_EVENT_TIME_DURING	= 1;
    public const int TOUHA_EVENT_TIME_RESULT	= 2;

    //--------------------------------------------------

	// 東京防衛：フィーバー状態になっていれば、フィーバー中も使用するかどうか
    public const int FEVER_ENERGY_NOT_USE	= 0;
    public const int FEVER_ENERGY_USE		= 1;

	//--------------------------------------------------

	// アトムキャンペーンタイプ
    public const int ATOM_CAMPAIGN_NORMAL_SERIAL			= 0;	// 通常キャンペーン（連番）
    /// <summary>
    /// SERIAL_AND_SINGLE at 7 is its own code, not a bit combination of SERIAL 0 and SINGLE 1,
    /// since 0 | 1 would be 1.
    /// </summary>
    public const int ATOM_CAMPAIGN_NORMAL_SINGLE			= 1;	// 通常キャンペーン（単独）
    public const int ATOM_CAMPAIGN_PRE_REGISTRATION			= 2;	// 事前登録記念キャンペーン
    public const int ATOM_CAMPAIGN_PRE_REGISTRATION_EXT		= 3;	// 事前登録記念プラスキャンペーン
    public const int ATOM_CAMPAIGN_INVITE					= 4;	// 招待キャンペーン
    public const int ATOM_CAMPAIGN_INVITED					= 5;	// 招待された人キャンペーン
    public const int ATOM_CAMPAIGN_PRE_REGISTRATION_GACHA	= 6;	// 事前登録記念ガチャキャンペーン
    public const int ATOM_CAMPAIGN_NORMAL_SERIAL_AND_SINGLE	= 7;	// 通常キャンペーン（連番＆単独）

    //--------------------------------------------------

	// アトムサーバー環境
	public const int ATOM_SERVER_ENV_TYPE_BOTH		= 0;	// 一致確認用
	/// <summary>
	/// The ATOM and CPSHOP environments use identical numbers, BOTH 0, SANDBOX 1 and SERVICE 2, so
	/// a value from one group equals the matching member of the other.
	/// </summary>
	public const int ATOM_SERVER_ENV_TYPE_SANDBOX	= 1;	// サンドボックス
	public const int ATOM_SERVER_ENV_TYPE_SERVICE	= 2;	// サービス

	//--------------------------------------------------

	// CpShopサーバー環境
	public const int CPSHOP_SERVER_ENV_TYPE_BOTH	= 0;	// 一致確認用
	public const int CPSHOP_SERVER_ENV_TYPE_SANDBOX	= 1;	// サンドボックス
	public const int CPSHOP_SERVER_ENV_TYPE_SERVICE	= 2;	// サービス

    //--------------------------------------------------

	// プッシュ通知の種別
	// ここで定義しているのはプッシュの通番に利用される
    public const int PUSH_NONE				= 0;
    /// <summary>
    /// Push kinds start at 1 after NONE at 0 and serve as serial numbers, so renumbering an
    /// existing kind changes its serial. The next free value is 8.
    /// </summary>
    public const int PUSH_AP_FULL_RECOVER	= 1;
    public const int PUSH_BP_FULL_RECOVER	= 2;
	public const int PUSH_RAID_CALL			= 3;
	public const int PUSH_PVP_LOSE			= 4;
	public const int PUSH_EN_FULL_RECOVER	= 5;
	public const int PUSH_MP_FULL_RECOVER	= 6;
	public const int PUSH_GEKITAI_RECOVER	= 7;// 撃退戦でのマナフルチャージ

    //--------------------------------------------------

    // 総合機体点数換算
    public const int TOTALPOWER_CONV_FACTOR_HP      = 100;  // 総合機体点数換算係数
    /// <summary>
    /// The MOV weight of 1000 outweighs ATK at 200, HP at 100, and DEF and AGI at 75 each. With
    /// every stat at 1, a weighted sum would be 100 + 200 + 75 + 75 + 1000 = 1450.
    /// </summary>
    public const int TOTALPOWER_CONV_FACTOR_ATK     = 200;  // 総合機体点数換算係数
    public const int TOTALPOWER_CONV_FACTOR_DEF     = 75;   // 総合機体点数換算係数
    public const int TOTALPOWER_CONV_FACTOR_AGI     = 75;   // 総合機体点数換算係数
    public const int TOTALPOWER_CONV_FACTOR_MOV     = 1000; // 総合機体点数換算係数
    public const int MOV_CONV_FACTOR_AGI			= 1;	// 機体点数→移動力

    /// <summary>
    /// Move-speed factors fall from VERY_FAST 200 to SLOW 100, while attack-speed factors rise from
    /// VERY_FAST 80 to SLOW 250. The two tables run in opposite directions for the same label.
    /// </summary>
    public const int MOVESPEED_CONV_FACTOR_VERY_FAST	= 200;	// 移動速度→1マス移動に掛かる秒数
    public const int MOVESPEED_CONV_FACTOR_FAST			= 170;	// 移動速度→1マス移動に掛かる秒数
    public const int MOVESPEED_CONV_FACTOR_NORMAL		= 140;	// 移動速度→1マス移動に掛かる秒数
    public const int MOVESPEED_CONV_FACTOR_SLOW			= 100;	// 移動速度→1マス移動に掛かる秒数

    public const int ATTACKSPEED_CONV_FACTOR_VERY_FAST	= 80;	// 攻撃速度→1マス移動に掛かる秒数
    public const int ATTACKSPEED_CONV_FACTOR_FAST		= 150;	// 攻撃速度→1マス移動に掛かる秒数
    public const int ATTACKSPEED_CONV_FACTOR_NORMAL		= 200;	// 攻撃速度→1マス移動に掛かる秒数
    public const int ATTACKSPEED_CONV_FACTOR_SLOW		= 250;	// 攻撃速度→1マス移動に掛かる秒数

    //--------------------------------------------------

	// トレーダー種別
    public const int TRADER_TYPE_SHIP_TRADE		= 1;
    /// <summary>
    /// Trader types start at 1 and have no NONE member, so a trader field left at 0 matches none of
    /// them.
    /// </summary>
    public const int TRADER_TYPE_SHIP_UPGRADE	= 2;
    public const int TRADER_TYPE_PARTS_TRADE	= 3;
    public const int TRADER_TYPE_ARENA_PARTS_TRADE = 4;
    /// <summary>
    /// Other unlock levels here are 1 for character quests, 3 for VS, 5 for challenge, 10 for
    /// remodel and 12 for SEIHA, so traders at 8 open between challenge and remodel.
    /// </summary>
    public const int TRADER_OPEN_LV				= 8;

    /// <summary>
    /// Unit and captain sell prices use the same factor, 9. They are separate constants, so either
    /// can change alone.
    /// </summary>
    public const int SELL_PRICE_CALC_GOLD_UNIT	= 9;
    public const int SELL_PRICE_CALC_GOLD_CAP	= 9;
	//--------------------------------------------------

	// OMEGACROSS
    public const int OMEGA_CROSS	= 5;
    //--------------------------------------------------

	// 表示タイミング
    public const int BANNER_POPUP_TIMING_LOGIN	= 0;	// ログイン時
    public const int BANNER_POPUP_TIMING_ONE_PLAY = 1; // ゲーム立ち上げから1回のみ
    public const int BANNER_POPUP_TIMING_ONE_DAY = 2; // 1日1回のみ

    // ポップアップ種別
    public const int BANNER_POPUP_TYPE_EVENT	= 0; // イベント用
    public const int BANNER_POPUP_TYPE_GACHA	= 1; // ガチャ用
    public const int BANNER_POPUP_TYPE_MAINTENANCE	= 2; // メンテナンス表示用
    //--------------------------------------------------

	// アイテムID定義
	public const int ITEM_ID_OMAKE_TICKET	= 10000;
	/// <summary>
	/// These item ids are fixed values rather than a sequence, with wide gaps between 500, 600 and
	/// 10000.
	/// </summary>
	public const int ITEM_ID_ENERGY			= 500;
	public const int ITEM_ID_LIMIT_BREAK_FRAGMENT			= 600;

	public const int EVENT_TYPE_RAID		= 0; // レイド
	public const int EVENT_TYPE_TOUHA		= 1; // 東京防衛

	// 期間中通知設定
	public const int EVENT_ENTER_SETTING_ENTER	= 0;	// 参加する
	/// <summary>
	/// These settings use 0 for the positive choice (enter, strong display, have, confirmed) and 1
	/// for the negative. That is the reverse of OFF 0 and ON 1, so such a setting cannot be tested
	/// with == ON.
	/// </summary>
	public const int EVENT_ENTER_SETTING_NO_ENTER	= 1;		// 参加しない

	// ストーリー公開設定
	public const int STORY_SETTING_NO_OPEN		= 0;// 通常
	/// <summary>
	/// Story settings rise with progress: 0 not open, 1 open, 2 cleared.
	/// </summary>
	public const int STORY_SETTING_OPEN	= 1;		// 公開
	public const int STORY_SETTING_CLEAR	= 2;		// クリア

	// アカウント引き継ぎ注意フラグ
	public const int ACCOUNT_CONF_OK	= 0;		// 確認済み
	public const int ACCOUNT_CONF_NO	= 1;		// 未確認

	// ユニットを強く表示するか
	public const int UNIT_STRONG_SETTING_STRONG	= 0; // 強く表示
	public const int UNIT_STRONG_SETTING_STRONG_NO	= 1;		// 強く表示しない

	// アビリティ所持フラグ	
	public const int HAVE_SETTING_HAVE	= 0;	// 所持している
	public const int HAVE_SETTING_NO_HAVE	= 1;		// 所持していない

	// 強化素材種別
	public const int REINFORCE_MATERIAL_NOMAL	= 0; // 全てのパイロット合成の素材として加算
	/// <summary>
	/// Reinforce material kinds put break at 1 and shift at 2, while REINFORCE_CARD_TYPE puts break
	/// at 2 and shift at 4. The two groups do not share numbers for the same kind.
	/// </summary>
	public const int REINFORCE_MATERIAL_BREAK	= 1;	// 限界突破強化専用
	public const int REINFORCE_MATERIAL_SHIFT	= 2;	// シフトアップ強化専用

	// パイロットチップ関連
	public const int PILOT_CHIP_MAIN_DEFAULT			= 0; // パイロットチップ初期化時のマインド設定値
	/// <summary>
	/// PILOT_CHIP_SET_SKILL_MAX caps skills per chip at 4. The DISP_TYPE values 0 to 3 are screen
	/// states and are not tied to that cap.
	/// </summary>
	public const int PILOT_CHIP_SET_SKILL_MAX	= 4; // パイロットチップスキル最大数
	public const int PILOT_CHIP_DISP_TYPE_PILOT_CHIP	= 0; // パイロットチップの一覧を表示していいる状態
	public const int PILOT_CHIP_DISP_TYPE_UNIT	= 1; // 機体ロックオンでパイロットチップ一覧を表示している状態
	public const int PILOT_CHIP_DISP_TYPE_PILOT_CHIP_CONDITION	= 2; 	// パイロットチップをロックオンしている状態
	public const int PILOT_CHIP_DISP_TYPE_OTHER_UNIT	= 3; // 野良機体選択で選択されてる状態
	// パイロットチップランクボーナス
	public const int PILOT_CHIP_RANK_BONUS_NONE	= 0;
	public const int PILOT_CHIP_RANK_BONUS_PP_COST_UP	= 1;// PPコスト増加値アップ
	public const int PILOT_CHIP_RANK_BONUS_V_COST_DOWN	= 2;	// V消費減少値アップ

	// パイロットチップログ種別
	public const int PILOT_CHIP_LOG_TYPE_PERSONALIZE	= 1;
	/// <summary>
	/// Pilot chip log types start at 1 and have no 0 member.
	/// </summary>
	public const int PILOT_CHIP_LOG_TYPE_PP_RANK_UP	= 2;
	public const int PILOT_CHIP_LOG_TYPE_SKILL_RANK_UP	= 3;
	public const int PILOT_CHIP_LOG_TYPE_PERSONALIZE_CHANGE	= 4;

	// パイロットチップ解放条件
	public const int PILOT_CHIP_OPEN_TYPE_NONE	= 0;
	/// <summary>
	/// Open condition 0 means no condition, and 1 requires a PP rank.
	/// </summary>
	public const int PILOT_CHIP_OPEN_TYPE_PP_RANK	= 1; // PPランク

	// マインド発動種別
	public const int MIND_AUTO_TYPE_NONE	= 0; // 発動しない
	/// <summary>
	/// Auto-trigger conditions run 0 to 16, with NONE at 0. The life-threshold conditions 10 to 13
	/// split into own-unit and party cases.
	/// </summary>
	public const int MIND_AUTO_TYPE_ATTACK	= 1; // マインドを発動しながら戦闘を開始する
	public const int MIND_AUTO_TYPE_DAMAGED	= 2;// ダメージを受けると発動
	public const int MIND_AUTO_TYPE_HEAL	= 3; // 回復すると発動
	public const int MIND_AUTO_TYPE_START	= 4;// 戦闘開始時に発動
	public const int MIND_AUTO_TYPE_SKILL_BOSS	= 5; // BOSSのスキル発動時に発動
	public const int MIND_AUTO_TYPE_START_BOSS_WAVE	= 6; // BOSS WAVE戦闘開始時に発動
	public const int MIND_AUTO_TYPE_START_LAST_WAVE	= 7;// 戦闘開始時に発動
	public const int MIND_AUTO_TYPE_DAMAGED_BOSS	= 8; // BOSS戦でダメージを受けると発動
	public const int MIND_AUTO_TYPE_ATTACK_MISS	= 9; // BOSS戦でダメージを受けると発動
	public const int MIND_AUTO_TYPE_UNDER_HALF_LIFE_MINE	= 10; // 自分のHPが50%以下になると発動
	public const int MIND_AUTO_TYPE_UNDER_HALF_LIFE_PARTY	= 11; // パーティの誰かのHPが50%以下になると発動
	public const int MIND_AUTO_TYPE_UNDER_QUARTER_LIFE_MINE	= 12; // パーティの誰かのHPが50%以下になると発動(自分)
	public const int MIND_AUTO_TYPE_UNDER_HALF_LIFE_PARTY_MULTI	= 13; // パーティの誰かのHPが50%以下になると発動(自分以外)
	public const int MIND_AUTO_TYPE_ABNORMAL_PARTY_MULTI	= 14; // パーティの異常breakdownでマインド発動(自分以外)
	public const int MIND_AUTO_TYPE_ENEMY_AREA_MULTI	= 15; // 協闘。エリアに敵がいると発動
	public const int MIND_AUTO_TYPE_BOSS_APPEAR	= 16; // BOSSが出てきたらターン開始時に発動

	/// <summary>
	/// The PVP trigger list restarts at 0, so PVP_CORED 1 equals MIND_AUTO_TYPE_ATTACK and
	/// PVP_ALWAYS 2 equals DAMAGED. A value's meaning depends on which group it is compared
	/// against.
	/// </summary>
	public const int MIND_AUTO_TYPE_PVP_NONE	= 0; // PVP専用。OFF
	public const int MIND_AUTO_TYPE_PVP_CORED	= 1; // COREに複数当たった場合
	public const int MIND_AUTO_TYPE_PVP_ALWAYS	= 2; // 常に発動
	public const int MIND_AUTO_TYPE_PVP_HP_LOWER	= 3; // HPが10%毎に減るたび発動
	public const int MIND_AUTO_TYPE_PVP_BAD_ALLY	= 4; // 後方陣地で後ろに味方がいないときに発動
	public const int MIND_AUTO_TYPE_PVP_LINE_FRONT	= 5; // 敵が攻撃出来る状態である時発動

	// リングCEx
	public const int RING_CHANGE_ITEM_S		= 0;			// Sリング
	/// <summary>
	/// Ring change items number S 0, E 1, RAID 2, KOURIN 3, SPECIAL 4. This order is independent of
	/// RING_GROUP, where the raid groups are 7, 8 and 16.
	/// </summary>
	public const int RING_CHANGE_ITEM_E		= 1;			// Eリング
	public const int RING_CHANGE_ITEM_RAID	= 2;			// レイドリング
	public const int RING_CHANGE_ITEM_KOURIN= 3;			// 光臨リング
	public const int RING_CHANGE_ITEM_SPECIAL= 4;			// 特殊リング
	//--------------------------------------------------

	public const int SEIHA_MAP_RIKU		= 0;	// 陸
	/// <summary>
	/// SEIHA map terrain 0 to 3 follows the MAPCHIP_TYPE order, with land at 0, then sea, sky and
	/// space.
	/// </summary>
	public const int SEIHA_MAP_KAI		= 1;	// 海
	public const int SEIHA_MAP_KUU		= 2;	// 空
	public const int SEIHA_MAP_UTYUU	= 3;	// 宇宙
	//--------------------------------------------------

	public const int SEIHA_SQUARE_SMALL	= 0;	// 3×3
	/// <summary>
	/// Square size code n gives a side of n + 3: SMALL 0 is 3 by 3, MEDIUM 1 is 4 by 4 and LARGE 2
	/// is 5 by 5.
	/// </summary>
	public const int SEIHA_SQUARE_MEDIUM= 1;	// 4×4
	public const int SEIHA_SQUARE_LARGE	= 2;	// 5×5
	//--------------------------------------------------

	public const int SEIHA_MINIMAP_TYPE_NONE	= 0;	// 表示しない
	public const int SEIHA_MINIMAP_TYPE_SMALL	= 1;	// Aタイプ
	public const int SEIHA_MINIMAP_TYPE_LARGE	= 2;	// Bタイプ
	
	//--------------------------------------------------

	public const int SEIHA_CLEAR_TEAM	= 10; // WAVEクリアチーム数
	//--------------------------------------------------

	// ヘルプ表示タイプ
	public const int HELP_DISP_TYPE_NONE	= 0;

	/// <summary>
	/// Help display types run without gaps from 1 to 63, with NONE at 0, so the next free code is
	/// 64.
	/// </summary>
	public const int	HELP_DISP_TYPE_ARENA_TOP=1;
	public const int	HELP_DISP_TYPE_ARENA_DEFENCE_SETTING=2;
	public const int	HELP_DISP_TYPE_ARENA_OFFENCE_SETTING=3;
	public const int	HELP_DISP_TYPE_ARENA_MEDAL_TRADER=4;

	public const int	HELP_DISP_TYPE_PILOT_PARTS_TOP=5;
	public const int	HELP_DISP_TYPE_PILOT_PARTS_SELECT_PILOT=6;
	public const int	HELP_DISP_TYPE_PILOT_PARTS_SELECT_UNIT=7;
	public const int	HELP_DISP_TYPE_PILOT_PARTS_TRADER=8;

	public const int	HELP_DISP_TYPE_EVOLVE_MENU=9;
	public const int	HELP_DISP_TYPE_EVOLVE_SELECT_UNIT=10;
	public const int	HELP_DISP_TYPE_EVOLVE_EXEC=11;
	public const int	HELP_DISP_TYPE_EVOLVE_ENERGY=12;
	public const int	HELP_DISP_TYPE_EVOLVE_UNIT_TRADER=13;

	public const int	HELP_DISP_TYPE_DOMINATION=14;

	public const int	HELP_DISP_TYPE_CHIP_CHANGE=15;
	public const int	HELP_DISP_TYPE_SS_CHIP_CHANGE=16;

	public const int	HELP_DISP_TYPE_M_TRADER_TOP=17;
	public const int	HELP_DISP_TYPE_M_TRADER_SHIP_TRADE=18;
	public const int	HELP_DISP_TYPE_M_TRADER_PARTS_TRADER=19;

	public const int	HELP_DISP_TYPE_QUEST_TOP=20;
	public const int	HELP_DISP_TYPE_QUEST_SELECT_FRIEND=21;
	public const int	HELP_DISP_TYPE_QUEST_SELECT_TEAM=22;

	public const int	HELP_DISP_TYPE_FRIEND_TOP=23;

	public const int	HELP_DISP_TYPE_SHOP=24;
	public const int	HELP_DISP_TYPE_GACHA=25;
	public const int	HELP_DISP_TYPE_GACHA_SPECIAL=26;

	public const int	HELP_DISP_TYPE_PRESENT_BOX=27;

	public const int	HELP_DISP_TYPE_UNIT_MENU=28;

	public const int	HELP_DISP_TYPE_TEAM_TOP=29;
	public const int	HELP_DISP_TYPE_TEAM_SELECT_UNIT=30;

	public const int	HELP_DISP_TYPE_REMODEL_SELECT_UNIT=31;
	public const int	HELP_DISP_TYPE_REMODEL_PREDICTION=32;

	public const int	HELP_DISP_TYPE_CARD_LIST=33;

	public const int	HELP_DISP_TYPE_COMBINE_SELECT_BASEUNIT=34;
	public const int	HELP_DISP_TYPE_COMBINE_PREDICTION=35;
	public const int	HELP_DISP_TYPE_COMBINE_SELECT_FEEDUNIT=36;
	public const int	HELP_DISP_TYPE_SOLD=37;

	public const int	HELP_DISP_TYPE_MENU=38;
	public const int	HELP_DISP_TYPE_SCENARIO=39;
	public const int	HELP_DISP_TYPE_INFORMATION=40;
	public const int	HELP_DISP_TYPE_OPTION=41;
	public const int	HELP_DISP_TYPE_NAME_CHANGE=42;
	public const int	HELP_DISP_TYPE_ACCOUNT_CONF=43; // 引き継ぎ確認


	/// <summary>
	/// Codes from 44 on come after the general menu entries, so one screen area can be split across
	/// the list. Arena, for example, uses 1 to 4, 44, 61 and 63.
	/// </summary>
	public const int	HELP_DISP_TYPE_ARENA_BATTLE=44;
	public const int	HELP_DISP_TYPE_M_TRADER_VPARTS=45;
	public const int	HELP_DISP_TYPE_DOMINATION_VS=46;
	public const int	HELP_DISP_TYPE_DOMINATION_VS_ATACK_SETTING=47;
	
	public const int	HELP_DISP_TYPE_DEFEAT_EVENT_TOP=48;
	public const int	HELP_DISP_TYPE_DEFEAT_EVENT_UNIT_LIST=49;
	public const int	HELP_DISP_TYPE_DEFEAT_EVENT_UNIT_SELECT=50;
    public const int	HELP_DISP_TYPE_SEIHA_VS_BATTLE=51;

	public const int	HELP_DISP_TYPE_UNIT_QUEST	=52;
	public const int	HELP_DISP_TYPE_MULTI_VS_ATACK_SETTING=53;
	public const int	HELP_DISP_TYPE_GUILD_INTRO		=54;
	public const int	HELP_DISP_TYPE_GUILD_CREATE		=55;
	public const int	HELP_DISP_TYPE_GUILD_CREATE_CONFIRM=56;
	public const int	HELP_DISP_TYPE_GUILD_SEARCH		=57;
	public const int	HELP_DISP_TYPE_GUILD_TOP			=58;
	public const int	HELP_DISP_TYPE_MULT_MAP			=59;
    public const int	HELP_DISP_TYPE_CARD_COLLECTION   = 60;//図鑑
	public const int	HELP_DISP_TYPE_ARENA_DLOG_DETAIL = 61;//アリーナDロダイアログ詳細
	public const int	HELP_DISP_TYPE_GUILD_PVP_MENU	= 62;
	public const int	HELP_DISP_TYPE_ARENA_ROOKIE_TOP	= 63;
    //--------------------------------------------------

	public const int CRYSTAL_FRAGMENT_CHANGE_NUM = 10; // 結晶欠片交換数

	/// <summary>
	/// 180 is 3 * 60, the three minutes in its note.
	/// </summary>
	public const int PVP_PUSH_INTERVAL = 180; // 3分
    //--------------------------------------------------

	// 聖杯が出るユーザーレベル
	public const int SEIHA_OPEN_LV = 12;
    //--------------------------------------------------

	// Tweet誘導の種類
	public const int CHECK_TYPE_QUEST		= 0;
	/// <summary>
	/// Tweet check types 0 to 2 are their own numbering. CHECK_TYPE_QUEST_SEIHA 1 is not
	/// QUEST_TYPE_SEIHA 13.
	/// </summary>
	public const int CHECK_TYPE_QUEST_SEIHA = 1;
	public const int CHECK_TYPE_QUEST_ARENA_SEIHA	= 2;

	// Tweetボタン表示タイプ
	public const int TWEET_DISP_TYPE_NONE	= 0;
	/// <summary>
	/// Tweet display types put NONE at 0, so a field left at its default reads as no tweet button.
	/// </summary>
	public const int TWEET_DISP_TYPE_HOME	= 1;
	public const int TWEET_DISP_TYPE_MISSION= 2;
	public const int TWEET_DISP_TYPE_GACHA	= 3;
	public const int TWEET_DISP_TYPE_FRIEND_LIST	= 4;

	//--------------------------------------------------

	// 強化素材作成時カードタイプ
	public const int REINFORCE_CARD_TYPE_NORMAL	= 0; // 通常パイロットチップ
	public const int REINFORCE_CARD_TYPE_FINISHER	= 1; // フィニッシャーパイロットチップ
	public const int REINFORCE_CARD_TYPE_BREAK	= 2; // 限界突破専用パイロットチップ
    public const int REINFORCE_CARD_TYPE_SALE = 3; // 売却
	public const int REINFORCE_CARD_TYPE_SHIFT = 4; // シフトアップで合成する専用データ
    //--------------------------------------------------

	// 画面スキップ設定
	public const int SKIP_PASSPORT_MAX			= 10; // スキップ設定項目数
	/// <summary>
	/// Skip settings use -1, 0 and 1. A zero-filled array of SKIP_PASSPORT_MAX entries therefore
	/// means no skipping on every screen, not locked.
	/// </summary>
	public const int SKIP_PASSPORT_BUTTON_LOCK	= -1; // そのボタンを押しても決定しない
	public const int SKIP_PASSPORT_BUTTON_OFF	= 0; // スキップしない
	public const int SKIP_PASSPORT_BUTTON_ON	= 1; // スキップする
	//--------------------------------------------------

	// プレミアム種別
	public const int PREMIUM_TYPE_DELUXE	= 0; // デラックス
	/// <summary>
	/// DELUXE is 0, STANDARD 1 and STANDARD_PLUS 2. The mind and skill rate constants list the
	/// three in the same order, so each rate group fits an array indexed by premium type.
	/// </summary>
	public const int PREMIUM_TYPE_STANDARD	= 1; // プレミアム
	public const int PREMIUM_TYPE_STANDARD_PLUS = 2; // プレミアムプラス

	// プレミアム記念日
	public const int PREMIUM_BONUS_DATE	= 10; // 毎月１０日の日付をサービス開始日にする

	// プレゼント受取時のエラー値
	public const int PRESENT_RECV_ERR_NONE	= 0; // エラー無し
	/// <summary>
	/// Both receive-error pairs use 0 for no error, so a nonzero value in either group signals a
	/// problem.
	/// </summary>
	public const int PRESENT_RECV_ERR_END	= 1; // プレゼントの受け取りが上限に達した

	public const int PRESENT_RECV_ERR_VPARTS_NONE	= 0; // エラー無し
	public const int PRESENT_RECV_ERR_VPARTS_SELECT	= 1; // プレゼントの受け取りが上限に達した

	/// <summary>
	/// Seven days is 604800 seconds, the value of ITEM_EXP_UP_TIME.
	/// </summary>
	public const int ITEM_TERM_DATE	= 7;// 7日で追加アイテムの効果を無効化する

	public const int DEFEAT_EVENT_UNIT_MAX = 20; // 討伐戦の選択可能数

	//--------------------------------------------------

	// 撃退戦：イベント時間の状態
	public const int GEKITAI_EVENT_TIME_NONE	= 0;
	/// <summary>
	/// These share 0, 1 and 2 with the RAID and TOUHA event time states.
	/// </summary>
	public const int GEKITAI_EVENT_TIME_DURING	= 1;
	public const int GEKITAI_EVENT_TIME_RESULT	= 2;

	//--------------------------------------------------

	// プレミアムボックスガチャの常設タイプ
	public const int	PREMIUM_BOX_TYPE_NONE	= 0;
	/// <summary>
	/// Bronze, silver and gold use 1 to 3, as in the other box and reward box groups.
	/// </summary>
	public const int	PREMIUM_BOX_TYPE_BRONZE	= 1;
	public const int	PREMIUM_BOX_TYPE_SILVER	= 2;
	public const int	PREMIUM_BOX_TYPE_GOLD	= 3;

	//--------------------------------------------------

	// ストーリー限定生成マインド率
	public const int PREMIUM_DELUXE_MIND_RATE	= 200;
	/// <summary>
	/// Deluxe's mind rate of 200 is 5/3 of the 120 shared by both standard types.
	/// </summary>
	public const int PREMIUM_STANDARD_MIND_RATE	= 120;
	public const int PREMIUM_STANDARD_PLUS_MIND_RATE = 120;

	//--------------------------------------------------

	// ストーリー限定スキル発動率
	public const int PREMIUM_DELUXE_SKILL_RATE	= 125;
	/// <summary>
	/// Skill rates give deluxe 125 and both standard types 100. STANDARD and STANDARD_PLUS share
	/// their values in both rate groups.
	/// </summary>
	public const int PREMIUM_STANDARD_SKILL_RATE	= 100;
	public const int PREMIUM_STANDARD_PLUS_SKILL_RATE	= 100;

	//--------------------------------------------------

	// プレミアムボタンアイコン状態
	public const int PREMIUM_ICON_NONE	= 0; // 表示しない
	public const int PREMIUM_ICON_NOT_BUY	= 1; // 未購入
	public const int PREMIUM_ICON_BUY		= 2;// 購入済み

	//--------------------------------------------------

	// アリーナ聖杯戦BGM
	public const int ARENA_SEIHA_BGM_COND_NONE	= 0;
	/// <summary>
	/// BGM condition 0 means none, while 1 and 2 pick the kind of threshold.
	/// </summary>
	public const int ARENA_SEIHA_BGM_COND_BOSS_HP_PER	= 1;
	public const int ARENA_SEIHA_BGM_COND_ENEMY_UNIT_NUM	= 2;

	//--------------------------------------------------

	// クエスト上でのユニット状況を示す
	public const int QUEST_UNIT_NONE	= -1;
	/// <summary>
	/// Quest unit states rise with progress from NOT_OPEN 0 to PLAYED 2, with NONE at -1 below
	/// them. A test of state &gt;= QUEST_UNIT_NOT_PLAY accepts only the two opened states.
	/// </summary>
	public const int QUEST_UNIT_NOT_OPEN	= 0;
	public const int QUEST_UNIT_NOT_PLAY	= 1;
	public const int QUEST_UNIT_PLAYED	= 2;

	//--------------------------------------------------

	// 宝箱類別
    public const int GEKITAI_REWARD_BOX_TYPE_NONE	= 0;
    public const int GEKITAI_REWARD_BOX_TYPE_BRONZE	= 1;
    public const int GEKITAI_REWARD_BOX_TYPE_SILVER	= 2;
    public const int GEKITAI_REWARD_BOX_TYPE_GOLD	= 3;

	//--------------------------------------------------

	// バトル結果報酬
    public const int GEKITAI_BATTLE_RESULT_RANK_NONE = 0;
    /// <summary>
    /// Each result rank encodes grade and letter count as grade index * 3 + letters, with D as 0
    /// and S as 4. DD is 0 * 3 + 2 = 2, CCC is 1 * 3 + 3 = 6 and SSS is 4 * 3 + 3 = 15. Higher
    /// codes are better ranks, and NONE at 0 sits below D.
    /// </summary>
    public const int GEKITAI_BATTLE_RESULT_RANK_D = 1;
    public const int GEKITAI_BATTLE_RESULT_RANK_DD = 2;
    public const int GEKITAI_BATTLE_RESULT_RANK_DDD = 3;
    public const int GEKITAI_BATTLE_RESULT_RANK_C = 4;
    public const int GEKITAI_BATTLE_RESULT_RANK_CC = 5;
    public const int GEKITAI_BATTLE_RESULT_RANK_CCC = 6;
    public const int GEKITAI_BATTLE_RESULT_RANK_B = 7;
    public const int GEKITAI_BATTLE_RESULT_RANK_BB = 8;
    public const int GEKITAI_BATTLE_RESULT_RANK_BBB = 9;
    public const int GEKITAI_BATTLE_RESULT_RANK_A = 10;
    public const int GEKITAI_BATTLE_RESULT_RANK_AA = 11;
    public const int GEKITAI_BATTLE_RESULT_RANK_AAA = 12;
    public const int GEKITAI_BATTLE_RESULT_RANK_S = 13;
    public const int GEKITAI_BATTLE_RESULT_RANK_SS = 14;
    public const int GEKITAI_BATTLE_RESULT_RANK_SSS = 15;

	//--------------------------------------------------

	// スキルの自動発動
	public const int SKILL_AUTO_TYPE_NONE	= 0;
	/// <summary>
	/// PARTY takes an odd code and OTHER the next even one, for no life condition (1, 2), half life
	/// (3, 4) and quarter life (5, 6).
	/// </summary>
	public const int SKILL_AUTO_TYPE_AREA_PARTY	= 1;
	public const int SKILL_AUTO_TYPE_AREA_OTHER	= 2;
	public const int SKILL_AUTO_TYPE_AREA_PARTY_HALF_LIFE	= 3;
	public const int SKILL_AUTO_TYPE_AREA_OTHER_HALF_LIFE	= 4;
	public const int SKILL_AUTO_TYPE_AREA_PARTY_QUARTER_LIFE	= 5;
	public const int SKILL_AUTO_TYPE_AREA_OTHER_QUARTER_LIFE	= 6;
	
	//--------------------------------------------------

	// 撃退戦敵エネミータイプ
	public const int GEKITAI_BATTLE_ENEMY_TYPE_UNIT		= 0;	// ユニット
	/// <summary>
	/// Unit 0 and boss 1 match BATTLE_WAVE_ENEMY_TYPE UNIT and BOSS.
	/// </summary>
	public const int GEKITAI_BATTLE_ENEMY_TYPE_BOSS		= 1;	// ボス

	//--------------------------------------------------

	// multi_boss:0
	public const int 	MULTI_BOSS	= 0;		

	//--------------------------------------------------

	// チャットのチャンネル番号定義

	public const int CHAT_CHANNEL_GUILD		= 99;			// ギルド選択
										
	//--------------------------------------------------
	// バトルメニューのタブ番号
	public const int BATTLE_MENU_INDEX_QUEST	= 0;
	/// <summary>
	/// Battle menu tabs are indexes 0 to 3 in tab order. The label ids that follow are a separate
	/// numbering.
	/// </summary>
	public const int BATTLE_MENU_INDEX_ARENA	= 1;
	public const int BATTLE_MENU_INDEX_SEIHA	= 2;
	public const int BATTLE_MENU_INDEX_MULTI	= 3;
	
	//--------------------------------------------------
	// バトルメニューの吹き出し文言ID
	public const int BATTLE_MENU_LABEL_NONE         = 0;
	/// <summary>
	/// Label ids 1 to 3 name events and 4 names the AP-zero state. MULTI_BOSS at 5 continues the
	/// same run, with NONE at 0.
	/// </summary>
	public const int BATTLE_MENU_LABEL_TOUHA_EVENT  = 1;
	public const int BATTLE_MENU_LABEL_RAID_EVENT   = 2;
	public const int BATTLE_MENU_LABEL_KOURIN_EVENT = 3;
	public const int BATTLE_MENU_LABEL_SEIHA_AP_ZERO= 4;
	
    // メニューにマルチバトル追加
	public const int BATTLE_MENU_LABEL_MULTI_BOSS	= 5;
	
	//--------------------------------------------------
	// データから処理を返すときに、データの種類
	public const int BASEDATA_TYPE_UNIT = 1; // ユニットデータ
	/// <summary>
	/// Base data types run from 1 to 8 with no 0 member, so a field left at 0 selects none of them.
	/// </summary>
	public const int BASEDATA_TYPE_PILOTCHIP = 2; // パイロットチップデータ
	public const int BASEDATA_TYPE_PILOTCHIP_DETAIL = 3; // パイロットチップデータ（SC特技表示用）
	public const int BASEDATA_TYPE_SKILL_FINISHER = 4; // フィニッシャー用
	public const int BASEDATA_TYPE_SKILL_LEADER = 5; // リーダー用
	public const int BASEDATA_TYPE_SKILL_UNIT = 6; // ユニット用
	public const int BASEDATA_TYPE_TITLE = 7; // 称号用
	public const int BASEDATA_TYPE_SERIF = 8; // セリフ用

	// クエストのボーナス宝箱タイプ
	public const int 	QUEST_BONUS_BOX_TYPE_NONE	= 0;
	/// <summary>
	/// Bonus box types repeat BOX_TYPE's values 0 to 3, with bronze at 1.
	/// </summary>
	public const int 	QUEST_BONUS_BOX_TYPE_BRONZE	= 1;
	public const int 	QUEST_BONUS_BOX_TYPE_SILVER	= 2;
	public const int 	QUEST_BONUS_BOX_TYPE_GOLD	= 3;
	/// <summary>
	/// All three cost limits are 99, but each is its own constant, so one mode's limit can change
	/// without touching the others.
	/// </summary>
	public const int COST_LIMIT_QUEST_VS = 99;
	public const int COST_LIMIT_ARENA = 99;
	public const int COST_LIMIT_SEIHA_VS = 99;


	// パイロットの推薦称号表示「限定」「一般」
	public const int RECOMMEND_TITLE_TYPE_LIMITED	= 0;
	/// <summary>
	/// Type 2 is a display variant of the limited type, so a test for limited titles has to accept
	/// both 0 and 2.
	/// </summary>
	public const int RECOMMEND_TITLE_TYPE_COMMON	= 1;
	public const int RECOMMEND_TITLE_TYPE_LIMITED_PP_CHANGE_DISPLAY	= 2;

	//--------------------------------------------------
	// フィルタータイプ
	public const int FILTER_TYPE_PILOT	= 1;

	//--------------------------------------------------
	// クロスオメガ進化時間の増加条件
	public const int CROSSOMEGA_EVOLVE_GOLD	= 6000;


};
