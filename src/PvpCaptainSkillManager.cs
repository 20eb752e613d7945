/*
 * Maps integer captain skill type codes to display settings configured in the inspector.
 * SKILL_TYPE names each code. SkillInfo holds one type with its ratio flag and two colors and
 * derives a texture file name from the enum member name. Awake builds an index from each entry's
 * numeric type to its position in skillInfoList. GetSkillInfo reads that index, so Awake has to
 * run before the first lookup, and a type without an entry gives null.
 */
using UnityEngine;
using System.Collections.Generic;

public class PvpCaptainSkillManager : MonoBehaviour {

    /// <summary>
    /// The numeric values are the keys that GetSkillInfo matches against the integer types from the
    /// master rows, and the lowercased member names form texture file names. Renumbering a member
    /// therefore breaks the lookup, and renaming one changes the texture path that is loaded.
    /// </summary>
    public enum SKILL_TYPE
    {
        /// <summary>
        /// NONE = 0 is below the type &lt; 1 cutoff in PvpCaptainSkillList.MergeNode, so the merged
        /// master data never asks for it.
        /// </summary>
        NONE               = 0,
        STRENGTH_UP_VAL         = 1    ,
        DEFENCE_UP_VAL          = 2    ,
        AGI_UP_VAL              = 3    ,
        HP_UP_VAL               = 4    ,
        ATK_LENGTH_UP_VAL       = 5    ,
        MOVE_SPEED_VAL          = 6    ,
        CRITICAL_UP_VAL         = 7    ,
        STRENGTH_DOWN_ENEMY_VAL = 8    ,
        DEFENCE_DOWN_ENEMY_VAL  = 9    ,
        AGI_DOWN_ENEMY_VAL      = 10   ,
        HP_DOWN_ENEMY_VAL       = 11   ,
        STRENGTH_PER            = 12   ,
        DEFENCE_PER             = 13   ,
        AGI_PER                 = 14   ,
        HP_PER                  = 15   ,
        ATK_DAMAGE_PER          = 16   ,
        DEF_DAMAGE_PER          = 17   ,
        EXP_UP_PER              = 18   ,
        GOLD_UP_PER             = 19   ,
        ATK_SPEED_PER           = 20   ,
        MOVE_SPEED_PER          = 21   ,
        ATK_LENGTH              = 22   ,
        ATK_RANGE               = 23   ,
        BOX_WIDTH               = 24   ,
        BOX_HEIGHT              = 25   ,
        HEAL_PER                = 26   ,
        HEAL_VAL                = 27   ,
        REGENERATE_PER          = 28   ,
        REGENERATE_VAL          = 29   ,
        SHADOW_CLONING_RATE     = 30   ,// 分身発動確率
        KNOCK                   = 31   ,
        TIME                    = 32   ,
        CANCEL_DAMAGE           = 33   ,
        CHARGE_TIME             = 34   ,
        PROBABILITY             = 35   ,
        BARRIER_TYPE            = 36   ,
        BARRIER_ACTIVE_TYPE     = 37   ,
        BARRIER_DAMAGE_VAL      = 38   ,
        BARRIER_DAMAGE_PER      = 39   ,
        DURABLE                 = 40   ,
        AWAKING                 = 41   ,// 覚醒状態(0or1)
        HITUP_COUNT             = 42   ,
        HITUP_MAX               = 43   ,
        PARALYZE                = 44   ,
        POISON                  = 45   ,
        BLIND                   = 46   ,
        SLOW                    = 47   ,
        PARALYZE_RESIST         = 48   ,
        POISON_RESIST           = 49   ,
        BLIND_RESIST            = 50   ,
        SLOW_RESIST             = 51   ,
        INVISIBLE               = 52   ,
        DESTROY_CHANGE          = 53   ,
        RE_ACTION               = 54   ,
        FIELD_SPACE             = 55   ,
        FIELD_AIR               = 56   ,
        FIELD_LAND              = 57   ,
        FIELD_WATER             = 58   ,
        HIT_DOWN_VAL            = 59   ,
        HIT_UP_VAL              = 60   ,
        AVOID_DOWN_VAL          = 61   ,
        AVOID_UP_VAL            = 62   ,
        MALTI_HIT               = 63   ,
        SKILL_DAMAGE_RATE       = 64   ,
        SKILL_ATTACK_COUNT      = 65   ,
        BLOW_RESIST             = 66   ,
        SHOOT_DAMAGES_RESIST    = 67   ,
        INTERVAL                = 68   ,
        STATUS_RECOVER          = 69   ,
        RANBU_DAMAGE_RATE       = 70   ,
        ATK_SPEED_VAL           = 71   ,
        ALL_RESIST              = 72   ,
        PARALYZE_RECOVER        = 73   ,
        POISON_RECOVER          = 74   ,
        BLIND_RECOVER           = 75   ,
        SLOW_RECOVER            = 76   ,
        PROVOKE                 = 77   ,
        GET_MANA_ALL            = 78   ,
        GET_MANA_OWN            = 79   ,
        BARRIER_VOID            = 80   ,
        CRITICAL_DAMAGE_UP_PER  = 81   ,
        SKILL_COST_CHANGE       = 82   ,
        MANA_START              = 83   ,
        MANA_RATE               = 84   ,
        CHANGE_GUARD_RATE       = 85   ,
        TREASURE_UP_PER         = 86   ,
        SHIP_HEAL_PER           = 87   ,
        ATTACK_MOTION_SPEED     = 88   ,
        PARAM_ADD_COUNT_MAX     = 89   ,
        TOUHA_POINT_UP          = 90   ,
        TOUHA_RING_UP           = 91   ,
        HP_UP_PER               = 92   ,
        DEF_DAMAGE_RATE         = 93   ,
        ADD_GUARD_RATE          = 94   ,
        SHIP_HEAL_VAL           = 95   ,
        DROP_MANA_ALL           = 96   ,
        MOVE_UP_VAL             = 97   ,
        POISON_DAMAGE_RATE      = 98   ,
        POISON_DAMAGE_VALUE     = 99   ,
        SLOW_RATE               = 100  ,
        BLIND_RATE              = 101  ,
        SKILL_BAN               = 102  ,
        SKILL_BAN_RESIST        = 103  ,
        SKILL_BAN_RECOVER       = 104  ,
        MIND_BAN                = 105  ,
        MIND_BAN_RESIST         = 106  ,
        MIND_BAN_RECOVER        = 107  ,
        POISON_REDUCTION        = 108  ,
        BLIND_REDUCTION         = 109  ,
        SLOW_REDUCTION          = 110  ,
        TIME_REDUCTION          = 111  ,
        QUEST_TYPE_ALL          = 112  ,
        QUEST_TYPE_STORY        = 113  ,
        QUEST_TYPE_CHARACTER    = 114  ,
        QUEST_TYPE_CHALLENGE    = 115  ,
        QUEST_TYPE_SEIHA        = 116  ,
        QUEST_TYPE_EVENT        = 117  ,
        QUEST_TYPE_ARENA        = 118  ,
        TARGET_DEF_DOWN_VAL     = 119  ,
        TARGET_DEF_DOWN_PER     = 120  ,
        CRITICAL_DAMAGE_DOWN    = 121  ,
        DAMAGE_DOWN             = 122  ,
        CRITICAL_AVOID          = 123  ,
        HEAL_BAN                = 124  ,
        KEEP_HP_PER             = 125  ,
        SHADOW_CLONING_VOID     = 126  ,
        GUARD_VOID              = 127  ,
        STRENGTH_DOWN_PER       = 128  ,
        POISON_NUM              = 129  ,
        CRITICAL_DOWN_VAL       = 130  ,
        DEFENCE_DOWN_PER        = 131  ,
        DEFENCE_DOWN_VAL        = 132  ,
        MOVE_SPEED_DOWN_VAL     = 133  ,
        STRENGTH_DOWN_VAL       = 134  ,
        AVOID_UP_ENEMY_VAL      = 135  ,
        AVOID_DOWN_ENEMY_VAL    = 136  ,
        DEFENCE_DOWN_ENEMY_PER  = 137  ,
        STRENGTH_DOWN_ENEMY_PER = 138  ,
        CRITICAL_UP_SKILL       = 139  ,
        DEF_VOID                = 140  ,
        REDUCED_MOVE_GAUGE      = 141  ,
        REMOVE_BUFF             = 142  ,
        POISON_TIME_REDUCTION   = 143  ,
        SLOW_TIME_REDUCTION     = 144  ,
        BLIND_TIME_REDUCTION    = 145  ,
        PARALYZE_TIME_REDUCTION = 146  ,
        SKILL_BAN_TIME_REDUCTION= 147  ,
        MIND_BAN_TIME_REDUCTION = 148  ,
        CHANGE_BARRIER_RATE_PER = 149  ,
        CHANGE_BARRIER_RATE_VAL = 150  ,
        HEAL_BAN_RECOVER        = 151  ,
        CHANGE_CORE_COLOR       = 152  ,
        BARRIER_UNBREAKABLE     = 153  ,
        SKILL_DAMAGE_CUT_PER    = 154  ,// 必殺DMG
        RAID_BOSS_DROP_UP       = 155  ,
        RAID_BOSS_APPEAR_UP     = 156  ,
        TOUHA_FEVER_RATE_UP     = 157  ,
        EVENT_TREASURE_UP_PER   = 158  , //イベント限定増加率
        RAID_RING_UP            = 159  ,
        KOURIN_RING_UP          = 160  ,
        SPLASH_RANGE_CHANGE     = 161  ,
        RANGE_DAMAGE_PER        = 162  ,
        REFLECT_DAMAGE_VAL      = 163  ,
        REFLECT_DAMAGE_PER      = 164  ,
        HEAL_BAN_RESIST         = 165  , // 回復禁止状態通常攻撃無効
        DEBUFF_NORMAL           = 166  , // 通常攻撃を受けた場合の敵状態異常付与数
        DEBUFF_SKILL            = 167  , // 必殺技を受けた場合の敵状態異常付与数

