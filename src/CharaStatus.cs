using System.Collections.Generic;
using System.Linq;
using System;
using System.Collections;
using Battle;
using Battle.UI;
using Battle.Effect;

/// <summary>
/// 状態異常複数管理クラス
/// ※ 状態異常の管理を全てこちらで行う
/// ※ CharaBehabior、CharaAIはここを参照する
/// </summary>
public class CharaStatus
{
	/// <summary>
	/// One-shot effect prefab names per message type, read by UpdateResultBuffQueue only for queued
	/// entries whose skill type is not None. A type missing here plays no effect, and its message
	/// is shown at once instead of after the 0.4 second delay. Several types share one prefab, so a
	/// new status type only needs an entry here to get an effect.
	/// </summary>
	public readonly static Dictionary<StatusMessage.eStatusType, string> typeEffectName = new Dictionary<StatusMessage.eStatusType, string>() {
		{ StatusMessage.eStatusType.AttackUp,			"eff_buff_attack_up" },
		{ StatusMessage.eStatusType.AttackDown,			"eff_debuff_attack_down" },
		{ StatusMessage.eStatusType.GuardUp,			"eff_buff_defense_up" },
		{ StatusMessage.eStatusType.GuardDown,			"eff_debuff_defense_down" },
		{ StatusMessage.eStatusType.HitUp,				"eff_buff_speed_up" },
		{ StatusMessage.eStatusType.HitDown,			"eff_debuff_speed_down" },
		{ StatusMessage.eStatusType.AvoidUp,			"eff_buff_speed_up" },
		{ StatusMessage.eStatusType.AvoidDown,			"eff_debuff_speed_down" },
		{ StatusMessage.eStatusType.MoveSpeedUp,		"eff_buff_speed_up" },
		{ StatusMessage.eStatusType.MoveSpeedDown,		"eff_debuff_speed_down" },
		{ StatusMessage.eStatusType.AtkSpeedUp,			"eff_buff_speed_up" },
		{ StatusMessage.eStatusType.AtkSpeedDown,		"eff_debuff_speed_down" },
		{ StatusMessage.eStatusType.AtkLengthUp,		"eff_buff_special" },
		{ StatusMessage.eStatusType.DefDamage,			"eff_buff_tough" },
		{ StatusMessage.eStatusType.StunResist,			"eff_buff_special" },
		{ StatusMessage.eStatusType.SlowResist,			"eff_buff_special" },
		{ StatusMessage.eStatusType.BlindResist,		"eff_buff_special" },
		{ StatusMessage.eStatusType.PoisonResist,		"eff_buff_special" },
		{ StatusMessage.eStatusType.SkillBanResist,		"eff_buff_special" },
		{ StatusMessage.eStatusType.MindBanResist,		"eff_buff_special" },
		{ StatusMessage.eStatusType.AllResist,			"eff_buff_special" },
		{ StatusMessage.eStatusType.Invisible,			"eff_buff_special" },
		{ StatusMessage.eStatusType.MultiHit,			"eff_buff_special" },
		{ StatusMessage.eStatusType.BarrierAvoid,		"eff_buff_special" },
		{ StatusMessage.eStatusType.CriticalRateUp,		"eff_buff_special" },
		{ StatusMessage.eStatusType.BlowResist,			"eff_buff_special" },
		{ StatusMessage.eStatusType.ShootBlowResist,	"eff_buff_special" },
		{ StatusMessage.eStatusType.DropManaAll,		"eff_buff_special" },
		{ StatusMessage.eStatusType.Regenerate,			"eff_buff_special" },
		{ StatusMessage.eStatusType.EventSpecific,		"eff_buff_event_sp" },	// ssq_event171 推奨魔導書限定
		{ StatusMessage.eStatusType.PVPMoveSpeedUp,		"eff_buff_speed_up" },
		{ StatusMessage.eStatusType.PVPCounter,			"eff_buff_counterattack" },
		{ StatusMessage.eStatusType.CriticalDamageUp,	"eff_buff_special" },
		{ StatusMessage.eStatusType.CriticalDamageUpPer,"eff_buff_special" },
		{ StatusMessage.eStatusType.ForceHit,			"eff_buff_hit_up" },
	};

	/// <summary>
	/// Looping effect prefab names indexed by KeepEffectType. UpdateKeepEffect builds the path as
	/// buffCommonPath + name + ".prefab", and both it and StopEffectKeepAll skip any type that has
	/// no entry here.
	/// </summary>
	public readonly static Dictionary<KeepEffectType, string> typeKeepEffectName = new Dictionary<KeepEffectType, string>() {
		{ KeepEffectType.BUFF,					"eff_buff_up_keep"},
		{ KeepEffectType.DEBUFF,				"eff_debuff_down_keep" },
		{ KeepEffectType.STUN,					"eff_debuff_paralysis_keep" },
		{ KeepEffectType.POISON,				"eff_debuff_burning_keep" },
		{ KeepEffectType.BLIND,					"eff_debuff_blind_keep" },
		{ KeepEffectType.SLOW,					"eff_debuff_slow_keep" },
		{ KeepEffectType.PROVOKE,				"eff_debuff_provoke_keep" },
		{ KeepEffectType.SKILL_BAN,				"eff_debuff_lock_skill" },
		{ KeepEffectType.MIND_BAN,				"eff_debuff_lock_mind" },
		{ KeepEffectType.HEAL_BAN,				"eff_debuff_lock_restore" },		// 治癒封印
		{ KeepEffectType.BARRIER_BAN,			"eff_debuff_lock_barrier" },		// バリア無効
		{ KeepEffectType.CLONE_BAN,				"eff_debuff_lock_clone" },			// 分身無効
		{ KeepEffectType.GUARD_BAN,				"eff_debuff_lock_guard" },			// 防御無効
		{ KeepEffectType.ATK_SPD_DOWN,			"eff_debuff_slow_attack" },			// 攻撃速度低下
		{ KeepEffectType.COUNTER_ATK,			"eff_buff_counter_attack" },		// 反撃(PvP)
		{ KeepEffectType.SUBSTITUTE_SELF,		"eff_buff_hit_mine" },				// ぼくのかきごおり(PvP)
		{ KeepEffectType.SUBSTITUTE_OTHER,		"eff_buff_hit_others" },			// みんなのかきごおり(PvP)
		{ KeepEffectType.SPARK,					"eff_debuff_spark_keep"},			// 衝撃
		{ KeepEffectType.HEAL_DOWN,				"" },								// 回復半減
		{ KeepEffectType.RESIST_DOWN,			"" },								// バリア・分身無効
		{ KeepEffectType.PARAM_UP_POSITION,		"eff_buff_up_position_keep" },
		{ KeepEffectType.COUNTER_BAN,			"eff_debuff_lock_counter" },		// 反撃封印
		{ KeepEffectType.WASTE_OF_CORE,			"eff_debuff_waste_keep" },			// コアの無駄遣い
	};
	/// <summary>
	/// 毒状態時の情報クラス
	/// </summary>
	public class PoisonData {
		/// <summary>
		/// Poison request consumed by SetPoison: rate is a fraction of max HP, value a minimum
		/// damage per tick, time the total duration and interval the spacing between ticks.
		/// </summary>
		public float	rate;
		public int		value;
		public float	time;
		public float	interval;
		public int		num;
		
		/// <summary>
		/// With time left at 0, SetPoison rejects the object, so a caller must fill time before
		/// passing it in.
		/// </summary>
		public PoisonData() {
			rate		= 0.0f;
			value		= 0;
			time		= 0.0f;
			interval	= 0.0f;
			num			= 1;
		}
	}

	/// <summary>
	/// 盲目状態時の情報クラス
	/// </summary>
	public class BlindData {
		/// <summary>
		/// Blind request: rate and time are stored by SetBlind for GetBlindRate, while rate_per is
		/// only forwarded to the PvP status effect.
		/// </summary>
		public float	rate;
		public float	rate_per;
		public float	time;
		
		public BlindData() {
			rate		= 0.0f;
			time		= 0.0f;
			// rate_per defaults to 1 so a PvP blind built without setting it passes a neutral
			// multiplier.
			rate_per	= 1.0f;
		}
	}

	/// <summary>
	/// 鈍足時の情報クラス
	/// </summary>
	public class SlowData {
		/// <summary>
		/// Slow request: GetWalkRate subtracts rate from a walk rate of 1, so rate 0.3 with no
		/// ability reduction gives 0.7.
		/// </summary>
		public float	rate;
		public float	time;
		
		public SlowData() {
			rate		= 0.0f;
			time		= 0.0f;
		}
	}

	/// <summary>
	/// 回復半減時の情報クラス
	/// </summary>
	public class HealDownData {
		/// <summary>
		/// Heal-down request: SetHealDown picks the HealDownHalf message when rate is below 1 and
		/// HealDown otherwise.
		/// </summary>
		public float rate;
		public float time;

		public HealDownData() {
			rate = 0.0f;
			time = 0.0f;
		}
	}
	/// <summary>
	/// 耐性ダウンの情報クラス
	/// </summary>
	public class ResistDownData {
		/// <summary>
		/// Resist-down request, stored by SetResistDown into _resistDownRate and _resistDownTime.
		/// </summary>
		public float rate;
		public float time;

		public ResistDownData() {
			rate = 0.0f;
			time = 0.0f;
		}
	}

	/// <summary>
	/// 攻撃速度ダウン時の情報クラス
	/// </summary>
	public class AtkSpdDownData {
		/// <summary>
		/// Attack-speed-down request; val is returned unchanged by GetAtkSpdDownVal while the timer
		/// runs.
		/// </summary>
		public float	val;
		public float	time;
		
		public AtkSpdDownData() {
			val		= 0.0f;
			time		= 0.0f;
		}
	}

	/// <summary>
	/// デバフ効果時の情報クラス
	/// </summary>
	public class DebuffData {
		/// <summary>
		/// One timed debuff. SetDebuff adds its values into the _debuff* totals and keeps this same
		/// object in _debuffData, so UpdateParameter can subtract exactly these values back when
		/// its time reaches zero.
		/// </summary>
		public float	atkVal;
		public float	atkPer;
		public float	defVal;
		public float	defPer;
		public float	avoidVal;
		public float	time;
		public float	rate;
		public float	skillDamageRate;	// スキル効果ダウン

		public DebuffData() {
			atkVal			= 0.0f;
			atkPer			= 0.0f;
			defVal			= 0.0f;
			defPer			= 0.0f;
			avoidVal		= 0.0f;
			time			= 0.0f;
			rate			= 0.0f;
			skillDamageRate	= 0.0f;
		}

		/// <summary>
		/// Copies the down values and skillTime from an ability; r becomes rate.
		/// </summary>
		public void SetPatam(AbilityParam ap, float r) {
			atkVal			= ap.atkDownVal;
			atkPer			= ap.atkDownPer;
			defVal			= ap.defDownVal;
			defPer			= ap.defDownPer;
			avoidVal		= ap.avoidDownVal;
			time			= ap.skillTime;
			rate			= r;
			skillDamageRate = ap.skillDamageRate;
		}

		/// <summary>
		/// True when flat plus percent attack-down is positive, e.g. atkVal 0 and atkPer 0.1;
		/// SetDebuff uses it to decide the resist roll and the AttackDown message.
		/// </summary>
		public bool atk {
			get { return (atkVal + atkPer) > 0.0f; }
		}

		/// <summary>
		/// Same test for defense, driving the defense resist roll and the GuardDown message.
		/// </summary>
		public bool def {
			get { return (defVal + defPer) > 0.0f; }
		}
	}

	/// <summary>
	/// 挑発情報クラス
	/// </summary>
	private class ProvokeData {
		/// <summary>
		/// Provoke is in force while _debuffChara is set and _activeTime is positive;
		/// GetProvokeChara returns the provoker only under the second condition.
		/// </summary>
		public float			_activeTime;
		public CharaBehavior	_debuffChara;

		public ProvokeData() {
		}

		/// <summary>
		/// Called on expiry, on a new provoke and by ForceProvokeInit, so a new provoker always
		/// replaces the previous one.
		/// </summary>
		public void Init() {			
			_activeTime		= 0.0f;
			_debuffChara	= null;
		}
	}

	/// <summary>
	/// 衝撃状態時の情報クラス
	/// </summary>
	public class SparkData {
		/// <summary>
		/// Spark request with the same layout and rules as PoisonData: the larger of rate times max
		/// HP and value is the per-tick damage.
		/// </summary>
		public float	rate;
		public int		value;
		public float	time;
		public float	interval;
		public int		num;
		
		public SparkData() {
			rate		= 0.0f;
			value		= 0;
			time		= 0.0f;
			interval	= 0.0f;
			num			= 1;
		}
	}

	/// <summary>
	/// PVPバフ・デバフ効果
	/// </summary>
	public class BreakMaxHpData {
		public float per;				// 上限攻撃％
		public float max;				// 効果倍率

		public BreakMaxHpData(float _per, float _max) {
			per = _per;
			max = _max;
		}
	}

	/// <summary>
	/// パーティスキル(デバフ効果)情報
	/// </summary>
	class DebuffSkillData {
		/// <summary>
		/// One party-skill debuff per caster in _partyDebuffSkill, built by MakeSkillDebuffData.
		/// The forced hit and avoid flags are set instead of the hit and avoid values when the
		/// caster's source value is negative.
		/// </summary>
		public float	_atkDownVal;			//攻撃力ダウン低下値
		public float	_defDownVal;			//防御力ダウン低下値
		public float	_hitDownVal;			//命中力ダウン低下値
		public float	_avoidDownVal;			//回避力ダウン低下値
		public bool		_isForceHit;			//絶対必中
		public bool		_isForceAvoid;			//絶対回避
		public float	_supportTime;
		public bool		_isActive;
		public CharaBehavior _supportChara;	// パーティスキルを放ったキャラのポインタ

		public DebuffSkillData() {
		}

		/// <summary>
		/// Restores the neutral state; MakeSkillDebuffData calls it before filling the fields.
		/// </summary>
		public void init() {
			_atkDownVal = 0.0f;
			_defDownVal = 0.0f;
			_hitDownVal = 0.0f;
			_avoidDownVal = 0.0f;
			_isForceHit = false;
			_isForceAvoid = false;
			_supportTime = 0.0f;
			_isActive = false;
			_supportChara = null;
		}
	}

	/// <summary>
	/// パーティスキル情報クラス
	/// </summary>
	public class BuffSkillData {
		/// <summary>
		/// One party-skill buff per caster in _partySkill. No stat values are copied here; the
		/// GetSkill* methods read the caster's current skill parameters through _supportChara and
		/// scale them by the _chainBonus captured when the skill was applied.
		/// </summary>
		public float			_supportTime;
		public bool				_isActive;
		public float			_chainBonus;
		public CharaBehavior	_supportChara;	// パーティスキルを放ったキャラのポインタ
		public BuffSkillData() {
		}

		/// <summary>
		/// _chainBonus starts at 1 so an entry without a captured bonus multiplies values
		/// unchanged.
		/// </summary>
		public void init() {
			_supportTime	= 0.0f;
			_supportChara	= null;
			_chainBonus		= 1.0f;
			_isActive		= false;
		}
	}

	/// <summary>
	/// パーティ魔導書情報クラス
	/// </summary>
	public class SupportData {
		/// <summary>
		/// Snapshot of one caster's mind parameters, made by MakeSupportData and held one per
		/// caster in _partyMind. _regenerateCounter counts down to the next regeneration heal and
		/// is reset to _regenerateInterval after each heal.
		/// </summary>
		public int				_atkLengthUpVal;
		public float			_moveSpeedVal;
		public float			_criticalUpVal;
		public float			_atkUpPer;
		public float			_defUpPer;
		public float			_defDamagePer;
		public float			_atkDamagePer;
		public float			_atkSpeedVal;		//攻撃モーション速度増加率
		public float			_paralyzeResistRate;
		public float			_poisonResistRate;
		public float			_sparkResistRate;
		public float			_blindResistRate;
		public float			_slowResistRate;
		public float			_skillBanResistRate;
		public float			_mindBanResistRate;
		public float			_allResistRate;
		public float			_hitUpVal;
		public float			_avoidUpVal;
		public bool				_isMultiHit;
		public bool				_isForceHit;
		public bool				_isForceAvoid;
		public bool				_isBarrierVoid;
		public float			_atkMotionSpeed;
		public bool				_isDropManaAll;
		public float			_regeneratePer;
		public int				_regenerateVal;
		public float			_regenerateInterval;
		public float			_regenerateCounter;
		public SubstituteType	_substituteType;
		public float			_range;
		public float			_supportTime;
		public CharaBehavior		_supportChara;	// パーティスキルを放ったキャラのポインタ
		public bool				_isActive;
		public string			_effectName;

		public SupportData() { }

		/// <summary>
		/// Gives every field its neutral value; MakeSupportData calls it first so fields the mind
		/// does not set stay neutral.
		/// </summary>
		public void init() {
			_atkLengthUpVal			= 0;
			_moveSpeedVal			= 0.0f;
			_criticalUpVal			= 0.0f;
			_atkUpPer				= 0.0f;
			_defUpPer				= 0.0f;
			_defDamagePer			= 0.0f;
			_atkSpeedVal			= 0.0f;
			_paralyzeResistRate		= 0;
			_poisonResistRate		= 0;
			_sparkResistRate		= 0;
			_blindResistRate		= 0;
			_slowResistRate			= 0;
			_skillBanResistRate		= 0;
			_mindBanResistRate		= 0;
			_allResistRate			= 0;
			_hitUpVal				= 0.0f;
			_avoidUpVal				= 0.0f;
			_isMultiHit				= false;
			_isForceHit				= false;
			_isForceAvoid			= false;
			_isBarrierVoid			= false;
			_isDropManaAll			= false;
			_atkMotionSpeed			= 0.0f;
			_regeneratePer			= 0.0f;
			_regenerateVal			= 0;
			_regenerateCounter		= 0;
			_regenerateInterval		= 0;
			_substituteType			= SubstituteType.NONE;
			_range					= 0.0f;
			_supportTime			= 0.0f;
			_supportChara			= null;
			_isActive				= false;
			_effectName				= string.Empty;
		}
	}

