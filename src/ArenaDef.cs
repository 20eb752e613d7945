/// <summary>
/// Holds integer constants for the arena mode and for parts: point and medal values, battle, rival,
/// revenge and log codes, rank tiers, parts slots, rarities, attributes, parameter kinds,
/// thresholds, list filters and sorts, matching counts, index layouts for detail-log arrays, and
/// rookie settings. No method or state is declared, so the class only supplies values for
/// comparisons and indexing. Several groups share numbering, for example parts filters reusing
/// equip and attribute codes, so changing one value can break matches in another group.
/// </summary>
public class ArenaDef
{
    public const int ARENA_OPEN_USER_RANK			= 11;
    public const int ARENA_EP_NUM					= 1;
    public const int ARENA_DEFAULT_POINT			= 1000;
    /// <summary>
    /// Sits 200 points below ARENA_DEFAULT_POINT (1000 - 800 = 200).
    /// </summary>
    public const int ARENA_LOWER_LIMIT_POINT		= 800;
    /// <summary>
    /// LOW and HIGH bound one range, 0 to 20; keep LOW at or below HIGH if either changes.
    /// </summary>
    public const int ARENA_CALC_POINT_LOW			= 0;
    public const int ARENA_CALC_POINT_HIGH			= 20;
    /// <summary>
    /// Win medals exceed lose medals by 15 (20 - 5), while a revenge win is set to 1.
    /// </summary>
    public const int ARENA_MEDAL_NUM_WIN			= 20;
    public const int ARENA_MEDAL_NUM_LOSE			= 5;
    public const int ARENA_MEDAL_NUM_REVENGE_WIN	= 1;
    public const int ARENA_MATCH_ALLWIN_EP_BONUS	= 2;
    /// <summary>
    /// 7200 seconds is two hours (7200 / 3600 = 2).
    /// </summary>
    public const int ARENA_RENSYO_BONUS_TIME        = 7200;     // 連勝ボーナスの獲得できる時間(second)

    public const int ARENA_BATTLE_RESULT_NONE		= 0;       // 対戦前
    /// <summary>
    /// Win and lose share the values 1 and 2 with the rival results below, so the two code sets
    /// line up for those outcomes.
    /// </summary>
    public const int ARENA_BATTLE_RESULT_WIN		= 1;       // 勝った
    public const int ARENA_BATTLE_RESULT_LOSE		= 2;       // 負けた

    /// <summary>
    /// NG is the only negative rival result, so a test for a value above zero picks out WIN and
    /// LOSE alone.
    /// </summary>
    public const int ARENA_RIVAL_RESULT_NG			= -1;      // 直前のバトル相手をもう一度挑戦した場合
    public const int ARENA_RIVAL_RESULT_NONE		= 0;       // バトル前
    public const int ARENA_RIVAL_RESULT_WIN			= 1;       // 勝った
    public const int ARENA_RIVAL_RESULT_LOSE		= 2;       // 負けた

    public const int ARENA_RIVAL_INTERVAL_ONCE_DAILY		= 0;		// 1日1回
    public const int ARENA_RIVAL_INTERVAL_SPECIFIED_TIME	= 1;		// ◯分抑制

    /// <summary>
    /// Both values at or above zero mean a revenge chance exists, unachieved or achieved, so a
    /// check for zero or more separates them from NONE at -1.
    /// </summary>
    public const int ARENA_REVENGE_NONE				= -1;      // 復讐チャンス無し
    public const int ARENA_REVENGE_UNACHIEVED		= 0;       // 復讐可
    public const int ARENA_REVENGE_ACHIEVED			= 1;       // 復讐達成済み

    /// <summary>
    /// Party types start at 1, so a zero here matches none of the four defined kinds.
    /// </summary>
    public const int ARENA_PARTY_TYPE_ATK			= 1;       // 攻撃チーム
    public const int ARENA_PARTY_TYPE_DEF			= 2;       // 防御チーム
    public const int ARENA_PARTY_TYPE_LOG			= 3;       // ログから見た防御チーム
    public const int ARENA_PARTY_TYPE_GUILD_DEF		= 4;       // ギルドから見た防御チーム

