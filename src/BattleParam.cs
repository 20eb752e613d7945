/*
 * Holds one battle character's parameters and derives its effective combat values from them. Stat
 * methods start from the base fields and add contributions from abilityData, which the constructor
 * sets up with this instance, and from charaStat, which the constructor leaves null and which must
 * be assigned before any resist, speed, range or critical calculation runs. UpdateSkill picks
 * skill_normal, skill_omega or skill_combi as the current skill from combo state, PVP rules, the
 * character's side and mana, and the ailment methods then read that current skill for skill-type
 * hits. Combo flags live in a CombiSkillInfo object and are mirrored in the static
 * CharaManager.CombiSkillCharaList by the join and finish methods. SetBehavior must be called
 * before UpdateSkill, which dereferences the behavior without a null check.
 */
using UnityEngine;
using System.Collections.Generic;

using Battle;

public class BattleParam {

	
	
	public HelperType	helperType;		// ヘルパーの呼び出しパターン
	public string		machineName;	// 機体名
	public string		pilotName;		// パイロット名
	public long			unique_id;		// 同じ機体が複数呼び出された場合にIDを分けるために必要となるID
	public byte			posi;			// 後衛の位置
	public int			cid;			// マスターデータのキャラクターテーブルID
	public int			pilot_chip_id;	// パイロットチップがついてたことを表示するアイコンのID
	public int			pfb_id;			// マスターインデックス神EXCELテーブルのパレットID
	public int			title;			// 二つ名を表示するための二つ名ID
	public JOB_TYPE		jobType;		// 後衛の型（Standard, Max, Low）
	public MOVE_TYPE	moveType;		// 移動の型（Chasing, Turn, Loop, FreeMove...）
	public float		autoSkill;		// スキル発動に必要なスキルゲージの値(0.0f-100.0f)
	public float		firstAutoSkill;	// 最初のスキル発動に必要なスキルゲージ
	public float		skillNortice;	// スキルゲージが満タンになったことを通知するためにスキル発動に必要なスキルゲージの値
	public int			attackFlag;		// コスト確認フラグ
	public int			hpMaxStart;		// 最大HP（初期）
	public int			hpMax;			// 最大HP
	public int			hp;				// 現在のHP
	public int			atk;			// 物理攻撃力（精神含めすべての攻撃率）
	public int			def;			// 物理防御力（精神含めすべての防御率）
	public int			agi;			// 素早さ（移動速度が変わる、一部のミッション用）
	public float		attackSpeed;	// 攻撃速度
	public float		moveSpeed;		// 移動速度
	public float		shotSpeed;		// 射撃速度
	public eWeaponType	weaponType;		// 武器属性（威力減衰）
	public int			shootRange;		// 射程
	public float		criticalRate;	// クリティカル発生率
	public float		criticalDamageRate;	// クリティカルダメージ倍率
	public float		guardRate;		// ガードダメージの倍率
	public float		bodyRadius;		// 当たり判定の半径
	public float		attackRadius;	//攻撃判定の半径
	public float		skillAttackRadius;	// スキル攻撃判定の半径
	public float		extendAttackRadius;	// 攻撃判定の半径拡張
	public float		damageLowerRate;	// Upper値を使うか、Lower値を使うかの抽選に使用される確率（Lower値の振れ幅を高くしたい場合は1にする）
	public float		damageUpperRate;	// Upper値を使うか、Lower値を使うかの抽選に使用される確率（Upper値の振れ幅を高くしたい場合は1にする）
	public float		guardCutRate;	// ガード軽減率（ガードダメージの倍率と被ダメージ倍率の兼ね合いで90%ダメージ軽減を実装する場合に使用）
	public int			machineSize;	// 機体の大きさ
	public float		modelScale;		// モデルの表示スケール
	public bool			isMindExec;		// 精神コンディションを考慮するか
	public float		shipManaGaugeMax;	// 戦艦ゲージ最大値
	public float		shipManaGauge;		// 戦艦ゲージ発動値
	public bool			isShipManaCountExec;		// 戦艦ゲージ発動確認
	public float		manaGetRate;				// マナ獲得倍率
	public float		almightyManaGetRate;		// 全能力マナ獲得倍率
	public bool			isExecAttack;	// 攻撃実行中フラグ
	public bool			isExecAttacked;	// 被ダメージ実行中フラグ
	// ================================================
	// ユニークスキル、オメガスキル
	// ================================================
	public int			skill_id;					// スキルID
	public SkillParam	m_skill_now;				// 現在使用するスキル
	public SkillParam	skill_normal;				// ユニークスキル
	public SkillParam	skill_omega;				// オメガスキル
	public int			combi_skill_id;				// Combi_base_skill
	/// <summary>
	/// Every read overwrites each entry of skill_combi_base.cost with 7 in place before returning
	/// it, so the assigned costs are replaced from the first read through this property onward; a
	/// null base skips the loop and returns null. The setter stores the value untouched.
	/// </summary>
	public SkillParam	skill_combi {				// Combiスキル
		get {
			if( skill_combi_base != null )
			{
				for( int i = 0; i < skill_combi_base.cost.Length; i++ )
				{
					skill_combi_base.cost[i] = 7;
				}
			}
			return skill_combi_base;
		}
		set {
			skill_combi_base = value;
		}
	}
	/// <summary>
	/// Backing field for skill_combi; reading it directly gives the cost array as assigned until a
	/// read through skill_combi rewrites the entries.
	/// </summary>
	public SkillParam	skill_combi_base;			// Combiスキル基底
	/// <summary>
	/// Alias for m_skill_now; IsOmegaSkill and IsCombiSkill compare it by reference against the
	/// stored skill objects, so a copy with equal contents does not count.
	/// </summary>
	public SkillParam	skill {						// 使用しているSkill
		get {
			return this.m_skill_now;
		}
		set {
			this.m_skill_now = value;
		}	
	}
	public SkillParam	prev_skill;
	public MindParam	mind;
	public string		guardCounterName;
	public string		avoidCounterName;
	public string		shadowCloningCounterName;
	public string		barrierName = string.Empty;
	public bool			isAttackedBoss;
	public bool			isAttackMiss;
	public byte			limitBreak;
	public bool			fullRemodeling;
	public bool			IsRunMindBattleShipAction;
	public bool			IsRunSkillBattleShipAction;
	/// <summary>
	/// Four fixed slots scanned by IsHaveAttribute; slots never assigned hold null.
	/// </summary>
	public string[]		attribute		= new string[4];
	public int[]		attributeID		= new int[4];
	//プレイバトルセリフ
	public string		serifCore = string.Empty;
	public string		serifFirstDamage = string.Empty;
	public string		serifHalfDamage = string.Empty;
	public string		serifQuarterDamage = string.Empty;
	//バトルフィールドによる相性値
	public Dictionary<int, int> fieldCompatibility = new Dictionary<int, int>();
	/// <summary>
	/// Returns the stored value for the map chip type, or 3 when there is no entry, so a missing
	/// key and a stored 3 give the same result.
	/// </summary>
	public int GetFieldCompatibility(int mapChipType)
	{
		if (fieldCompatibility.ContainsKey(mapChipType))
			return fieldCompatibility[mapChipType];

		return 3;
	}
	// ================================================
	// 能力
	// ================================================
	public	BattleAbility			abilityData = new BattleAbility();
	