	/// <summary>
	/// バフエフェクト再生情報
	/// </summary>
	class BuffStatus {
		/// <summary>
		/// One pending message: the status shown and the skill type that decides its queue position
		/// and whether an effect plays.
		/// </summary>
		public StatusMessage.eStatusType statusType;
		public StatusMessage.eSkillType skillType;
	}

	/// <summary>
	/// 恒常効果実行情報
	/// </summary>
	class KeepEffectData {
		/// <summary>
		/// isExec is recomputed on every UpdateBuff call, while keepEffect holds the spawned
		/// instance so it is created once and released when isExec turns false.
		/// </summary>
		public bool		isExec;
		public UnityEngine.GameObject	keepEffect;
	}

	/// <summary>
	/// Values run from 0 without gaps and double as indices into _keepList, whose length comes from
	/// Enum.GetValues, so a new value needs a matching typeKeepEffectName entry and no explicit
	/// numbering.
	/// </summary>
	public enum KeepEffectType {
		BUFF = 0,
		DEBUFF,
		STUN,
		POISON,
		BLIND,
		SLOW,
		PROVOKE,
		SKILL_BAN,
		MIND_BAN,
		HEAL_BAN,
		BARRIER_BAN,
		CLONE_BAN,
		GUARD_BAN,
		ATK_SPD_DOWN,
		SUBSTITUTE_SELF,
		SUBSTITUTE_OTHER,
		COUNTER_ATK,
		SPARK,
		HEAL_DOWN,
		RESIST_DOWN,
		PARAM_UP_POSITION,
		COUNTER_BAN,
		WASTE_OF_CORE,
	}

	/// <summary>
	/// MakeSupportData casts an integer from the mind parameters into this enum, so the numeric
	/// order of these values is part of the data format.
	/// </summary>
	public enum SubstituteType {
		NONE,
		SELF,
		OTHER,
	}
	// バフエフェクトのパス
	public const string buffCommonPath = "Assets/Design/Prefabs/Effects/BuffCommon/";
	// インスタンス
	private CharaBehavior _myBehavior;
	// キャラインスタンス
	private UnityEngine.Transform	_cha_body;
	/// <summary>
	/// Signed horizontal speed per second applied by UpdatePushed while _pushedTime is positive;
	/// its sign picks the direction.
	/// </summary>
	public float _pushedPower;
	public float _pushedTime;
	// 壁に接触しているかどうか
	public bool _wallContact;
	// 毒状態のパラメータ
	public float _poisonTime;
	/// <summary>
	/// Spacing between poison ticks and the countdown to the next one; the counter starts at a full
	/// interval, so the first tick lands one interval after SetPoison.
	/// </summary>
	public float _poisonIntervalTime;
	public float _poisonIntervalTimeCounter;
	/// <summary>
	/// Per-tick damage chosen by SetPoison before the reductions in UpdateParameter are applied.
	/// </summary>
	public int _poisonDamage;
	// 衝撃状態のパラメータ
	public float _sparkTime;
	/// <summary>
	/// Spark counterparts of the poison interval fields, driven the same way.
	/// </summary>
	public float _sparkIntervalTime;
	public float _sparkIntervalTimeCounter;
	public int _sparkDamage;
	// 麻痺状態のパラメータ
	public float _paralyzedTime;
	// 盲目・鈍足状態のパラメータ
	public float _blindTime;
	/// <summary>
	/// Raw blind rate before ability reduction; GetBlindRate applies the reduction on every read.
	/// </summary>
	public float _blindRate;
	public float _slowTime;
	/// <summary>
	/// Raw slow rate, turned into a walk multiplier by GetWalkRate.
	/// </summary>
	public float _slowRate;
	// 回復半減状態、バリア・分身無効
	public float _healDownTime = 0f;
	/// <summary>
	/// These heal-down and resist-down fields are set only at declaration, by their setters and by
	/// their Recover methods, so InitParam leaves them as they are.
	/// </summary>
	public float _healDownRate = 0f;
	public float _resistDownTime = 0f;
	public float _resistDownRate = 0f;
	// 攻撃速度ダウン状態
	public float _atkSpdDownTime = 0f;
	/// <summary>
	/// Attack-speed-down value and timer; like the heal-down fields they are not reset by
	/// InitParam.
	/// </summary>
	public float _atkSpdDownVal = 0f;
	// スキル封印状態
	public float _skillBanTime;
	// 魔導書を封印状態
	public float _mindBanTime;
	// 魔導書を発動しなくなる状態
	public float _mindFrequencyTime = 0.0f;
	// ステルス状態
	public bool _isInvisible;
	/// <summary>
	/// Remaining stealth time; ignored while _isInvisibleInfinity is set, which only
	/// SetInvisibleEnd or InitParam clears.
	/// </summary>
	public float _invisibleTime;
	public bool _isInvisibleInfinity;
	// デバフ状態のパラメータ
	public float _debuffAtkVal;
	/// <summary>
	/// Running totals over every live DebuffData. Only SetDebuff adds to them and only the expiry
	/// loop in UpdateParameter subtracts from them, so each added amount leaves exactly once;
	/// InitParam zeroes them together with _debuffData.
	/// </summary>
	public float _debuffAtkPer;
	public float _debuffDefVal;
	public float _debuffDefPer;
	public float _debuffAvoidVal;
	public float _debuffSkillDamageRate;
	// 操作不可状態
	private bool _unControl;
	// 挑発
	private ProvokeData _provokeData;

	/// <summary>
	/// Live DebuffData objects; entries are removed when their time runs out or by InitParam.
	/// </summary>
	private List<DebuffData> _debuffData = new List<DebuffData>();
	// パーティスキル時のパラメータ
	private float _skillActiveTime;
	/// <summary>
	/// Mind support entries, one per caster. Expired entries only get _isActive false and stay in
	/// the list until InitParam clears it, so every getter must skip inactive ones.
	/// </summary>
	private List<SupportData> _partyMind = new List<SupportData>();
	/// <summary>
	/// Party-skill debuffs, one per caster, kept after expiry with _isActive false.
	/// </summary>
	private List<DebuffSkillData> _partyDebuffSkill = new List<DebuffSkillData>();
	/// <summary>
	/// Party-skill buffs, one per caster, kept after expiry with _isActive false.
	/// </summary>
	private List<BuffSkillData> _partySkill = new List<BuffSkillData>();
	// ４ノンタゲスキル中のパラレライズ
	private UnityEngine.GameObject _skillKeepEffect;

	// 恒常効果実行用情報
	private KeepEffectData[] _keepList = new KeepEffectData[Enum.GetValues(typeof(KeepEffectType)).Length];
	
	// 足元座標の差分
	float	_effectOffsetPos;

	// 開始時の攻撃値
	public float _startAtkParam { get; private set; }

	// バフ・状態異常メッセージ
	private const float BuffQueueInterval = 1.1f;				// メッセージキューのインターバル
	/// <summary>
	/// Negative means the queue may take the next pending entry; after each take it is set to
	/// BuffQueueInterval, spacing messages 1.1 seconds apart.
	/// </summary>
	private float _buffQueueWaitCounter = 0f;					// メッセージキュー管理用
	/// <summary>
	/// Delay between taking an entry and showing its message; negative means the next queued
	/// message may be shown.
	/// </summary>
	private float _buffMessageWaitCounter = 0f;					// メッセージ表示管理用
	/// <summary>
	/// Pending entries in priority order as arranged by SetBuffEffct.
	/// </summary>
	private List<BuffStatus> _buffList = new List<BuffStatus>();
	/// <summary>
	/// Entries whose effect has started and whose message waits for display.
	/// </summary>
	private Queue<BuffStatus> _messageQueue = new Queue<BuffStatus>();

	/// <summary>
	/// コンストラクタ
	/// </summary>
	/// <param name="parent">親CharaBehavior情報</param>
	/// <param name="bone_root_parent">ボーンルート親Transform情報</param>
	public CharaStatus( CharaBehavior parent, UnityEngine.Transform bone_root_parent )
	{
		// 引数から親情報を格納
		this._myBehavior = parent;
		// 引数からキャラ情報を格納
		this._cha_body = bone_root_parent;

		// Height from the pelvis bone down to the root, passed to every effect spawn; it stays 0
		// if either bone is missing.
		_effectOffsetPos =0.0f;

		//足元オブジェクトのチェック
		UnityEngine.Transform	stand_root		= _cha_body.Find("root");
		// The pelvis is looked up under the root first and under the bike rig second, the same
		// order used when effects are spawned.
		UnityEngine.Transform	leg_root		= _cha_body.Find("root/mot_pelvis");

		if( leg_root == null ){
			leg_root		= _cha_body.Find("root/mot_bike/mot_pelvis");
		}

		if( leg_root != null && stand_root ){
			// Root height minus pelvis height, e.g. root at y 0 and pelvis at y 0.8 give -0.8.
			_effectOffsetPos = stand_root.position.y - leg_root.position.y;
		}

		_provokeData = new ProvokeData();

		// Replaces the field-initialized containers with ones sized for 20 entries.
		_buffList = new List<BuffStatus>(20);
		_messageQueue = new Queue<BuffStatus>(20);

		// Every slot must exist before InitParam or UpdateBuff index into _keepList.
		for (int i = 0; i < _keepList.Length; i++) {
			_keepList[i] = new KeepEffectData();
		}

		//値の初期化
		InitParam();
	}
	
	/// <summary>
	/// The setter acts only on a change from false to true for the character CharaManager holds as
	/// current, handing control to the next character; repeated true or any false just stores the
	/// value.
	/// </summary>
	public bool unControl {
		get {
			return _unControl;
		}
		set {
			bool oldUnControl = _unControl;
			
			_unControl = value;
			
			if (_myBehavior == CharaManager.Current && value && !oldUnControl) {
				CharaManager.SelectNextChara();
			}
		}
	}
	
	/// <summary>
	/// 状態異常初期化
	/// </summary>
	public void InitParam( bool isEnemyContinue = false )
	{
		// 状態異常パラメータ初期化
		_pushedPower			= 0.0f;
		// Resets push, poison, spark, paralysis, blind, slow, ban and skill timers; heal-down,
		// resist-down and attack-speed-down state and any spawned looping effects are left alone.
		_pushedTime				= 0.0f;
		_wallContact			= false;
		_paralyzedTime			= 0.0f;
		_poisonTime				= 0.0f;
		_poisonIntervalTime		= 0.0f;
		_poisonIntervalTimeCounter = 0.0f;
		_poisonDamage			= 0;
		_sparkTime				= 0.0f;
		_sparkIntervalTime		= 0.0f;
		_sparkIntervalTimeCounter = 0.0f;
		_sparkDamage			= 0;
		_slowTime				= 0.0f;
		_slowRate				= 0.0f;
		_blindTime				= 0.0f;
		_blindRate				= 0.0f;
		_skillBanTime			= 0.0f;
		_mindBanTime			= 0.0f;
		_mindFrequencyTime		= 0.0f;
		_skillActiveTime		= 0.0f;
		// The reference is dropped without releasing the effect; StopEffectKeepAll is the call
		// that releases it.
		_skillKeepEffect		= null;
		// MakeStartParam must run again after this to restore the starting attack value.
		_startAtkParam			= 0.0f;

		// Drops every support, skill-buff and skill-debuff entry at once, so all party effects end
		// immediately.
		_partyMind.Clear();
		_partyDebuffSkill.Clear();
		_partySkill.Clear();

		// 魔導書のステルスの初期化
		_isInvisible			= false;
		_invisibleTime			= 0.0f;
		_isInvisibleInfinity	= false;
		// 挑発関連初期化
		_provokeData.Init();
		// バフ表示関連初期化
		_buffList.Clear();
		_messageQueue.Clear();
		// -1 leaves both counters in the ready state, so the next UpdateResultBuffQueue call takes
		// a pending entry at once.
		_buffQueueWaitCounter = -1f;
		_buffMessageWaitCounter = -1f;

		_debuffAtkVal = 0.0f;
		_debuffAtkPer = 0.0f;
		_debuffDefVal = 0.0f;
		_debuffDefPer = 0.0f;
		_debuffAvoidVal = 0.0f;
		_debuffSkillDamageRate = 0.0f;

		_debuffData.Clear();
		
		// For a continuing enemy the icons and looping effects are rebuilt at once to match the
		// cleared state, and the material is made visible again.
		if (isEnemyContinue) {
			UpdateBuff();
			_myBehavior._charaMat.SetInvisible(false, false);
		}
	}
	
	// ステータス情報を更新
	public void MakeStartParam()
	{
		// Ships, map chips and PvP battles keep _startAtkParam at 0.
		if( _myBehavior._battleParamInfo.moveType == MOVE_TYPE.SHIP)
		{
			return;
		}
		if( _myBehavior._battleParamInfo.moveType == MOVE_TYPE.MAP_CHIP )
		{
			return;
		}
		//PvPの場合はスキップ
		if(BattleDataManager.battle.rule.isPVP){
			return;
		}
		// Base damage taken from DamageManager as the attack value at the start.
		_startAtkParam	= DamageManager.Get().CalcBaseDamage(_myBehavior);
	}

	/// <summary>
	/// UpdateParameter
	/// 状態異常の状態を更新する
	/// </summary>
	public void UpdateParameter()
	{
		//戦闘中のみ有効
		if(BattleDataManager.battle.rule.isPVP){
			// Outside the battle sequence nothing advances: no timers, no ticks, no message queue
			// and no icon refresh.
			if(!PVPBattleManager.Inst.IsBattleSequence)return;
		}else{
			if(!BattleManager.Get().IsBattleSequence)return;
		}

		// Knockback movement is applied before any timer so it runs even while the character has
		// other conditions.
		UpdatePushed();

		// 毒状態のパラメータ更新
		if( _poisonTime > 0.0f &&
			_myBehavior._animInfo.state != eCharaState.Skill &&
			_myBehavior._animInfo.state != eCharaState.Combi)
		{
			// The poison timer and tick counter freeze while the character is in the Skill or
			// Combi state.
			_poisonTime							-= BattleManagerCommon.GetDeltaTime();
			_poisonIntervalTimeCounter			-= BattleManagerCommon.GetDeltaTime();
			if(_poisonIntervalTimeCounter <= 0.0f)
			{
				// Tick damage is the stored damage times the poison reduction multiplier,
				// truncated, minus a flat reduction and clamped at 0; e.g. 100 × 0.8 = 80, minus
				// 10 gives 70.
				float	damage = (_poisonDamage * _myBehavior._battleParamInfo.abilityData.GetPoisonReduction());
				int sabun = (int)damage - _myBehavior._battleParamInfo.abilityData.GetPoisonReductionVal();
				if( sabun < 0 ){
					sabun = 0;
				}

				// 自分にダメージ
				CharaAttack.AttackOther(eDamageType.Force, _myBehavior, sabun, 0.0f,
					Constants.AddAttackFlag(0, ATTACK_FLAG.POISON));
				// Resetting to the full interval keeps ticks evenly spaced; leftover time past
				// zero is not carried over.
				_poisonIntervalTimeCounter		= _poisonIntervalTime;
			}
			// A final tick can land on the same frame the poison ends, because the tick check runs
			// first.
			if( _poisonTime <= 0.0f ){
				RecoverPoison();
			}
		}

		// 衝撃状態のパラメータ更新
		if (_sparkTime > 0.0f &&
			_myBehavior._animInfo.state != eCharaState.Skill &&
			_myBehavior._animInfo.state != eCharaState.Combi) {
			// Spark follows the poison rules: frozen during Skill and Combi, reduced by its own
			// multiplier and flat value, clamped at 0.
			_sparkTime -= BattleManagerCommon.GetDeltaTime();
			_sparkIntervalTimeCounter -= BattleManagerCommon.GetDeltaTime();
			if (_sparkIntervalTimeCounter <= 0.0f) {
				float damage = (_sparkDamage * _myBehavior._battleParamInfo.abilityData.GetSparkReduction());
				int sabun = (int)damage - _myBehavior._battleParamInfo.abilityData.GetSparkReductionVal();
				if (sabun < 0) {
					sabun = 0;
				}

				// 自分にダメージ
				CharaAttack.AttackOther(eDamageType.Force, _myBehavior, sabun, 0.0f,
					Constants.AddAttackFlag(0, ATTACK_FLAG.SPARK));
				_sparkIntervalTimeCounter = _sparkIntervalTime;
			}
			if (_sparkTime <= 0.0f) {
				RecoverSpark();
			}
		}

		// 盲目状態のパラメータ更新
		if(_blindTime > 0.0f)
		{
			// Each simple timer below counts down only while positive and calls its Recover method
			// once when it reaches zero or less.
			_blindTime -= BattleManagerCommon.GetDeltaTime();
			if(_blindTime <= 0.0f)
			{
				RecoverBlind();
			}
		}

		// 鈍足状態のパラメータ更新
		if(_slowTime > 0.0f)
		{
			_slowTime -= BattleManagerCommon.GetDeltaTime();
			if(_slowTime <= 0.0f)
			{
				RecoverSlow();
			}
		}
		// 回復半減
		if (_healDownTime > 0.0f)
		{
			_healDownTime -= BattleManagerCommon.GetDeltaTime();
			if (_healDownTime <= 0.0f)
			{
				RecoverHealDown();
			}
		}
		// バリア・分身無効
		if (_resistDownTime > 0.0f)
		{
			_resistDownTime -= BattleManagerCommon.GetDeltaTime();
			if (_resistDownTime <= 0.0f)
			{
				RecoverResistDown();
			}
		}
		// 攻撃速度ダウン
		if (_atkSpdDownTime > 0.0f)
		{
			_atkSpdDownTime -= BattleManagerCommon.GetDeltaTime();
			if (_atkSpdDownTime <= 0.0f)
			{
				RecoverAtkSpdDown();
			}
		}
		//スキル封印状態のパラメータ更新
		if(_skillBanTime > 0.0f)
		{
			_skillBanTime -= BattleManagerCommon.GetDeltaTime();
			if(_skillBanTime <= 0.0f)
			{
				RecoverSkillBan();
			}
		}
		//魔導書封印状態のパラメータ更新
		if(_mindBanTime > 0.0f)
		{
			_mindBanTime -= BattleManagerCommon.GetDeltaTime();
			if(_mindBanTime <= 0.0f)
			{
				RecoverMindBan();
			}
		}

		// When this timer runs out, RecoverMind sets isMindExec back to true.
		if(_mindFrequencyTime > 0.0f){
			_mindFrequencyTime -= BattleManagerCommon.GetDeltaTime();
			if(_mindFrequencyTime<= 0.0f){
				RecoverMind();
			}
		}

		// デバフ状態のパラメータ更新
		List<DebuffData> deleteList = new List<DebuffData>();
		// One delta is read for the whole loop so every entry ages by the same amount.
		float deltaTime = BattleManagerCommon.GetDeltaTime();
		foreach (var data in _debuffData) {
			data.time -= deltaTime;
			if (data.time <= 0.0f) {
				// Subtracts exactly what SetDebuff added, e.g. two debuffs with atkPer 0.1 and 0.2
				// give a total of 0.3, and the first expiring brings it back to 0.2.
				_debuffAtkVal -= data.atkVal;
				_debuffAtkPer -= data.atkPer;
				_debuffDefVal -= data.defVal;
				_debuffDefPer -= data.defPer;
				_debuffAvoidVal -= data.avoidVal;
				_debuffSkillDamageRate -= data.skillDamageRate;
				deleteList.Add(data);
			}
		}
		foreach (var data in deleteList) {
			_debuffData.Remove(data);
		}

		// 挑発
		if (_provokeData._debuffChara != null) {
			// Provoke time advances only while a provoker is set; on expiry Init clears both
			// fields.
			_provokeData._activeTime -= BattleManagerCommon.GetDeltaTime();
			if (_provokeData._activeTime <= 0.0f) {
				_provokeData.Init();
			}
		}

		//魔導書のステルス
		if( _isInvisible ){
			_invisibleTime	-= BattleManagerCommon.GetDeltaTime();

			//攻撃を受けていない＆画面内の場合
			if(_myBehavior._nearEnemyInfo.enemyList.Count <= 0 &&
				GroundManager.isInboundX( _myBehavior._transform.position ) &&
				_myBehavior.IsAlive()
			){
					_myBehavior._charaMat.SetInvisible(true,false);
			}else{
				_myBehavior._charaMat.SetInvisible(false,false);
			}

			// An infinite stealth ignores the timer; only SetInvisibleEnd or InitParam ends it.
			if( _invisibleTime <= 0.0f && !_isInvisibleInfinity ){
				_isInvisible = false;
				_myBehavior._charaMat.SetInvisible(false,false);

			}
		}

		// サポートキャラの速度バフ等ステータス情報を更新
		foreach (var data in _partyMind) {
			if (data._isActive == false) {
				continue;
			}
			data._supportTime -= BattleManagerCommon.GetDeltaTime();
			if (data._supportTime <= 0.0f) {
				data._isActive = false;
			}
		}
		// サポートデバフステータス情報を更新
		foreach (var data in _partyDebuffSkill) {
			if (data._isActive == false) {
				continue;
			}
			data._supportTime -= BattleManagerCommon.GetDeltaTime();
			if (data._supportTime <= 0.0f) {
				data._isActive = false;
			}
		}
		// サポートキャラの速度バフ等ステータス情報を更新
		foreach (var data in _partySkill) {
			if (data._isActive == false) {
				continue;
			}
			data._supportTime -= BattleManagerCommon.GetDeltaTime();
			if (data._supportTime <= 0.0f) {
				data._isActive = false;
				// 4ノンタゲスキル使用者がアクティブならパレットチェンジは解除
				if (_myBehavior == data._supportChara && _myBehavior._battleParamInfo.skill.id == 14) {
					var meshInfo = _myBehavior._meshInfo;
					meshInfo.ResetStartupMeshes();
					meshInfo.ModelColorReset();
					if (_skillKeepEffect != null) {
						EffectManager.Release(_skillKeepEffect);
						_skillKeepEffect = null;
					}
				}
			}
		}

		//スキル使用中のみ有効(4スキルのパレットチェンジ)
		if(_skillActiveTime > 0.0f)
		{
			// _skillActiveTime comes from SetSkillStatusUpInfo; on expiry it clears
			// isSkillBehaviorActive.
			_skillActiveTime -= BattleManagerCommon.GetDeltaTime();
			if(_skillActiveTime <= 0.0f)
			{
				_myBehavior._charaParamInfo.isSkillBehaviorActive = false;
			}
		}
		
		// Messages are drained before icons are rebuilt, so both reflect the same frame's state.
		UpdateResultBuffQueue();
		
		// バフ情報更新
		UpdateBuff();
	}

