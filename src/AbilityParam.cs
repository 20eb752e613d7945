/*
 * Holds the numbers and flags for one ability: stat raises and cuts, resistances, status-effect
 * chances and reductions, and barrier and skill settings, plus its activation condition and
 * per-battle tracking state. Both constructors run Init first, so every new instance starts
 * inactive, with zeroed counters and timers and skill type Ability. The copy constructor then
 * overwrites fields from a source instance one assignment at a time. Init can later reset just the
 * tracking state. CalcBuffCount reports how many of ten raising stats are set. InitNoUseShipParam
 * blanks the resistance, status and skill groups but leaves attack, defense, HP, speed, heal, mana
 * and barrier type and damage values as they are.
 */
using UnityEngine;


using Battle.UI;

public class AbilityParam
{
	/// <summary>
	/// Copied by the copy constructor; neither Init nor InitNoUseShipParam changes it, so the id
	/// survives every reset.
	/// </summary>
	public int abilityID;
	public float atkUpVal;
	public float atkUpPer;
	public float atkDownVal;
	public float atkDownPer;
	public float defUpPer;
	public float defUpVal;
	public float defDownVal;
	public float defDownPer;
	public float moveSpeedVal;
	public float moveSpeedDownVal;
	public float atkSpeedVal;
	public float hitUpVal;
	public float hitDownVal;
	public float avoidUpVal;
	public float avoidDownVal;
	public float criticalUpVal;
	public float criticalDownVal;
	public float criticalDamageUpPer;
	public float criticalDamageDownPer;
	public float atkMotionSpeedVal;
	public float defDamageRate;
	public float addGuardRate;
	public float hpUpPer;
	public int hpUpVal;
	public float paralyzeResistRate;
	public float poisonResistRate;
	public float sparkResistRate;
	public float blindResistRate;
	public float slowResistRate;
	public float skillBanResistRate;
	public float mindBanResistRate;
	public float healBanResistRate;
	public float allResistRate;
	public float moveGaugeResistRate;
	public float atkDownResistRate;
	public float defDownResistRate;
	public float avoidDownResistRate;
	public float debuffResistRate;
	public float shadowCloningResistRate;
	public float poisonReduction;
	public int poisonReductionVal;
	public float blindReduction;
	public float slowReduction;
	public float timeReduction;
	public float poisonTimeReduction;
	public float sparkReduction;
	public int sparkReductionVal;
	public float sparkTimeReduction;
	public float blindTimeReduction;
	public float slowTimeReduction;
	public float paralyzeTimeReduction;
	public float skillBanTimeReduction;
	public float mindBanTimeReduction;
	public bool shootDamageSResist;		// 射撃ダメージ半減
	public bool blowResist;				// ノックバック無効
	public bool invisible;				// 不可視
	public float shadowCloningRate;		// 分身効果
	public bool multiHit;				// 溜まったダメージ×５
	public float blowPower;				// ノックバック延長
	public bool barrierVoid;			// バリア貫通
	public float paralyzeRate;
	public float poisonRate;
	public float poisonDamageRate;
	public int poisonDamageValue;
	public float sparkRate;
	public float sparkDamageRate;
	public int sparkDamageValue;
	public float blindRate;
	public float blindSetRate;
	/// <summary>
	/// This is the only field here with a non-zero starting value. The initializer sets 1 before
	/// any constructor body runs, and InitNoUseShipParam restores 1 rather than 0, so it reads as 1
	/// unless an ability sets another value.
	/// </summary>
	public float blindSetRatePer = 1f;
	public float slowRate;
	public float slowSetRate;
	public float healDown;
	public float healDownRate;
	public float resistDown;
	public float resistDownRate;
	public float atkSpeedDownRate;
	public float skillBanRate;
	public float mindBanRate;
	public float healBanRate;
	public float skillDamageRate;
	public float skillTime;		// スキル時間
	public int skillCost;		// スキルコスト
	public float healPer;
	public int healVal;
	public float regeneratePer;
	public float intervalTime;
	public int manaStartUpVal;
	public float manaGetRate;
	public float guardCutRate;
	public float shipHealPer;
	public float shipManaTime;
	/// <summary>
	/// Enum fields start at their zero value until assigned; the copy constructor carries both
	/// barrier enums over.
	/// </summary>
	public eBarrierActiveType barrierActiveType;
	public eBarrierType barrierType;
	public float barrierDamagePer;
	public int barrierDamageVal;
	public int barrierCount;
	public float treasureUpPer;
	public string dispName;	// 表示名
	public float skillUpPer;	// スキルアップ