        GET_HIT_UP_VAL          = 168  ,// 自身の着弾数増加（ダメージ判定時）
        GET_GUARD_VOID          = 169  ,// 自身のガード無効 
        GET_BARRIER_VOID        = 170  ,// 自身のバリア無効
        GET_SHADOW_CLONING_VOID = 171  ,// 自身の分身無効
        GET_DEF_VOID            = 172  ,// 自身の身代わり無効
        BARRIER_BREAK           = 173  ,// バリアブレイク
        SHADOW_CLONING_BREAK    = 174  ,// 分身ブレイク
        GUARD_BREAK             = 175  ,// ガードブレイク
        UNCONTROL               = 176  , // コントロール解除（バリアあり）

        NUMBER_OF_CORE          = 177  ,// コアの着弾数を増減させる
        GEKITAI_POINT_UP        = 178  ,// 撃退ポイントup
        GEKITAI_RING_UP         = 179  ,// 撃退ポイント獲得リングup
        SKILL_FINISH_UP_PER     = 180  ,
        SKILL_FINISH_UP_VAL     = 181  ,
        SKILL_FINISH_DAMAGE_PER = 182  ,
        SKILL_FINISH_DAMAGE_VAL = 183  ,
        QUEST_TYPE_SEIHA_VS     = 184  ,
        REDUCED_MOVE_GAUGE_RESIST = 185, //移動阻害耐性（％いくつ下げるか）
        STRENGTH_DOWN_RESIST      = 186, //STR下降解除
        DEFENCE_DOWN_RESIST       = 187, //DEF下降解除
        AVID_DOWN_RESIST          = 188, //AGI下降解除
        ATTACK_INTERVAL           = 189, // 攻撃間隔（％少なくする）
        SHADOW_CLONING_RESIST     = 190, // 分身無効
        SUBSTITUTE                = 191, // 身代わり
        COUNTER_ATTACK            = 192, // 反撃
		POISON_REDUCTION_VAL      = 193, // 被毒ダメージを減らす
		BARRIER_COUNT             = 194, // バリア連続展開数増加
		MACHINE_SIZE              = 195, // パイロットのサイズ（0:無し、1:小、2:中、3:大）
		JOB_TYPE                  = 196, // パイロットのジョブ
		REDUCED_DAMAGE_PER        = 197, // ダメージ軽減％
        REDUCED_DAMAGE_VAL        = 198, // ダメージ軽減値
		HP_RATE                   = 199, // HP割合取得（%整数）
		DEBUFF_RECOVER            = 200, // デバフを解除
        SPARK                     = 201, // 自身の電撃付与
        SPARK_DAMAGE_RATE         = 202, // 受ける電撃％
        SPARK_DAMAGE_VAL          = 203, // 受ける電撃値
        SPARK_NUM                 = 204, // 付与する電撃量
        SPARK_RESIST              = 205, // 電撃耐性
        SPARK_REDUCTION           = 206, // 電撃付与値を減らす
        SPARK_REDUCTION_VAL       = 207, // 電撃付与値を減らす
        SPARK_RECOVER             = 208, // 電撃を解除する
        SPARK_TIME_REDUCTION      = 209, // 電撃効果時間を減らす％
		QUEST_TYPE_MULTI          = 210, // マルチバトルのスキル
		HEAL_DOWN                 = 211, // 回復が出来ない時間
		HEAL_DOWN_PER             = 212, // 回復出来ない時間％
		RESIST_DOWN               = 213, // 状態異常耐性低下時間
		RESIST_DOWN_PER           = 214, // 状態異常耐性低下時間％
		DEBUFF_RESIST             = 215, // 状態異常耐性
		SKILL_UP                  = 216, // 必殺ゲージ増加
        FLYING_TYPE               = 217, // 機体の移動タイプ (0：通常,1：砲撃以外無効)
        REDUCED_MIND_TIME         = 218, // 必殺禁止状態解除
        MIND_TIME_LONGER          = 219, // 必殺禁止時間
        SKILL_DAMAGE_UP_CROSSCOMBO_2 = 220,
        SKILL_DAMAGE_UP_CROSSCOMBO_3 = 221,
        SKILL_DAMAGE_UP_CROSSCOMBO_4 = 222,
        SKILL_DAMAGE_UP_CROSSCOMBO_5 = 223,
        ADD_CROSSCOMBO_DAMAGE_RATE   = 224,//スキルクロスコンボの特筆ダメージ率(％)
        SKILL_CORE_USE_MAX        = 225, // 自身が必殺コアを使用出来る回数指定
		SKILL_DAMAGE_UP_CORE      = 226, // 相手の必殺をコア所持時必殺ダメージUP
    }