	public void UpdatePushed()
	{
		// 吹っ飛び中はその方向に進む
		if( _pushedTime > 0.0f )
		{
			// Horizontal step for this frame, e.g. power -6 and a delta of 0.02 move the character
			// -0.12.
			float	addX = (_pushedPower * BattleManagerCommon.GetDeltaTime());
			_myBehavior._moveInfo.MoveCore( new UnityEngine.Vector3( addX, 0, 0 ), false );

			_pushedTime -= BattleManagerCommon.GetDeltaTime();
			if(_pushedTime <= 0.0f)
			{
				// Power drops to 0 when time runs out, so the next frame's step is zero even if
				// time is still slightly positive.
				_pushedPower = 0.0f;
			}

			//範囲外に吹っ飛ぶことはできないので
			if(	GroundManager.groundStartX + 0.5f > GroundManager.GetGroundFloatX( _myBehavior.transform.position.x, _myBehavior.transform.position.z ) ||
				GroundManager.groundStartX + GroundManager.groundWidth <= GroundManager.GetGroundX( _myBehavior.transform.position ) )
			{
				_pushedPower	= 0.0f;
				_pushedTime		= 0.0f;
			}
		}
	}

	// 状態異常・発動中バフ情報更新
	private void UpdateBuff()
	{
		// アップデート前に全フラグを落とす
		for (int i = 0; i < _keepList.Length; i++) {
			// Every flag is cleared first, so only conditions found in this call keep their
			// looping effect; UpdateKeepEffect releases the rest.
			_keepList[i].isExec = false;
		}

		// The icon list is built fresh on each call and handed whole to the status gauge.
		List<StatusIconType> buffList = new List<StatusIconType>();
		buffList.Clear();

		if (_myBehavior._battleParamInfo.HasEventSpecificAbility()) {
			buffList.Add(StatusIconType.EventSpecific);
		}
		// 挑発
		if (_provokeData._debuffChara != null && _provokeData._activeTime > 0f) {
			// Provoke can be added from both the local provoke state and the PvP mind parameter,
			// so the list may hold it twice.
			buffList.Add(StatusIconType.Provoke);
			_keepList[(int)KeepEffectType.PROVOKE].isExec = true;
		}
		if (BattleDataManager.battle.rule.isPVP) {
			if (_myBehavior.pvpCharaAction.Param.AddMindParam.IsProvoke()) {
				buffList.Add(StatusIconType.Provoke);
				_keepList[(int)KeepEffectType.PROVOKE].isExec = true;
			}
		}
		// 毒
		if (_poisonTime > 0.0f) {
			buffList.Add(StatusIconType.Poison);
			_keepList[(int)KeepEffectType.POISON].isExec = true;
		}
		//衝撃
		if (_sparkTime > 0.0f) {
			buffList.Add(StatusIconType.Spark);
			_keepList[(int)KeepEffectType.SPARK].isExec = true;
		}

		// 盲目
		if (_blindTime > 0.0f) {
			buffList.Add(StatusIconType.Blind);
			_keepList[(int)KeepEffectType.BLIND].isExec = true;
		}
		// 鈍足
		if( _slowTime > 0.0f ){
			buffList.Add(StatusIconType.Slow);
			_keepList[(int)KeepEffectType.SLOW].isExec = true;
		}
		// 攻撃速度ダウン
		if (_atkSpdDownTime > 0.0f){
			_keepList[(int)KeepEffectType.ATK_SPD_DOWN].isExec = true;
		}
		// 代わりに攻撃を受ける
		var substitute = IsActiveMindExecSubstitute();
		if (substitute != SubstituteType.NONE) {
			int index = (substitute == SubstituteType.SELF) ? (int)KeepEffectType.SUBSTITUTE_SELF : (int)KeepEffectType.SUBSTITUTE_OTHER;
			_keepList[index].isExec = true;
		}
		// 麻痺
		if (_paralyzedTime > 0.0f) {
			buffList.Add(StatusIconType.Paralyze);
			_keepList[(int)KeepEffectType.STUN].isExec = true;
		}
		// スキル封印
		if (_skillBanTime > 0.0f) {
			buffList.Add(StatusIconType.SkillBan);
			_keepList[(int)KeepEffectType.SKILL_BAN].isExec = true;
		}
		// 魔導書封印
		if (_mindBanTime > 0.0f) {
			buffList.Add(StatusIconType.MindBan);
			_keepList[(int)KeepEffectType.MIND_BAN].isExec = true;
		}
		// 攻撃力
		if( _myBehavior._battleParamInfo.AbilityCalcAtkVal() > 0.0f ||
			_myBehavior._charaStatus.GetSkillAtkVal() > 0.0f ||
			_myBehavior._battleParamInfo.AbilityCalcAtkPer(null) > 0.0f ||
			_myBehavior._charaStatus.GetSkillAtkPer() > 0.0f ||
			_myBehavior._charaStatus.GetMindAtkPer() > 0.0f ||
			_myBehavior._battleParamInfo.AbilityCalcCriticalVal() > 0.0f ||
			GetSkillCriticalVal() > 0.0f ||
			GetMindCriticalVal() > 0.0f){
			buffList.Add(StatusIconType.AttackUp);
		}
		// 防御
		if( _myBehavior._battleParamInfo.AbilityCalcDefVal() > 0.0f ||
			_myBehavior._charaStatus.GetSkillDefVal() > 0.0f ||
			_myBehavior._battleParamInfo.AbilityCalcDefPer() > 0.0f ||
			_myBehavior._charaStatus.GetSkillDefPer() > 0.0f ||
			_myBehavior._charaStatus.GetMindDefPer() > 0.0f ||
			_myBehavior._charaStatus.GetMindDefDamagePer() < 1.0f ||
			_myBehavior._charaStatus.GetSkillDefDamagePer() < 1.0f ){
			buffList.Add(StatusIconType.GuardUp);
		}
		// 速度
		if( _myBehavior._battleParamInfo.AbilityCalcAtkSpeedVal() < 0.0f ||
			GetSkillAtkSpeedVal() < 0.0f ||
			GetMindAtkSpeedVal() < 0.0f ||
			_myBehavior._battleParamInfo.AbilityCalcMoveSpeedVal() > 0.0f ||
			GetSkillMoveSpeedVal() > 0.0f ||
			GetMindMoveSpeedVal() > 0.0f ||
			GetMindAvoidVal() > 0.0f ||
			GetSkillAvoidVal() > 0.0f ||
			_myBehavior._battleParamInfo.AbilityCalcAvoidUpVal() > 0.0f ||
			GetMindHitVal() > 0.0f ||
			GetSkillHitVal() > 0.0f ||
			_myBehavior._battleParamInfo.AbilityCalcHitUpVal() > 0.0f ){
			buffList.Add(StatusIconType.SpeedUp);
		}
		// HP
		if (_myBehavior._battleParamInfo.abilityData.hpUpPer > 1) {
			buffList.Add(StatusIconType.HpUp);
		}
		// ガード率
		if (_myBehavior._battleParamInfo.abilityData.CalcGuardRate() > 0f) {
			buffList.Add(StatusIconType.GuardRateUp);
		}
		// 多段ヒット無効
		if (_myBehavior._battleParamInfo.abilityData.IsMultiHitVoid()) {
			buffList.Add(StatusIconType.AntiMultiHit);
		}
		// 全マナドロップ
		if (IsMindExecDropManaAll()) {
			buffList.Add(StatusIconType.DropManaAll);
		}
		//HP再生
		if (_myBehavior._battleParamInfo.abilityData.IsExecExecRegenerate() ||
			IsMindExecRegenerate())
		{
			buffList.Add(StatusIconType.Regenerate);
		}
		//毒状態異常耐性（1なら無効、0より大きければ軽減）
		if( _myBehavior._battleParamInfo.CalcPoisonResistRate() >= 1.0f ){
			buffList.Add(StatusIconType.PoisonResistL);
		}else if( _myBehavior._battleParamInfo.CalcPoisonResistRate() > 0.0f ){
			buffList.Add(StatusIconType.PoisonResistS);
		}
		//盲目
		if( _myBehavior._battleParamInfo.CalcBlindResistRate() >= 1.0f ){
			buffList.Add(StatusIconType.BlindResistL);
		}else if( _myBehavior._battleParamInfo.CalcBlindResistRate() > 0.0f ){
			buffList.Add(StatusIconType.BlindResistS);
		}
		//鈍足
		if( _myBehavior._battleParamInfo.CalcSlowResistRate() >= 1.0f ){
			buffList.Add(StatusIconType.SlowResistL);
		}else if( _myBehavior._battleParamInfo.CalcSlowResistRate() > 0.0f ){
			buffList.Add(StatusIconType.SlowResistS);
		}
		//麻痺
		if( _myBehavior._battleParamInfo.CalcParalyzedResistRate() >= 1.0f ){
			buffList.Add(StatusIconType.ParalyzeResistL);
		}else if( _myBehavior._battleParamInfo.CalcParalyzedResistRate() > 0.0f ){
			buffList.Add(StatusIconType.ParalyzeResistS);
		}
		// 射撃吹き飛ばし
		if (_myBehavior._battleParamInfo.abilityData.ExecShootDamageSResist()) {
			buffList.Add(StatusIconType.ShotBlowRegist);
		}
		// 吹き飛ばし
		if (_myBehavior._battleParamInfo.abilityData.ExecBlowResist()) {
			buffList.Add(StatusIconType.BlowResist);
		}
		// バリア
		if (IsMindExecBarrierVoid() ||
			_myBehavior._battleParamInfo.abilityData.IsBarrierVoid(false)) {
			buffList.Add(StatusIconType.BarrierAvoid);
		}
		// スキル封印
		if( _myBehavior._battleParamInfo.CalcSkillBanResistRate() >= 1.0f ){
			buffList.Add(StatusIconType.SkillBanResistL);
		}else if( _myBehavior._battleParamInfo.CalcSkillBanResistRate() > 0.0f ){
			buffList.Add(StatusIconType.SkillBanResistS);
		}
		// 魔導書封印
		if( _myBehavior._battleParamInfo.CalcMindBanResistRate() >= 1.0f ){
			buffList.Add(StatusIconType.MindBanResistL);
		}else if( _myBehavior._battleParamInfo.CalcMindBanResistRate() > 0.0f ){
			buffList.Add(StatusIconType.MindBanResistS);
		}

		//全弱体効果耐性
		var abilityParam = this._myBehavior._battleParamInfo.abilityData;
		// When a resist to every debuff is present, the separate attack, defense and avoid resist
		// icons are left out.
		float allDebuffResistRate = abilityParam.GetResistRate(0f);
		if (allDebuffResistRate > 0f)
		{
			buffList.Add(StatusIconType.AllDebuffResistRate);
		}else{
			if (abilityParam.GetAtkDebuffResistRate() > 0f)
			{
				buffList.Add(StatusIconType.AtkDebuffResistRate);
			}
			if (abilityParam.GetDefDebuffResistRate() > 0f)
			{
				buffList.Add(StatusIconType.DefDebuffResistRate);
			}
			if (abilityParam.GetAvoidDebuffResistRate() > 0f)
			{
				buffList.Add(StatusIconType.AvoidDebuffResistRate);
			}
		}
		// 特殊バフアイコン
		if( GetMindAtkLengthVal() > 0.0f ||
			_isInvisible ||
			_myBehavior._battleParamInfo.IsExecMultiHit() ){

			buffList.Add(StatusIconType.SpecialUp);
		}
		//基礎バフ効果
		if( buffList.Contains(StatusIconType.AttackUp) ||
			buffList.Contains(StatusIconType.GuardUp) ||
			buffList.Contains(StatusIconType.SpeedUp) ||
			buffList.Contains(StatusIconType.SpecialUp) ){

			_keepList[(int)KeepEffectType.BUFF].isExec = _myBehavior._charaParamInfo.isActive;
		}

		//全部合わせたデバフ
		float totalDeDefDownVal = _myBehavior._charaStatus.GetSkillDebuffAtkVal() + _debuffAtkVal + _debuffAtkPer;
		float totalDefDownVal   = _myBehavior._charaStatus.GetSkillDebuffDefVal() + _debuffDefVal + _debuffDefPer;
		// 攻撃力ダウン
		if( totalDeDefDownVal > 0.0f ){
			buffList.Add(StatusIconType.AttackDown);
		}
		// 防御力ダウン
		if( totalDefDownVal > 0.0f ){
			buffList.Add(StatusIconType.GuardDown);
		}
		// 回避ダウン
		if( GetSkillDebuffAvoidVal() + _debuffAvoidVal > 0.0f ){
			buffList.Add(StatusIconType.AvoidDown);
		}
		// 速度
		if( _myBehavior._battleParamInfo.AbilityCalcAtkSpeedVal() > 0.0f ||
			GetSkillAtkSpeedVal() > 0.0f ||
			GetMindAtkSpeedVal() > 0.0f ||
			_myBehavior._battleParamInfo.AbilityCalcMoveSpeedVal() < 0.0f ||
			GetSkillMoveSpeedVal() < 0.0f ||
			GetMindMoveSpeedVal() < 0.0f ||
			GetSkillDebuffHitVal() > 0.0f ||
			GetSkillDebuffAvoidVal() > 0.0f){

			buffList.Add(StatusIconType.SpeedDown);
		}
		// HP
		if( _myBehavior._battleParamInfo.abilityData.hpUpPer < 1 ){
			buffList.Add(StatusIconType.HpDown);
		}
		// ガード率
		if( _myBehavior._battleParamInfo.abilityData.CalcGuardRate() < 0 ){
			buffList.Add(StatusIconType.GuardRateDown);
		}
		// 回復半減
		if (_healDownTime > 0f) {
			buffList.Add(StatusIconType.HealDown);
		}
		// 耐性ダウン
		if (_resistDownTime > 0f) {
			buffList.Add(StatusIconType.ResistDown);
		}
		if( _debuffSkillDamageRate > 0.0f ){
			buffList.Add(StatusIconType.SkillPowerDown);
		}
		// 基礎デバフ効果
		if( buffList.Contains(StatusIconType.AttackDown) ||
			buffList.Contains(StatusIconType.GuardDown) ||
			buffList.Contains(StatusIconType.SpeedDown) ){

			_keepList[(int)KeepEffectType.DEBUFF].isExec = true;
		}

		// 自キャラにバフ表示
		if( _myBehavior._statusGauge != null ){
			_myBehavior._statusGauge.UpdateBuffIcon(buffList);
		}

		// 恒常エフェクトを実行
		UpdateKeepEffect();
	}
	// 吹っ飛び情報のリセット
	public void ResetWaveStatus() {
		// Clears knockback only; other conditions carry across the wave.
		_pushedPower = 0.0f;
		_pushedTime = 0.0f;
	}
	// バフキューの数を取得
	public int GetBuffQueueCount() {
		return _buffList.Count;
	}
	// バフ・状態異常バフ情報キュー追加
	public void SetBuffEffct(StatusMessage.eStatusType type, StatusMessage.eSkillType skillType = StatusMessage.eSkillType.None) {
		// Inactive characters and ships never queue messages.
		if (_myBehavior._charaParamInfo.isActive == false) {
			return;
		}
		if (_myBehavior._battleParamInfo.moveType == MOVE_TYPE.SHIP) {
			return;
		}

		BuffStatus status = new BuffStatus();
		status.statusType = type;
		status.skillType = skillType;
		// 船スキルは先頭に、リーダースキルは船スキルの直後に割り込ませる
		if( skillType == StatusMessage.eSkillType.Ship ){
			_buffList.Insert(0, status);
		}else if( skillType == StatusMessage.eSkillType.Leader ){
			if(	_buffList.Count == 0 ||
				_buffList.Exists( t => t.skillType == StatusMessage.eSkillType.Ship ) == false ){

				_buffList.Insert(0, status);
			} else {
				int index = _buffList.FindIndex( t => t.skillType == StatusMessage.eSkillType.Ship );
				_buffList.Insert( index + 1, status );
			}
		}else if (type == StatusMessage.eStatusType.EventSpecific) {
			if( _buffList.Count > 0 ){
				// リーダー、船の直後に挿入する
				int index = _buffList.FindIndex(t => t.skillType == StatusMessage.eSkillType.Leader);
				if (index == -1) {
					index = _buffList.FindIndex(t => t.skillType == StatusMessage.eSkillType.Ship);
					if (index == -1) {
						_buffList.Insert(0, status);
					} else {
						_buffList.Insert(index + 1, status);
					}
				} else {
					_buffList.Insert(index + 1, status);
				}
			} else {
				_buffList.Insert( 0, status );
			}
		}else{
			_buffList.Add(status);
		}
	}
	/// <summary>
	/// Two-stage pipeline: the first stage takes one pending entry at most every 1.1 seconds and
	/// starts its effect, the second shows the message about 0.4 seconds later. It uses Unity's
	/// frame delta rather than the battle delta.
	/// </summary>
	public void UpdateResultBuffQueue() {

		// キャプテンリンクのカットインが落ち着くまで表示を待つ
		if( PlayerManager.Get().IsCaptainCutinWait() ){
			// While the captain cut-in is waiting or the gauge is disabled, both counters stay
			// frozen and nothing is lost from the queue.
			return;
		}
		if (_myBehavior._statusGauge != null && !_myBehavior._statusGauge.isActiveAndEnabled) {
			return;
		}

		// キューから状態異常・バフ情報を取得
		if (_buffQueueWaitCounter < 0.0f) {
			if (_buffList.Count > 0) {
				BuffStatus buffStatus = _buffList[0];

				const float delayEffectTime = 0.4f;	// メッセージ出現からエフェクト開始までの時間
				_buffMessageWaitCounter = delayEffectTime;

				if (buffStatus.skillType != StatusMessage.eSkillType.None) { // メッセージタイプが無いもの以外
					if (typeEffectName.ContainsKey(buffStatus.statusType)) {
						ExecBuffEffect(typeEffectName[buffStatus.statusType]);
					} else {
						// A skill-typed entry without an effect in typeEffectName skips the delay,
						// so its message is shown in this same call.
						_buffMessageWaitCounter = -1f;
					}
				}

				// The entry moves to the message queue before removal, so it is shown even if the
				// effect did not start.
				_messageQueue.Enqueue(buffStatus);
				_buffList.Remove(buffStatus);
				_buffQueueWaitCounter = BuffQueueInterval;
			}
		} else {
			_buffQueueWaitCounter -= UnityEngine.Time.deltaTime;
		}

		// シーケンサに表示依頼
		if (_buffMessageWaitCounter < 0f) {
			// One message is shown per call once the delay has passed; a backlog drains over later
			// calls.
			if (_messageQueue.Count > 0) {
				BuffStatus	buffStatus = _messageQueue.Dequeue();
				SetResultBuff(buffStatus.statusType, buffStatus.skillType);
			}
		} else {
			_buffMessageWaitCounter -= UnityEngine.Time.deltaTime;
		}
	}