	//コンボ数に応じた、ダメージアップ倍率保持
	public float CrossComboDamageUpRate { get; private set; }

	/// <summary>
	/// skill_combi is assigned through its setter, so the new SkillParam lands in skill_combi_base
	/// with no cost rewrite yet. abilityData.init receives this instance before isMindExec is set
	/// to true, and charaStat and myBehavior are left null.
	/// </summary>
	public BattleParam()
	{
		this.skill_normal = new SkillParam();
		this.skill_omega = new SkillParam();
		this.skill_combi = new SkillParam();
		// The current skill starts as the normal skill, so IsOmegaSkill and IsCombiSkill stay
		// false until UpdateSkill changes it.
		this.skill = skill_normal;
		this.mind = new MindParam();
		this.abilityData.init( this );
		this.isMindExec = true;
		this.shipManaGauge = 0;
		this.manaGetRate = 0f;
		this.almightyManaGetRate = 0f;
		this.isShipManaCountExec = false;
		this.isExecAttack = false;
		this.isExecAttacked = false;
		this.isAttackedBoss = false;
		this.isAttackMiss = false;
		this.fullRemodeling = false;
		this.limitBreak = 0;

		m_combiSkillInfo = new CombiSkillInfo();
		combi_skill_id = 0;
	}

	// =============================================
	// コンビスキル情報
	// =============================================
	public CombiSkillInfo CombiSkill { get { return m_combiSkillInfo; } }

	/// <summary>
	/// Replaced wholesale by ClearCombiSkillInfo; the combo properties below still check it for
	/// null before reading its flags.
	/// </summary>
	private CombiSkillInfo m_combiSkillInfo;

	/// <summary>
	/// コンビスキル情報
	/// </summary>
	public class CombiSkillInfo
	{
		public bool isWorking; // 動作中か
		public bool isLeader; // 連携コンビスキルの実行者か
		public bool isSkillEnd; // 演出途中で敵がやられた場合用スキル終了確認
		public bool isCurrent; // カット効果中か

		public CombiSkillInfo() 
		{
			isWorking = false;
			isLeader = false;
			isSkillEnd = false;
			isCurrent = false;
		}
	}

	public bool IsStartCombiSkill {
		get { return m_combiSkillInfo != null && m_combiSkillInfo.isWorking; }
	}

	public bool IsCombiSkillLeader {
		get { return m_combiSkillInfo != null && m_combiSkillInfo.isLeader; }
	}

	public bool IsCombiSkillEnd
	{
		get { return m_combiSkillInfo != null && m_combiSkillInfo.isSkillEnd; }
	}
	
	/// <summary>
	/// Queries DataContext by cid on every call; true whenever a cross omega evolve base record
	/// exists for that id.
	/// </summary>
	public bool IsCrossOmegaBase()
	{
		SSvCrossomegaEvolveBaseData	s_data = DataContext.GetSSvCrossomegaEvolveBaseDataFromBaseId(cid);

		return (s_data != null);
	}

	//現在、カット効果中フラグ
	public bool IsCombiSkillCurrent {
		get { return m_combiSkillInfo != null && m_combiSkillInfo.isCurrent; }
	}

	// ================================================
	// Behavior
	// ================================================
	CharaBehavior myBehavior;
	/// <summary>
	/// Stores the behavior used by UpdateSkill, IsExecCombiSkill, AbilityCalcVal and the combo list
	/// methods. AbilityCalcVal treats a null behavior as a non-enemy, while UpdateSkill
	/// dereferences it directly.
	/// </summary>
	public void SetBehavior(CharaBehavior bh)
	{
		this.myBehavior = bh;
	}

	
	