    /// <summary>
    /// Serializable so the entries can be edited in the inspector through skillInfoList. The fields
    /// are private and are read only through the getters below.
    /// </summary>
    [System.Serializable]
    public class SkillInfo
    {
        /// <summary>
        /// When true, PvpCaptainSkill shows 100 times the value, rounded, with a percent sign
        /// instead of the raw number.
        /// </summary>
        [SerializeField]
        private bool isRatio = false;
        [SerializeField]
        private SKILL_TYPE skillType;
        /// <summary>
        /// PvpCaptainSkill.Show uses mainColor for the frame sprite and type texture, and subColor
        /// for the value label and base sprite.
        /// </summary>
        [SerializeField]
        private Color mainColor;
        [SerializeField]
        private Color subColor;

        public bool IsRatio { get { return isRatio; } }
        public Color MainColor { get { return mainColor; } }
        public Color SubColor { get { return subColor; } }
        public SKILL_TYPE SkillType { get { return skillType; } }
        /// <summary>
        /// Built from the lowercased enum name, so STRENGTH_UP_VAL gives
        /// cs_pvp_strength_up_val.png. A new string is formatted on every read, and PvpCaptainSkill
        /// compares these strings by content.
        /// </summary>
        public string TextureFile { get{ return string.Format("cs_pvp_{0}.png", skillType.ToString().ToLower() );} }
    }

