/// <summary>
/// Campaign kinds, first-launch campaign numbers and the navigation targets a campaign link can
/// open.
/// </summary>
public class CampaignDef
{
	// Campaign_master.Type
	public const int CAMPAIGN_TYPE_NONE					= 0;	// キャンペーンなし
	/// <summary>
	/// Types 1..6 act on quests, 7..10 on units, and 11..14 on parts. 0 means no campaign is
	/// active.
	/// </summary>
	public const int CAMPAIGN_TYPE_QUEST_DROP_UP		= 1;	// Quest（下record）：ドロップ増加系
	public const int CAMPAIGN_TYPE_QUEST_GOLD_UP		= 2;	// Quest（下record）：Goldドロップ増加系
	public const int CAMPAIGN_TYPE_QUEST_AP_DOWN		= 3;	// Quest（下record）：AP消費量減少系
	public const int CAMPAIGN_TYPE_QUEST_PLAYER_UP		= 4;	// Quest（下record）：獲得経験増加系
	public const int CAMPAIGN_TYPE_QUEST_UNIT_UP		= 5;	// Quest（下record）：獲得パイロット経験値増加系
    public const int CAMPAIGN_TYPE_QUEST_MIND_UP        = 6;    // Quest（下record）：戦術ポイント増加系    
    public const int CAMPAIGN_TYPE_UNIT_SUCCESS2_UP		= 7;	// Unit（下record）：限界成功率増加系
	public const int CAMPAIGN_TYPE_UNIT_SKILL_UP		= 8;	// Skill_UP（下record）：スキル取得失敗率減少系
	public const int CAMPAIGN_TYPE_UNIT_REMODEL_DOWN	= 9;	// Remodel（下record）：限界突破系コスト減少系
	public const int CAMPAIGN_TYPE_UNIT_SOLD_RING		= 10;	// パイロット売却時にレアメダルが獲得できる
	public const int CAMPAIGN_TYPE_VPARTS_STRENGTH_GOLD_DOWN = 11;	// Goldの消費量がDOWNする。（Fan）
	public const int CAMPAIGN_TYPE_VPARTS_EXCHANGE_GOLD_DOWN = 12;	// Goldの消費量がDOWNする。（FCP）
	public const int CAMPAIGN_TYPE_VPARTS_STRENGTH_SUCCESS_UP = 13;	// 成功率が10%upする。（Fan）
	public const int CAMPAIGN_TYPE_VPARTS_CP_STRENGTH_SUCCESS_UP = 14;	// 成功率が10%upする。（FCP）

	// 初回起動時限定キャンペーン
	public const int	STARTUP_CAMPAIGN_RATE		= 250;		// 初回起動時限定キャンペーン 獲得ドロップゴールド増加、獲得経験値＋獲得パイロット経験値増加
	public const int	STARTUP_CAMPAIGN_TIME		= 720;		// 初回起動時限定キャンペーン 継続時間（1h=720m）
	/// <summary>
	/// The first-launch campaign applies only up to rank 25.
	/// </summary>
	public const int	STARTUP_CAMPAIGN_RANK		= 25;		// 初回起動時限定キャンペーン 対象はランク25 まで
	public const int	STARTUP_CAMPAIGN_UNIT_RATE	= 500;		// 初回起動時限定キャンペーン 獲得経験値500％
	public const int	STARTUP_CAMPAIGN_MIND_RATE  = 500;      // 初回起動時限定キャンペーン 獲得パイロット経験値 500%
	/// <summary>
	/// 0 means no AP is consumed during the first-launch campaign.
	/// </summary>
	public const int	STARTUP_CAMPAIGN_STAMINA	= 0;		// 初回起動時限定キャンペーン 消費ＡＰ（０は消費しない）