	/// <summary>
	/// StopEffectKeepAll
	/// 恒常エフェクトを停止
	/// </summary>
	public void StopEffectKeepAll()
	{
		// Releases every live looping effect and the skill effect and clears their flags; the next
		// UpdateBuff spawns those whose conditions still hold.
		foreach (KeepEffectType type in Enum.GetValues(typeof(KeepEffectType)))
		{
			// 該当無
			if (!typeKeepEffectName.ContainsKey(type)) {
				continue;
			}
			// 停止中
			if (_keepList[(int)type].keepEffect == null) {
				continue;
			}
			EffectManager.Release(_keepList[(int)type].keepEffect);
			_keepList[(int)type].keepEffect = null;
			_keepList[(int)type].isExec = false;
		}
		//4ノンタゲスキル使用中のパラレライズの停止
		if(_skillKeepEffect != null ){
			EffectManager.Release(_skillKeepEffect);
			_skillKeepEffect = null;
		}
	}

	/// <summary>
	/// UpdateKeepEffect
	/// 恒常エフェクトを発動
	/// </summary>
	private void UpdateKeepEffect()
	{
		// Per type: a flag that is off releases any live effect, a flag that is on with a live
		// effect keeps it, and a flag that is on without one spawns it under the pelvis bone and
		// stores it.
		foreach (KeepEffectType type in Enum.GetValues(typeof(KeepEffectType)))
		{
			// 該当無
			if (!typeKeepEffectName.ContainsKey(type)) {
				continue;
			}
			// 効果無
			if (!_keepList[(int)type].isExec) {
				// 実行中
				if (_keepList[(int)type].keepEffect != null) {
					EffectManager.Release(_keepList[(int)type].keepEffect);
					_keepList[(int)type].keepEffect = null;
				}
				continue;
			}
			// 実行中
			if (_keepList[(int)type].keepEffect != null) {
				continue;
			}
			// 効果あり
			string prefabPath = buffCommonPath + typeKeepEffectName[type] + ".prefab";
			UnityEngine.Transform effectBone = _cha_body.Find("root/mot_pelvis");
			if (effectBone == null) {
				effectBone = _cha_body.Find("root/mot_bike/mot_pelvis");
			}
			// Without a pelvis bone nothing spawns and the flag stays on, so the spawn is tried
			// again on the next call.
			if (effectBone == null) {
				continue;
			}
			UnityEngine.Vector3 effectPos = effectBone.position;
			var keepEffect = EffectParamManager.InstantiateAndExec(prefabPath, effectPos, effectBone, _myBehavior, true, _effectOffsetPos);
			// 再生したエフェクトはキープしておく
			_keepList[(int)type].keepEffect = keepEffect;
		}
	}

	// 恒常エフェクトの表示のアクティブ管理(フルチャージスキル用)
	public void SetActiveKeepEffect(bool bActive) {
		// Only toggles visibility without releasing; UpdateKeepEffect does not reactivate hidden
		// effects because they are non-null, so the caller must call this again with true.
		for (int i = 0; i < _keepList.Length; i++) {
			if (_keepList[i].keepEffect == null) {
				continue;
			}
			_keepList[i].keepEffect.SetActive(bActive);
		}
		// 4ノンタゲスキル
		if (_skillKeepEffect != null) {
			_skillKeepEffect.SetActive(bActive);
		}
	}

	/// <summary>
	/// アビリティと警戒武器のヒールエフェクトを表示
	/// </summary>
	public void SetHealEffect() {
		ExecBuffEffect("eff_buff_restore");
	}

	public void SetHealAbnormalEffect() {
		ExecBuffEffect("eff_buff_heal_abnormal");
	}

	// バフエフェクト単体再生
	public void ExecBuffEffect(string effectPrefabPath) {
		// One-shot effect that is not stored, spawned under the same pelvis bone as looping
		// effects; silently skipped when no pelvis is found.
		UnityEngine.Transform effectBone = _cha_body.Find("root/mot_pelvis");
		if (effectBone == null) {
			effectBone = _cha_body.Find("root/mot_bike/mot_pelvis");
		}
		if (effectBone == null) {
			return;
		}
		UnityEngine.Vector3 effectPos = effectBone.position;
		EffectParamManager.InstantiateAndExec(buffCommonPath + effectPrefabPath + ".prefab", effectPos, effectBone, _myBehavior, false, _effectOffsetPos);
	}
	// リザルトのバフ状態取得
	private void SetResultBuff(StatusMessage.eStatusType type, StatusMessage.eSkillType skillType = StatusMessage.eSkillType.None ) {
		// Hands the message to the status gauge; skipped when there is none.
		if (_myBehavior._statusGauge == null) {
			return;
		}
		_myBehavior._statusGauge.ShowResultBuff(type, skillType );
	}

	/// <summary>
	/// SetParalyzed
	/// 受けたスタン効果を設定
	/// </summary>
	/// <param name="time">状態異常時間</param>
	public void SetParalyzed(float time)
	{
		//PvPの場合は別の設定
		if(BattleDataManager.battle.rule.isPVP){
			// In PvP the request goes to the PvP status effect and no local state changes.
			_myBehavior.pvpCharaAction.StatusEffect.SetParalyzed(time);
			return;
		}

		// エネミー側や他キャラがスタンした場合は動作設定
		if(time > 0.0f)
		{
			// 麻痺時間を設定
			SetBuffEffct( StatusMessage.eStatusType.Stun );
			// Setting isDownReq and hiding the skill notice happen only for a positive time.
			_myBehavior._charaParamInfo.isDownReq			= true;
			_myBehavior._statusGauge.UpdateSkillNoticeNormal(false, 0);
		}


		// The time is stored even when zero or negative; within this class it is cleared only by
		// RecoverParalyzed and InitParam, as UpdateParameter does not count it down.
		_paralyzedTime = time;
	}

	/// <summary>
	/// SetPoison
	/// 受けた毒効果を設定
	/// </summary>
	/// <param name="poison">情報クラス</param>
	public void SetPoison(PoisonData poison)
	{
		//PvPの場合の設定はスキップ
		if(BattleDataManager.battle.rule.isPVP){
			return;
		}

		// ダメージ情報が見つからない
		if(poison == null)
		{
			return;
		}
		if(poison.time <= 0.0f)
		{
			return;
		}

		// 最大HP割合ダメージと最低保証ダメージでダメージが大きい方を使用
		int damage1 = (int)((float)_myBehavior._battleParamInfo.hpMax * poison.rate);
		int damage2 = (damage1 > poison.value) ? damage1 : poison.value;

		// より大きなダメージのみ設定する
		if(damage2 > _poisonDamage || _poisonTime == 0.0f)
		{
			// 状態タイマ設定
			SetBuffEffct(StatusMessage.eStatusType.Poison);
			_poisonTime				= poison.time;
			_poisonIntervalTime		= poison.interval;
			_poisonIntervalTimeCounter	= poison.interval;
			_poisonDamage				= damage2;
		}
	}

	/// <summary>
	/// SetSpark
	/// 受けた衝撃効果を設定
	/// </summary>
	/// <param name="spark">情報クラス</param>
	public void SetSpark(SparkData spark) {
		//PvPの場合の設定はスキップ
		if(BattleDataManager.battle.rule.isPVP){
			return;
		}

		// ダメージ情報が見つからない
		if (spark == null) {
			return;
		}
		if (spark.time <= 0.0f) {
			return;
		}

		// 最大HP割合ダメージと最低保証ダメージでダメージが大きい方を使用
		int damage1 = (int)((float)_myBehavior._battleParamInfo.hpMax * spark.rate);
		int damage2 = (damage1 > spark.value) ? damage1 : spark.value;

		// より大きなダメージのみ設定する
		if (damage2 > _sparkDamage || _sparkTime == 0.0f) {
			// 状態タイマ設定
			SetBuffEffct(StatusMessage.eStatusType.Spark);
			_sparkTime = spark.time;
			_sparkIntervalTime = spark.interval;
			_sparkIntervalTimeCounter = spark.interval;
			_sparkDamage = damage2;
		}
	}

	/// <summary>
	/// SetBlind
	/// 受けた盲目効果を設定
	/// </summary>
	/// <param name="blind">情報クラス</param>
	public void SetBlind(CharaStatus.BlindData blind)
	{
		//PvPの場合は別の設定
		if(BattleDataManager.battle.rule.isPVP){
			_myBehavior.pvpCharaAction.StatusEffect.SetBlind( blind.time, blind.rate, blind.rate_per);
			return;
		}

		// パラメータがない
		if(blind == null)
		{
			return;
		}
		if(blind.time <= 0.0f)
		{
			return;
		}
		// 状態タイマ設定
		SetBuffEffct( StatusMessage.eStatusType.Blind );
		// A new blind always overwrites rate and time, whatever the strength of the current one.
		_blindRate = blind.rate;
		_blindTime = blind.time;
	}

	/// <summary>
	/// SetSlow
	/// 受けた鈍足効果を設定
	/// </summary>
	/// <param name="slow">情報クラス</param>
	public void SetSlow(CharaStatus.SlowData slow)
	{
		//PvPの場合は別の設定
		if(BattleDataManager.battle.rule.isPVP){
			_myBehavior.pvpCharaAction.StatusEffect.SetSlow(slow.time,slow.rate);
			return;
		}

		// パラメータがない
		if(slow == null){
			return;
		}
		if(slow.time <= 0.0f){
			return;
		}
		// 状態タイマ設定
		SetBuffEffct( StatusMessage.eStatusType.Slow );
		// A new slow always overwrites rate and time; the walk rate is pushed to the animation
		// only on recovery.
		_slowTime = slow.time;
		_slowRate = slow.rate;
	}

	/// <summary>
	/// 攻撃速度ダウンの設定
	/// </summary>
	public void SetAtkSpdDown(AtkSpdDownData data) {
		//PvPの場合の設定はスキップ
		if (BattleDataManager.battle.rule.isPVP) {
			return;
		}
		// パラメータがない
		if (data == null) {
			return;
		}
		if (data.time <= 0.0f) {
			return;
		}
		// 状態タイマ設定
		SetBuffEffct(StatusMessage.eStatusType.Slow);
		_atkSpdDownTime = data.time;
		_atkSpdDownVal = data.val;
	}

	/// <summary>
	/// 回復半減の設定
	/// </summary>
	public void SetHealDown(HealDownData healDown) {
		//PvPの場合の設定はスキップ
		if (BattleDataManager.battle.rule.isPVP) {
			return;
		}
		// パラメータがない
		if (healDown == null) {
			return;
		}
		if (healDown.time <= 0.0f) {
			return;
		}
		// 状態タイマ設定
		StatusMessage.eStatusType statusType = healDown.rate < 1.0f ? StatusMessage.eStatusType.HealDownHalf : StatusMessage.eStatusType.HealDown;
		SetBuffEffct(statusType);
		_healDownTime = healDown.time;
		_healDownRate = healDown.rate;
	}

	/// <summary>
	/// 耐性ダウンの設定
	/// </summary>
	public void SetResistDown(ResistDownData resistDown) {
		//PvPの場合の設定はスキップ
		if (BattleDataManager.battle.rule.isPVP) {
			return;
		}
		// パラメータがない
		if (resistDown == null) {
			return;
		}
		if (resistDown.time <= 0.0f) {
			return;
		}
		// 状態タイマ設定
		SetBuffEffct(StatusMessage.eStatusType.ResistDown);
		_resistDownTime = resistDown.time;
		_resistDownRate = resistDown.rate;
	}

	/// <summary>
	/// スキル封印効果の設定
	/// </summary>
	/// <param name="time">状態異常時間</param>
	public void SetSkillBan(float time)
	{
		// パラメータがない
		if (time <= 0f){
			return;
		}

		//PvPの場合は別の設定
		if(BattleDataManager.battle.rule.isPVP){
			_myBehavior.pvpCharaAction.StatusEffect.SetSkillBan( time);
			return;
		}

		// 状態タイマ設定
		SetBuffEffct(StatusMessage.eStatusType.SkillBan);
		// A new ban overwrites the remaining time rather than adding to it.
		_skillBanTime = time;
	}

	/// <summary>
	/// 魔導書封印効果の設定
	/// </summary>
	/// <param name="time">状態異常時間</param>
	public void SetMindBan(float time)
	{
		// パラメータがない
		if (time <= 0f){
			return;
		}
		
		//PvPの場合は別の設定
		if(BattleDataManager.battle.rule.isPVP){
			_myBehavior.pvpCharaAction.StatusEffect.SetMindBan(time);
			return;
		}
		
		// 状態タイマ設定
		SetBuffEffct(StatusMessage.eStatusType.MindBan);
		// Overwrites the remaining time, as with skill ban.
		_mindBanTime = time;
	}

