/// <summary>
/// Item ids, prize kinds and rarities as the server numbers them (the values of ItemDef and of
/// GameDef's PRIZE_TYPE_* and RARITY_* constants), for switches over those numbers.
/// </summary>
public static class DataItemCommon
{
	/// <summary>
	/// アイテムID
	/// </summary>
	public static class Id
	{
		public const int POTION_S = ItemDef.POT_STAMINA;				// スタミナポーション
		public const int POTION_P = ItemDef.POT_POWER;					// パワーポーション
		public const int EP = ItemDef.POT_EP;							// EPポーション
		public const int ARENA_MEDAL = ItemDef.ARENA_MEDAL;				// アリーナメダル
		public const int GACHASTONE = ItemDef.GACHA_PREMIUM;			// プレミアムガシャガチャチケット
		public const int MATERIAL = ItemDef.MAT_REMODEL;				// 素材
		public const int GOLD = ItemDef.GOLD;							// ゴールド
		public const int NORMAL_COIN = ItemDef.COIN_NORMAL;				// 通常コイン
		public const int RING = ItemDef.RING;							// リング
		public const int SHINGEKI_PT = ItemDef.SHINGEKI_PT;				// 侵撃PT
		public const int RAID_COIN = ItemDef.RAID_COIN;					// レイドコイン
		public const int EVENT_CHIP = ItemDef.CHIP_EVENT;				// イベントチップ
		public const int FEVER_ENERGY = ItemDef.FEVER_ENERGY;			// フィーバーエナジー
		public const int RAID_PT = ItemDef.RAID_PT;						// レイドガチャトークン
		public const int SR_TICKET = ItemDef.GACHA_TICKET_SR;			// SRチケット
		public const int SR_15_TICKET = ItemDef.GACHA_TICKET_SR_15;		// SR(15%)チケット
		public const int SR_20_TICKET = ItemDef.GACHA_TICKET_SR_20;		// SR(20%)チケット
		public const int SR_25_TICKET = ItemDef.GACHA_TICKET_SR_25;		// SR(25%)チケット
		public const int SSR_TICKET = ItemDef.GACHA_TICKET_SSR;			// SSRチケット
		public const int SSR_10_TICKET = ItemDef.GACHA_TICKET_SSR_10;	// SSR(10%)チケット
		public const int SSR_15_TICKET = ItemDef.GACHA_TICKET_SSR_15;	// SSR(15%)チケット
		public const int AWAKE_UNIT_15_TICKET = ItemDef.R_PLUS_CHIP;	// 継承ユニット作成チケット
		public const int PILOT_CHIP_TICKET = ItemDef.PILOT_CHIP;		// パイロットチップチケット
		public const int SS_CHIP = ItemDef.SS_CHIP;						// マイルームシーン開放用チップ
		public const int RAID_CHIP = ItemDef.CHIP_RAID;					// レイドチップ
		public const int KOURIN_CHIP = ItemDef.CHIP_KOURIN;				// コウリンチップ
		public const int SKIP_PASSPORT = ItemDef.PASSPORT;				// スキップパスポート
		public const int TREASURE_CHEST = ItemDef.TREASURE_CHEST;		// 宝箱
		public const int MAT_RANK_01 = ItemDef.MATERIAL_A;				// 素材（ランクA）
		public const int MAT_RANK_02 = ItemDef.MATERIAL_B;				// 素材（ランクB）
		public const int MAT_RANK_03 = ItemDef.MATERIAL_C;				// 素材（ランクC）
		public const int MAT_RANK_04 = ItemDef.MATERIAL_D;				// 素材（ランクD）
		public const int POTION_MP = ItemDef.POT_MP;					// MPポーション
		public const int POTION_MP_1000 = ItemDef.POT_MP_1000;			// MPポーション(+1000)
		public const int AP_POT_10 = ItemDef.POT_STAMINA_10;			// ACキット(1ステージ分)
		public const int BP_POT_1 = ItemDef.POT_POWER_1;				// クロスロードポーション(1ステージ分)
		public const int EP_POT_5 = ItemDef.POT_EP5;					// イージスブースター(1ステージ分)
		public const int LIMIT_BREAK = GameDef.ITEM_ID_LIMIT_BREAK_FRAGMENT;	// 限界突破素材
	}

	/// <summary>
	/// 景品タイプ (GameDef.PRIZE_TYPE_*): a ship is a captain card, a power-up a parts prize, a point
	/// the CP.
	/// </summary>
	public static class PrizeType
	{
		public const int UNIT = GameDef.PRIZE_TYPE_CARD_UNIT;
		public const int SHIP = GameDef.PRIZE_TYPE_CARD_CAPTAIN;
		public const int SUPPORT = GameDef.PRIZE_TYPE_CARD_SUPPORT;
		public const int REINFORCE = GameDef.PRIZE_TYPE_CARD_REINFORCE;
		public const int POWERUP = GameDef.PRIZE_TYPE_PARTS;
		public const int ITEM = GameDef.PRIZE_TYPE_ITEM;
		public const int POINT = GameDef.PRIZE_TYPE_CP;
		public const int PILOT_CHIP = GameDef.PRIZE_TYPE_PILOT_CHIP;
		public const int V_PARTS = GameDef.PRIZE_TYPE_ARENA_PARTS;
	}

	/// <summary>
	/// レア度 (GameDef.RARITY_*); MIN is no rarity.
	/// </summary>
	public static class RarityType
	{
		public const int MIN = GameDef.RARITY_NONE;
		public const int C = GameDef.RARITY_C;
		public const int UC = GameDef.RARITY_UC;
		public const int R = GameDef.RARITY_R;
		public const int SR = GameDef.RARITY_SR;
		public const int SSR = GameDef.RARITY_SSR;
		public const int UR = GameDef.RARITY_UR;
		public const int R_P = GameDef.RARITY_R_P;
		public const int R_PP = GameDef.RARITY_R_PP;
		public const int SR_P = GameDef.RARITY_SR_P;
		public const int SR_PP = GameDef.RARITY_SR_PP;
	}
}