    /// <summary>
    /// The revenge codes 3 and 4 follow the attack and defend codes in the same order, so each
    /// revenge code is its plain counterpart plus 2.
    /// </summary>
    public const int ARENA_LOG_ATK					= 1;       // 攻め
    public const int ARENA_LOG_DEF					= 2;       // 攻められ
    public const int ARENA_LOG_ATK_REVENGE			= 3;       // 復讐（攻め）
    public const int ARENA_LOG_DEF_REVENGE			= 4;       // 復讐（攻められ）

    public const int ARENA_RANKING_TYPE_THIS_WEEK	= 0;       // 今週
    public const int ARENA_RANKING_TYPE_LAST_WEEK	= 1;       // 先週

    public const int ARENA_FORMATION_UNIT_MAX		= 5;       // 編成できるユニット数

    // ランク定義
    public const int ARENA_RANK_BEGINNER			= 0;		// ビギナー
    /// <summary>
    /// Rank codes run without gaps from beginner at 0 to legend at 13, so ordering by value follows
    /// tier order, with bronze, silver, gold and platinum each taking three steps.
    /// </summary>
    public const int ARENA_RANK_BRONZE_1			= 1;		// ブロンズ1
    public const int ARENA_RANK_BRONZE_2			= 2;		// ブロンズ2
    public const int ARENA_RANK_BRONZE_3			= 3;		// ブロンズ3
    public const int ARENA_RANK_SILVER_1			= 4;		// シルバー1
    public const int ARENA_RANK_SILVER_2			= 5;		// シルバー2
    public const int ARENA_RANK_SILVER_3			= 6;		// シルバー3
    public const int ARENA_RANK_GOLD_1				= 7;		// ゴールド1
    public const int ARENA_RANK_GOLD_2				= 8;		// ゴールド2
    public const int ARENA_RANK_GOLD_3				= 9;		// ゴールド3
    public const int ARENA_RANK_PLATINUM_1			= 10;		// プラチナ1
    public const int ARENA_RANK_PLATINUM_2			= 11;		// プラチナ2
    public const int ARENA_RANK_PLATINUM_3			= 12;		// プラチナ3
    public const int ARENA_RANK_LEGEND				= 13;		// レジェンド

    // パーツ装備部位
    public const int V_PARTS_EQUIP_NONE				= 0;
    /// <summary>
    /// Equip slots 1 to 5 are reused unchanged as the list filters V_PARTS_FILTER_HEAD to
    /// V_PARTS_FILTER_FOOT.
    /// </summary>
    public const int V_PARTS_EQUIP_HEAD				= 1;
    public const int V_PARTS_EQUIP_BODY				= 2;
    public const int V_PARTS_EQUIP_SHOULDER			= 3;
    public const int V_PARTS_EQUIP_ARM				= 4;
    public const int V_PARTS_EQUIP_FOOT				= 5;

    // パーツレアリティ
    public const int V_PARTS_RARITY_NONE			= 0;
    public const int V_PARTS_RARITY_RARE_1			= 1;
    public const int V_PARTS_RARITY_RARE_2			= 2;
    public const int V_PARTS_RARITY_RARE_3			= 3;
    public const int V_PARTS_RARITY_RARE_4			= 4;
    public const int V_PARTS_RARITY_RARE_5			= 5;
    public const int V_PARTS_RARITY_RARE_6			= 6;

    // パーツ属性
    public const int V_PARTS_ATTR_NONE				= 0;
    /// <summary>
    /// Attribute codes 1 to 11 equal the matching V_PARTS_PARAM_TYPE_*_VAL codes, and adding 5
    /// gives the matching list filter, e.g. HIT 9 + 5 = 14 = V_PARTS_FILTER_HIT.
    /// </summary>
    public const int V_PARTS_ATTR_ATK				= 1;
    public const int V_PARTS_ATTR_DEF				= 2;
    public const int V_PARTS_ATTR_AGI				= 3;
    public const int V_PARTS_ATTR_HP				= 4;
    public const int V_PARTS_ATTR_CRT				= 5;
    public const int V_PARTS_ATTR_CRT_DMG			= 6;
    public const int V_PARTS_ATTR_ANM				= 7;
    public const int V_PARTS_ATTR_ANM_RST			= 8;
    public const int V_PARTS_ATTR_HIT				= 9;
    public const int V_PARTS_ATTR_AVOID				= 10;
    public const int V_PARTS_ATTR_GUARD				= 11;