	//============================================================
	// 発動条件
	//============================================================
	public int conditionID;
	/// <summary>
	/// The condition values are copied as they are by the copy constructor and are never touched by
	/// Init, so they survive resets of the tracking state below.
	/// </summary>
	public int conditionInt;
	public float conditionFloat;
	public string conditionString;

	//============================================================
	// 発動条件管理用
	//============================================================
	public bool isActive;
	/// <summary>
	/// The copy constructor shares this same object with the source rather than cloning it. Only a
	/// full Init, with isAllClear true, sets it back to null.
	/// </summary>
	public CharaBehavior anotherChara;
	/// <summary>
	/// Every Init call sets this to 0, whatever isAllClear is; the copy constructor takes the
	/// source's value.
	/// </summary>
	public int counter;	// カウンター
	public int paramAddMax;	// AbilityParamの加算可能回数数値用
	/// <summary>
	/// Unlike paramAddMax, this is not copied. A copy therefore keeps the source's limit but starts
	/// its own count at 0, left there by the Init call in the constructor.
	/// </summary>
	public int paramAddCounter;	// AbilityParamの加算されている回数

	//============================================================
	// アビリティコンプ
	//============================================================
	public int activatedAll;
	public int activatedStory;
	public int activatedChallenge;
	public int activatedChara;
	public int activatedEvent;
	public int activatedArena;
	public int activatedMulti;
	public int activatedSeiha;
	public int ActivatedSeihaVs;

	public float targetDefDownPer;	// 対象防御力ダウン割合
	public float targetDefDownVal;	// 対象防御力ダウン値
	public float criticalDamageDown;// クリティカル時ダメージダウン割合
	public float damageDown;		// クリティカル以外ダメージダウン割合
	public float criticalAvoid;		// クリティカル回避
	public float PVPSupportTime;	// PVPサポートの時間
	public float probability;		// 確率
	public float guardVoid;			// ガード率無視
	public float defVoid;			// DEF無視（ソードスタブ専用）
	public bool shadowCloningVoid;	// 分身効果無視
	public bool removeBuff;			// バフ効果消し
	public float reducedMoveGauge;	// MoveGauge短縮
	public int dropCore;			// 中破状態で落とすコアの数
	public float reStateAbnormal;	// 状態異常時の回復割合
	public float reStateDebuff;		// デバフ時の回復割合
	public float barrierRatePer;	// バリアの割合の確率
	public float barrierRateVal;	// バリアの実数値の確率
	public bool barrierUnbreakable;	// 次の攻撃からはバリアが破壊されない
	public float skillDamageCut;	// 被スキルダメージ減少
	public float splashRangeChange;	// スプラッシュの範囲が変わる（合体攻撃の時のみ有効）
	public float splashRangeDamageRate;	// スプラッシュの範囲
	public int reflectDamageValue;	// 反射ダメージ
	public float reflectDamageRate;	// 反射ダメージ割合
	public float debufRateNormal;	// 通常攻撃に対するデバフ耐性
	public float debufRateSkill;	// スキルに対するデバフ耐性
	public bool unControl;			// 行動に影響のでる根治不能なデバフを受けない
	public int numberOfCore;		// 残コア数
	public float counterAtkRate;	// 反撃ダメージ割合
	public int machineSize;			// 機体のサイズ 1:大 2:中 3:小
	public int jobType;				// 機体のジョブ 0:攻 1:守
	public int flyingType;			// 機体の移動タイプ 1:陸 2:飛
	public int reducedDamageValue;	// ダメージの短縮（実数）
	public float reducedDamageRate;	// ダメージの短縮（割合）
	public float gutsHpRate;		// HP一定割合以下になったら短縮効果を消す
	public int reducedMindTime;		// 切り札発動時間短縮（実数）
	public int mindTimeLonger;		// 切り札発動時間延長（実数）
	public float addCrossComboDamageRate;	// 合体攻撃ダメージMAX時増加
	/// <summary>
	/// A full Init sets this to Ability, so fresh instances default to it until it is assigned or
	/// copied from a source.
	/// </summary>
	public StatusMessage.eSkillType skillType;