	public bool IsAwake
	{
		get
		{
			return abilityData != null && abilityData.isAwake == true;
		}
	}

	public bool IsBigBossType
	{
		// Covers both the stopping and the moving big boss move types.
		get{ return this.moveType == MOVE_TYPE.STOP_BIG_BOSS || this.moveType == MOVE_TYPE.BIG_BOSS; }
	}
	
	public bool IsBombType
	{
		get{ return this.moveType == MOVE_TYPE.BOMB_NEAR; }
	}
	
	public bool IsGuest
	{
		get{ return (helperType == HelperType.Guest); }
	}

	/// <summary>
	/// オメガスキル中か
	/// </summary>
	public bool IsOmegaSkill
	{
		// True only while the current skill is the skill_omega instance itself.
		get{ return this.skill != null && (this.skill == this.skill_omega); }
	}

	/// <summary>
	/// コンビスキル中か
	/// </summary>
	public bool IsCombiSkill
	{
		// Reading skill_combi here goes through its getter, so this check also rewrites the combo
		// skill's cost entries to 7.
		get{ return this.skill != null && (this.skill == this.skill_combi); }
	}

	/// <summary>
	/// コンビスキル実行者となるキャラか
	/// </summary>
	public bool IsHolderCombiSkill
	{
		// Tests combi_skill_id, not skill_combi.id, so the two ids can disagree.
		get{ return combi_skill_id != 0; }
	}

	// ====================================================================
	// 能力値の演算 
	// ====================================================================
	
	public void AbilityUpdate()
	{
		this.abilityData.Update();
	}
	
	
	public float AbilityCalcAtkVal() {
		return AbilityCalcVal(this.abilityData.GetAtkVal());
	}
	public float AbilityCalcDefVal() {
		return AbilityCalcVal(this.abilityData.GetDefVal());
	}
	public float AbilityCalcCriticalVal() {
		return AbilityCalcVal(this.abilityData.GetCriticalUpVal());
	}
	public float AbilityCalcAtkPer(CharaBehavior target) {
		// Unlike the other ability getters, this adds the target-dependent bonus from
		// abilityData.CalcDamageUp(target) to the flat attack percentage before the enemy
		// adjustment.
		return AbilityCalcVal(this.abilityData.GetAtkPer() + abilityData.CalcDamageUp(target));
	}
	public float AbilityCalcDefPer() {
		return AbilityCalcVal(this.abilityData.GetDefPer());
	}
	/**
	 * 攻撃速度強化
	 */
	public float AbilityCalcAtkSpeedVal() {
		return AbilityCalcVal(this.abilityData.GetAtkSpeedVal());
	}
	/**
	 * 移動速度強化
	 */
	public float AbilityCalcMoveSpeedVal() {
		return AbilityCalcVal(this.abilityData.GetMoveSpeedVal());
	}
	/**
	 * クリティカルダメージ強化
	 */
	public float AbilityCalcCriticalDamageUpVal() {
		return AbilityCalcVal(this.abilityData.GetCriticalDamageUpVal());
	}
	/**
	 * ヒット率アップ強化
	 */
	public float AbilityCalcHitUpVal() {
		return AbilityCalcVal(this.abilityData.GetHitUpVal());
	}
	/**
	 * 回避率アップ強化
	 */
	public float AbilityCalcAvoidUpVal() {
		return AbilityCalcVal(this.abilityData.GetAvoidUpVal());
	}

	// 敵キャラはそのまま、それ以外は役割ボーナスを加えて能力強化値を計算。
	private float AbilityCalcVal(float abiVal, float roleBonus = 0f)
	{
		// Enemies get abiVal unchanged; others get abiVal plus roleBonus, and since every call in
		// this class uses the default 0, both paths return abiVal. A null myBehavior counts as
		// non-enemy.
		float result = abiVal;
		if( null != this.myBehavior && this.myBehavior._charaParamInfo.IsEnemyChara )
		{
			return result;
		}
		result += roleBonus;
		return result;
	}

	public float AbilityCalcAtkMotionSpeedVal() {
		float result = 0f;
		// Bypasses AbilityCalcVal, so enemies and allies get the same motion speed value.
		result += this.abilityData.GetAttackMotionSpeedVal();
		return result;
	}

	public float AbilityCalcShadowCloningRate() {
		float result = 0f;
		// Floors the rate at zero: -0.1 returns 0, while 0.25 is returned as is; there is no upper
		// cap.
		float rate = this.abilityData.CalcShadowCloningRate();
		if( result < rate )
		{
			result = rate;
		}
		return result;
	}


	public void AbilityExecRegenerate()
	{
		this.abilityData.ExecRegenerate();
	}

	public PlayerManager.HealInfo AbilityExecWaveHeal()
	{
		return this.abilityData.ExecHealWaveStart();
	}
	
	public void AbilityExecAttackHitBonus()
	{
		this.abilityData.ExecParamAddHit();
	}
	
	public void AbilityExecKillBonus()
	{
		this.abilityData.ExecKillBonus();
	}
	
	public void AbilityExecDamagedBonus()
	{
		this.abilityData.ExecParamAddDamaged();
	}