	/// <summary>
	/// SetDebuff
	/// 受けた弱体化の設定
	/// </summary>
	/// <param name="debuff">情報クラス</param>
	public void SetDebuff(DebuffData debuff)
	{		//PvPの場合の設定はスキップ
		if(BattleDataManager.battle.rule.isPVP){
			return;
		}

		// パラメータがない
		if(debuff == null)
		{
			return;
		}
		if(debuff.time <= 0.0f)
		{
			return;
		}

		// Each part rolls its own resist; a successful roll zeroes that part on the passed object
		// before it is summed, so the later subtraction on expiry matches.
		if (debuff.atk) {
			float atkDebuffResistRate = _myBehavior._battleParamInfo.abilityData.GetAtkDebuffResistRate();
			if (Constants.IsExecRate(atkDebuffResistRate)) {
				debuff.atkVal = debuff.atkPer = 0f;
			}
		}
		if (debuff.def) {
			float defDebuffResistRate = _myBehavior._battleParamInfo.abilityData.GetDefDebuffResistRate();
			if (Constants.IsExecRate(defDebuffResistRate)) {
				debuff.defVal = debuff.defPer = 0f;
			}
		}
		if (debuff.avoidVal > 0f) {
			float avoidDebuffResistRate = _myBehavior._battleParamInfo.abilityData.GetAvoidDebuffResistRate();
			if (Constants.IsExecRate(avoidDebuffResistRate)) {
				debuff.avoidVal = 0;
			}
		}
		// When every part was resisted or empty, nothing is stored and no message is queued.
		if (!(debuff.atk || debuff.def || debuff.avoidVal > 0f || debuff.skillDamageRate > 0f)) {
			return;
		}

		// 状態タイマ設定
		if (debuff.time > 0.0f) {
			// Debuffs stack: two calls with atkPer 0.1 each give a total of 0.2, and each part
			// expires on its own timer.
			_debuffAtkVal += debuff.atkVal;
			_debuffAtkPer += debuff.atkPer;
			_debuffDefVal += debuff.defVal;
			_debuffDefPer += debuff.defPer;
			_debuffAvoidVal += debuff.avoidVal;
			_debuffSkillDamageRate += debuff.skillDamageRate;
			// The object itself is stored, so its time field is counted down in place by
			// UpdateParameter.
			_debuffData.Add(debuff);

			if (debuff.atk) {
				SetBuffEffct(StatusMessage.eStatusType.AttackDown);
			}
			if (debuff.def) {
				SetBuffEffct(StatusMessage.eStatusType.GuardDown);
			}
			if (debuff.avoidVal > 0f) {
				SetBuffEffct(StatusMessage.eStatusType.AvoidDown);
			}
			if (debuff.skillDamageRate > 0f) {
				SetBuffEffct(StatusMessage.eStatusType.SkillPowerDown);
			}
		}
	}

	public void SetInvisible(float time,bool isInfinity = false,bool isForce = false)
	{
		// 時間
		if( time > 0.0f ||
			isInfinity == true ){

			_invisibleTime = time;
			_isInvisibleInfinity = isInfinity;
			_isInvisible		= true;
			_myBehavior._charaMat.SetInvisible(true,isForce);
		}
	}
	public void SetInvisibleSkill(float time)
	{
		// Skill and mind stealth always passes the force flag to the material.
		SetInvisible( time, false, true );	// 強制透明
	}

	public void SetInvisibleEnd()
	{
		// Ends stealth of any kind, including infinite, and makes the material visible.
		_isInvisibleInfinity = false;
		_invisibleTime = 0.0f;
		_isInvisible		= false;
		_myBehavior._charaMat.SetInvisible(false,false);
	}

	/// <summary>
	/// Same condition UpdateParameter uses to hide the model: stealthed, no nearby enemies, inside
	/// the ground bounds and alive.
	/// </summary>
	public bool IsInvisibleCheck()
	{
		bool ret = false;
		if( _isInvisible == false ){
			return ret;
		}

		if( _myBehavior._nearEnemyInfo.enemyList.Count <= 0 &&
			GroundManager.isInboundX( _myBehavior._transform.position ) &&
			_myBehavior.IsAlive()
		){
			ret = true;
		}
		return ret;
	}

	/// <summary>
	/// GetBlindRate
	/// 現在の盲目レート値を取得する
	/// </summary>
	/// <returns>盲目レート値</returns>
	public float GetBlindRate()
	{
		// 有効なタイマ値じゃない
		if(_blindTime < 0)
		{
			return 0.0f;
		}

		if( _blindRate > 1.0f || _blindRate < 0.0f ){
			return 0.0f;
		}

		float blindRate = _blindRate - _myBehavior._battleParamInfo.abilityData.GetBlindReduction();
		if( blindRate > 1.0f || blindRate < 0.0f ){
			return 0.0f;
		}

		return blindRate;
	}

	/// <summary>
	/// GetWalkRate
	/// 現在の歩行速度レートを取得する
	/// </summary>
	/// <returns>歩行速度レート値</returns>
	public float	GetWalkRate()
	{
		// Result is 1 minus the reduced slow rate, e.g. 0.4 minus a reduction of 0.1 gives 0.7;
		// any out-of-range rate gives the full rate of 1.
		float	val		= 1.0f;

		// 有効なタイマ値じゃない
		if(_slowTime < 0)
		{
			return val;
		}

		if( _slowRate > 1.0f || _slowRate < 0.0f ){
			return val;
		}

		float slowRate = _slowRate - _myBehavior._battleParamInfo.abilityData.GetSlowReduction();
		if( slowRate > 1.0f || slowRate < 0.0f ){
			return val;
		}

		val		-= slowRate;
		return val;
	}

	//攻撃速度ダウン値を取得
	public float GetAtkSpdDownVal() {
		return _atkSpdDownVal;
	}

	/// <summary>
	/// SetStatusUpSkill
	/// スキルステータスアップパラメータを設定
	/// </summary>
	/// <param name="supportChara">支援者</param>
	public void SetStatusUpSkill(CharaBehavior supportChara, UnityEngine.GameObject keepEffect)
	{
		//味方用スキルの場合発動を対象に表示する
		if(supportChara._battleParamInfo.skill.healPer > 0.0f){
			_myBehavior._attackInfo.HealPer(supportChara._battleParamInfo.skill.healPer * Constants.GetSkillChainBonus());
		}else if(supportChara._battleParamInfo.skill.healVal > 0){
			_myBehavior._attackInfo.Heal((int)(supportChara._battleParamInfo.skill.healVal * Constants.GetSkillChainBonus()));
		}

		// ステータスパラメータがない
		if(supportChara._battleParamInfo.skill.activeTime <= 0.0f)
		{
			return;
		}

		bool bSetStatus = true;

		// A skill whose buff values are all near zero and whose flags are all off queues no
		// messages and adds no entry.
		if( Constants.IsBattleNearZero( supportChara._battleParamInfo.skill.atkUpVal ) &&
			Constants.IsBattleNearZero( supportChara._battleParamInfo.skill.atkUpPer ) &&
			Constants.IsBattleNearZero( supportChara._battleParamInfo.skill.defUpVal ) &&
			Constants.IsBattleNearZero( supportChara._battleParamInfo.skill.defUpPer ) &&
			Constants.IsBattleNearZero( supportChara._battleParamInfo.skill.defDamagePer ) &&
			Constants.IsBattleNearZero( supportChara._battleParamInfo.skill.moveSpeedVal ) &&
			Constants.IsBattleNearZero( supportChara._battleParamInfo.skill.atkSpeedVal ) &&
			Constants.IsBattleNearZero( supportChara._battleParamInfo.skill.criticalUpVal ) &&
			Constants.IsBattleNearZero( supportChara._battleParamInfo.skill.hitUpVal ) &&
			supportChara._battleParamInfo.skill.forceHit == false &&
			Constants.IsBattleNearZero( supportChara._battleParamInfo.skill.avoidUpVal ) &&
			supportChara._battleParamInfo.skill.forceAvoid == false &&
			Constants.IsBattleNearZero( supportChara._battleParamInfo.skill.paralyzeResistRate ) &&
			Constants.IsBattleNearZero( supportChara._battleParamInfo.skill.poisonResistRate ) &&
			Constants.IsBattleNearZero( supportChara._battleParamInfo.skill.sparkResistRate ) &&
			Constants.IsBattleNearZero( supportChara._battleParamInfo.skill.blindResistRate ) &&
			Constants.IsBattleNearZero( supportChara._battleParamInfo.skill.slowResistRate ) &&
			supportChara._battleParamInfo.skill.blowResist == false &&
			Constants.IsBattleNearZero( supportChara._battleParamInfo.skill.skillBanResistRate ) &&
			Constants.IsBattleNearZero( supportChara._battleParamInfo.skill.mindBanResistRate ) &&
			Constants.IsBattleNearZero( supportChara._battleParamInfo.skill.allResistRate ) ) {

			bSetStatus = false;
		}

		if( bSetStatus == true )
		{
			// 攻撃力
			if( supportChara._battleParamInfo.skill.atkUpVal > 0.0f ||
				supportChara._battleParamInfo.skill.atkUpPer > 0.0f ){
				
				SetBuffEffct( StatusMessage.eStatusType.AttackUp, StatusMessage.eSkillType.Skill );
			}
			// 防御
			if( supportChara._battleParamInfo.skill.defUpVal > 0.0f ||
				supportChara._battleParamInfo.skill.defUpPer > 0.0f ){
				
				SetBuffEffct( StatusMessage.eStatusType.GuardUp, StatusMessage.eSkillType.Skill );
			}
			// ダメージ軽減
			if( supportChara._battleParamInfo.skill.defDamagePer > 0.0f ){
				SetBuffEffct( StatusMessage.eStatusType.DefDamage, StatusMessage.eSkillType.Skill );
			}
			// 速度
			if( supportChara._battleParamInfo.skill.moveSpeedVal > 0.0f ){
				SetBuffEffct( StatusMessage.eStatusType.MoveSpeedUp, StatusMessage.eSkillType.Skill );
			}
			// A negative attack-speed value shortens the attack, so it is announced as a speed-up.
			if( supportChara._battleParamInfo.skill.atkSpeedVal < 0.0f ){
				SetBuffEffct( StatusMessage.eStatusType.AtkSpeedUp, StatusMessage.eSkillType.Skill );
			}
			// 会心
			if( supportChara._battleParamInfo.skill.criticalUpVal > 0.0f ){
				SetBuffEffct( StatusMessage.eStatusType.Critical, StatusMessage.eSkillType.Skill );
			}
			// 当たり率
			if( supportChara._battleParamInfo.skill.hitUpVal > 0.0f ||
				supportChara._battleParamInfo.skill.forceHit != false ){

				SetBuffEffct( StatusMessage.eStatusType.HitUp, StatusMessage.eSkillType.Skill );
			}
			// 回避率
			if( supportChara._battleParamInfo.skill.avoidUpVal > 0.0f ||
				supportChara._battleParamInfo.skill.forceAvoid != false ){

				SetBuffEffct( StatusMessage.eStatusType.AvoidUp, StatusMessage.eSkillType.Skill );
			}
			// 各状態異常耐性
			if( supportChara._battleParamInfo.skill.paralyzeResistRate > 0.0f ){
				SetBuffEffct( StatusMessage.eStatusType.StunResist, StatusMessage.eSkillType.Skill );
			}
			if( supportChara._battleParamInfo.skill.poisonResistRate > 0.0f ){
				SetBuffEffct( StatusMessage.eStatusType.PoisonResist, StatusMessage.eSkillType.Skill );
			}
			if (supportChara._battleParamInfo.skill.sparkResistRate > 0.0f) {
				SetBuffEffct(StatusMessage.eStatusType.PoisonResist, StatusMessage.eSkillType.Skill);
			}
			if( supportChara._battleParamInfo.skill.blindResistRate > 0.0f ){
				SetBuffEffct( StatusMessage.eStatusType.BlindResist, StatusMessage.eSkillType.Skill );
			}
			if( supportChara._battleParamInfo.skill.slowResistRate > 0.0f ){
				SetBuffEffct( StatusMessage.eStatusType.SlowResist, StatusMessage.eSkillType.Skill );
			}
			if( supportChara._battleParamInfo.skill.blowResist != false ){
				SetBuffEffct( StatusMessage.eStatusType.BlowResist, StatusMessage.eSkillType.Skill );
			}
			if( supportChara._battleParamInfo.skill.skillBanResistRate > 0.0f ){
				SetBuffEffct( StatusMessage.eStatusType.SkillBanResist, StatusMessage.eSkillType.Skill );
			}
			if( supportChara._battleParamInfo.skill.mindBanResistRate > 0.0f ){
				SetBuffEffct( StatusMessage.eStatusType.MindBanResist, StatusMessage.eSkillType.Skill );
			}
			if( supportChara._battleParamInfo.skill.allResistRate > 0.0f ){
				SetBuffEffct( StatusMessage.eStatusType.AllResist, StatusMessage.eSkillType.Skill );
			}

			//管理に追加する前に一端発動している4スキルの恒常エフェクトを削除して次のエフェクトを発生させる
			if(_myBehavior == supportChara){
				//既存がいる場合は削除しておく
				if(_skillKeepEffect != null){
					EffectManager.Release(_skillKeepEffect);
					_skillKeepEffect = null;
				}
				//来た恒常効果への参照を格納
				if(keepEffect != null){
					_skillKeepEffect = keepEffect;
				}
			}
			
			//プレイヤーキャラに攻撃力上昇情報として設定する
			float setStatusUpTime = supportChara._battleParamInfo.skill.activeTime;
			bool bExists = false;
			// A recast by the same caster refreshes time and recaptures the chain bonus instead of
			// adding a second entry, so one caster's buff never stacks with itself.
			for( int i = 0; i < _partySkill.Count; i++ )
			{
				// 同じキャラじゃない
				if( _partySkill[i]._supportChara != supportChara )
				{
					continue;
				}
				
				// ステータス情報を書き換える
				_partySkill[i]._isActive		= true;
				_partySkill[i]._supportTime		= setStatusUpTime;
				_partySkill[i]._chainBonus		= Constants.GetSkillChainBonus();
				bExists							= true;
				break;
			}

			// 新しく追加する
			if(bExists == false)
			{
				// First cast by this caster creates a new entry.
				BuffSkillData setStatusUpSkill		= new BuffSkillData();
				setStatusUpSkill.init();
				setStatusUpSkill._isActive			= true;
				setStatusUpSkill._supportTime		= setStatusUpTime;
				setStatusUpSkill._supportChara		= supportChara;
				setStatusUpSkill._chainBonus		= Constants.GetSkillChainBonus();

				// ステータス情報を追加する
				_partySkill.Add( setStatusUpSkill );
			}
		}
	}
	////4ノンタゲパレットチェンジ用スキルの発動情報
	public void SetSkillStatusUpInfo()
	{
		// Only skills Constants.IsStatusUpID accepts freeze the behavior; the timer set here is
		// counted down in UpdateParameter.
		if( Constants.IsStatusUpID( _myBehavior._battleParamInfo.skill.id) == false ){
			return;
		}
		// 4ノンタゲはモーションを止めてスキル終了後に戻してやる
		_myBehavior._charaParamInfo.isSkillBehaviorActive		= true;
		_skillActiveTime										= _myBehavior._battleParamInfo.skill.activeTime;
	}

	/// <summary>
	/// SetMindDebuff
	/// 挑発魔導書効果を設定
	/// </summary>
	/// <param name="supportChara">支援者</param>
	public void SetMindDebuff(CharaBehavior supportChara)
	{
		// Null checks run first, then the duration and provoke flag; a caster of the same
		// character type is ignored.
		if (supportChara == null) {
			return;
		}
		if (supportChara._battleParamInfo == null) {
			return;
		}
		if (_myBehavior == null) {
			return;
		}
		// パラメータがない
		if(supportChara._battleParamInfo.mind.activeTime <= 0.0f) {
			return;
		}

		// 挑発効果がない
		if (supportChara._battleParamInfo.mind.provoke == false) {
			return;
		}
		// 同じキャラ同士
		if (supportChara._charaParamInfo.type == _myBehavior._charaParamInfo.type) {
			return;
		}

		// 挑発情報を更新
		_provokeData.Init();
		_provokeData._activeTime = supportChara._battleParamInfo.mind.activeTime;
		_provokeData._debuffChara = supportChara;

		// サポート魔導書の表示
		SetBuffEffct( StatusMessage.eStatusType.Provoke, StatusMessage.eSkillType.Mind );
	}