    // パーツパラメータ種別
    public const int V_PARTS_PARAM_TYPE_NONE		= 0;
    /// <summary>
    /// The flat kinds 1 to 11 mirror the attribute codes; the percent kinds 12 to 15 exist only for
    /// ATK, DEF, AGI and HP, each being its flat code plus 11, e.g. HP 4 + 11 = 15.
    /// </summary>
    public const int V_PARTS_PARAM_TYPE_ATK_VAL		= 1;
    public const int V_PARTS_PARAM_TYPE_DEF_VAL		= 2;
    public const int V_PARTS_PARAM_TYPE_AGI_VAL		= 3;
    public const int V_PARTS_PARAM_TYPE_HP_VAL		= 4;
    public const int V_PARTS_PARAM_TYPE_CRT_VAL		= 5;
    public const int V_PARTS_PARAM_TYPE_CRT_DMG_VAL	= 6;
    public const int V_PARTS_PARAM_TYPE_ANM_VAL		= 7;
    public const int V_PARTS_PARAM_TYPE_ANM_RST_VAL	= 8;
    public const int V_PARTS_PARAM_TYPE_HIT_VAL		= 9;
    public const int V_PARTS_PARAM_TYPE_AVOID_VAL	= 10;
    public const int V_PARTS_PARAM_TYPE_GUARD_VAL	= 11;
    public const int V_PARTS_PARAM_TYPE_ATK_PER		= 12;
    public const int V_PARTS_PARAM_TYPE_DEF_PER		= 13;
    public const int V_PARTS_PARAM_TYPE_AGI_PER		= 14;
    public const int V_PARTS_PARAM_TYPE_HP_PER		= 15;

    /// <summary>
    /// SUPER_MAIN equals V_PARTS_MAX_LV at 15, and the two SUPER_REINFORCE constants carry the same
    /// suffixes, 12 and 15, both set to 300.
    /// </summary>
    public const int V_PARTS_SUPER_SUB				= 12;
    public const int V_PARTS_SUPER_MAIN				= 15;
    public const int V_PARTS_SUPER_REINFORCE_12		= 300;
    public const int V_PARTS_SUPER_REINFORCE_15		= 300;

    /// <summary>
    /// Values fall as the suffix rises, by 1000 per step up to 13 and then by 2000: 9000, 8000,
    /// 7000, 6000, 4000, 2000.
    /// </summary>
    public const int V_PARTS_REINFORCE_10			= 9000;
    public const int V_PARTS_REINFORCE_11			= 8000;
    public const int V_PARTS_REINFORCE_12			= 7000;
    public const int V_PARTS_REINFORCE_13			= 6000;
    public const int V_PARTS_REINFORCE_14			= 4000;
    public const int V_PARTS_REINFORCE_15			= 2000;

    /// <summary>
    /// Unlike V_PARTS_REINFORCE_10 to 15, every CP value from 10 to 15 is the same 10000.
    /// </summary>
    public const int V_PARTS_CP_REINFORCE_10		= 10000;
    public const int V_PARTS_CP_REINFORCE_11		= 10000;
    public const int V_PARTS_CP_REINFORCE_12		= 10000;
    public const int V_PARTS_CP_REINFORCE_13		= 10000;
    public const int V_PARTS_CP_REINFORCE_14		= 10000;
    public const int V_PARTS_CP_REINFORCE_15		= 10000;

    /// <summary>
    /// Values rise in equip-slot order from head to foot: 8, 10, 12, 16, 20.
    /// </summary>
    public const int V_PARTS_OPEN_HEAD				= 8;
    public const int V_PARTS_OPEN_BODY				= 10;
    public const int V_PARTS_OPEN_SHOULDER			= 12;
    public const int V_PARTS_OPEN_ARM				= 16;
    public const int V_PARTS_OPEN_FOOT				= 20;

    /// <summary>
    /// Rare 4 to 6 share 999, while rare 2 and 3 use 20 and 60.
    /// </summary>
    public const int V_PARTS_OPEN_RARE_2			= 20;
    public const int V_PARTS_OPEN_RARE_3			= 60;
    public const int V_PARTS_OPEN_RARE_4			= 999;
    public const int V_PARTS_OPEN_RARE_5			= 999;
    public const int V_PARTS_OPEN_RARE_6			= 999;