	public void AbilityExecDeathBonus()
	{
		this.abilityData.ExecParamAddFriendDead();
	}
	public float GetGroundSkillLength()
	{
		// Scales the current skill's atkLength by 1.503, so 100 becomes 150.3; skill must not be
		// null.
		return skill.atkLength * 1.503f;
	}

	
	// ================================================
	// 機体属性
	// ================================================
	public bool IsHaveAttribute(string attr)
	{
		// Linear scan of all four slots with string equality, returning on the first match.
		for(int i=0; i<this.attribute.Length; i++)
		{
			if( attr == this.attribute[i] )
			{
				return true;
			}
		}
		return false;
	}
	

	// ================================================
	// 攻撃回数増加PUをマナ都合により発動されるか
	// ================================================
	public bool IsExecMultiHit()
	{
		// Checks charaStat first and asks abilityData only when that returns false; charaStat must
		// be set.
		if( this.charaStat.IsMindExecMultiHit() == true )
		{
			return true;
		}
		if( this.abilityData.IsExecMultiHit() == true )
		{
			return true;
		}
		return false;
	}

	#region 各効果の付与時間軽減比率の取得メソッド
	public float GetPoisionTimeReduction()
	{
		// Each reduction getter returns a duration multiplier of 1 minus the ability reduction: a
		// reduction of 0.3 yields 0.7. There is no clamp, so a reduction above 1 yields a negative
		// multiplier, and a null abilityData yields 1.
		float res = 1f;
		if(this.abilityData != null) res -= this.abilityData.GetPoisionTimeReduction();
		return res;
	}
	public float GetSlowTimeReduction()
	{
		float res = 1f;
		if(this.abilityData != null) res -= this.abilityData.GetSlowTimeReduction();
		return res;
	}
	public float GetBlindTimeReduction()
	{
		float res = 1f;
		if(this.abilityData != null) res -= this.abilityData.GetBlindTimeReduction();
		return res;
	}
	public float GetParalyzeTimeReduction()
	{
		float res = 1f;
		if(this.abilityData != null) res -= this.abilityData.GetParalyzeTimeReduction();
		return res;
	}
	public float GetSkillBanTimeReduction()
	{
		float res = 1f;
		if(this.abilityData != null) res -= this.abilityData.GetSkillBanTimeReduction();
		return res;
	}
	public float GetMindBanTimeReduction()
	{
		float res = 1f;
		if(this.abilityData != null) res -= this.abilityData.GetMindBanTimeReduction();
		return res;
	}
	public float GetTimeReduction()
	{
		float res = 1f;
		if(this.abilityData != null) res -= this.abilityData.GetTimeReduction();
		return res;
	}
	#endregion

	#region
	public float CalcParalyzedResistRate()
	{
		// Resist is the sum of mind, skill and ability resistances minus
		// charaStat._resistDownRate, unclamped: 0.2 + 0.1 + 0.1 - 0.15 gives 0.25, and a large
		// resist-down can make it negative. The other Calc*ResistRate methods follow the same
		// pattern.
		float rate = 0f;
		rate += this.charaStat.GetMindParalyzedResistRate();
		rate += this.charaStat.GetSkillParalyzedResistRate();
		rate += this.abilityData.GetParalyzeResistRate();
		rate -= this.charaStat._resistDownRate;
		return rate;
	}
	public float CalcParalyzedAttack(eDamageType type, float resist, bool counter = false, bool death = false)
	{
		// Skill hits use the current skill's activeTime as the duration and paralyzeRate as the
		// chance, returning 0 early when that chance is near zero; other damage types let
		// abilityData build the info from the critical flag, counter, death and resist. Either way
		// CalcAbnormalTime then rolls against the chance reduced by resist.
		StatusAbnormalInfo info = new StatusAbnormalInfo();
		if( type == eDamageType.Skill )
		{
			if( Constants.IsBattleNearZero( this.skill.paralyzeRate ) ) return 0f;
			info.ParamUpdate( this.skill.activeTime, this.skill.paralyzeRate );
		}
		else
			info = this.abilityData.CalcParalyzedInfo( type == eDamageType.Critical, counter, death, resist );
		return this.CalcAbnormalTime(info, resist);
	}

	private float CalcAbnormalTime(StatusAbnormalInfo info, float resist = 0f)
	{
		// Returns info.time on a successful roll and 0 otherwise. The chance is probability * (1 -
		// resist), forced to 0 once resist reaches 1: probability 0.5 with resist 0.2 gives 0.4,
		// so a roll below 0.4 applies the full time. A negative resist raises the chance above
		// probability. Null info, a near-zero time or a near-zero chance return 0 without rolling.
		if( null == info ) return 0f;
		float rate = (resist >= 1f)? 0f: (info.probability * (1f - resist));
		if( Constants.IsBattleNearZero( info.time ) || Constants.IsBattleNearZero(rate) ) return 0f;
		if( UnityEngine.Random.Range(0f,1f) < rate )
		{
			return info.time;
		}
		return 0f;
	}