	/// <summary>
	/// SetMindBuff
	/// サポート魔導書効果を設定
	/// </summary>
	/// <param name="supportChara">支援者</param>
	public void SetMindBuff(CharaBehavior supportChara)
	{
		if (supportChara == null) {
			return;
		}
		if (supportChara._battleParamInfo == null) {
			return;
		}
		if (_myBehavior == null) {
			return;
		}
		// 回復
		if (supportChara._battleParamInfo.mind.healPer > 0.0f) {
			_myBehavior._attackInfo.HealPer(supportChara._battleParamInfo.mind.healPer);
		} else if (supportChara._battleParamInfo.mind.healVal > 0) {
			_myBehavior._attackInfo.Heal(supportChara._battleParamInfo.mind.healVal);
		}
		// 状態解除
		bool heal = false;
		if (_paralyzedTime > 0.0f) {
			if (supportChara._battleParamInfo.mind.statusRecover || supportChara._battleParamInfo.mind.paralyzeRecover) {
				RecoverParalyzed();
				heal = true;
				// After a paralysis cure the stop state is changed so the character can act again.
				_myBehavior._animInfo.ChangeStopState(true);

				if (supportChara._charaParamInfo.IsPlayerChara) {
					MissionDataManager.Inst.ParalysisRecoverCount += 1;
				}
			}
		}
		if (_poisonTime > 0.0f) {
			if (supportChara._battleParamInfo.mind.statusRecover || supportChara._battleParamInfo.mind.poisonRecover) {
				RecoverPoison();
				heal = true;

				if (supportChara._charaParamInfo.IsPlayerChara) {
					MissionDataManager.Inst.PoisonRecoverCount += 1;
				}
			}
		}
		if (_sparkTime > 0.0f) {
			if (supportChara._battleParamInfo.mind.statusRecover || supportChara._battleParamInfo.mind.sparkRecover) {
				RecoverSpark();
				heal = true;
			}
		}
		if (_blindTime > 0.0f) {
			if (supportChara._battleParamInfo.mind.statusRecover || supportChara._battleParamInfo.mind.blindRecover) {
				RecoverBlind();
				heal = true;

				if (supportChara._charaParamInfo.IsPlayerChara) {
					MissionDataManager.Inst.BlindRecoverCount += 1;
				}
			}
		}
		if (_slowTime > 0.0f) {
			if (supportChara._battleParamInfo.mind.statusRecover || supportChara._battleParamInfo.mind.slowRecover) {
				RecoverSlow();
				heal = true;

				if (supportChara._charaParamInfo.IsPlayerChara) {
					MissionDataManager.Inst.SlowRecoverCount += 1;
				}
			}
		}
		if (_skillBanTime > 0.0f) {
			if (supportChara._battleParamInfo.mind.statusRecover || supportChara._battleParamInfo.mind.skillBanRecover) {
				RecoverSkillBan();
				heal = true;
			}
		}
		if (_mindBanTime > 0.0f) {
			if (supportChara._battleParamInfo.mind.statusRecover || supportChara._battleParamInfo.mind.mindBanRecover) {
				RecoverMindBan();
				heal = true;
			}
		}

		// One heal effect plays however many conditions were cured.
		if (heal) {
			SetHealEffect();
		}
		// 自分にしか掛からないステータス
		if (supportChara == _myBehavior) {
			// Mana gains apply only when the caster targets itself; an element type of -1 skips
			// both own-element and all-element mana.
			bool isManaHeal = false;
			bool isSkipMana = false;
			// 属性別AP回復
			if (_myBehavior._battleParamInfo.mind.getManaOwn > 0) {
				int elemType = Constants.ConvertToElementType(_myBehavior._battleParamInfo.jobType);
				if (elemType == -1) {
					isSkipMana = true;
				} else {
					// One AddMana call per point, e.g. getManaOwn 2 adds two of the caster's
					// element.
					for (int i = 0; i < _myBehavior._battleParamInfo.mind.getManaOwn; i++) {
						PlayerManager.Get().AddMana(elemType);
					}
					isManaHeal = true;
				}
			}
			if (!isSkipMana) {
				// 全属性AP回復
				if (_myBehavior._battleParamInfo.mind.getManaAll > 0) {
					for (int i = 0; i < _myBehavior._battleParamInfo.mind.getManaAll; i++) {
						PlayerManager.Get().AddMana((int)ManaType.all);
					}
					isManaHeal = true;
				}
				if (isManaHeal) {
					SetHealEffect();
				}
			}
		}

		// 効果時間がない
		if (supportChara._battleParamInfo.mind.activeTime <= 0.0f) {
			return;
		}
		// ステルス
		if (supportChara._battleParamInfo.mind.invisible) {
			SetInvisibleSkill(supportChara._battleParamInfo.mind.activeTime);
		}

		// 同じキャラが居た場合は入れ替える
		for (int i = 0; i < _partyMind.Count; i++) {
			// 同じキャラじゃない
			if (_partyMind[i]._supportChara != supportChara) {
				continue;
			}
			SupportData data = this.MakeSupportData(supportChara);
			if (data == null) {
				return;
			}
			_partyMind[i] = data;
			SetMindStatus(_partyMind[i]);
			return;
		}

		// 新しく追加する
		SupportData newSupport = this.MakeSupportData(supportChara);
		if (newSupport == null) {
			return;
		}
		_partyMind.Add(newSupport);
		SetMindStatus(newSupport);
	}

	// 状態異常を回復する
	public void RecoverParalyzed()
	{
		_paralyzedTime = 0.0f;
		// Clears the down request together with the timer.
		_myBehavior._charaParamInfo.isDownReq = false;

		// モーションが止まるタイプならば差し替えないと能力があってもスタンしてしまう
		_myBehavior._moveInfo.ResetActionTime();
	}
	public void RecoverBlind()
	{
		_blindRate = 0.0f;
		_blindTime = 0.0f;
	}
	public void RecoverPoison()
	{
		_poisonTime = 0.0f;
	}

	public void RecoverSpark() {
		_sparkTime = 0.0f;
	}

	public void RecoverSlow()
	{
		_slowRate = 0.0f;
		_slowTime = 0.0f;
		// With rate and time cleared, GetWalkRate returns 1, restoring normal walking speed.
		_myBehavior._animInfo.UpdateWalkRate( GetWalkRate() );
	}
	public void RecoverHealDown() {
		_healDownRate = 0.0f;
		_healDownTime = 0.0f;
	}
	public void RecoverResistDown() {
		_resistDownRate = 0.0f;
		_resistDownTime = 0.0f;
	}
	public void RecoverAtkSpdDown()
	{
		_atkSpdDownVal = 0f;
		_atkSpdDownTime = 0f;
	}

	/// <summary>
	/// RecoverSkillBan
	/// スキル状態異常を回復する
	/// </summary>
	public void RecoverSkillBan()
	{
		_skillBanTime = 0.0f;
	}

	/// <summary>
	/// RecoverMindBan
	/// 魔導書状態異常を回復する
	/// </summary>
	public void RecoverMindBan()
	{
		_mindBanTime = 0.0f;
	}

	/// <summary>
	/// Only the _mindFrequencyTime expiry in UpdateParameter calls this.
	/// </summary>
	private void RecoverMind() {
		_myBehavior._battleParamInfo.isMindExec = true;
	}

	/// <summary>
	/// IsAbnormalStatus
	/// 状態異常かどうか取得
	/// </summary>
	/// <returns>true...状態異常 false...状態異常でない</returns>
	public bool IsAbnormalStatus()
	{
		// Only timed conditions count; debuffs, provoke, heal-down and resist-down do not make
		// this true.
		if(_blindTime > 0.0f)
		{
			return true;
		}
		if(_paralyzedTime > 0.0f)
		{
			return true;
		}
		if(_poisonTime > 0.0f)
		{
			return true;
		}
		if (_sparkTime > 0.0f) {
			return true;
		}
		if(_slowTime > 0.0f)
		{
			return true;
		}
		if (_skillBanTime > 0.0f)
		{
			return true;
		}
		if (_mindBanTime > 0.0f)
		{
			return true;
		}
		if (_atkSpdDownTime > 0.0f) {
			return true;
		}
		return false;
	}

	/// <summary>
	/// SetSkillDebuff
	/// スキル弱体化効果を設定
	/// </summary>
	/// <param name="supportChara">支援者</param>
	public void SetSkillDebuff(CharaBehavior supportChara)
	{
		if (supportChara == null) {
			return;
		}
		if (supportChara._battleParamInfo == null) {
			return;
		}
		if (_myBehavior == null) {
			return;
		}
		// パラメータがない
		if(supportChara._battleParamInfo.skill.activeTime <= 0.0f)
		{
			return;
		}

		// Null when the caster's skill has no debuff flag, in which case nothing is applied.
		DebuffSkillData data = this.MakeSkillDebuffData(supportChara);
		if (data == null) {
			return;
		}

		// A successful attack or defense resist roll drops the whole debuff, including its hit and
		// avoid parts.
		if (data._atkDownVal > 0f) {
			float atkDebuffResistRate = _myBehavior._battleParamInfo.abilityData.GetAtkDebuffResistRate();
			if (Constants.IsExecRate(atkDebuffResistRate)) {
				//耐性UPで無効化した場合は何もしない
				return;
			}
		}
		if (data._defDownVal > 0) {
			float defDebuffResistRate = _myBehavior._battleParamInfo.abilityData.GetDefDebuffResistRate();
			if (Constants.IsExecRate(defDebuffResistRate)) {
				//耐性UPで無効化した場合は何もしない
				return;
			}
		}

		// 同じキャラが居た場合は入れ替える
		for( int i = 0; i < _partyDebuffSkill.Count; i++ ){
			// 同じキャラじゃない
			if(_partyDebuffSkill[i]._supportChara != supportChara) {
				continue;
			}
		
			_partyDebuffSkill[i] = data;
			SetSkillDebuffStatus(_partyDebuffSkill[i]);
			return;
		}

		// 新しく追加する
		SetSkillDebuffStatus(data);
		_partyDebuffSkill.Add( data );
	}
	private DebuffSkillData MakeSkillDebuffData(CharaBehavior supportChara) {
		if (supportChara == null) {
			return null;
		}
		if (supportChara._battleParamInfo == null) {
			return null;
		}
		if (!supportChara._battleParamInfo.skill.debuff) {
			return null;
		}
		DebuffSkillData supportData = new DebuffSkillData();
		supportData.init();

		// 初期化
		supportData._isActive			= true;
		supportData._supportTime		= supportChara._battleParamInfo.skill.activeTime;
		supportData._supportChara		= supportChara;
		supportData._atkDownVal			= supportChara._battleParamInfo.skill.atkDownEnemyVal;
		supportData._defDownVal			= supportChara._battleParamInfo.skill.defDownEnemyVal;
		//必中、回避は負の値ならフォースで上書き
		if(supportChara._battleParamInfo.skill.hitDownEnemyVal < 0){
			supportData._isForceAvoid	= true;
		}else{
			supportData._hitDownVal		= supportChara._battleParamInfo.skill.hitDownEnemyVal;
		}
		if(supportChara._battleParamInfo.skill.avoidDownEnemyVal < 0){
			supportData._isForceHit		= true;
		}else{
			supportData._avoidDownVal	= supportChara._battleParamInfo.skill.avoidDownEnemyVal;
		}

		return supportData;
	}
	private void SetSkillDebuffStatus(DebuffSkillData data) {
		if (data == null) {
			return;
		}
		if (data._atkDownVal > 0.0f) {
			SetBuffEffct(StatusMessage.eStatusType.AttackDown, StatusMessage.eSkillType.Skill);
		}
		if (data._defDownVal > 0.0f) {
			SetBuffEffct(StatusMessage.eStatusType.GuardDown, StatusMessage.eSkillType.Skill);
		}
		// Forced hit is announced as AvoidDown and forced avoid as HitDown.
		if (data._isForceHit) {
			SetBuffEffct(StatusMessage.eStatusType.AvoidDown, StatusMessage.eSkillType.Skill);
		}
		if (data._hitDownVal > 0.0f) {
			SetBuffEffct(StatusMessage.eStatusType.HitDown, StatusMessage.eSkillType.Skill);
		}
		if (data._isForceAvoid) {
			SetBuffEffct(StatusMessage.eStatusType.HitDown, StatusMessage.eSkillType.Skill);
		}
		if (data._avoidDownVal > 0.0f) {
			SetBuffEffct(StatusMessage.eStatusType.AvoidDown, StatusMessage.eSkillType.Skill);
		}
	}

	/// <summary>
	/// GetProvokeChara
	/// 挑発して来たキャラ取得
	/// </summary>
	/// <returns>挑発キャラ</returns>
	public CharaBehavior GetProvokeChara()
	{
		// Returns the provoker only while time remains, regardless of whether Init has cleared the
		// reference yet.
		if (_provokeData == null)
		{
			return null;
		}
		if (_provokeData._activeTime <= 0.0f)
		{
			return null;
		}
		return _provokeData._debuffChara;
	}

	public void ForceProvokeInit()
	{
		if (_provokeData == null)
		{
			return;
		}
		_provokeData.Init();
	}

	/// <summary>
	/// Fills an object supplied by the caller, so derived support objects such as the PvP one can
	/// be filled the same way.
	/// </summary>
	public static void MakeSupportData(CharaBehavior supportChara, ref SupportData setMind) {
		setMind.init();
		setMind._isActive = true;
		MindParam param = supportChara._battleParamInfo.mind;
		setMind._supportTime = param.activeTime;
		setMind._supportChara = supportChara;
		setMind._atkLengthUpVal = param.atkLengthUpVal;
		setMind._moveSpeedVal = param.moveSpeedVal;
		setMind._criticalUpVal = param.criticalUpVal;
		setMind._atkUpPer = param.atkUpPer;
		setMind._defUpPer = param.defUpPer;
		setMind._defDamagePer = param.defDamagePer;
		setMind._atkDamagePer = param.atkDamagePer;
		setMind._atkSpeedVal = param.atkSpeedVal;
		setMind._paralyzeResistRate = param.paralyzeResistRate;
		setMind._poisonResistRate = param.poisonResistRate;
		setMind._sparkResistRate = param.sparkResistRate;
		setMind._blindResistRate = param.blindResistRate;
		setMind._slowResistRate = param.slowResistRate;
		setMind._skillBanResistRate = param.skillBanResistRate;
		setMind._mindBanResistRate = param.mindBanResistRate;
		setMind._allResistRate = param.allResistRate;
		setMind._isMultiHit = param.multiHit;
		setMind._isBarrierVoid = param.barrierVoid;
		setMind._atkMotionSpeed = param.atkMotionSpeed;
		//必中、回避は負の値ならフォースで上書き
		if(param.hitUpVal < 0){
			setMind._isForceHit	= true;
		}else{
			setMind._hitUpVal	= param.hitUpVal;
		}
		if(param.avoidUpVal < 0){
			setMind._isForceAvoid = true;
		}else {
			setMind._avoidUpVal	= param.avoidUpVal;
		}

		setMind._effectName = param.effectName;
		setMind._isDropManaAll = param.dropManaAll;
		setMind._regeneratePer = param.regeneratePer;
		setMind._regenerateVal = param.regenerateVal;
		setMind._regenerateInterval = param.regenerateInterval;
		// The counter starts at a full interval, so the first regeneration heal comes one interval
		// after the mind applies.
		setMind._regenerateCounter = param.regenerateInterval;
		setMind._substituteType = (SubstituteType)param.substituteType;
		setMind._range = param.range;
	}

	/// <summary>
	/// MakeSupportData
	/// 魔導書効果情報作成
	/// </summary>
	/// <param name="supportChara">支援者</param>
	public SupportData MakeSupportData(CharaBehavior supportChara)
	{
		// Returns null when the caster or its battle parameters are missing, which callers treat
		// as nothing to apply.
		if (supportChara == null) {
			return null;
		}
		if (supportChara._battleParamInfo == null) {
			return null;
		}
		SupportData supportData = new SupportData();
		CharaStatus.MakeSupportData(supportChara, ref supportData);
		return supportData;
	}

	/// <summary>
	/// 魔導書/PVP魔導書ステータスアイコン表示
	/// </summary>
	/// <param name="data">情報クラス</param>
	public void SetMindStatus(SupportData data) {
		// Queues one Mind-typed message per positive value or set flag in the snapshot.
		if (data == null) {
			return;
		}
		// 攻撃範囲
		if (data._atkLengthUpVal > 0) {
			SetBuffEffct(StatusMessage.eStatusType.AtkLengthUp, StatusMessage.eSkillType.Mind);
		}
		// 攻撃速度
		if (data._atkSpeedVal < 0.0f) {
			SetBuffEffct(StatusMessage.eStatusType.AtkSpeedUp, StatusMessage.eSkillType.Mind);
		}
		// 移動速度
		if (data._moveSpeedVal > 0.0f) {
			SetBuffEffct(StatusMessage.eStatusType.MoveSpeedUp, StatusMessage.eSkillType.Mind);
		}
		// 会心
		if (data._criticalUpVal > 0.0f) {
			SetBuffEffct(StatusMessage.eStatusType.CriticalRateUp, StatusMessage.eSkillType.Mind);
		}
		// 攻撃力
		if (data._atkUpPer > 0.0f) {
			SetBuffEffct(StatusMessage.eStatusType.AttackUp, StatusMessage.eSkillType.Mind);
		}
		// 防御力
		if (data._defUpPer > 0.0f) {
			SetBuffEffct(StatusMessage.eStatusType.GuardUp, StatusMessage.eSkillType.Mind);
		}
		// ダメージ軽減
		if (data._defDamagePer > 0.0f) {
			SetBuffEffct(StatusMessage.eStatusType.DefDamage, StatusMessage.eSkillType.Mind);
		}
		// 各状態異常耐性
		if (data._paralyzeResistRate > 0.0f) {
			SetBuffEffct(StatusMessage.eStatusType.StunResist, StatusMessage.eSkillType.Mind);
		}
		if (data._poisonResistRate > 0.0f) {
			SetBuffEffct(StatusMessage.eStatusType.PoisonResist, StatusMessage.eSkillType.Mind);
		}
		if (data._sparkResistRate > 0.0f) {
			SetBuffEffct(StatusMessage.eStatusType.PoisonResist, StatusMessage.eSkillType.Mind);
		}
		if (data._blindResistRate > 0.0f) {
			SetBuffEffct(StatusMessage.eStatusType.BlindResist, StatusMessage.eSkillType.Mind);
		}
		if (data._slowResistRate > 0.0f) {
			SetBuffEffct(StatusMessage.eStatusType.SlowResist, StatusMessage.eSkillType.Mind);
		}
		if (data._skillBanResistRate > 0.0f) {
			SetBuffEffct(StatusMessage.eStatusType.SkillBanResist, StatusMessage.eSkillType.Mind);
		}
		if (data._mindBanResistRate > 0.0f) {
			SetBuffEffct(StatusMessage.eStatusType.MindBanResist, StatusMessage.eSkillType.Mind);
		}
		if (data._allResistRate > 0.0f) {
			SetBuffEffct(StatusMessage.eStatusType.AllResist, StatusMessage.eSkillType.Mind);
		}
		// ステルス
		if (data._supportChara._battleParamInfo.mind.invisible) {
			SetBuffEffct(StatusMessage.eStatusType.Invisible, StatusMessage.eSkillType.Mind);
		}
		if (data._hitUpVal > 0.0f) {
			SetBuffEffct(StatusMessage.eStatusType.HitUp, StatusMessage.eSkillType.Mind);
		}
		if (data._avoidUpVal > 0.0f) {
			SetBuffEffct(StatusMessage.eStatusType.AvoidUp, StatusMessage.eSkillType.Mind);
		}
		if (data._isForceHit) {
			SetBuffEffct(StatusMessage.eStatusType.HitUp, StatusMessage.eSkillType.Mind);
		}
		if (data._isForceAvoid) {
			SetBuffEffct(StatusMessage.eStatusType.AvoidUp, StatusMessage.eSkillType.Mind);
		}
		if (data._isMultiHit) {
			SetBuffEffct(StatusMessage.eStatusType.MultiHit, StatusMessage.eSkillType.Mind);
		}
		if (data._isBarrierVoid) {
			SetBuffEffct(StatusMessage.eStatusType.BarrierAvoid, StatusMessage.eSkillType.Mind);
		}
		if (data._isDropManaAll) {
			SetBuffEffct(StatusMessage.eStatusType.DropManaAll, StatusMessage.eSkillType.Mind);
		}
		if ((data._regeneratePer > 0f) || (data._regenerateVal > 0)) {
			if (data._regenerateInterval > 0f) {
				SetBuffEffct(StatusMessage.eStatusType.Regenerate, StatusMessage.eSkillType.Mind);
			}
		}

		//PvPのみでしか設定できない条件
		if(BattleDataManager.battle.rule.isPVP){
			PVPAdditionMindParam.PVPSupportData paramA = data as PVPAdditionMindParam.PVPSupportData;

			// 会心
			if( data._criticalUpVal < 0.0f ){
				SetBuffEffct( StatusMessage.eStatusType.CriticalRateUp, StatusMessage.eSkillType.Mind );
			}
			// 攻撃力
			if( data._atkUpPer < 0.0f ){
				SetBuffEffct( StatusMessage.eStatusType.AttackDown, StatusMessage.eSkillType.Mind );
			}
			// 防御力
			if( data._defUpPer < 0.0f ){
				SetBuffEffct( StatusMessage.eStatusType.GuardDown, StatusMessage.eSkillType.Mind );
			}
			if( data._hitUpVal < 0.0f ){
				SetBuffEffct( StatusMessage.eStatusType.HitDown, StatusMessage.eSkillType.Mind );
			}
			if( data._avoidUpVal < 0.0f ){
				SetBuffEffct( StatusMessage.eStatusType.AvoidDown, StatusMessage.eSkillType.Mind );
			}
			// 移動速度
			if( paramA.moveSpeedVal > 0.0f ){
				SetBuffEffct( StatusMessage.eStatusType.MoveSpeedUp, StatusMessage.eSkillType.Mind );
			}
			if( paramA.moveSpeedVal < 0.0f ){
				SetBuffEffct( StatusMessage.eStatusType.MoveSpeedDown, StatusMessage.eSkillType.Mind );
			}
		}
	}