	/// <summary>
	/// Every Init call zeroes timer and timeLimit, and the copy constructor does not copy them, so
	/// a copy begins with both at 0.
	/// </summary>
	public float timer;
	public float timeLimit;	// カウンター攻撃無効 300F
	public bool counterAttackVoid;
	public float reducedDamageVoid;	// 被ダメ無効 1回限り
	public int wideAttackRange;		// ワイド攻撃の範囲
	public float breakDamageHpPer;
	public float breakMaxHpPer;
	public float abnormalRate;
	public int absoluteAvoid;
	public int absoluteHit;
	
	public AbilityParam()
	{
		// With its default full clear, Init also sets anotherChara to null and skillType to
		// Ability.
		Init();
	}

	// パラメータをコピーする場合に使う
	public AbilityParam(AbilityParam ap)
	{
		// Init runs first, so tracking fields not copied below, such as paramAddCounter, timer and
		// timeLimit, are 0 in the new instance. Fields that Init sets and that are copied below,
		// such as isActive, counter, anotherChara and skillType, end up with the source's values.
		Init();

		// After these assignments the numbers and flags are independent of the source.
		// conditionString, dispName and anotherChara refer to the same objects as the source.
		atkUpPer = ap.atkUpPer;
		atkUpVal = ap.atkUpVal;
		atkDownVal = ap.atkDownVal;
		atkDownPer = ap.atkDownPer;
		defUpPer = ap.defUpPer;
		defUpVal = ap.defUpVal;
		defDownVal = ap.defDownVal;
		defDownPer = ap.defDownPer;
		moveSpeedVal = ap.moveSpeedVal;
		moveSpeedDownVal = ap.moveSpeedDownVal;
		hitUpVal = ap.hitUpVal;
		hitDownVal = ap.hitDownVal;
		avoidUpVal = ap.avoidUpVal;
		avoidDownVal = ap.avoidDownVal;
		criticalUpVal = ap.criticalUpVal;
		criticalDownVal = ap.criticalDownVal;
		criticalDamageUpPer = ap.criticalDamageUpPer;
		criticalDamageDownPer = ap.criticalDamageDownPer;
		atkSpeedVal = ap.atkSpeedVal;
		atkMotionSpeedVal = ap.atkMotionSpeedVal;
		defDamageRate = ap.defDamageRate;
		addGuardRate = ap.addGuardRate;
		hpUpPer = ap.hpUpPer;
		hpUpVal = ap.hpUpVal;
		paralyzeResistRate = ap.paralyzeResistRate;
		poisonResistRate = ap.poisonResistRate;
		poisonDamageRate = ap.poisonDamageRate;
		poisonDamageValue = ap.poisonDamageValue;
		sparkResistRate = ap.sparkResistRate;
		sparkDamageRate = ap.sparkDamageRate;
		sparkDamageValue = ap.sparkDamageValue;
		slowResistRate = ap.slowResistRate;
		skillBanResistRate = ap.skillBanResistRate;
		mindBanResistRate = ap.mindBanResistRate;
		healBanResistRate = ap.healBanResistRate;
		allResistRate = ap.allResistRate;
		moveGaugeResistRate = ap.moveGaugeResistRate;
		blindResistRate = ap.blindResistRate;
		atkDownResistRate = ap.atkDownResistRate;
		defDownResistRate = ap.defDownResistRate;
		avoidDownResistRate = ap.avoidDownResistRate;
		debuffResistRate = ap.debuffResistRate;
		shadowCloningResistRate = ap.shadowCloningResistRate;		
		poisonReduction = ap.poisonReduction;
		poisonReductionVal = ap.poisonReductionVal;
		sparkReduction = ap.sparkReduction;
		sparkReductionVal = ap.sparkReductionVal;
		blindReduction = ap.blindReduction;
		slowReduction = ap.slowReduction;
		timeReduction = ap.timeReduction;
		poisonTimeReduction = ap.poisonTimeReduction;
		sparkTimeReduction = ap.sparkTimeReduction;
		blindTimeReduction = ap.blindTimeReduction;
		slowTimeReduction = ap.slowTimeReduction;
		paralyzeTimeReduction = ap.paralyzeTimeReduction;
		skillBanTimeReduction = ap.skillBanTimeReduction;
		mindBanTimeReduction = ap.mindBanTimeReduction;
		shootDamageSResist = ap.shootDamageSResist;
		blowResist = ap.blowResist;
		invisible = ap.invisible;
		shadowCloningRate = ap.shadowCloningRate;
		paralyzeRate = ap.paralyzeRate;
		poisonRate = ap.poisonRate;
		sparkRate = ap.sparkRate;
		blindRate = ap.blindRate;
		blindSetRate = ap.blindSetRate;
		blindSetRatePer = ap.blindSetRatePer;
		slowRate = ap.slowRate;
		slowSetRate = ap.slowSetRate;
		atkSpeedDownRate = ap.atkSpeedDownRate;
		skillBanRate = ap.skillBanRate;
		mindBanRate = ap.mindBanRate;
		healBanRate = ap.healBanRate;
		multiHit = ap.multiHit;
		blowPower = ap.blowPower;
		barrierVoid = ap.barrierVoid;
		skillDamageRate = ap.skillDamageRate;
		skillTime = ap.skillTime;
		skillCost = ap.skillCost;
		healPer = ap.healPer;
		healVal = ap.healVal;
		regeneratePer = ap.regeneratePer;
		intervalTime = ap.intervalTime;
		manaStartUpVal = ap.manaStartUpVal;
		manaGetRate = ap.manaGetRate;
		guardCutRate = ap.guardCutRate;
		shipHealPer = ap.shipHealPer;
		shipManaTime = ap.shipManaTime;
		barrierActiveType = ap.barrierActiveType;
		barrierType = ap.barrierType;
		barrierDamagePer = ap.barrierDamagePer;
		barrierDamageVal = ap.barrierDamageVal;
		barrierCount = ap.barrierCount;
		barrierRatePer = ap.barrierRatePer;
		barrierRateVal = ap.barrierRateVal;
		treasureUpPer = ap.treasureUpPer;
		
		conditionID = ap.conditionID;
		conditionInt = ap.conditionInt;
		conditionFloat = ap.conditionFloat;
		conditionString = ap.conditionString;
		
		// Tracking state is copied too, so a copy of an active ability starts active with the same
		// counter. Calling Init(false) afterwards clears that state while keeping anotherChara and
		// skillType.
		isActive = ap.isActive;
		counter = ap.counter;
		anotherChara = ap.anotherChara;
		
		skillType = ap.skillType;
		
		paramAddMax = ap.paramAddMax;
		abilityID = ap.abilityID;

		activatedAll = ap.activatedAll;
		activatedStory = ap.activatedStory;
		activatedChallenge = ap.activatedChallenge;
		activatedChara = ap.activatedChara;
		activatedEvent = ap.activatedEvent;
		activatedArena = ap.activatedArena;
		activatedSeiha = ap.activatedSeiha;
		ActivatedSeihaVs = ap.ActivatedSeihaVs;

		targetDefDownPer = ap.targetDefDownPer;
		targetDefDownVal = ap.targetDefDownVal;
		criticalDamageDown = ap.criticalDamageDown;
		criticalAvoid = ap.criticalAvoid;
		damageDown = ap.damageDown;

		skillDamageCut = ap.skillDamageCut;
		splashRangeChange = ap.splashRangeChange;
		probability = ap.probability;
		addCrossComboDamageRate = ap.addCrossComboDamageRate;
		PVPSupportTime = ap.PVPSupportTime;	
		guardVoid = ap.guardVoid;
		defVoid = ap.defVoid;
		shadowCloningVoid = ap.shadowCloningVoid;
		removeBuff = ap.removeBuff;
		reducedMoveGauge = ap.reducedMoveGauge;
		reStateAbnormal = ap.reStateAbnormal;
		reStateDebuff = ap.reStateDebuff;
		dropCore = ap.dropCore;
		barrierUnbreakable = ap.barrierUnbreakable;
		counterAtkRate = ap.counterAtkRate;
		machineSize = ap.machineSize;
		jobType = ap.jobType;
		flyingType = ap.flyingType;
		reducedDamageValue = ap.reducedDamageValue;
		reducedDamageRate = ap.reducedDamageRate;
		gutsHpRate = ap.gutsHpRate;
		reducedMindTime = ap.reducedMindTime;
		mindTimeLonger = ap.mindTimeLonger;
		counterAttackVoid = ap.counterAttackVoid;	
		reducedDamageVoid = ap.reducedDamageVoid;	
		wideAttackRange = ap.wideAttackRange;
		breakDamageHpPer = ap.breakDamageHpPer;
		breakMaxHpPer = ap.breakMaxHpPer;
		abnormalRate = ap.abnormalRate;
		absoluteAvoid = ap.absoluteAvoid;
		absoluteHit = ap.absoluteHit;

		dispName = ap.dispName;
	}