	public float CalcPoisonResistRate()
	{
		float rate = 0f;
		rate += this.charaStat.GetMindPoisonResistRate();
		rate += this.charaStat.GetSkillPoisonResistRate();
		rate += this.abilityData.GetPoisonResistRate();
		rate -= this.charaStat._resistDownRate;
		return rate;
	}
	public CharaStatus.PoisonData CalcPoisonAttack(eDamageType type, float resist, bool death = false)
	{
		// For skill hits the chance is poisonRate scaled by (1 - resist), zero once resist reaches
		// 1, and the roll is left to Constants.IsExecRate; a failed roll returns null, a success
		// copies the skill's duration, damage rate, damage value and attack interval. Non-skill
		// hits return abilityData's result as is, with counter passed as false.
		CharaStatus.PoisonData info = new CharaStatus.PoisonData();
		if( type == eDamageType.Skill )
		{
			var rate = (resist >= 1f)? 0f: (this.skill.poisonRate * (1f - resist));
			if( Constants.IsExecRate(rate) == false ) return null;
			info.time = this.skill.activeTime;
			info.rate = this.skill.poisonDamageRate;
			info.value = this.skill.poisonDamageValue;
			info.interval = this.skill.attackInterval;
		}
		else
			info = this.abilityData.CalcPoisonInfo( type == eDamageType.Critical, false, death, resist );
		return info;
	}

	public bool IsExecBlindResist()
	{
		// One roll against CalcBlindResistRate: a rate above 1 always resists, and a rate of 0 or
		// below never does. The skill ban and mind ban checks below roll the same way.
		if( UnityEngine.Random.Range(0f,1f) < CalcBlindResistRate() )
		{
			return true;
		}
		return false;
	}
	public float CalcBlindResistRate()
	{
		float rate = 0f;
		rate += this.charaStat.GetMindBlindResistRate();
		rate += this.charaStat.GetSkillBlindResistRate();
		rate += this.abilityData.GetBlindResistRate();
		rate -= this.charaStat._resistDownRate;
		return rate;
	}
	public CharaStatus.BlindData CalcBlindAttack(eDamageType type, float resist, bool death = false)
	{
		// Same shape as CalcPoisonAttack, but a successful skill roll copies only activeTime and
		// blindSetRate.
		CharaStatus.BlindData info = new CharaStatus.BlindData();
		if( type == eDamageType.Skill )
		{
			var rate = (resist >= 1f)? 0f: (this.skill.blindRate * (1f - resist));
			if( Constants.IsExecRate(rate) == false ) return null;
			info.time = this.skill.activeTime;
			info.rate = this.skill.blindSetRate;
		}
		else
			info = this.abilityData.CalcBlindInfo( type == eDamageType.Critical, false, death, resist );
		return info;
	}

	public float CalcSlowResistRate()
	{
		float rate = 0f;
		rate += this.charaStat.GetMindSlowResistRate();
		rate += this.charaStat.GetSkillSlowResistRate();
		rate += this.abilityData.GetSlowResistRate();
		rate -= this.charaStat._resistDownRate;
		return rate;
	}
	public CharaStatus.SlowData CalcSlowAttack(eDamageType type, float resist, bool death = false)
	{
		// Same shape as CalcBlindAttack, copying activeTime and slowSetRate on a successful skill
		// roll.
		CharaStatus.SlowData info = new CharaStatus.SlowData();
		if( type == eDamageType.Skill )
		{
			var rate = (resist >= 1f)? 0f: (this.skill.slowRate * (1f - resist));
			if( Constants.IsExecRate(rate) == false ) return null;
			info.time = this.skill.activeTime;
			info.rate = this.skill.slowSetRate;
		}
		else
			info = this.abilityData.CalcSlowInfo( type == eDamageType.Critical, false, death, resist );
		return info;
	}

	public CharaStatus.HealDownData CalcHealDownAttack(eDamageType type, float resist, bool death = false)
	{
		// The skill path rolls skill.healDown as the chance with no resist reduction; resist only
		// reaches the ability path. CalcResistDownAttack below works the same way.
		CharaStatus.HealDownData info = new CharaStatus.HealDownData();
		if( type == eDamageType.Skill )
		{
			if( Constants.IsExecRate(this.skill.healDown) == false ) return null;
			info.time = this.skill.activeTime;
			info.rate = this.skill.healDownRate;
		}
		else
			info = this.abilityData.CalcHealDownInfo( type == eDamageType.Critical, false, death, resist );
		return info;
	}

	public CharaStatus.ResistDownData CalcResistDownAttack(eDamageType type, float resist, bool death = false)
	{
		CharaStatus.ResistDownData info = new CharaStatus.ResistDownData();
		if( type == eDamageType.Skill )
		{
			if( Constants.IsExecRate(this.skill.resistDown) == false ) return null;
			info.time = this.skill.activeTime;
			info.rate = this.skill.resistDownRate;
		}
		else
			info = this.abilityData.CalcResistDownInfo( type == eDamageType.Critical, false, death, resist );
		return info;
	}

	public CharaStatus.AtkSpdDownData CalcAtkSpdDownAttack(eDamageType type, float resist, bool death = false)
	{
		// Has no skill branch: every damage type goes to abilityData, with only the critical flag
		// taken from type.
		var info = this.abilityData.CalcAtkSpdDownInfo( type == eDamageType.Critical, false, death, resist );
		return info;
	}


	public bool IsExecSkillBanResist()
	{
		if( UnityEngine.Random.Range(0f,1f) < CalcSkillBanResistRate() )
		{
			return true;
		}
		return false;
	}
	public float CalcSkillBanResistRate()
	{
		float rate = 0f;
		rate += this.charaStat.GetMindSBanResistRate();
		rate += this.charaStat.GetSkillSBanResistRate();
		rate += this.abilityData.GetSkillBanResistRate();
		rate -= this.charaStat._resistDownRate;
		return rate;
	}
	public float CalcSkillBanAttack(eDamageType type, bool death = false)
	{
		// Takes no resist argument and calls CalcAbnormalTime with resist 0, so the skill or
		// ability chance is used unreduced; the resist rate is computed and rolled separately by
		// CalcSkillBanResistRate and IsExecSkillBanResist. CalcMindBanAttack below does the same.
		StatusAbnormalInfo info = new StatusAbnormalInfo();
		if( type == eDamageType.Skill )
		{
			if( Constants.IsBattleNearZero( this.skill.skillBanRate ) ) return 0f;
			info.ParamUpdate( this.skill.activeTime, this.skill.skillBanRate );
		}
		else
			info = this.abilityData.CalcSkillBanInfo( type == eDamageType.Critical, death );
		return this.CalcAbnormalTime(info);
	}