	/// <summary>
	/// SetPushPower
	/// 受けた吹っ飛ばし効果を設定
	/// </summary>
	/// <param name="pushPower">吹っ飛ばし時の力</param>
	/// <param name="setPushTime">吹っ飛ばし時の滞空時間</param>
	public void SetPushPower(float pushPower,float setPushTime )
	{
		// 吹っ飛ばし力がない
		if (Constants.IsBattleNearZero(pushPower)) {
			return;
		}
		if (_myBehavior._battleParamInfo.moveType == MOVE_TYPE.SHIP)
		{
			return;
		}
		if( _myBehavior._battleParamInfo.moveType == MOVE_TYPE.MAP_CHIP )
		{
			return;
		}

		// ヒットストップ中は無視
		if( _myBehavior._isHitStopping ){
			return;
		}

		_pushedPower							= pushPower;
		_pushedTime								= setPushTime;
		_myBehavior._charaParamInfo.isStateReq	= eCharaState.DamageL;
	}

	/// <summary>
	/// 攻撃モーション速度の変化量を取得
	/// </summary>
	/// <returns>変化量</returns>
	public float GetAttackMotionSpeed() {
		// Starts at 1 and adds only each source's excess above 1, e.g. skill 1.2, mind 1.1 and
		// ability 0.9 give 1 + 0.2 + 0.1 + 0 = 1.3.
		float rate = 1f;

		rate += UnityEngine.Mathf.Max(0, GetSkillAttackMotionSpeed() - 1f);
		rate += UnityEngine.Mathf.Max(0, GetMindAttackMotionSpeed() - 1f);
		rate += UnityEngine.Mathf.Max(0, _myBehavior._battleParamInfo.AbilityCalcAtkMotionSpeedVal() - 1f);

		return rate;
	}


	/// <summary>
	/// Drops pending and waiting messages without touching the counters.
	/// </summary>
	public void ClearBuffList() {
		_buffList.Clear();
		_messageQueue.Clear();
	}

	// ==================================================
	// 魔導書関連
	// ==================================================

	// 攻撃範囲の延長値を取得
	public int GetMindAtkLengthVal() {

		//PvPの場合はスキップ
		if(BattleDataManager.battle.rule.isPVP){
			// In PvP this returns 0 rather than asking the PvP parameters.
			return 0;
		}

		int atkLengthVal = 0;
		// Sums every active snapshot; the mind getters below follow the same pattern, skipping
		// inactive entries.
		foreach (var data in _partyMind) {
			if (data._isActive == false) {
				continue;
			}
			atkLengthVal += data._atkLengthUpVal;
		}
		return atkLengthVal;
	}

	// 攻撃速度の増加率の値を取得
	public float GetMindAtkSpeedVal() {

		//PvPの場合はスキップ
		if(BattleDataManager.battle.rule.isPVP){
			return 0f;
		}

		float atkSpeedVal = 0.0f;
		foreach (var data in _partyMind) {
			if (data._isActive == false) {
				continue;
			}
			atkSpeedVal += data._atkSpeedVal;
		}
		return atkSpeedVal;
	}

	// 移動速度の増加率の値を取得
	public float GetMindMoveSpeedVal() {

		//PvPの場合はスキップ
		if(BattleDataManager.battle.rule.isPVP){
			return 0f;
		}

		float moveSpeedVal = 0.0f;
		foreach (var data in _partyMind) {
			if (data._isActive == false) {
				continue;
			}
			moveSpeedVal += data._moveSpeedVal;
		}
		return moveSpeedVal;
	}
	// 会心の増加率（絶対値）の値を取得
	public float GetMindCriticalVal() {
		
		//PvPの場合は別の取得方法
		if(BattleDataManager.battle.rule.isPVP){
			return _myBehavior.pvpCharaAction.Param.AddMindParam.GetMindCriticalVal();
		}

		float criticalVal = 0f;
		foreach (var data in _partyMind) {
			if (data._isActive == false) {
				continue;
			}
			criticalVal += data._criticalUpVal;
		}
		return criticalVal;
	}

	// 攻撃力の増加率（％）の値を取得
	public float GetMindAtkPer() {
		
		//PvPの場合は別の取得方法
		if(BattleDataManager.battle.rule.isPVP){
			return _myBehavior.pvpCharaAction.Param.AddMindParam.GetMindAtkPer();
		}

		float atkPer = 0f;
		foreach (var data in _partyMind) {
			if (data._isActive == false) {
				continue;
			}
			atkPer += data._atkUpPer;
		}
		return atkPer;
	}

	// 防御力の増加率（％）の値を取得
	public float GetMindDefPer() {
		
		//PvPの場合は別の取得方法
		if(BattleDataManager.battle.rule.isPVP){
			return _myBehavior.pvpCharaAction.Param.AddMindParam.GetMindDefPer();
		}

		float defPer = 0f;
		foreach (var data in _partyMind) {
			if (data._isActive == false) {
				continue;
			}
			defPer += data._defUpPer;
		}

		return defPer;
	}


	// 被ダメージの倍率の値を取得
	public float GetMindDefDamagePer() {
		
		//PvPの場合は別の取得方法
		if(BattleDataManager.battle.rule.isPVP){
			return _myBehavior.pvpCharaAction.Param.AddMindParam.GetMindDefDamagePer();
		}

		// Starts at 1 and subtracts each active reduction, e.g. 0.2 and 0.1 give a multiplier of
		// 0.7.
		float defDamagePer = 1.0f;
		foreach (var data in _partyMind) {
			if (data._isActive == false) {
				continue;
			}
			defDamagePer -= data._defDamagePer;
		}

		return defDamagePer;
	}

	/// <summary>
	/// 最大の攻撃モーション速度の変化率を取得
	/// </summary>
	/// <returns>攻撃モーション速度の変化率</returns>
	public float GetMindAttackMotionSpeed() {
		
		//PvPの場合はスキップ
		if(BattleDataManager.battle.rule.isPVP){
			return 0f;
		}

		// Takes the largest active value instead of a sum; 0 when none is active.
		float motionSpeed = 0f;
		foreach (var data in _partyMind) {
			if (data._isActive == false) {
				continue;
			}
			if (data._atkMotionSpeed > motionSpeed) {
				motionSpeed = data._atkMotionSpeed;
			}
		}
		return motionSpeed;
	}

	// パライズ耐性の増加率の値を取得
	public float GetMindParalyzedResistRate() {

		//PvPの場合は別の方法で取得
		if(BattleDataManager.battle.rule.isPVP){
			// In PvP every resist getter returns the same combined all-resist value.
			return _myBehavior.pvpCharaAction.Param.AllResistRate(true,true,true);
		}

		float paralyzeResist = 0f;
		foreach (var data in _partyMind) {
			if (data._isActive == false) {
				continue;
			}
			// Negative rates are ignored, and an all-resist rate adds to each specific one, e.g.
			// 0.3 plus 0.2 gives 0.5.
			paralyzeResist += data._paralyzeResistRate > 0f ? data._paralyzeResistRate : 0f;
			paralyzeResist += data._allResistRate > 0f ? data._allResistRate : 0f;
		}
		return paralyzeResist;
	}

	// 毒耐性の増加率の値を取得
	public float GetMindPoisonResistRate() {

		//PvPの場合は別の方法で取得
		if(BattleDataManager.battle.rule.isPVP){
			return _myBehavior.pvpCharaAction.Param.AllResistRate(true,true,true);
		}

		float poisonResist = 0f;
		foreach (var data in _partyMind) {
			if (data._isActive == false) {
				continue;
			}
			poisonResist += data._poisonResistRate > 0f ? data._poisonResistRate : 0f;
			poisonResist += data._allResistRate > 0f ? data._allResistRate : 0f;
		}
		return poisonResist;
	}

	// 衝撃耐性の増加率の値を取得
	public float GetMindSparkResistRate() {

		//PvPの場合は別の方法で取得
		if (BattleDataManager.battle.rule.isPVP) {
			return _myBehavior.pvpCharaAction.Param.AllResistRate(true, true, true);
		}

		float poisonResist = 0f;
		foreach (var data in _partyMind) {
			if (data._isActive == false) {
				continue;
			}
			poisonResist += data._sparkResistRate > 0f ? data._sparkResistRate : 0f;
			poisonResist += data._allResistRate > 0f ? data._allResistRate : 0f;
		}
		return poisonResist;
	}

	// 盲目耐性の増加率の値を取得
	public float GetMindBlindResistRate() {
		
		//PvPの場合は別の方法で取得
		if(BattleDataManager.battle.rule.isPVP){
			return _myBehavior.pvpCharaAction.Param.AllResistRate(true,true,true);
		}

		float blindResist = 0f;
		foreach (var data in _partyMind) {
			if (data._isActive == false) {
				continue;
			}
			blindResist += data._blindResistRate > 0f ? data._blindResistRate : 0f;
			blindResist += data._allResistRate > 0f ? data._allResistRate : 0f;
		}
		return blindResist;
	}

	// 鈍足耐性の増加率の値を取得
	public float GetMindSlowResistRate() {
		
		//PvPの場合は別の方法で取得
		if(BattleDataManager.battle.rule.isPVP){
			return _myBehavior.pvpCharaAction.Param.AllResistRate(true,true,true);
		}

		float slowResist = 0f;
		foreach (var data in _partyMind) {
			if (data._isActive == false) {
				continue;
			}
			slowResist += data._slowResistRate > 0f ? data._slowResistRate : 0f;
			slowResist += data._allResistRate > 0f ? data._allResistRate : 0f;
		}
		return slowResist;
	}

	// スキル封印耐性の増加率の値を取得
	public float GetMindSBanResistRate() {
		
		//PvPの場合は別の方法で取得
		if(BattleDataManager.battle.rule.isPVP){
			return _myBehavior.pvpCharaAction.Param.AllResistRate(true,true,true);
		}

		float skillBanResist = 0f;
		foreach (var data in _partyMind) {
			if (data._isActive == false) {
				continue;
			}
			skillBanResist += data._skillBanResistRate > 0f ? data._skillBanResistRate : 0f;
			skillBanResist += data._allResistRate > 0f ? data._allResistRate : 0f;
		}
		return skillBanResist;
	}

	// 魔導書封印耐性の増加率の値を取得
	public float GetMindMBanResistRate() {
		
		//PvPの場合は別の方法で取得
		if(BattleDataManager.battle.rule.isPVP){
			return _myBehavior.pvpCharaAction.Param.AllResistRate(true,true,true);
		}

		float mindBanResist = 0f;
		foreach (var data in _partyMind) {
			if (data._isActive == false) {
				continue;
			}
			mindBanResist += data._mindBanResistRate > 0f ? data._mindBanResistRate : 0f;
			mindBanResist += data._allResistRate > 0f ? data._allResistRate : 0f;
		}
		return mindBanResist;
	}

	// 命中の増加量の値を取得
	public float GetMindHitVal() {
		
		//PvPの場合は別の取得方法
		if(BattleDataManager.battle.rule.isPVP){
			return _myBehavior.pvpCharaAction.Param.AddMindParam.GetMindHitVal();
		}

		float hitVal = 0f;
		foreach (var data in _partyMind) {
			if (data._isActive == false) {
				continue;
			}
			hitVal += data._hitUpVal;
		}
		return hitVal;
	}

	// 回避の増加量の値を取得
	public float GetMindAvoidVal() {
		
		//PvPの別の方法
		if(BattleDataManager.battle.rule.isPVP){
			return _myBehavior.pvpCharaAction.Param.AddMindParam.GetMindAvoidVal();
		}

		float avoidVal = 0f;
		foreach (var data in _partyMind) {
			if (data._isActive == false) {
				continue;
			}
			avoidVal += data._avoidUpVal;
		}
		return avoidVal;
	}

	// 多段ヒットを持っているか取得
	public bool IsMindExecMultiHit() {
		
		//PvP時のみ管理が違のでスキップ
		if(BattleDataManager.battle.rule.isPVP){
			return false;
		}

		bool isMultiHit = false;
		foreach (var data in _partyMind) {
			if (data._isActive == false) {
				continue;
			}
			if (data._isMultiHit) {
				isMultiHit = true;
				break;
			}
		}
		return isMultiHit;
	}

	// 必中になるか取得
	public bool IsMindExecForceHit() {
		
		//PvPの別のルール取得
		if(BattleDataManager.battle.rule.isPVP){
			return _myBehavior.pvpCharaAction.Param.AddMindParam.IsMindExecForceHit();
		}

		bool isForceHit = false;
		foreach (var data in _partyMind) {
			if (data._isActive == false) {
				continue;
			}
			if (data._isForceHit) {
				isForceHit = true;
				break;
			}
		}
		return isForceHit;
	}

	// 絶対回避になるか取得
	public bool IsMindExecForceAvoid(bool pvp_delcount = true) {

		//PvPの別の効果を検索
		if(BattleDataManager.battle.rule.isPVP){
			// A true PvP result returns at once; otherwise the local entries are still checked,
			// unlike the other PvP branches.
			if(_myBehavior.pvpCharaAction.Param.AddMindParam.IsMindExecForceAvoid(pvp_delcount)){
				return true;
			}
		}

		bool isForceAvoid = false;
		foreach (var data in _partyMind) {
			if (data._isActive == false) {
				continue;
			}
			if (data._isForceAvoid) {
				isForceAvoid = true;
				break;
			}
		}
		return isForceAvoid;
	}

	// バリア無効化能力を持っているか取得
	public bool IsMindExecBarrierVoid() {
		
		//PvPの別のルール取得
		if(BattleDataManager.battle.rule.isPVP){
			return _myBehavior.pvpCharaAction.Param.AddMindParam.IsMindExecBarrierVoid();
		}

		bool isBarrierVoid = false;
		foreach (var data in _partyMind) {
			if (data._isActive == false) {
				continue;
			}
			if (data._isBarrierVoid) {
				isBarrierVoid = true;
				break;
			}
		}
		return isBarrierVoid;
	}

	// 全マナドロップを持っているか取得
	public bool IsMindExecDropManaAll() {
		// No PvP branch: the local entries are always checked.
		bool isDropManaAll = false;
		foreach (var data in _partyMind) {
			if (data._isActive == false) {
				continue;
			}
			if (data._isDropManaAll) {
				isDropManaAll = true;
				break;
			}
		}
		return isDropManaAll;
	}


	// HP再生を持っているか取得
	public bool IsMindExecRegenerate() {
		
		//PvPの別のルールから取得
		if(BattleDataManager.battle.rule.isPVP){
			return _myBehavior.pvpCharaAction.Param.AddMindParam.IsMindExecRegenerate();
		}

		bool isMindRegenerate = false;
		foreach (var data in _partyMind) {
			if (data._isActive == false) {
				continue;
			}
			// Regeneration counts only with a positive interval and a positive percent or flat
			// amount.
			if (data._regenerateInterval > 0f) {
				if ((data._regeneratePer > 0f) || (data._regenerateVal > 0)) {
					isMindRegenerate = true;
					break;
				}
			}
		}
		return isMindRegenerate;
	}

	/// <summary>
	/// 魔導書 HP再生を行う。
	/// </summary>
	public void ExecRegenerate() {
		
		//PvPの場合は魔導書の再生スキップ
		if(BattleDataManager.battle.rule.isPVP){
			return;
		}

		foreach (var data in _partyMind) {
			if (data._isActive == false) {
				continue;
			}
			// Each active entry keeps its own countdown; a percent heal wins over a flat one, e.g.
			// an interval of 5 heals at 5, 10, 15 seconds of battle time.
			if ((data._regeneratePer <= 0f) && (data._regenerateVal <= 0f)) {
				continue;
			}

			// カウントの間隔が到達まで待機する
			data._regenerateCounter -= BattleManagerCommon.GetDeltaTime();
			if (data._regenerateCounter > 0f) {
				continue;
			}
			if (data._regeneratePer > 0f) {
				_myBehavior._attackInfo.HealPer(data._regeneratePer);
			} else if (data._regenerateVal > 0) {
				_myBehavior._attackInfo.Heal(data._regenerateVal);
			}
			// カウントをセットしなおす
			data._regenerateCounter = data._regenerateInterval;
		}
	}