    /// <summary>
    /// Five ascending values, 3, 5, 7, 9 and 15; the last equals V_PARTS_MAX_LV.
    /// </summary>
    public const int V_PARTS_OPEN_SUB_1				= 3;
    public const int V_PARTS_OPEN_SUB_2				= 5;
    public const int V_PARTS_OPEN_SUB_3				= 7;
    public const int V_PARTS_OPEN_SUB_4				= 9;
    public const int V_PARTS_OPEN_SUB_5				= 15;

    // パーツ一覧フィルタ
    public const int V_PARTS_FILTER_ALL				= 0;
    /// <summary>
    /// Filters 1 to 5 are the equip-slot codes and 6 to 16 are attribute codes shifted by 5; 0
    /// selects all.
    /// </summary>
    public const int V_PARTS_FILTER_HEAD			= 1;
    public const int V_PARTS_FILTER_BODY			= 2;
    public const int V_PARTS_FILTER_SHOULDER		= 3;
    public const int V_PARTS_FILTER_ARM				= 4;
    public const int V_PARTS_FILTER_FOOT			= 5;
    public const int V_PARTS_FILTER_ATK				= 6;
    public const int V_PARTS_FILTER_DEF				= 7;
    public const int V_PARTS_FILTER_AGI				= 8;
    public const int V_PARTS_FILTER_HP				= 9;
    public const int V_PARTS_FILTER_CRT				= 10;
    public const int V_PARTS_FILTER_CRT_DMG			= 11;
    public const int V_PARTS_FILTER_ANM				= 12;
    public const int V_PARTS_FILTER_ANM_RST			= 13;
    public const int V_PARTS_FILTER_HIT				= 14;
    public const int V_PARTS_FILTER_AVOID			= 15;
    public const int V_PARTS_FILTER_GUARD			= 16;

    // パーツ一覧ソート
    public const int V_PARTS_LIST_SORT_NONE					= 0;
    /// <summary>
    /// Each sort key comes as a pair, an odd code followed by its reverse on the next even code,
    /// e.g. rarity high 3 and rarity low 4.
    /// </summary>
    public const int V_PARTS_LIST_SORT_GET_NEW_ORDER		= 1;
    public const int V_PARTS_LIST_SORT_GET_OLD_ORDER		= 2;
    public const int V_PARTS_LIST_SORT_RARITY_HIGH_ORDER	= 3;
    public const int V_PARTS_LIST_SORT_RARITY_LOW_ORDER		= 4;
    public const int V_PARTS_LIST_SORT_LEVEL_HIGH_ORDER		= 5;
    public const int V_PARTS_LIST_SORT_LEVEL_LOW_ORDER		= 6;

    public const int V_PARTS_REFRESH_INTERVAL		= 60;
    public const int V_PARTS_MAX_LV					= 15;
    public const int V_PARTS_SUB_SLOT				= 4;
    public const int GUARDIAN_MOVE_SPEED			= 191;
    public const int V_PARTS_AUTO_MAX				= 30;

    /// <summary>
    /// Zero means no error, so any nonzero code marks a failure: 1 for gold and 2 for the max case.
    /// </summary>
    public const int V_PARTS_AUTO_ERR_NONE			= 0;
    public const int V_PARTS_AUTO_ERR_GOLD			= 1;
    public const int V_PARTS_AUTO_ERR_MAX			= 2;

    public const int MATCHING_TARGET_NUM			= 500;
    /// <summary>
    /// The rookie count of 30 equals both ARENA_ROOKIE_MATCHING_TAG_NUM and
    /// ARENA_ROOKIE_END_WINNUM.
    /// </summary>
    public const int ROOKIE_MATCHING_TARGET_NUM		= 30;
    public const int ATTACK_TARGET_INTERVAL_MINUTE	= 60;

    // 詳細ログ：撃破情報
    public const int ARENA_DETAIL_LOG_DEFEAT_TURN		= 0;
    public const int ARENA_DETAIL_LOG_DEFEAT_F_DMG		= 1;
    public const int ARENA_DETAIL_LOG_DEFEAT_ATK_UID	= 2;
    public const int ARENA_DETAIL_LOG_DEFEAT_ATK_TYPE	= 3;
    public const int ARENA_DETAIL_LOG_DEFEAT_ATK_ID		= 4;
    public const int ARENA_DETAIL_LOG_DEFEAT_DEF_UID	= 5;
    /// <summary>
    /// Six is the count of indices 0 to 5 above, so it can serve as the defeat record's length.
    /// </summary>
    public const int ARENA_DETAIL_LOG_DEFEAT_MAX		= 6;