	public CharaStatus.DebuffData CalcDebufInfo( eDamageType type, bool death = false )
	{
		return abilityData.CalcDebufInfo(type, death);
	}

	public bool IsGuardVoid( eDamageType type )
	{
		return abilityData.IsGuardVoid(type);
	}

	public bool IsExecMindBanResist()
	{
		if( UnityEngine.Random.Range(0f,1f) < CalcMindBanResistRate() )
		{
			return true;
		}
		return false;
	}
	public float CalcMindBanResistRate()
	{
		float rate = 0f;
		rate += this.charaStat.GetMindMBanResistRate();
		rate += this.charaStat.GetSkillMBanResistRate();
		rate += this.abilityData.GetMindBanResistRate();
		rate -= this.charaStat._resistDownRate;
		return rate;
	}
	public float CalcMindBanAttack(eDamageType type, bool death = false)
	{
		StatusAbnormalInfo info = new StatusAbnormalInfo();
		if( type == eDamageType.Skill )
		{
			if( Constants.IsBattleNearZero( this.skill.mindBanRate ) ) return 0f;
			info.ParamUpdate( this.skill.activeTime, this.skill.mindBanRate );
		}
		else
			info = this.abilityData.CalcMindBanInfo( type == eDamageType.Critical, death );
		return this.CalcAbnormalTime(info);
	}
	#endregion

	// ================================================
	// 各パラメータを計算して値を返す
	// ================================================
	public int CalcAtkLength()
	{
		// Attack range is shootRange plus the mind bonus only; no ability or skill term is added.
		int result = 0;
		result += this.shootRange;
		result += this.charaStat.GetMindAtkLengthVal();
		return result;
	}
	public float CalcAtkSpped()
	{
		// Sums base attack speed with ability, skill, mind and attack-speed-down terms; the down
		// term is added as returned, so its sign decides its effect, and the total is not clamped.
		float result = 0f;
		result += this.attackSpeed;
		result += this.AbilityCalcAtkSpeedVal();
		result += this.charaStat.GetSkillAtkSpeedVal();
		result += this.charaStat.GetMindAtkSpeedVal();
		result += this.charaStat.GetAtkSpdDownVal();
		return result;
	}
	public float CalcMoveSpeed()
	{
		// Adds base, ability, skill and mind move speed to the agi conversion from
		// Constants.CalcAgiToMoveSpeed, then floors the total at 0 so it never goes negative.
		float result = 0f;
		result += this.moveSpeed;
		result += this.AbilityCalcMoveSpeedVal();
		result += this.charaStat.GetSkillMoveSpeedVal();
		result += this.charaStat.GetMindMoveSpeedVal();
		result += Constants.CalcAgiToMoveSpeed( this.agi );
		if( result < 0f ) return 0f;
		return result;
	}
	public float CalcCriticalRate()
	{
		// Sum of base, ability, skill and mind critical values, with no clamp.
		float result = 0f;
		result += this.criticalRate;
		result += this.AbilityCalcCriticalVal();
		result += this.charaStat.GetSkillCriticalVal();
		result += this.charaStat.GetMindCriticalVal();
		return result;
	}

	
	/// <summary>
	/// 現在選択されているクエストのユーザーアビリティを保持しているか
	/// </summary>
	/// <returns></returns>
	public bool HasEventSpecificAbility()
	{
		// False when event_id is 0 or the ability list is missing; otherwise true when any
		// ability's conditionInt equals the event id.
		return BattleDataManager.event_id != 0
		    && abilityData != null
			&& abilityData.abilityList != null
			&& abilityData.abilityList.Exists((AbilityParam ap) => ap.conditionInt == BattleDataManager.event_id);
	}