	// 誘導リンク 種別
	public const int	CAMPAIGN_TRANSITION_NONE				=	0;	// 誘導リンク なし
	/// <summary>
	/// Targets marked 部隊引き継ぎ carry the current party over to the destination. Values run
	/// contiguously from 0 to 39, so new targets are appended at the end.
	/// </summary>
	public const int	CAMPAIGN_TRANSITION_QUEST				=	1;	// クエスト選択画面へ ※ 部隊引き継ぎ
	public const int	CAMPAIGN_TRANSITION_REMODEL				=	2;	// 限界突破 ※ 部隊引き継ぎ ／ そのユニットの限界突破ダイアログ直通
	public const int	CAMPAIGN_TRANSITION_COMBINE				=	3;	// 自動合成 ※ 部隊引き継ぎ
	public const int	CAMPAIGN_TRANSITION_TRADER				=	4;	// トレーダー ※ 部隊引き継ぎ
	public const int	CAMPAIGN_TRANSITION_GASHA				=	5;	// ガシャ ※ 部隊引き継ぎ
	public const int	CAMPAIGN_TRANSITION_TEAM				=	6;	// 部隊編成 ※ 部隊引き継ぎ
	public const int	CAMPAIGN_TRANSITION_FRIEND				=	7;	// 友達一覧
	public const int	CAMPAIGN_TRANSITION_UNIT				=	8;	// 所持ユニット ※ 部隊引き継ぎ
	public const int	CAMPAIGN_TRANSITION_OPTION				=	9;	// オプション
	public const int	CAMPAIGN_TRANSITION_OPTION_INVITE		=	10;	// オプション 招待コード入力
	public const int	CAMPAIGN_TRANSITION_OPTION_PUSH			=	11;	// オプション プッシュ通知
	public const int	CAMPAIGN_TRANSITION_OPTION_TRANSFER		=	12;	// オプション 機種変更
	/// <summary>
	/// Opens the store review page rather than an in-game screen.
	/// </summary>
	public const int	CAMPAIGN_TRANSITION_REVIEW				=	13;	// ストアのレビュー画面を開く
	public const int	CAMPAIGN_TRANSITION_SHOP				=	14;	// ショップ
	public const int	CAMPAIGN_TRANSITION_SELL				=	15;	// 売却機能 ※ 部隊引き継ぎ
	public const int	CAMPAIGN_TRANSITION_QUEST_EVENT			=	16;	// イベントタブを開く
	public const int	CAMPAIGN_TRANSITION_QUEST_STORY			=	17;	// ストーリータブを開く
	public const int	CAMPAIGN_TRANSITION_QUEST_UNIT			=	18;	// パイロットタブを開く
	public const int	CAMPAIGN_TRANSITION_QUEST_CHALLENGE		=	19;	// 挑戦タブを開く
	public const int	CAMPAIGN_TRANSITION_ARENA				=	20;	// アリーナ
	public const int	CAMPAIGN_TRANSITION_ARENA_RIVAL			=	21;	// アリーナ ライバルタブを開く
	public const int	CAMPAIGN_TRANSITION_ARENA_LOG			=	22;	// アリーナ ログタブを開く
	public const int	CAMPAIGN_TRANSITION_ARENA_DEFENCE		=	23;	// アリーナ 防衛チームタブを開く
	public const int	CAMPAIGN_TRANSITION_SEIHA				=	24;	// 精神と時の部屋ＴＯＰ
	public const int 	CAMPAIGN_TRANSITION_SEIHA_GASHA			=   25; // 精神と時の部屋ガシャタブ
	public const int 	CAMPAIGN_TRANSITION_EVOLVE_MENU			=   26; // 進化メニュー画面
	public const int 	CAMPAIGN_TRANSITION_EVOLVE_UNIT_TRADER	=   27; // 引き換えトレーダー画面(進化合成タブ) ※ 部隊引き継ぎ
	public const int 	CAMPAIGN_TRANSITION_PILOT_PARTS_MAIN	=   28; // パイロットパーツメイン画面
    public const int    CAMPAIGN_TRANSITION_GASHA_LIMITED       =   29; // 限定ガシャ
    public const int    CAMPAIGN_TRANSITION_GASHA_BASE          =   30; // 通常ガシャ
    public const int    CAMPAIGN_TRANSITION_GASHA_FRIEND        =   31; // 友情ガシャ
    public const int    CAMPAIGN_TRANSITION_GASHA_EVENT         =   32; // イベントガシャ
    public const int    CAMPAIGN_TRANSITION_TWITTER_AUTH        =   33; // ツイッター認証画面
    public const int    CAMPAIGN_TRANSITION_TWITTER_POSTS       =   34; // ツイート投稿画面
    public const int    CAMPAIGN_TRANSITION_RING_CHANGE_RAID    =   35; // 交換所： 周回・編成用リング(アレックス)
    public const int    CAMPAIGN_TRANSITION_RING_CHANGE_TOUHA   =   36; // 交換所： 精時挑戦用リング(アレックス)
    public const int    CAMPAIGN_TRANSITION_RING_CHANGE_KOURIN  =   37; // 交換所： 強化リング(アレックス)
    public const int    CAMPAIGN_TRANSITION_UNIT_QUEST          =   38; // 敵ユニット詳細から出撃する
    public const int    CAMPAIGN_TRANSITION_QUEST_WEEK          =   39; // 挑戦週間クエストへ誘導
}