    // 詳細ログ：最終攻撃種別
    public const int ARENA_DETAIL_LOG_FA_TYPE_NORMAL		= 0;
    /// <summary>
    /// Codes are not grouped by family: the finish-skill variants sit at 1, 2 and 6, with spark and
    /// skill C between them.
    /// </summary>
    public const int ARENA_DETAIL_LOG_FA_TYPE_SKL_F			= 1;
    public const int ARENA_DETAIL_LOG_FA_TYPE_SKL_F_OMEGA	= 2;
    public const int ARENA_DETAIL_LOG_FA_TYPE_OTHER			= 3;
    public const int ARENA_DETAIL_LOG_FA_TYPE_SPARK			= 4;
    public const int ARENA_DETAIL_LOG_FA_TYPE_SKL_C			= 5;
    public const int ARENA_DETAIL_LOG_FA_TYPE_SKL_F_XOMEGA	= 6;

    // 詳細ログ：スキル情報
    public const int ARENA_DETAIL_LOG_SKILL_DATA_SET_MIND		= 0;
    /// <summary>
    /// Nine indices, 0 to 8, with the four unit-skill flags in the last positions, 5 to 8.
    /// </summary>
    public const int ARENA_DETAIL_LOG_SKILL_DATA_M_SKL_LV		= 1;
    public const int ARENA_DETAIL_LOG_SKILL_DATA_SET_FINISH		= 2;
    public const int ARENA_DETAIL_LOG_SKILL_DATA_F_SKL_LV		= 3;
    public const int ARENA_DETAIL_LOG_SKILL_DATA_FO_SKL_FLG		= 4;
    public const int ARENA_DETAIL_LOG_SKILL_DATA_U_SKL1_FLG		= 5;
    public const int ARENA_DETAIL_LOG_SKILL_DATA_U_SKL2_FLG		= 6;
    public const int ARENA_DETAIL_LOG_SKILL_DATA_U_SKL3_FLG		= 7;
    public const int ARENA_DETAIL_LOG_SKILL_DATA_U_SKL4_FLG		= 8;

    // 詳細ログ：限界突破情報
    public const int ARENA_DETAIL_LOG_REMODEL_DATA_HP		= 0;
    /// <summary>
    /// Stat order here is HP, ATK, DEF, AGI, not the ATK, DEF, AGI, HP order of V_PARTS_ATTR, so
    /// these indices cannot be derived from attribute codes.
    /// </summary>
    public const int ARENA_DETAIL_LOG_REMODEL_DATA_ATK		= 1;
    public const int ARENA_DETAIL_LOG_REMODEL_DATA_DEF		= 2;
    public const int ARENA_DETAIL_LOG_REMODEL_DATA_AGI		= 3;
    public const int ARENA_DETAIL_LOG_REMODEL_DATA_BONUS1	= 4;
    public const int ARENA_DETAIL_LOG_REMODEL_DATA_BONUS2	= 5;
    public const int ARENA_DETAIL_LOG_REMODEL_DATA_BONUS3	= 6;