	/// <summary>
	/// スキルを更新する
	/// </summary>
	public void UpdateSkill()
	{
		// コンビスキルが実行中ならコンビスキルを優先
		if( myBehavior._battleParamInfo.IsStartCombiSkill )
		{
			// A running combo skill takes priority with no mana check and ends the update.
			skill = skill_combi;
			return;
		}

		// In PVP, while the character is already in a skill attack the skill is kept, except that
		// a leftover combo skill is swapped to omega when PlayerManager's mana covers its cost,
		// and otherwise to normal.
		if( BattleDataManager.battle.rule.isPVP && myBehavior.pvpCharaAction != null && myBehavior.pvpCharaAction.SkillAttacking )
		{
			if( myBehavior._battleParamInfo.IsStartCombiSkill == false && skill == skill_combi )
			{
				skill = (PlayerManager.Get().HasEnoughMana( skill_omega.cost )) ? skill_omega : skill_normal;
			}
			return;
		}

		// Kept to detect a change for the selection notification at the end.
		SkillParam	old_skill = skill;
		
		//コンビスキル可能かを確認
		if( skill_combi.id != 0 && IsExecCombiSkill() )
		{
			// Reached only when the combo skill has an id and IsExecCombiSkill finds a partner;
			// the combo skill is taken if the paying side's mana covers its cost, and reading
			// skill_combi first rewrites each cost entry to 7.
			if(BattleDataManager.battle.rule.isPVP)//PVPマナ判定
			{
				if(myBehavior._charaParamInfo.IsPlayerChara)
				{
					if(!PVPBattleManager.Inst.AutoPlay) //自動操縦中でない
					{
						// Under manual PVP play the combo skill is chosen only when the attack
						// button is in combo-cross mode and PlayerManager has enough mana.
						if(PVPInterfaceManager.Inst != null && PVPInterfaceManager.Inst.CurrentAtkBtnType == PVPInterfaceView.AtkButtonInfo.ButtonType.COMBI_CROSS && PlayerManager.Get().HasEnoughMana(skill_combi.cost))
						{
							skill = skill_combi;
							return;
						}
					}
					else//自動戦闘時
					{
						if(PlayerManager.Get().HasEnoughMana(skill_combi.cost))
						{
							skill = skill_combi;
							return;
						}
					}
				}
				else
				{
					// PVP opponents pay from PVPEnemyManager's pool instead of PlayerManager's.
					if(PVPEnemyManager.Inst.HasEnoughMana(skill_combi.cost))
					{
						skill = skill_combi;
						return;
					}
				}
			}
			else
			{
				if(myBehavior._charaParamInfo.IsPlayerChara)	// player
				{
					if(PlayerManager.Get().HasEnoughMana(skill_combi.cost))
					{
						skill = skill_combi;
						return;
					}
				}
				else
				{
					skill = ((PVPEnemyManager.Inst.HasEnoughMana( skill_combi.cost )) ? skill_combi : old_skill);
				}
			}
		}

		//インフェルノに手伝いにマナを使われた状態でのコンビスキルは有り得ない
		if(BattleDataManager.battle.rule.isPVP)
		{
			// In PVP, guardians, help attackers, battleship attackers and enemies outside
			// user-data battles take omega whenever its id is not 0 and normal otherwise, without
			// checking mana.
			if(myBehavior._charaParamInfo.isGuardian || myBehavior._charaParamInfo.isHelpAttacker || myBehavior._charaParamInfo.isBattleShipAttacker)
			{
				skill = skill_omega.id == 0 ? skill_normal : skill_omega;

				return;
			}
			else if(myBehavior._charaParamInfo.IsEnemyChara && !BattleDataManager.vs_data.isVSUserDataRule)	// enemy　ユーザ送信データ戦闘の場合はこの後のマナチェック処理へ
			{
				skill = skill_omega.id == 0 ? skill_normal : skill_omega;

				return;
			}
		}
		else if(myBehavior._charaParamInfo.IsEnemyChara)
		{
			// Non-PVP enemies likewise take omega whenever it has an id, with no mana check.
			skill = skill_omega.id == 0 ? skill_normal : skill_omega;

			return;
		}

		// オメガがない場合
		if( this.skill_omega.id == 0 )
		{
			// Without an omega skill the normal skill is used unless a combo skill is running.
			if( myBehavior._battleParamInfo.IsStartCombiSkill == false )
			{
				skill = skill_normal;
			}
			return;
		}

		// While the behavior is in skill or mind mode, or a skill has been requested, the current
		// choice is kept so the skill is not swapped mid-use.
		eBehaviorMode bhvMode = this.myBehavior.GetBehaviorMode();
		if( bhvMode == eBehaviorMode.Skill )
		{
			return;
		}
		else
		if( bhvMode == eBehaviorMode.Mind )
		{
			return;
		}
		else
		if( this.myBehavior._charaParamInfo.skillRequest == true )
		{
			return;
		}

		// The skill with the longer cost array is tried first: with omega cost length 3 and normal
		// length 2, omega is taken if affordable and normal otherwise; if normal's array is
		// longer, normal is tried first with omega as fallback. Equal lengths favour omega. PVP
		// opponents check PVPEnemyManager, everyone else PlayerManager.
		if( skill_omega.cost.Length >= skill_normal.cost.Length )
		{
			if(BattleDataManager.battle.rule.isPVP && !myBehavior._charaParamInfo.IsPlayerChara)
			{
				skill = ((PVPEnemyManager.Inst.HasEnoughMana( skill_omega.cost )) ? skill_omega : skill_normal);
			}
			else
			{
				skill = ((PlayerManager.Get().HasEnoughMana( skill_omega.cost )) ? skill_omega : skill_normal);
			}
		}
		else
		{
			if(BattleDataManager.battle.rule.isPVP && !myBehavior._charaParamInfo.IsPlayerChara)
			{
				skill = ((PVPEnemyManager.Inst.HasEnoughMana( skill_normal.cost )) ? skill_normal : skill_omega);
			}
			else
			{
				skill = (PlayerManager.Get().HasEnoughMana( skill_normal.cost )) ? skill_normal : skill_omega;
			}
		}

		// Only a change on the currently selected character raises
		// CharaManager.OnCharaSelectionChange, with the same behavior as both arguments.
		if( old_skill != skill )
		{
			if( this.myBehavior == CharaManager.Current )
			{
				CharaManager.OnCharaSelectionChange(myBehavior, myBehavior);
			}
		}
	}

	
	// ================================================
	// 連携コンビスキルに入る
	// ここから先は全てコンビスキルを基準にしないとダメ！
	// ================================================
	public void JoinCombiSkill(bool isLeader_, bool isCurrent_ )
	{
		// Sets the working, leader and current flags and adds the behavior to the shared combo
		// list at most once; isSkillEnd keeps its value.
		m_combiSkillInfo.isWorking = true;
		m_combiSkillInfo.isLeader = isLeader_;
		m_combiSkillInfo.isCurrent = isCurrent_;
		if (false == CharaManager.CombiSkillCharaList.Contains(this.myBehavior))
		{
			CharaManager.CombiSkillCharaList.Add(this.myBehavior);
		}
	}
		