	/// <summary>
	/// Entries are matched by skillType, not by their position; list order only decides the index
	/// stored in skillInfoIndex.
	/// </summary>
	[SerializeField]
	private List<SkillInfo> skillInfoList;

	/// <summary>
	/// The key is the enum's integer value and the value is the entry's index in skillInfoList.
	/// </summary>
	private Dictionary<int, int> skillInfoIndex;

	/// <summary>
	/// Awake
	/// </summary>
	void Awake()
	{
		int idx = 0;
		skillInfoIndex = new Dictionary<int, int>();
		foreach( var info in skillInfoList ){
			// GetHashCode on this int-based enum yields its numeric value, so STRENGTH_UP_VAL is
			// stored under key 1. A repeated skillType overwrites the earlier key, so the later
			// list entry wins.
			skillInfoIndex[info.SkillType.GetHashCode()] = idx++;
		}
	}

	/// <summary>
	/// スキル情報を取得
	/// </summary>
	public SkillInfo GetSkillInfo( int type )
	{
		// An unknown or unconfigured type gives null, and PvpCaptainSkill.Show then returns after
		// Hide, leaving the badge hidden.
		if( !skillInfoIndex.ContainsKey(type) ){
			return null;
		}

		return skillInfoList[skillInfoIndex[type]];
	}



}