    // 詳細ログ：パーツ装備情報
    public const int ARENA_DETAIL_LOG_VP_EQUIP_VP1_UNIQ_ID	= 0;
    /// <summary>
    /// Each part slot takes three entries, and slot n (1 to 5) starts at 3 * (n - 1), e.g. VP4
    /// level is 3 * 3 + 2 = 11, giving 15 indices from 0 to 14.
    /// </summary>
    public const int ARENA_DETAIL_LOG_VP_EQUIP_VP1_BASE_ID	= 1;
    public const int ARENA_DETAIL_LOG_VP_EQUIP_VP1_LV		= 2;
    public const int ARENA_DETAIL_LOG_VP_EQUIP_VP2_UNIQ_ID	= 3;
    public const int ARENA_DETAIL_LOG_VP_EQUIP_VP2_BASE_ID	= 4;
    public const int ARENA_DETAIL_LOG_VP_EQUIP_VP2_LV		= 5;
    public const int ARENA_DETAIL_LOG_VP_EQUIP_VP3_UNIQ_ID	= 6;
    public const int ARENA_DETAIL_LOG_VP_EQUIP_VP3_BASE_ID	= 7;
    public const int ARENA_DETAIL_LOG_VP_EQUIP_VP3_LV		= 8;
    public const int ARENA_DETAIL_LOG_VP_EQUIP_VP4_UNIQ_ID	= 9;
    public const int ARENA_DETAIL_LOG_VP_EQUIP_VP4_BASE_ID	= 10;
    public const int ARENA_DETAIL_LOG_VP_EQUIP_VP4_LV		= 11;
    public const int ARENA_DETAIL_LOG_VP_EQUIP_VP5_UNIQ_ID	= 12;
    public const int ARENA_DETAIL_LOG_VP_EQUIP_VP5_BASE_ID	= 13;
    public const int ARENA_DETAIL_LOG_VP_EQUIP_VP5_LV		= 14;

    // 詳細ログ：パーツ加算値
    public const int ARENA_DETAIL_LOG_VP_ADD_HP			= 0;
    /// <summary>
    /// ATK, DEF and AGI keep their attribute codes 1 to 3, HP moves to 0, and from CRT on each
    /// index is the attribute code minus one, e.g. GUARD 11 - 1 = 10.
    /// </summary>
    public const int ARENA_DETAIL_LOG_VP_ADD_ATK		= 1;
    public const int ARENA_DETAIL_LOG_VP_ADD_DEF		= 2;
    public const int ARENA_DETAIL_LOG_VP_ADD_AGI		= 3;
    public const int ARENA_DETAIL_LOG_VP_ADD_CRT		= 4;
    public const int ARENA_DETAIL_LOG_VP_ADD_CRT_DMG	= 5;
    public const int ARENA_DETAIL_LOG_VP_ADD_ANM		= 6;
    public const int ARENA_DETAIL_LOG_VP_ADD_ANM_RST	= 7;
    public const int ARENA_DETAIL_LOG_VP_ADD_HIT		= 8;
    public const int ARENA_DETAIL_LOG_VP_ADD_AVOID		= 9;
    public const int ARENA_DETAIL_LOG_VP_ADD_GUARD		= 10;

    // 詳細ログ：パイロットチップ情報
    public const int ARENA_DETAIL_LOG_PILOT_CHIP_PERSONALIZE_ID	= 0;
    public const int ARENA_DETAIL_LOG_PILOT_CHIP_RANK			= 1;
    public const int ARENA_DETAIL_LOG_PILOT_CHIP_SKILL_ID		= 2;
    public const int ARENA_DETAIL_LOG_PILOT_CHIP_SKILL_RANK		= 3;

    /// <summary>
    /// User is 0, so a default-initialized int reads as a user, not an NPC.
    /// </summary>
    public const int ARENA_ENEMY_TYPE_USER			= 0;
    public const int ARENA_ENEMY_TYPE_NPC			= 1;

    // ルーキー
    public const int ARENA_ROOKIE_END_WINNUM			= 30;
    public const int ARENA_ROOKIE_LIMIT_DAY				= 365;
    public const int ARENA_ROOKIE_MATCH_NPC_LOW			= 2;
    public const int ARENA_ROOKIE_REGU					= 0;
    public const int ARENA_ROOKIE_ENTRY_ACCOUNT_TIME	= 1538622000;
    public const int ARENA_ROOKIE_MATCHING_TAG_NUM		= 30;

    /// <summary>
    /// Zero means no end state, and the two nonzero values are named for the win count and the time
    /// limit.
    /// </summary>
    public const int ROOKIE_END_STATE_NONE			= 0;
    public const int ROOKIE_END_STATE_WIN_NUM		= 1;
    public const int ROOKIE_END_STATE_TIME_LIMIT	= 2;

    /// <summary>
    /// ARENA_RIVAL_TYPE_NOMAL is 0, the value a default int holds, so an unset type matches it.
    /// </summary>
    public const int ARENA_RIVAL_TYPE_NOMAL			= 0;
    public const int ARENA_RIVAL_TYPE_ROOKIE		= 1;
}