	// ================================================
	// 連携コンビスキルを抜ける
	// ================================================
	public void FinishCombiSkill()
	{
		// Clears only the working and leader flags; isCurrent and isSkillEnd keep their values
		// until ClearCombiSkillInfo runs.
		m_combiSkillInfo.isWorking = false;
		m_combiSkillInfo.isLeader = false;
		if (CharaManager.CombiSkillCharaList.Contains(this.myBehavior))
		{
			CharaManager.CombiSkillCharaList.Remove(this.myBehavior);
		}
	}

	/// <summary>
	/// コンビスキル情報だけクリア
	/// </summary>
	public void ClearCombiSkillInfo()
	{
		// Swaps in a fresh all-false CombiSkillInfo without touching
		// CharaManager.CombiSkillCharaList.
		m_combiSkillInfo = new CombiSkillInfo();
	}

	/// <summary>
	/// コンビスキル実行キャラ全てを終了させる
	/// </summary>
	public void FinishCombiSkillAll() {
		// Clears each listed character's combo info, then replaces the shared list with a new
		// empty one, so any reference to the old list keeps its entries. This character is cleared
		// only if it is in the list.
		foreach ( var val in CharaManager.CombiSkillCharaList) { 
			val._battleParamInfo.ClearCombiSkillInfo();
		}
		CharaManager.CombiSkillCharaList = new List<CharaBehavior>();
	}

	// ================================================
	// コンビスキルが発動出来る相手がいるか
	// ================================================
	public bool IsExecCombiSkill()
	{
		// True when CharaManager finds at least one combo partner for this behavior.
		List<CharaBehavior> team = CharaManager.CombiCharaListByTarget(this.myBehavior);
		if (team.Count <= 0)
		{
			return false;
		}
		return true;
	}

	/// <summary>
	/// コンビスキルのスキル終了確認を更新する
	/// </summary>
	public void SetCombiSkillEnd( bool flag_ )
	{
		m_combiSkillInfo.isSkillEnd = flag_;
	}

	/// <summary>
	/// コンビスキルのダメージ増加倍率の設定・取得
	/// </summary>
	public void CalcCrossComboDamageRate( int combo )
	{
		// abilityData computes its own combo rate first; this class's rate is reset to 0 and stays
		// 0 for a combo of 1 or less. Otherwise the first combo-1 entries of the current skill's
		// skillDamageUpCrossCombo are summed: combo 3 with entries 0.1, 0.2, 0.3 gives 0.3. The
		// array needs at least combo-1 entries.
		abilityData.CalcCrossComboDamageRate(combo);

		CrossComboDamageUpRate = 0f;

		if( combo <= 1 )
		{
			return;
		}

		float[] comboArray = skill.skillDamageUpCrossCombo;
		for( int i = 0; i < combo - 1; ++i )
		{
			CrossComboDamageUpRate += comboArray[i];
		}
	}
	
	public float GetCrossComboDamageRate()
	{
		// Adds the chain bonus from Constants, this character's rate from CalcCrossComboDamageRate
		// and DamageManager's rate.
		return Constants.GetSkillChainBonus() + CrossComboDamageUpRate + DamageManager.Get().CrossComboDamageUpRate;
	}

	public bool IsBattleActionEnableSkill()
	{
		// A null skill disables the action, and skill id 18 is excluded as well.
		if( skill == null )
		{
			return false;
		}

		int skill_id = this.skill.id;
		switch( skill_id )
		{
		case 18:
			return false;
		}

		return true;
	}

	//PVP死亡戻りフラグ
	public bool IsPVPReviveMind {
		get;
		set;
	}

	// ============================================================
	// PVPパーツ効果関係
	// ============================================================
	// パーツ効果 HP
	public int pvpPartsHP;
	// パーツ効果 格闘攻撃力
	public int pvpPartsAtk;
	// パーツ効果 格闘防御力
	public int pvpPartsDef;
	// パーツ効果 素早さ(機動)
	public int pvpPartsAgi;
	// パーツ効果 クリティカル発生率
	public float pvpPartsCrt;
	// パーツ効果 クリティカルダメージ
	public float pvpPartsCrtDmg;
	// パーツ効果 アンチ攻撃率
	public float pvpPartsAnm;
	// パーツ効果 アンチ無効
	public float pvpPartsAnmRst;
	// パーツ効果 必中率
	public float pvpPartsHit;
	// パーツ効果 回避率
	public float pvpPartsAvoid;
	// パーツ効果 被ダメージ軽減
	public float pvpPartsGuard;


	public int			fly;		// 起き上がりモーションのフラグ
	public string img_pilot;
	public bool img_pilot_custom;
	public string img_machine;
	public string img_cap;
	public string img_ship;
	public string live2d_pilot;

	// ============================================================
	// Status
	// ============================================================
	public CharaStatus	charaStat;

}