	/// <summary>
	/// With isAllClear false, anotherChara and skillType are kept and only the activation tracking
	/// is cleared. With the default true they also return to null and Ability. Effect values,
	/// condition fields and the activated counts are never touched here.
	/// </summary>
	public void Init( bool isAllClear = true )
	{
		isActive = false;
		counter = 0;
		paramAddCounter = 0;
		timer = 0;
		timeLimit = 0;
		if( isAllClear == true )
		{
			anotherChara = null;
			skillType = StatusMessage.eSkillType.Ability;
		}
	}
	
	/// <summary>
	/// Counts how many of ten raising fields Constants.IsBattleNearZero does not treat as near
	/// zero; lowering fields such as atkDownPer are not checked. For example, atkUpPer 0.2 and
	/// defUpVal 10, with the other eight at 0, give 2.
	/// </summary>
	public int CalcBuffCount(){

		int num = 0;
		
		if( !Constants.IsBattleNearZero( this.atkUpPer ) ) num++;
		if( !Constants.IsBattleNearZero( this.defUpPer ) ) num++;
		if( !Constants.IsBattleNearZero( this.atkUpVal ) ) num++;
		if( !Constants.IsBattleNearZero( this.defUpVal ) ) num++;
		if( !Constants.IsBattleNearZero( this.moveSpeedVal ) ) num++;
		if( !Constants.IsBattleNearZero( this.atkSpeedVal ) ) num++;
		if( !Constants.IsBattleNearZero( this.hitUpVal ) ) num++;
		if( !Constants.IsBattleNearZero( this.avoidUpVal ) ) num++;
		if( !Constants.IsBattleNearZero( this.criticalUpVal ) ) num++;
		if( !Constants.IsBattleNearZero( this.criticalDamageUpPer ) ) num++;
		
		return num;
	}
	