	public CharaBehavior GetMindExecSubstitute() {
		
		//PvPの場合はスキップ
		if(BattleDataManager.battle.rule.isPVP){
			return null;
		}

		// The first active entry with a substitution type decides the result: SELF returns the
		// caster when it is within range on the ground, OTHER picks a random other living player
		// within range, and anything else gives null.
		CharaBehavior selfChara = null;
		foreach (var data in _partyMind) {
			if (data._isActive == false) {
				continue;
			}
			var type = data._substituteType;
			if (type == SubstituteType.NONE) {
				continue;
			}
			// Entries whose caster object is disabled are skipped, so the next entry may decide.
			if (data._supportChara.isActiveAndEnabled == false) {
				continue;
			}
			if (type == SubstituteType.SELF) {
				CharaBehavior chara = data._supportChara;
				// 範囲内の場合のみ肩代わりする
				UnityEngine.Vector3 v = GroundManager.GetGroundPos(chara._transform.position) - GroundManager.GetGroundPos(_myBehavior.transform.position);
				if (v.magnitude < data._range) {
					selfChara = chara;
				}
				break;
			} else if (type == SubstituteType.OTHER) {
				CharaBehavior continuedChara = null;
				// 自分以外でalive状態にあるキャラがいたら対象とする
				UnityEngine.Vector3 selfPos = GroundManager.GetGroundPos(_myBehavior.transform.position);
				// Candidates are living, active players other than this character whose ground
				// distance is below the range; one is picked uniformly at random.
				var charas = CharaManager.Search(eCharaType.PLAYER, TagMove.Chara, TagStatus.AliveActive).Where(chara => {
					if (chara == _myBehavior) {
						return false;
					}
					UnityEngine.Vector3 v = GroundManager.GetGroundPos(chara._transform.position) - selfPos;
					if (v.magnitude >= data._range) {
						return false;
					}
					return true;
				});
				if (charas.Count() > 0) {
					int rndIdx = UnityEngine.Random.Range(0, charas.Count());
					continuedChara = charas.ElementAt(rndIdx);
				}
				selfChara = continuedChara;
				break;
			}
		}
		return selfChara;
	}

	/// <summary>
	/// アクティブな魔導書の肩代わり状態を取得する
	/// </summary>
	/// <returns>アクティブなSubstituteTypeを返却する</returns>
	private SubstituteType IsActiveMindExecSubstitute() {
		
		//PvPの場合はスキップ
		if(BattleDataManager.battle.rule.isPVP){
			return SubstituteType.NONE;
		}

		// SELF counts only when this character is the caster, so only the caster shows the self
		// effect; the first entry with a type decides.
		SubstituteType type = SubstituteType.NONE;
		foreach (var data in _partyMind) {
			if (data._isActive == false) {
				continue;
			}
			SubstituteType s_type = data._substituteType;
			if (s_type == SubstituteType.NONE) {
				continue;
			}
			if (s_type == SubstituteType.SELF) {
				CharaBehavior chara = data._supportChara;
				if (chara == _myBehavior) {
					type = s_type;
				}
				break;
			} else if (s_type == SubstituteType.OTHER) {
				type = s_type;
				break;
			}
		}
		return type;
	}

	// プレイヤーキャラのスキルに攻撃力上昇効果があるか
	public float	GetSkillAtkVal() {
		// Sums each active caster's non-negative value times its captured chain bonus, then
		// subtracts the DebuffData total, e.g. 0.2 × 1.5 = 0.3 minus 0.1 gives 0.2.
		float atkVal = 0f;
		foreach (var data in _partySkill) {
			if ( !IsExecSkillParam(data) ) {
				continue;
			}
			if (data._supportChara._battleParamInfo.skill.atkUpVal < 0.0f) {
				continue;
			}
			atkVal += data._supportChara._battleParamInfo.skill.atkUpVal * data._chainBonus;
		}
		return (atkVal - _debuffAtkVal);
	}
	// プレイヤーキャラのスキルに攻撃力上昇効果があるか
	public float	GetSkillAtkPer() {
		float atkVal = 0f;
		foreach (var data in _partySkill) {
			if ( !IsExecSkillParam(data) ) {
				continue;
			}
			if (data._supportChara._battleParamInfo.skill.atkUpPer < 0.0f) {
				continue;
			}
			atkVal += (data._supportChara._battleParamInfo.skill.atkUpPer * data._chainBonus);
		}
		return (atkVal - _debuffAtkPer);
	}
	// プレイヤーキャラのスキルに防御力上昇効果があるか
	public float	GetSkillDefVal() {
		float defVal = 0f;
		foreach (var data in _partySkill) {
			if ( !IsExecSkillParam(data) ) {
				continue;
			}
			if (data._supportChara._battleParamInfo.skill.defUpVal < 0.0f) {
				continue;
			}
			defVal += data._supportChara._battleParamInfo.skill.defUpVal * data._chainBonus;
		}
		return (defVal - _debuffDefVal);
	}

	// プレイヤーキャラのスキルに防御力上昇効果があるか
	public float	GetSkillDefPer() {
		float defVal = 0f;
		foreach (var data in _partySkill) {
			if ( !IsExecSkillParam(data) ) {
				continue;
			}
			if (data._supportChara._battleParamInfo.skill.defUpPer < 0.0f) {
				continue;
			}
			defVal += (data._supportChara._battleParamInfo.skill.defUpPer * data._chainBonus);
		}
		// Results within the near-zero tolerance snap to 0 so tiny float leftovers do not show an
		// icon.
		float retVal = defVal - _debuffDefPer;
		if (Constants.IsBattleNearZero(retVal)) {
			return 0f;
		}
		return retVal;
	}

	// プレイヤーキャラのスキルに移動速度増減効果があるか
	public float GetSkillMoveSpeedVal() {
		// Movement speed is summed without the chain bonus.
		float moveSpeedVal = 0.0f;
		foreach (var data in _partySkill) {
			if ( !IsExecSkillParam(data) ) {
				continue;
			}
			if (data._supportChara._battleParamInfo.skill.moveSpeedVal < 0.0f) {
				continue;
			}
			moveSpeedVal += data._supportChara._battleParamInfo.skill.moveSpeedVal;
		}
		return moveSpeedVal;
	}

	// プレイヤーキャラのスキルに攻撃速度増減効果があるか
	public float	GetSkillAtkSpeedVal() {
		// Negative values are kept here, since a negative attack-speed value means a faster
		// attack.
		float atkSpeedVal = 0.0f;
		foreach (var data in _partySkill) {
			if ( !IsExecSkillParam(data) ) {
				continue;
			}
			atkSpeedVal += data._supportChara._battleParamInfo.skill.atkSpeedVal;
		}
		return atkSpeedVal;
	}

	// プレイヤーキャラのスキルに会心上昇効果があるか
	public float GetSkillCriticalVal() {
		float criticalVal = 0.0f;
		foreach (var data in _partySkill) {
			if ( !IsExecSkillParam(data) ) {
				continue;
			}
			if (data._supportChara._battleParamInfo.skill.criticalUpVal < 0.0f) {
				continue;
			}
			criticalVal += data._supportChara._battleParamInfo.skill.criticalUpVal * data._chainBonus;
		}
		return criticalVal;
	}

	// プレイヤーキャラのスキルにダメージ軽減効果があるか
	public float GetSkillDefDamagePer() {
		// Starts at 1 and subtracts each reduction scaled by its chain bonus, e.g. 0.2 × 1.5 gives
		// 0.7.
		float defDamagePer = 1.0f;
		foreach (var data in _partySkill) {
			if ( !IsExecSkillParam(data) ) {
				continue;
			}
			if (data._supportChara._battleParamInfo.skill.defDamagePer < 0.0f) {
				continue;
			}
			defDamagePer -= data._supportChara._battleParamInfo.skill.defDamagePer * data._chainBonus;
		}
		return defDamagePer;
	}
	
	// プレイヤーキャラのスキルに命中アップ効果があるか
	public float GetSkillHitVal() {
		float hitVal = 0.0f;
		foreach (var data in _partySkill) {
			if ( !IsExecSkillParam(data) ) {
				continue;
			}
			if (data._supportChara._battleParamInfo.skill.hitUpVal < 0.0f) {
				continue;
			}
			hitVal += data._supportChara._battleParamInfo.skill.hitUpVal * data._chainBonus;
		}
		return hitVal;
	}

	// プレイヤーキャラのスキルに絶対命中効果があるか
	public bool IsSkillExecForceHit() {
		bool isForceHit = false;
		foreach (var data in _partySkill) {
			if ( !IsExecSkillParam(data) ) {
				continue;
			}
			if (data._supportChara._battleParamInfo.skill.forceHit == false) {
				continue;
			}
			isForceHit = true;
			break;
		}
		return isForceHit;
	}	
	// プレイヤーキャラのスキルに回避アップ効果があるか
	public float GetSkillAvoidVal() {
		float avoidVal = 0.0f;
		foreach (var data in _partySkill) {
			if ( !IsExecSkillParam(data) ) {
				continue;
			}
			if (data._supportChara._battleParamInfo.skill.avoidUpVal < 0.0f) {
				continue;
			}
			avoidVal += data._supportChara._battleParamInfo.skill.avoidUpVal * data._chainBonus;
		}
		return avoidVal;
	}

	// プレイヤーキャラのスキルに攻撃モーション速度アップ効果があるか
	public float GetSkillAttackMotionSpeed() {
		// Motion speed is summed without the chain bonus.
		float atkMotionSpeed = 0.0f;
		foreach (var data in _partySkill) {
			if ( !IsExecSkillParam(data) ) {
				continue;
			}
			if (data._supportChara._battleParamInfo.skill.atkMotionSpeed < 0.0f) {
				continue;
			}
			atkMotionSpeed += data._supportChara._battleParamInfo.skill.atkMotionSpeed;
		}
		return atkMotionSpeed;
	}

	// プレイヤーキャラのスキルに絶対回避効果があるか
	public bool IsSkillExecForceAvoid() {
		bool isForceAvoid = false;
		foreach (var data in _partySkill) {
			if ( !IsExecSkillParam(data) ) {
				continue;
			}
			if (data._supportChara._battleParamInfo.skill.forceAvoid == false) {
				continue;
			}
			isForceAvoid = true;
			break;
		}
		return isForceAvoid;
	}

	// プレイヤーキャラのスキルにパライズ耐性効果があるか
	public float GetSkillParalyzedResistRate() {

		float paralyzeResistRate = 0.0f;
		foreach (var data in _partySkill) {
			if ( !IsExecSkillParam(data) ) {
				continue;
			}
			// Each resist adds the specific and the all-resist rate, each scaled by the chain
			// bonus and ignored when not positive.
			paralyzeResistRate += data._supportChara._battleParamInfo.skill.paralyzeResistRate > 0.0f ? data._supportChara._battleParamInfo.skill.paralyzeResistRate * data._chainBonus : 0.0f;
			paralyzeResistRate += data._supportChara._battleParamInfo.skill.allResistRate > 0.0f ? data._supportChara._battleParamInfo.skill.allResistRate * data._chainBonus : 0.0f;
		}
		return paralyzeResistRate;
	}

	// プレイヤーキャラのスキルに毒耐性効果があるか
	public float GetSkillPoisonResistRate() {
		float poisonResistRate = 0.0f;
		foreach (var data in _partySkill) {
			if ( !IsExecSkillParam(data) ) {
				continue;
			}
			poisonResistRate += data._supportChara._battleParamInfo.skill.poisonResistRate > 0.0f ? data._supportChara._battleParamInfo.skill.poisonResistRate * data._chainBonus : 0.0f;
			poisonResistRate += data._supportChara._battleParamInfo.skill.allResistRate > 0.0f ? data._supportChara._battleParamInfo.skill.allResistRate * data._chainBonus : 0.0f;
		}
		return poisonResistRate;
	}

	// プレイヤーキャラのスキルに衝撃耐性効果があるか
	public float GetSkillSparkResistRate() {
		float poisonResistRate = 0.0f;
		foreach (var data in _partySkill) {
			if (!IsExecSkillParam(data)) {
				continue;
			}
			poisonResistRate += data._supportChara._battleParamInfo.skill.sparkResistRate > 0.0f ? data._supportChara._battleParamInfo.skill.sparkResistRate * data._chainBonus : 0.0f;
			poisonResistRate += data._supportChara._battleParamInfo.skill.allResistRate > 0.0f ? data._supportChara._battleParamInfo.skill.allResistRate * data._chainBonus : 0.0f;
		}
		return poisonResistRate;
	}

	// プレイヤーキャラのスキルに盲目耐性効果があるか
	public float GetSkillBlindResistRate() {
		float blindResistRate = 0.0f;
		foreach (var data in _partySkill) {
			if ( !IsExecSkillParam(data) ) {
				continue;
			}
			blindResistRate += data._supportChara._battleParamInfo.skill.blindResistRate > 0.0f ? data._supportChara._battleParamInfo.skill.blindResistRate * data._chainBonus : 0.0f;
			blindResistRate += data._supportChara._battleParamInfo.skill.allResistRate > 0.0f ? data._supportChara._battleParamInfo.skill.allResistRate * data._chainBonus : 0.0f;
		}
		return blindResistRate;
	}

	// プレイヤーキャラのスキルに鈍足耐性効果があるか
	public float GetSkillSlowResistRate() {
		float slowResistRate = 0.0f;
		foreach (var data in _partySkill) {
			if ( !IsExecSkillParam(data) ) {
				continue;
			}
			slowResistRate += data._supportChara._battleParamInfo.skill.slowResistRate > 0.0f ? data._supportChara._battleParamInfo.skill.slowResistRate * data._chainBonus : 0.0f;
			slowResistRate += data._supportChara._battleParamInfo.skill.allResistRate > 0.0f ? data._supportChara._battleParamInfo.skill.allResistRate * data._chainBonus : 0.0f;
		}
		return slowResistRate;
	}

	// プレイヤーキャラのスキルにスキル封印耐性効果があるか
	public float GetSkillSBanResistRate() {
		float skillBanResistRate = 0.0f;
		foreach (var data in _partySkill) {
			if ( !IsExecSkillParam(data) ) {
				continue;
			}
			skillBanResistRate += data._supportChara._battleParamInfo.skill.skillBanResistRate > 0.0f ? data._supportChara._battleParamInfo.skill.skillBanResistRate * data._chainBonus : 0.0f;
			skillBanResistRate += data._supportChara._battleParamInfo.skill.allResistRate > 0.0f ? data._supportChara._battleParamInfo.skill.allResistRate * data._chainBonus : 0.0f;
		}
		return skillBanResistRate;
	}

	// プレイヤーキャラのスキルに魔導書封印耐性効果があるか
	public float GetSkillMBanResistRate() {
		float mindBanResistRate = 0.0f;
		foreach (var data in _partySkill) {
			if ( !IsExecSkillParam(data) ) {
				continue;
			}
			mindBanResistRate += data._supportChara._battleParamInfo.skill.mindBanResistRate > 0.0f ? data._supportChara._battleParamInfo.skill.mindBanResistRate * data._chainBonus : 0.0f;
			mindBanResistRate += data._supportChara._battleParamInfo.skill.allResistRate > 0.0f ? data._supportChara._battleParamInfo.skill.allResistRate * data._chainBonus : 0.0f;
		}
		return mindBanResistRate;
	}

	// プレイヤーキャラのスキルにノックバック耐性効果があるか
	public bool GetSkillBlowResist() {
		foreach (var data in _partySkill) {
			if ( !IsExecSkillParam(data) ) {
				continue;
			}

			if (data._supportChara._battleParamInfo.skill.blowResist) {
				return true;
			}
		}
		return false;
	}


	/// <summary>
	/// An entry counts only while active, with time left and with caster parameters present.
	/// </summary>
	private bool IsExecSkillParam(BuffSkillData data) {
		if (data._isActive == false) {
			return false;
		}
		if (data._supportTime <= 0.0f) {
			return false;
		}
		if (data._supportChara._battleParamInfo == null) {
			return false;
		}
		return true;
	}

	// プレイヤーキャラのスキルにパレットチェンジするものがあるか
	public bool IsExecSkillStatusUp() {
		//4ノンタゲ以外は弾く
		if(_myBehavior._battleParamInfo.skill.id != 14){
			return false;
		}

		// フルチャージ発動者のみ有効
		foreach (var data in _partySkill) {
			if (data._supportChara != _myBehavior) {
				continue;
			}
			if (data._isActive == false) {
				return false;
			}
			if (data._supportTime <= 0.0f) {
				return false;
			}
			if (data._supportChara._battleParamInfo == null) {
				return false;
			}
			return true;
		}
		return false;
	}

	// デバフスキルの攻撃力ダウン値の取得
	public float	GetSkillDebuffAtkVal() {
		// Sums active party-skill debuffs; unlike the buff getters, no chain bonus is applied.
		float atkVal = 0f;
		foreach (var data in _partyDebuffSkill) {
			if (data._isActive == false) {
				continue;
			}
			atkVal += data._atkDownVal;
		}
		return atkVal;
	}
	// デバフスキルの防御力ダウン値の取得
	public float	GetSkillDebuffDefVal() {
		float defVal = 0f;
		foreach (var data in _partyDebuffSkill) {
			if (data._isActive == false) {
				continue;
			}
			defVal += data._defDownVal;
		}

		return defVal;
	}
	// デバフスキルの命中力低下の取得
	public float	GetSkillDebuffHitVal() {
		float hitVal = 0f;
		foreach (var data in _partyDebuffSkill) {
			if (data._isActive == false) {
				continue;
			}
			hitVal += data._hitDownVal;
		}
		return hitVal;
	}
	// デバフスキルの回避力低下の取得
	public float	GetSkillDebuffAvoidVal() {
		float avoidVal = 0f;
		foreach (var data in _partyDebuffSkill) {
			if (data._isActive == false) {
				continue;
			}
			avoidVal += data._avoidDownVal;
		}
		return avoidVal;
	}

	// デバフスキルの絶対命中を持っているかを取得
	public bool GetSkillDebuffForceHit() {
		bool isForceHit = false;
		foreach (var data in _partyDebuffSkill) {
			if (data._isActive == false) {
				continue;
			}
			if (data._isForceHit == false) {
				continue;
			}
			isForceHit = true;
			break;
		}
		return isForceHit;
	}
	// デバフスキルの絶対回避を持っているかを取得
	public bool GetSkillDebuffForceAvoid() {
		bool isForceAvoid = false;
		foreach (var data in _partyDebuffSkill) {
			if (data._isActive == false) {
				continue;
			}
			if (data._isForceAvoid == false) {
				continue;
			}
			isForceAvoid = true;
			break;
		}
		return isForceAvoid;
	}
}