	/// <summary>
	/// Zeroes resistance rates, status-effect rates and reductions, spark values, skill time and
	/// cost, regeneration, interval, guard cut and treasure values. It also clears the
	/// shootDamageSResist, blowResist, invisible, multiHit and barrierVoid flags. Attack, defense,
	/// HP, speed, hit, avoid, critical, heal, mana, condition and barrier type and damage fields
	/// are kept.
	/// </summary>
	public void InitNoUseShipParam()
	{
		paralyzeResistRate = 0;
		poisonResistRate = 0;
		slowResistRate = 0;
		blindResistRate = 0;
		skillBanResistRate = 0;
		mindBanResistRate = 0;
		healBanResistRate = 0;
		moveGaugeResistRate = 0;
		allResistRate = 0;
		atkDownResistRate = 0;
		defDownResistRate = 0;
		avoidDownResistRate = 0;
		debuffResistRate = 0;
		shadowCloningResistRate = 0;
		poisonReduction = 0;
		poisonReductionVal = 0;
		blindReduction = 0;
		slowReduction = 0;
		timeReduction = 0;
		shootDamageSResist = false;
		blowResist = false;
		invisible = false;
		shadowCloningRate = 0;	
		paralyzeRate= 0;
		poisonRate = 0;
		poisonDamageRate = 0;
		poisonDamageValue = 0;
		blindRate = 0;
		blindSetRate = 0;
		// Set back to 1, the same value the field initializer gives, instead of 0 like the fields
		// around it.
		blindSetRatePer = 1;
		slowRate = 0;
		slowSetRate = 0;
		atkSpeedDownRate = 0;	
		skillBanRate = 0;
		mindBanRate = 0;
		healBanRate = 0;
		multiHit = false;	
		blowPower = 0;
		barrierVoid = false;
		skillDamageRate = 0;	
		skillTime = 0;
		skillCost = 0;
		regeneratePer = 0;	
		intervalTime = 0;	
		guardCutRate = 0;	
		treasureUpPer = 0;

		sparkResistRate = 0;
		sparkReduction = 0;
		sparkReductionVal = 0;
		sparkRate = 0;
		sparkDamageRate = 0;
		sparkDamageValue = 0;
		abnormalRate = 0;
		absoluteAvoid = 0;
		absoluteHit = 0;
	}

};
