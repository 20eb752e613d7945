/*
 * Holds one character's abilities and turns them into running stat, resist and damage modifiers.
 * Each AbilityParam carries a conditionID, and indexList records which IDs are present so a
 * condition method can return before scanning. Condition methods test their condition and call
 * UpdateParamUp or UpdateResistUp. Those add an entry's values to the totals when it switches on
 * and subtract them when it switches off, with ap.isActive recording the current side. init and
 * SetCharaBehavior come first, ExecGameStart applies start conditions and the HP bonus once, and
 * Update re-evaluates the changing conditions every frame.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

using UI = Battle.UI;
using StatusMessage = Battle.UI.StatusMessage;

/// <summary>
/// キャラ個別のアビリティ管理関数.
/// 呼び出しは個体ごとに分ける
/// (プレイヤー全体や敵全体で１つのキャラにかかってるアビリティを
/// 管理するのは別のとこで処理する)
/// </summary>
/// 
public class BattleAbility
{
	/// <summary>
	/// Stats of the owning character. ExecHpBonus writes hp and hpMax into it, and the HP, job,
	/// title, fly and machine-size checks read it.
	/// </summary>
	private BattleParam param;
	/// <summary>
	/// Set by SetCharaBehavior. Most methods reach the status display, gauges, attack info and
	/// other characters through it, so it must be set before any Exec or Calc call.
	/// </summary>
	private CharaBehavior myBehavior;
	
	/// <summary>
	/// Resistance totals built only by ResistAdd and undone only by ResistSub. The Get...ResistRate
	/// methods clamp them at zero before combining them.
	/// </summary>
	float paralyzeResistRate;
	float poisonResistRate;
	float blindResistRate;
	float slowResistRate;
	float skillBanResistRate;
	float mindBanResistRate;
	float healBanResistRate;
	float allResistRate;
	float moveGaugeResistRate;
	float atkDownResistRate;
	float defDownResistRate;
	float avoidDownResistRate;
	float debuffResistRate;
	float shadowCloningResistRate;
	
	/// <summary>
	/// Effect and duration reduction totals, also kept only by ResistAdd and ResistSub and returned
	/// as they stand by the matching getters.
	/// </summary>
	float poisonReduction;
	int poisonReductionVal;
	float blindReduction;
	float slowReduction;
	float timeReduction;
	float poisonTimeReduction;
	float sparkReduction;
	int sparkReductionVal;
	float sparkTimeReduction;
	float slowTimeReduction;
	float blindTimeReduction;
	float paralyzeTimeReduction;
	float skillBanTimeReduction;
	float mindBanTimeReduction;

	/// <summary>
	/// Counts of active entries that grant shoot and blow resistance. The resistance holds while a
	/// count is above zero, so one entry switching off does not cancel another that is still on.
	/// </summary>
	int shootDamageSResistCounter;
	int blowResistCounter;

	/// <summary>
	/// Last ally counts applied by ExecParamUpNumAllies, one for the on-field condition and one
	/// shared by all other ally conditions. Only the change since the previous call is added or
	/// subtracted.
	/// </summary>
	int lastNumberOfAllies;
	int lastNumberOfAlliesField;

	/// <summary>
	/// Totals from condition abilities that switch on and off through ParamUpAdd and ParamUpSub.
	/// They stay balanced only if every add is later matched by exactly one subtract of the same
	/// values.
	/// </summary>
	public float atkUpVal { get; private set; }
	public float defUpVal { get; private set; }
	public float atkUpPer { get; private set; }
	public float defUpPer { get; private set; }
	public float moveSpeedUpVal { get; private set; }
	public float atkSpeedUpVal { get; private set; }
	public float hitUpVal { get; private set; }
	public float avoidUpVal { get; private set; }
	public float criticalUpVal { get; private set; }
	public float criticalDamageUpVal { get; private set; }
	public float atkMotionSpeedVal { get; private set; }
	/// <summary>
	/// Multiplier for the start-of-battle HP bonus. It starts at 1.0, so an ability value of 0.1
	/// means +10%, and ExecHpBonus resets it to 1.0 after applying it.
	/// </summary>
	public float hpUpPer { get; private set; }
	public int hpUpVal { get; private set; }
	
	/// <summary>
	/// Totals from stacking abilities fed by ExecParamAdd. Nothing in the class subtracts them, so
	/// they only grow until InitParam clears them.
	/// </summary>
	public float addAtkUpVal { get; private set; }
	public float addDefUpVal { get; private set; }
	public float addAtkUpPer { get; private set; }
	public float addDefUpPer { get; private set; }
	public float addMoveSpeedUpVal { get; private set; }
	public float addAtkSpeedUpVal { get; private set; }
	public float addHitUpVal { get; private set; }
	public float addAvoidUpVal { get; private set; }
	public float addCriticalUpVal { get; private set; }
	public float addCriticalDamageUpVal { get; private set; }
	public float addAtkMotionSpeedVal { get; private set; }
	public float addTargetDefDownVal { get; private set; }
	public float addTargetDefDownPer { get; private set; }
	public float addCriticalDamageDownPer { get; private set; }
	public float addDamageDown { get; private set; }
	public float addCriticalVoid { get; private set; }
	
	/// <summary>
	/// Attack percentage gathered by ExecParamUpAttackInterval and zeroed by
	/// ResetParamUpAttackInterval. GetAtkPer adds it to the percentage sum.
	/// </summary>
	float atkIntervalAtkUpPer;
	public float atkIntervalSkillUpPer { get; private set; }


	/// <summary>
	/// Every ability owned by this character. Each condition method scans the whole list and
	/// filters by conditionID.
	/// </summary>
	public List<AbilityParam> abilityList = new List<AbilityParam>();
	public List<AbilityParam> designatedList = new List<AbilityParam>();	//指定キャラのみ全員に与えるアビリティを敵アビリティとして取扱、別リストに格納する
	/// <summary>
	/// Entries whose values the Get methods read directly instead of through the totals. It holds
	/// the stat-referencing entries picked by SetAttackUpParameter and area entries pushed in by
	/// other characters' AllUnit methods.
	/// </summary>
	public List<AbilityParam> addAbilityList = new List<AbilityParam>();

	/// <summary>
	/// Condition IDs present among the abilities. Each condition method checks it first and skips
	/// the scan when its ID is absent.
	/// </summary>
	public List<int> indexList = new List<int>();

	public float targetDefDownVal;
	public float targetDefDownPer;
	public float criticalAvoid;
	public float criticalDamageDown;
	public float SkillCoreDamageRate { get; private set; }
	public float damageDown;		//自分への被ダメージ減少

	public float addCrossComboDamageRate;

	public float regeneratePer;	//リジェネ回復率
	public float regenerateInterval;	//リジェネ時間
	/// <summary>
	/// Seconds left until the next regeneration tick. It starts at zero, so the first tick fires on
	/// the first call with a positive frame time.
	/// </summary>
	float regenerateCounter;

	public int barrierAbilityType;		//属性透過の条件
	public float barrierHpRate;
	public eBarrierActiveType barrierActiveType; //属性透過の属性
	public eBarrierType barrierType;	//属性透過の特性
	public float barrierDamagePer;	//属性透過ダメージレート軽減値
	public int barrierDamageVal;	//属性透過ダメージ固定軽減値
	/// <summary>
	/// Hits the barrier can still absorb. Zero means no limit, a positive count is decremented by
	/// ExecBarrier, and -1 marks the barrier as spent.
	/// </summary>
	public int barrierCount;	//属性透過カウンタ軽減値

	public bool barrierUnbreakable; //バリア破壊不可(ラスボスや討伐イベント専用)

	public int invisibleAbilityType; //透明化アビリティタイプ
	public float invisibleHpRate;    //透明化体力閾値
	public bool invisibleActive;     //透明化中判定

	public bool isAwake { get; private set; }

	/// <summary>
	/// Per-hit damage cap taken from the first RESIST_DAMAGE_LIMIT entry. Zero or less leaves
	/// damage uncapped.
	/// </summary>
	public int damageLimit{ get; private set;  }
	
	/// <summary>
	/// Prepares this object for a new character. It clears the owned and added abilities and the
	/// index, zeroes every total through InitParam, and turns regeneration, barrier and
	/// invisibility settings off.
	/// </summary>
	public void init(BattleParam bp)
	{
		param = bp;
		
		abilityList.Clear();
		addAbilityList.Clear();
		indexList.Clear();
		InitParam();
		regeneratePer = 0.0f;
		regenerateInterval = 0.0f;
		barrierAbilityType = 0;
		barrierHpRate = 0.0f;
		barrierActiveType = eBarrierActiveType.NONE;
		barrierType = eBarrierType.NONE;
		barrierDamagePer = 0.0f;
		barrierDamageVal = 0;
		barrierCount = 0;
		barrierUnbreakable = false;

		invisibleAbilityType = 0;
		invisibleHpRate = 0.0f;
	}

	/// <summary>
	/// Returns every running total to its neutral value: zero for sums, 1.0 for the HP multiplier,
	/// and the awake flag cleared. Shared by init and ContinueEnemyStatus.
	/// </summary>
	void InitParam(){
		atkUpVal = 0.0f;
		defUpVal = 0.0f;
		atkUpPer = 0.0f;
		defUpPer = 0.0f;
		moveSpeedUpVal = 0.0f;
		atkSpeedUpVal = 0.0f;
		hitUpVal = 0.0f;
		avoidUpVal = 0.0f;
		criticalUpVal = 0.0f;
		criticalDamageUpVal = 0.0f;
		atkMotionSpeedVal = 0.0f;
		hpUpPer = 1.0f;
		hpUpVal = 0;
		paralyzeResistRate = 0.0f;
		poisonResistRate = 0.0f;
		blindResistRate = 0.0f;
		slowResistRate = 0.0f;
		skillBanResistRate = 0.0f;
		mindBanResistRate = 0.0f;
		healBanResistRate = 0.0f;
		allResistRate = 0.0f;
		atkDownResistRate = 0.0f;
		defDownResistRate = 0.0f;
		avoidDownResistRate = 0.0f;
		debuffResistRate = 0.0f;
		moveGaugeResistRate = 0.0f;
		shadowCloningResistRate = 0.0f;
		poisonReduction = 0.0f;
		poisonReductionVal = 0;
		blindReduction = 0.0f;
		slowReduction = 0.0f;
		timeReduction = 0.0f;
		poisonTimeReduction = 0.0f;
		sparkReduction = 0.0f;
		sparkReductionVal = 0;
		sparkTimeReduction = 0.0f;
		slowTimeReduction = 0.0f;
		blindTimeReduction = 0.0f;
		paralyzeTimeReduction = 0.0f;
		skillBanTimeReduction = 0.0f;
		mindBanTimeReduction = 0.0f;
		shootDamageSResistCounter = 0;
		blowResistCounter = 0;
		
		addAtkUpVal = 0.0f;
		addDefUpVal = 0.0f;
		addAtkUpPer = 0.0f;
		addDefUpPer = 0.0f;
		addMoveSpeedUpVal = 0.0f;
		addAtkSpeedUpVal = 0.0f;
		addHitUpVal = 0.0f;
		addAvoidUpVal = 0.0f;
		addCriticalUpVal = 0.0f;
		addCriticalDamageUpVal = 0.0f;
		addAtkMotionSpeedVal = 0.0f;
		addTargetDefDownVal = 0.0f;
		addTargetDefDownPer = 0.0f;
		addCriticalDamageDownPer = 0.0f;
		addDamageDown = 0.0f;
		addCriticalVoid = 0.0f;

		regenerateCounter = 0.0f;

		invisibleActive = false;
		
		targetDefDownVal = 0.0f;
		targetDefDownPer = 0.0f;
		criticalAvoid = 0.0f;
		criticalDamageDown = 0.0f;
		damageDown = 0.0f;

		lastNumberOfAllies = 0;
		lastNumberOfAlliesField = 0;

		atkIntervalAtkUpPer = 0.0f;
		atkIntervalSkillUpPer = 0.0f;

		addCrossComboDamageRate = 0.0f;
		isAwake = false;
	}

	/// <summary>
	/// Clears all totals and calls Init(false) on every owned and added entry, so the conditions
	/// can be evaluated again. Unlike init, it keeps both lists and leaves the regeneration,
	/// barrier and invisibility settings as they were.
	/// </summary>
	public void ContinueEnemyStatus()
	{
		InitParam();
		
		foreach (AbilityParam ap in abilityList)
		{
			ap.Init(false);
		}
		
		foreach (AbilityParam ap in addAbilityList)
		{
			ap.Init(false);
		}
	}
	
	public void SetCharaBehavior(CharaBehavior ch)
	{
		myBehavior = ch;
	}
	

	/// <summary>
	/// Shows the status icons for an entry that has just switched on.
	/// </summary>
	void SetBuffEffct(AbilityParam ap)
	{
		// A ship shows no icons on itself. Its buff is displayed instead on every alive, active
		// player character that has ability data.
		if (myBehavior._battleParamInfo.moveType != MOVE_TYPE.SHIP)
		{
			ExecBuffEffct (ap);
		}
		else
		{
			Battle.CharaManager.Search(Battle.SearchTag.PlayerCharaAliveActive).SafeForEach(cb => {if (cb._battleParamInfo == null) {return;} if (cb._battleParamInfo .abilityData == null) {return;} cb._battleParamInfo .abilityData.ExecBuffEffct(ap);});
		}

		// Condition 21 also plays the captain cut-in through PlayerManager.
		if (ap.conditionID == 21)
		{
			PlayerManager.Get ().SetCaptainCutin();
		}
	}

	// ステータス異常耐性値用
	void ExecRegistEffect(AbilityParam ap)
	{
		// Characters without a status display get no resist icons. The caller has already added
		// the resist values.
		if (myBehavior._charaStatus == null)
		{
			return;
		}

		// Only IDs 31, 32, 102 and 103 produce icons. These are the IDs used by
		// ExecResistUpAlways, ExecRegistUpHpUnder, ExecRegistUpBossWave and ExecRegistUpHpUpper.
		if (ap.conditionID != 32 
		    && ap.conditionID != 31 
		    && ap.conditionID != 103 
		    && ap.conditionID != 102)
		{
			return;
		}
		
		// Each positive rate or set flag shows its own icon, so one entry can show several.
		if (ap.paralyzeResistRate > 0.0f)
		{
			myBehavior._charaStatus.SetBuffEffct (StatusMessage.eStatusType.StunResist, ap.skillType);
		}
		if (ap.poisonResistRate > 0.0f)
		{
			myBehavior._charaStatus.SetBuffEffct (StatusMessage.eStatusType.PoisonResist, ap.skillType);
		}
		if (ap.blindResistRate > 0.0f)
		{
			myBehavior._charaStatus.SetBuffEffct (StatusMessage.eStatusType.BlindResist, ap.skillType);
		}
		if (ap.slowResistRate > 0.0f)
		{
			myBehavior._charaStatus.SetBuffEffct (StatusMessage.eStatusType.SlowResist, ap.skillType);
		}
		if (ap.skillBanResistRate > 0.0f)
		{
			myBehavior._charaStatus.SetBuffEffct (StatusMessage.eStatusType.SkillBanResist, ap.skillType);
		}
		if (ap.mindBanResistRate > 0.0f)
		{
			myBehavior._charaStatus.SetBuffEffct (StatusMessage.eStatusType.MindBanResist, ap.skillType);
		}
		if (ap.allResistRate > 0.0f)
		{
			myBehavior._charaStatus.SetBuffEffct (StatusMessage.eStatusType.AllResist, ap.skillType);
		}
		if (ap.shootDamageSResist == true)
		{
			myBehavior._charaStatus.SetBuffEffct (StatusMessage.eStatusType.ShootBlowResist, ap.skillType);
		}
		if (ap.blowResist == true)
		{
			myBehavior._charaStatus.SetBuffEffct (StatusMessage.eStatusType.BlowResist, ap.skillType);
		}
	}


	/// <summary>
	/// Shows one icon per non-zero stat of the entry, chosen by its sign. An entry with both
	/// atkUpVal and atkUpPer positive shows AttackUp twice. It is public so ships and area
	/// abilities can show the icons on other characters.
	/// </summary>
	public void ExecBuffEffct(AbilityParam ap)
	{
		if (myBehavior._charaStatus == null)
		{
			return;
		}
		
		if (ap.atkUpVal > 0.0f)
		{
			myBehavior._charaStatus.SetBuffEffct (StatusMessage.eStatusType.AttackUp, ap.skillType);
		}
		if (ap.atkUpVal < 0.0f)
		{
			myBehavior._charaStatus.SetBuffEffct (StatusMessage.eStatusType.AttackDown, ap.skillType);
		}
		if (ap.defUpVal > 0.0f)
		{
			myBehavior._charaStatus.SetBuffEffct (StatusMessage.eStatusType.GuardUp, ap.skillType);
		}
		if (ap.defUpVal < 0.0f)
		{
			myBehavior._charaStatus.SetBuffEffct (StatusMessage.eStatusType.GuardDown, ap.skillType);
		}
		if (ap.atkUpPer > 0.0f)
		{
			myBehavior._charaStatus.SetBuffEffct (StatusMessage.eStatusType.AttackUp, ap.skillType);
		}
		if (ap.atkUpPer < 0.0f)
		{
			myBehavior._charaStatus.SetBuffEffct (StatusMessage.eStatusType.AttackDown, ap.skillType);
		}
		if (ap.defUpPer > 0.0f)
		{
			myBehavior._charaStatus.SetBuffEffct (StatusMessage.eStatusType.GuardUp, ap.skillType);
		}
		if (ap.defUpPer < 0.0f)
		{
			myBehavior._charaStatus.SetBuffEffct (StatusMessage.eStatusType.GuardDown, ap.skillType);
		}
		if (ap.moveSpeedVal > 0.0f)
		{
			myBehavior._charaStatus.SetBuffEffct (StatusMessage.eStatusType.MoveSpeedUp, ap.skillType);
		}
		if (ap.moveSpeedVal < 0.0f)
		{
			myBehavior._charaStatus.SetBuffEffct (StatusMessage.eStatusType.MoveSpeedDown, ap.skillType);
		}
		// The attack speed sign is inverted: a negative atkSpeedVal shows AtkSpeedUp and a
		// positive one shows AtkSpeedDown.
		if (ap.atkSpeedVal < 0.0f)
		{
			myBehavior._charaStatus.SetBuffEffct (StatusMessage.eStatusType.AtkSpeedUp, ap.skillType);
		}
		if (ap.atkSpeedVal > 0.0f)
		{
			myBehavior._charaStatus.SetBuffEffct (StatusMessage.eStatusType.AtkSpeedDown, ap.skillType);
		}
		if (ap.hitUpVal > 0.0f)
		{
			myBehavior._charaStatus.SetBuffEffct (StatusMessage.eStatusType.HitUp, ap.skillType);
		}
		if (ap.hitUpVal < 0.0f)
		{
			myBehavior._charaStatus.SetBuffEffct (StatusMessage.eStatusType.HitDown, ap.skillType);
		}
		// avoidDownVal is read with the opposite sign, so a negative avoidDownVal counts as an
		// evasion gain.
		if (ap.avoidUpVal > 0.0f || ap.avoidDownVal < 0.0f)
		{
			myBehavior._charaStatus.SetBuffEffct (StatusMessage.eStatusType.AvoidUp, ap.skillType);
		}
		if (ap.avoidUpVal < 0.0f || ap.avoidDownVal > 0.0f)
		{
			myBehavior._charaStatus.SetBuffEffct (StatusMessage.eStatusType.AvoidDown, ap.skillType);
		}
		if (ap.criticalUpVal > 0.0f)
		{
			myBehavior._charaStatus.SetBuffEffct (StatusMessage.eStatusType.CriticalRateUp, ap.skillType);
		}
		if (ap.criticalDamageUpPer > 0.0f)
		{
			myBehavior._charaStatus.SetBuffEffct (StatusMessage.eStatusType.CriticalDamageUpPer, ap.skillType);
		}
	}

	/// <summary>
	/// Adds an entry's stat values to the running totals. ParamUpSub mirrors every line except the
	/// HP multiplier and the control flag.
	/// </summary>
	void ParamUpAdd(AbilityParam ap, bool isStartUPHp = false)
	{
		atkUpVal += ap.atkUpVal;
		defUpVal += ap.defUpVal;
		atkUpPer += ap.atkUpPer;
		defUpPer += ap.defUpPer;
		moveSpeedUpVal += ap.moveSpeedVal;
		atkSpeedUpVal += ap.atkSpeedVal;
		hitUpVal += ap.hitUpVal;
		avoidUpVal += ap.avoidUpVal;
		criticalUpVal += ap.criticalUpVal;
		criticalDamageUpVal += ap.criticalDamageUpPer;

		atkMotionSpeedVal += ap.atkMotionSpeedVal;

		// HP percentage is only gathered during the start pass, where ExecHpBonus consumes it.
		// ParamUpSub never removes it.
		if (isStartUPHp)
		{
			hpUpPer += ap.hpUpPer;
		}

		targetDefDownPer += ap.targetDefDownPer;
		targetDefDownVal += ap.targetDefDownVal;
		criticalAvoid += ap.criticalAvoid;
		criticalDamageDown += ap.criticalDamageDown;
		damageDown += ap.damageDown;
		// Sets the control flag on the status object. Nothing in this class clears it, so it stays
		// set after the entry switches off.
		if (ap.unControl == true)
		{
			myBehavior._charaStatus.unControl = true;
		}
	}

	/// <summary>
	/// Inverse of ParamUpAdd for the summed stats. It uses the entry's values at the moment of the
	/// call, so an entry must not be edited while active or the totals will not return to their
	/// earlier values.
	/// </summary>
	void ParamUpSub(AbilityParam ap)
	{
		atkUpVal -= ap.atkUpVal;
		defUpVal -= ap.defUpVal;
		atkUpPer -= ap.atkUpPer;
		defUpPer -= ap.defUpPer;
		moveSpeedUpVal -= ap.moveSpeedVal;
		atkSpeedUpVal -= ap.atkSpeedVal;
		hitUpVal -= ap.hitUpVal;
		avoidUpVal -= ap.avoidUpVal;
		criticalUpVal -= ap.criticalUpVal;
		criticalDamageUpVal -= ap.criticalDamageUpPer;

		atkMotionSpeedVal -= ap.atkMotionSpeedVal;

		targetDefDownPer -= ap.targetDefDownPer;
		targetDefDownVal -= ap.targetDefDownVal;
		criticalAvoid -= ap.criticalAvoid;
		criticalDamageDown -= ap.criticalDamageDown;
		damageDown -= ap.damageDown;
	}

	/// <summary>
	/// 能力アップ補正のON/OFF処理.ONならば@trueが返る
	/// </summary>
	/// <param name="isExec">If set to <c>true</c> is exec.</param>
	/// <param name="ap">Ap.</param>
	/// <param name="isStartUPHp">If set to <c>true</c> is start uphp.</param>
	bool UpdateParamUp(bool isExec, AbilityParam ap, bool isStartUPHp = false)
	{
		// Job filter. jobType 0 accepts any job; otherwise the value is one above the JOB_TYPE
		// value, so jobType 1 matches enum value 0.
		if (ap.jobType > 0 && ap.jobType != (((int)param.jobType) + 1))
		{
			return false;
		}
		
		// A machineSize of 0 accepts any size.
		if (ap.machineSize > 0 && ap.machineSize != param.machineSize)
		{
			return false;
		}
		
		// Work is done only on a real state change. Switching on adds the values and shows icons,
		// and switching off subtracts them. A request that matches the current state returns
		// false, and callers then leave isActive unchanged.
		if (isExec == true && ap.isActive == false)
		{
			ParamUpAdd(ap, isStartUPHp);
			SetBuffEffct(ap);
		}
		else if (isExec == false && ap.isActive == true)
		{
			ParamUpSub(ap);
		}
		else
		{
			return false;
		}
		
		return true;
	}

	/// <summary>
	/// Adds the entry's resist and reduction values. Most rates are added only when positive, while
	/// the time fields and some reductions are added whatever their sign. ResistSub uses identical
	/// guards, so an add and a later subtract cancel exactly.
	/// </summary>
	void ResistAdd(AbilityParam ap)
	{
		if (ap.paralyzeResistRate > 0.0f)
		{
			paralyzeResistRate += ap.paralyzeResistRate;
		}
		if (ap.poisonResistRate > 0.0f)
		{
			poisonResistRate += ap.poisonResistRate;
		}
		if (ap.blindResistRate > 0.0f)
		{
			blindResistRate += ap.blindResistRate;
		}
		if (ap.slowResistRate > 0.0f)
		{
			slowResistRate += ap.slowResistRate;
		}
		if (ap.skillBanResistRate > 0.0f)
		{
			skillBanResistRate += ap.skillBanResistRate;
		}
		if (ap.mindBanResistRate > 0.0f)
		{
			mindBanResistRate += ap.mindBanResistRate;
		}
		if (ap.healBanResistRate > 0.0f)
		{
			healBanResistRate += ap.healBanResistRate;
		}
		if (ap.moveGaugeResistRate > 0.0f)
		{
			moveGaugeResistRate += ap.moveGaugeResistRate;
		}
		if (ap.allResistRate > 0.0f)
		{
			allResistRate += ap.allResistRate;
		}
		if (ap.atkDownResistRate > 0.0f)
		{
			atkDownResistRate += ap.atkDownResistRate;
		}
		if (ap.defDownResistRate > 0.0f)
		{
			defDownResistRate += ap.defDownResistRate;
		}
		if (ap.avoidDownResistRate > 0.0f)
		{
			avoidDownResistRate += ap.avoidDownResistRate;
		}
		if (ap.debuffResistRate > 0.0f)
		{
			debuffResistRate += ap.debuffResistRate;
		}
		shadowCloningResistRate += ap.shadowCloningResistRate;
		poisonReduction += ap.poisonReduction;
		poisonReductionVal += ap.poisonReductionVal;
		if (ap.blindReduction > 0.0f)
		{
			blindReduction += ap.blindReduction;
		}
		if (ap.slowReduction > 0.0f)
		{
			slowReduction += ap.slowReduction;
		}
		// Each granting entry raises a counter instead of setting a flag.
		if (ap.shootDamageSResist == true)
		{
			shootDamageSResistCounter++;
		}
		if (ap.blowResist == true)
		{
			blowResistCounter++;
		}
		timeReduction += ap.timeReduction;
		poisonTimeReduction += ap.poisonTimeReduction;
		slowTimeReduction += ap.slowTimeReduction;
		blindTimeReduction += ap.blindTimeReduction;
		paralyzeTimeReduction += ap.paralyzeTimeReduction;
		skillBanTimeReduction += ap.skillBanTimeReduction;
		mindBanTimeReduction += ap.mindBanTimeReduction;

	}

	/// <summary>
	/// Undoes ResistAdd using the same guards. Called only when an active resist entry switches
	/// off.
	/// </summary>
	void ResistSub(AbilityParam ap)
	{
		if (ap.paralyzeResistRate > 0.0f)
		{
			paralyzeResistRate -= ap.paralyzeResistRate;
		}
		if (ap.poisonResistRate > 0.0f)
		{
			poisonResistRate -= ap.poisonResistRate;
		}
		if (ap.blindResistRate > 0.0f)
		{
			blindResistRate -= ap.blindResistRate;
		}
		if (ap.slowResistRate > 0.0f)
		{
			slowResistRate -= ap.slowResistRate;
		}
		if (ap.skillBanResistRate > 0.0f)
		{
			skillBanResistRate -= ap.skillBanResistRate;
		}
		if (ap.mindBanResistRate > 0.0f)
		{
			mindBanResistRate -= ap.mindBanResistRate;
		}
		if (ap.healBanResistRate > 0.0f)
		{
			healBanResistRate -= ap.healBanResistRate;
		}
		if (ap.moveGaugeResistRate > 0.0f)
		{
			moveGaugeResistRate -= ap.moveGaugeResistRate;
		}
		if (ap.allResistRate > 0.0f)
		{
			allResistRate -= ap.allResistRate;
		}
		if (ap.atkDownResistRate > 0.0f)
		{
			atkDownResistRate -= ap.atkDownResistRate;
		}
		if (ap.defDownResistRate > 0.0f)
		{
			defDownResistRate -= ap.defDownResistRate;
		}
		if (ap.avoidDownResistRate > 0.0f)
		{
			avoidDownResistRate -= ap.avoidDownResistRate;
		}
		if (ap.debuffResistRate > 0.0f)
		{
			debuffResistRate -= ap.debuffResistRate;
		}
		shadowCloningResistRate -= ap.shadowCloningResistRate;
		poisonReduction -= ap.poisonReduction;
		poisonReductionVal -= ap.poisonReductionVal;
		if (ap.blindReduction > 0.0f)
		{
			blindReduction -= ap.blindReduction;
		}
		if (ap.slowReduction > 0.0f)
		{
			slowReduction -= ap.slowReduction;
		}
		if (ap.shootDamageSResist == true)
		{
			shootDamageSResistCounter--;
		}
		if (ap.blowResist == true)
		{
			blowResistCounter--;
		}
		timeReduction -= ap.timeReduction;
		poisonTimeReduction -= ap.poisonTimeReduction;
		slowTimeReduction -= ap.slowTimeReduction;
		blindTimeReduction -= ap.blindTimeReduction;
		paralyzeTimeReduction -= ap.paralyzeTimeReduction;
		skillBanTimeReduction -= ap.skillBanTimeReduction;
		mindBanTimeReduction -= ap.mindBanTimeReduction;

	}

	/// <summary>
	/// Resist counterpart of UpdateParamUp, without the job and size filters. It returns true only
	/// when the entry changes state, and only switching on shows icons.
	/// </summary>
	bool UpdateResistUp(bool isExec, AbilityParam ap)
	{
		if (isExec == true && ap.isActive == false)
		{
			ResistAdd(ap);
			ExecRegistEffect (ap);
		}
		else if (isExec == false && ap.isActive == true)
		{
			ResistSub(ap);
		}
		else
		{
			return false;
		}
		
		return true;
	}



	/// <summary>
	/// Adds one stack of an entry into the add totals and shows its icons. Every call stacks again,
	/// so callers bound it with paramAddCounter against paramAddMax.
	/// </summary>
	void ExecParamAdd(AbilityParam ap)
	{
		addAtkUpVal += ap.atkUpVal;
		addDefUpVal += ap.defUpVal;
		addAtkUpPer += ap.atkUpPer;
		addDefUpPer += ap.defUpPer;
		addMoveSpeedUpVal += ap.moveSpeedVal;
		addAtkSpeedUpVal += ap.atkSpeedVal;
		addHitUpVal += ap.hitUpVal;
		addAvoidUpVal += ap.avoidUpVal;
		addCriticalUpVal += ap.criticalUpVal;
		addCriticalDamageUpVal += ap.criticalDamageUpPer;
		
		addAtkMotionSpeedVal += ap.atkMotionSpeedVal;

		addTargetDefDownVal += ap.targetDefDownVal;
		addTargetDefDownPer += ap.targetDefDownPer;
		addCriticalDamageDownPer += ap.criticalDamageDownPer;
		addDamageDown += ap.damageDown;
		addCriticalVoid += ap.criticalAvoid;
		SetBuffEffct(ap);
	}

	/// <summary>
	/// Returns the player ship's stats, or null when the manager, the ship or its stats are
	/// missing. Ship-HP conditions pass the result straight to the HP checks.
	/// </summary>
	BattleParam GetShipBattleParam()
	{
		if (PlayerManager.Get() == null)
		{
			return null;
		}
		
		if (PlayerManager.Get().PlayerShip == null)
		{
			return null;
		}
		
		if (PlayerManager.Get().PlayerShip._battleParamInfo == null)
		{
			return null;
		}
		
		return PlayerManager.Get().PlayerShip._battleParamInfo;
	}

	/// <summary>
	/// Entries linked to another character apply only while that character lives. An unlinked entry
	/// counts as satisfied.
	/// </summary>
	bool IsAnotherCharaAlive(AbilityParam ap)
	{
		if (ap.anotherChara == null)
		{
			return true;
		}
		
		if (ap.anotherChara.IsAlive() == false)
		{
			return false;
		}
		
		return true;
	}

	/// <summary>
	/// Reverse rule for death conditions: an unlinked entry never counts as dead.
	/// </summary>
	bool IsAnotherCharaDead(AbilityParam ap)
	{
		if (ap.anotherChara == null)
		{
			return false;
		}
		
		if (ap.anotherChara.IsAlive() == true)
		{
			return false;
		}
		
		return true;
	}

	/// <summary>
	/// True when the linked character is alive and has a recover status that is not on board.
	/// Unlinked characters, and characters without a recover status, give false.
	/// </summary>
	bool IsAnotherCharaActive(AbilityParam ap)
	{
		if (ap.anotherChara == null)
		{
			return false;
		}
		
		if (ap.anotherChara.IsAlive() == false)
		{
			return false;
		}

		BattleShip.RecoverStatus rs = PlayerManager.Get().GetRecoverStatus(ap.anotherChara);
		if (rs == null)
		{
			return false;
		}

		if (rs.IsOnBoard == true)
		{
			return false;
		}
		
		return true;
	}
	
	/// <summary>
	/// Mirror of IsAnotherCharaActive: true only while the linked character is alive and on board.
	/// </summary>
	bool IsAnotherCharaHanger(AbilityParam ap)
	{
		if (ap.anotherChara == null)
		{
			return false;
		}
		
		if (ap.anotherChara.IsAlive() == false)
		{
			return false;
		}

		BattleShip.RecoverStatus rs = PlayerManager.Get().GetRecoverStatus(ap.anotherChara);
		if (rs == null)
		{
			return false;
		}

		if (rs.IsOnBoard == false)
		{
			return false;
		}
		
		return true;
	}

	/// <summary>
	/// Condition 1 entries stay on for the whole battle unless their linked character dies; the
	/// next call then subtracts them. With isStartUPHp true, their HP percentage also counts toward
	/// the start bonus.
	/// </summary>
	public void ExecParamUpAlways(bool isStartUPHp = false)
	{
		int aindex = 1;
		if (indexList.Contains(aindex) == false)
		{
			return;
		}

		foreach (AbilityParam ap in abilityList)
		{
			if (ap.conditionID != aindex)
			{
				continue;
			}

			bool isExec = true;
			if (IsAnotherCharaAlive(ap) == false)
			{
				isExec = false;
			}
			
			if (UpdateParamUp(isExec, ap, isStartUPHp) == false)
			{
				continue;
			}
			
			ap.isActive = isExec;
		}
	}
	
	/// <summary>
	/// Same rule applied to designatedList, gated on the same ID in this character's indexList.
	/// </summary>
	public void ExecDesignatedParamUpAlways(bool isStartUPHp = false)
	{
		int aindex = 1;
		if (indexList.Contains(aindex) == false)
		{
			return;
		}
		
		foreach (AbilityParam ap in designatedList)
		{
			if (ap.conditionID != aindex)
			{
				continue;
			}
			
			bool isExec = true;
			if (IsAnotherCharaAlive(ap) == false)
			{
				isExec = false;
			}
			
			if (UpdateParamUp(isExec, ap, isStartUPHp) == false)
			{
				continue;
			}
			
			ap.isActive = isExec;
		}
	}
	/// <summary>
	/// [飛行型]アビリティ
	/// </summary>
	public void ExecParamUpFlyingType(bool isStartUPHp = false)
	{
		int aindex = (int)eConditionType.FLYING_TYPE;
		if (indexList.Contains(aindex) == false)
		{
			return;
		}
		
		foreach (AbilityParam ap in abilityList)
		{
			if (ap.conditionID != aindex)
			{
				continue;
			}
			
			// An entry whose conditionInt differs from the character's fly value is skipped
			// outright and never switches on.
			if (ap.conditionInt != param.fly) {
				continue;
			}
			
			bool isExec = true;
			if (IsAnotherCharaAlive(ap) == false)
			{
				isExec = false;
			}
			
			if (UpdateParamUp(isExec, ap, isStartUPHp) == false)
			{
				continue;
			}
			
			ap.isActive = isExec;
		}
	}
	
	/// <summary>
	/// Only the first matching entry is used, because the loop breaks after it.
	/// </summary>
	public void ExecDamageLimit() 
	{
		int aindex = (int)eConditionType.RESIST_DAMAGE_LIMIT;
		if (indexList.Contains(aindex) == false)
		{
			return;
		}
		
		foreach (AbilityParam ap in abilityList)
		{
			if (ap.conditionID != aindex)
			{
				continue;
			}

			damageLimit = ap.conditionInt;
			break;
		}
	}

	/// <summary>
	/// 攻撃力参照するアビリティをリストに格納する
	/// </summary>
	public void SetAttackUpParameter()
	{
		// Copies the stat-referencing entries into addAbilityList. There ExecAttackUpParameter
		// rewrites their attack bonus each frame and the Get methods read it. Called once at the
		// end of ExecGameStart; a second call would add the same entries again.
		foreach (AbilityParam ap in abilityList)
		{
			switch (ap.conditionID) {
				case (int)eConditionType.HP_MAX:
				case (int)eConditionType.HP_NOW:
				case (int)eConditionType.DEF:
				case (int)eConditionType.AGI:
										addAbilityList.Add(ap); break;
			}
		}
	}
	
	/// <summary>
	/// Applies the start HP bonus by adding the flat value and then multiplying. With hp 1000,
	/// hpUpVal 200 and hpUpPer 1.1, hp becomes 1320, and hpMax rises to 1320 if it was lower. The
	/// result never drops below 10, and both bonus fields are reset, so a second call changes
	/// nothing.
	/// </summary>
	void ExecHpBonus()
	{
		param.hp = (int)((param.hp + hpUpVal) * hpUpPer);
		if (param.hp < 10)
		{
			param.hp = 10;
		}
		if (param.hp > param.hpMax)
		{
			param.hpMax = param.hp;
		}
		hpUpVal = 0;
		hpUpPer = 1.0f;
	}

	/// <summary>
	/// Adds an extra bonus to the pending values and applies it at once. hpUpPer is added to the
	/// 1.0 base, so passing 0.2 means +20%.
	/// </summary>
	public void ExecHpBonus(float hpUpPer, int hpUpVal)
	{
		this.hpUpVal += hpUpVal;
		this.hpUpPer += hpUpPer;
		ExecHpBonus ();
	}
	
	/// <summary>
	/// Condition 4 tests the character's own HP ratio, or the linked character's ratio when one is
	/// set and alive. A dead linked character switches the entry off.
	/// </summary>
	public void ExecParamUpHpUpper()
	{
		int aindex = 4;
		if (indexList.Contains(aindex) == false)
		{
			return;
		}

		foreach (AbilityParam ap in abilityList)
		{
			if (ap.conditionID != aindex)
			{
				continue;
			}
			
			bool isExec = false;
			if (ap.anotherChara == null && AbilityManager.IsHpUpper(param, ap.conditionFloat) ||
			    ap.anotherChara != null && ap.anotherChara.IsAlive() && AbilityManager.IsHpUpper(ap.anotherChara._battleParamInfo, ap.conditionFloat)
			    )
			{
				isExec = true;
			}
			
			if (UpdateParamUp(isExec, ap) == false)
			{
				continue;
			}

			ap.isActive = isExec;
		}
	}


	/// <summary>
	/// Same as ExecParamUpHpUpper, but with the below-threshold test for condition 5.
	/// </summary>
	public void ExecParamUpHpUnder()
	{
		int aindex = 5;
		if (indexList.Contains(aindex) == false)
		{
			return;
		}
		
		foreach (AbilityParam ap in abilityList)
		{
			if (ap.conditionID != aindex)
			{
				continue;
			}
			
			bool isExec = false;
			if (ap.anotherChara == null && AbilityManager.IsHpUnder(param, ap.conditionFloat) ||
			    ap.anotherChara != null && ap.anotherChara.IsAlive() && AbilityManager.IsHpUnder(ap.anotherChara._battleParamInfo, ap.conditionFloat)
			    )
			{
				isExec = true;
			}
			
			if (UpdateParamUp(isExec, ap) == false)
			{
				continue;
			}

			ap.isActive = isExec;
		}
	}

	/// <summary>
	/// Resist version for condition 32. The linked character must be alive, but the HP test always
	/// uses this character's own HP.
	/// </summary>
	public void ExecRegistUpHpUnder()
	{
		int aindex = 32;
		if (indexList.Contains(aindex) == false)
		{
			return;
		}
		
		foreach (AbilityParam ap in abilityList)
		{
			if (ap.conditionID != aindex)
			{
				continue;
			}
			
			bool isExec = false;
			if (IsAnotherCharaAlive(ap) && AbilityManager.IsHpUnder(param, ap.conditionFloat))
			{
				isExec = true;
			}
			
			if (UpdateResistUp(isExec, ap) == false)
			{
				continue;
			}
			
			ap.isActive = isExec;
		}
	}

	/// <summary>
	/// Resist version of the above-threshold test for condition 103, with the same linked-character
	/// rule.
	/// </summary>
	public void ExecRegistUpHpUpper()
	{
		int aindex = 103;
		if (indexList.Contains(aindex) == false)
		{
			return;
		}
		
		foreach (AbilityParam ap in abilityList)
		{
			if (ap.conditionID != aindex)
			{
				continue;
			}
			
			bool isExec = false;
			if (IsAnotherCharaAlive(ap) && AbilityManager.IsHpUpper(param, ap.conditionFloat))
			{
				isExec = true;
			}
			
			if (UpdateResistUp(isExec, ap) == false)
			{
				continue;
			}
			
			ap.isActive = isExec;
		}
	}

	/// <summary>
	/// Resist entries that apply while the character's title equals conditionInt. They are checked
	/// at game start and in ExecActiveBonus, not every frame.
	/// </summary>
	public void ExecRegistUpSpecificTitle()
	{
		int aindex = (int)eConditionType.RESIST_UP_SPECIFIC_TITLE;
		if (indexList.Contains(aindex) == false)
		{
			return;
		}
		
		foreach (AbilityParam ap in abilityList)
		{
			if (ap.conditionID != aindex)
			{
				continue;
			}

			bool isExec = false;
			if (IsAnotherCharaAlive(ap) && ap.conditionInt == param.title)
			{
				isExec = true;
			}
			
			if (UpdateResistUp(isExec, ap) == false)
			{
				continue;
			}
			
			ap.isActive = isExec;
		}
	}

	public void ExecParamUpTime()
	{
		int aindex = 81;
		if (indexList.Contains(aindex) == false)
		{
			return;
		}
		
		foreach (AbilityParam ap in abilityList)
		{
			if (ap.conditionID != aindex)
			{
				continue;
			}
			
			bool isExec = false;
			
			// Switches on once the battle clock passes conditionFloat seconds. Because the clock
			// only grows, the entry stays on unless the linked character dies.
			if (IsAnotherCharaAlive(ap) && BattleManager.Get()._battleTime > ap.conditionFloat)
			{
				isExec = true;
			}
			
			if (UpdateParamUp(isExec, ap) == false)
			{
				continue;
			}
			
			ap.isActive = isExec;
		}
	}
	
	/// <summary>
	/// 一定時間ごとにパラメータをアップさせるアビリティ
	/// </summary>
	public void ExecParamUpAttackInterval()
	{
		// The interval timers do not advance during skill pauses, story playback, before setup
		// finishes, or while the continue screen stops skills.
		if (BattleManager.Get().IsSkillPause || EnemyManager.Get().IsStoryPlaying || !BattleManager.Get()._isSetupFinish || InterfaceManager.Get().ContinueSkillStop(null))
		{
			return;
		}
		
		int aindex = 150;
		if (indexList.Contains(aindex) == false)
		{
			return;
		}
		
		foreach (AbilityParam ap in abilityList)
		{
			if (ap.conditionID != aindex)
			{
				continue;
			}
			
			// A timer at or below zero is reloaded first, so after each firing the next period
			// starts on the following call. With conditionFloat 3, an increment happens about
			// every 3 seconds of unpaused time.
			if(ap.timer <= 0.0f)
			{
				ap.timer = ap.conditionFloat;
			}
			
			ap.timer -= BattleManagerCommon.GetDeltaTime();
			
			if (ap.timer > 0.0f)
			{
				continue;
			}
			
			// Once paramAddMax increments have been applied, the entry stops growing. With
			// atkUpPer 0.1 and paramAddMax 5, the bonus peaks at 0.5.
			if (ap.paramAddCounter >= ap.paramAddMax)
			{
				continue;
			}
			ap.paramAddCounter++;
			
			// Increments go into shared totals, not into the entry, and no matching subtract
			// exists. ResetParamUpAttackInterval zeroes the totals instead.
			atkIntervalAtkUpPer += ap.atkUpPer;
			atkIntervalSkillUpPer += ap.skillUpPer;

			// The icon is shown again on every increment while the shared total is positive.
			if (atkIntervalAtkUpPer > 0)
			{
				myBehavior._statusGauge.SetResultStatus (StatusMessage.eStatusType.AttackUp, StatusMessage.eSkillType.Ability);
			}
			if (atkIntervalSkillUpPer > 0.0f)
			{
				myBehavior._statusGauge.SetResultStatus (StatusMessage.eStatusType.SkillPowerUp, StatusMessage.eSkillType.Ability);
			}
		}
	}
	
	/// <summary>
	/// Non-skill damage restarts every interval entry that boosts attack and zeroes the shared
	/// attack total. Skill damage does the same for entries that boost skills and zeroes the skill
	/// total. An entry with both bonuses is restarted in either case, but only the total matching
	/// the damage type is cleared.
	/// </summary>
	public void ResetParamUpAttackInterval(eDamageType type)
	{
		int aindex = 150;
		if (indexList.Contains(aindex) == false)
		{
			return;
		}
		
		foreach (AbilityParam ap in abilityList)
		{
			if (ap.conditionID != aindex)
			{
				continue;
			}
			
			if (type != eDamageType.Skill && ap.atkUpPer > 0.0f)
			{
				ap.paramAddCounter = 0;
				ap.timer = ap.conditionFloat;
				atkIntervalAtkUpPer = 0.0f;
			}
			else if (type == eDamageType.Skill && ap.skillUpPer > 0.0f)
			{
				ap.paramAddCounter = 0;
				ap.timer = ap.conditionFloat;
				atkIntervalSkillUpPer = 0.0f;
			}
		}
	}
	
	//ある特定の円の中にいる時だけON
	public void ExecParamUpPlayerArea()
	{
		int aindex = 23;
		if (indexList.Contains(aindex) == false)
		{
			return;
		}
		
		// The area test runs once for the whole loop.
		bool playerArea = BattleShip.BattleShipRecover.isOnRecoverArea(myBehavior, false);
		
		foreach (AbilityParam ap in abilityList)
		{
			if (ap.conditionID != aindex)
			{
				continue;
			}
			
			bool isExec = false;
			if (IsAnotherCharaAlive(ap) && playerArea == true)
			{
				isExec = true;
			}
			
			if (UpdateParamUp(isExec, ap) == false)
			{
				continue;
			}
			
			ap.isActive = isExec;
		}
	}
	
	//個別キャラ版
	public void ExecParamUpPlayerAreaAllUnit()
	{
		// Instead of changing this character's totals, pushes the entry into addAbilityList of
		// every alive character of the same type, where their Get methods read it. The entry
		// switches off when the owner leaves the area or its HP reaches zero.
		int aindex = 132;
		if (indexList.Contains(aindex) == false)
		{
			return;
		}
		
		bool playerArea = BattleShip.BattleShipRecover.isOnRecoverArea(myBehavior, true);
		
		foreach (AbilityParam ap in abilityList)
		{
			if (ap.conditionID != aindex)
			{
				continue;
			}
			
			if (playerArea == true && myBehavior._battleParamInfo.hp > 0)
			{
				if (ap.isActive == false)
				{
					// The entry goes to characters alive at switch-on, and removal reaches
					// characters alive at switch-off, so the two groups can differ.
					Battle.CharaManager.Search (myBehavior._charaParamInfo.type, Battle.TagMove.Chara, Battle.TagStatus.Alive).ReadonlyForEach (t => 
					                                                                                                                              {
						t._battleParamInfo.abilityData.addAbilityList.Add (ap);
						t._battleParamInfo.abilityData.ExecBuffEffct(ap);
					});
					ap.isActive = true;
				}
			}
			else
			{
				if (ap.isActive == true)
				{
					Battle.CharaManager.Search (myBehavior._charaParamInfo.type, Battle.TagMove.Chara, Battle.TagStatus.Alive).ReadonlyForEach (t => 
					                                                                                                                              {
						t._battleParamInfo.abilityData.addAbilityList.Remove (ap);
					}
					                           );
					ap.isActive = false;
				}
			}
		}
	}
	
	//ある特定の円の外にいる時だけON
	public void ExecParamUpEnemyArea()
	{
		int aindex = 25;
		if (indexList.Contains(aindex) == false)
		{
			return;
		}
		
		// Inverts the area test called with true, so the entry is on whenever the character is
		// outside that area.
		bool playerArea = ( BattleShip.BattleShipRecover.isOnRecoverArea(myBehavior, true) == false ) ? true : false;
		
		foreach (AbilityParam ap in abilityList)
		{
			if (ap.conditionID != aindex)
			{
				continue;
			}
			
			bool isExec = false;
			if (IsAnotherCharaAlive(ap) && playerArea == true)
			{
				isExec = true;
			}
			
			if (UpdateParamUp(isExec, ap) == false)
			{
				continue;
			}
			
			ap.isActive = isExec;
		}
	}
	
	//個別キャラ版
	public void ExecParamUpEnemyAreaAllUnit()
	{
		int aindex = 133;
		if (indexList.Contains(aindex) == false)
		{
			return;
		}
		
		// Like ExecParamUpEnemyArea, but inverts the test called with false, the flag
		// ExecParamUpPlayerArea uses.
		bool enemyArea = ( BattleShip.BattleShipRecover.isOnRecoverArea(myBehavior, false) == false ) ? true : false;
		
		foreach (AbilityParam ap in abilityList)
		{
			if (ap.conditionID != aindex)
			{
				continue;
			}
			
			if (enemyArea == true && myBehavior._battleParamInfo.hp > 0)
			{
				if (ap.isActive == false)
				{
					Battle.CharaManager.Search (myBehavior._charaParamInfo.type, Battle.TagMove.Chara, Battle.TagStatus.Alive).ReadonlyForEach (t => 
					                                                                                                                              {
						t._battleParamInfo.abilityData.addAbilityList.Add (ap);
						t._battleParamInfo.abilityData.ExecBuffEffct(ap);
					});
					ap.isActive = true;
				}
			}
			else
			{
				if (ap.isActive == true)
				{
					Battle.CharaManager.Search (myBehavior._charaParamInfo.type, Battle.TagMove.Chara, Battle.TagStatus.Alive).ReadonlyForEach (t => 
					                                                                                                                              {
						t._battleParamInfo.abilityData.addAbilityList.Remove(ap);
					}
					);
					ap.isActive = false;
				}
			}
		}
	}
	
	/// <summary>
	/// The ability ID is itself the condition. AbilityManager decides once whether this character
	/// is in that state, and every entry with that ID follows the result.
	/// </summary>
	public void ExecParamUpAbnormal(int ability)
	{
		if (indexList.Contains(ability) == false)
		{
			return;
		}
		
		//status異常時ON
		bool isAbnormal = AbilityManager.IsAbnormalStatus(myBehavior, ability);
		
		foreach (AbilityParam ap in abilityList)
		{
			if (ap.conditionID != ability)
			{
				continue;
			}
			
			if (UpdateParamUp(isAbnormal, ap) == false)
			{
				continue;
			}
			
			ap.isActive = isAbnormal;
		}
	}

	/// <summary>
	/// ボスウェーブ+攻撃力アップ、与ダメのみ
	/// </summary>
	public void ExecParamUpBossWave()
	{
		int aindex = 6;
		if (indexList.Contains(aindex) == false)
		{
			return;
		}
		
		//ボスウェーブ（isBossAreaをボスウェーブ切り変えに変更)
		bool isBossWave = EnemyManager.Get().IsWinCond(EnemyManager.WinCond.REACH_WAVE, -1);
		
		foreach (AbilityParam ap in abilityList)
		{
			if (ap.conditionID != aindex)
			{
				continue;
			}
			
			bool isExec = false;
			if (IsAnotherCharaAlive(ap) && isBossWave == true)
			{
				isExec = true;
			}
			
			if (UpdateParamUp(isExec, ap) == false)
			{
				continue;
			}
			
			ap.isActive = isExec;
		}
	}

	/// <summary>
	/// ボスウェーブ+耐性アップ
	/// </summary>
	public void ExecRegistUpBossWave()
	{
		int aindex = 102;
		if (indexList.Contains(aindex) == false)
		{
			return;
		}
		
		//ボスウェーブ（isBossAreaをボスウェーブ切り変えに変更)
		bool isBossWave = EnemyManager.Get().IsWinCond(EnemyManager.WinCond.REACH_WAVE, -1);
		
		foreach (AbilityParam ap in abilityList)
		{
			if (ap.conditionID != aindex)
			{
				continue;
			}
			
			bool isExec = false;
			if (IsAnotherCharaAlive(ap) && isBossWave == true)
			{
				isExec = true;
			}
			
			if (UpdateResistUp(isExec, ap) == false)
			{
				continue;
			}
			
			ap.isActive = isExec;
		}
	}

	public void ExecParamUpSpecificStage(bool isStartUPHp = false)
	{
		int aindex = 9;
		if (indexList.Contains(aindex) == false)
		{
			return;
		}
		
		foreach (AbilityParam ap in abilityList)
		{
			if (ap.conditionID != aindex)
			{
				continue;
			}
			
			bool isExec = false;
			// Stage and field entries compare conditionInt with the current stage ID or field type
			// from StageDataManager.
			if (IsAnotherCharaAlive(ap) && ap.conditionInt == Stage.StageDataManager.StageID)
			{
				isExec = true;
			}
			
			if (UpdateParamUp(isExec, ap, isStartUPHp) == false)
			{
				continue;
			}
			
			ap.isActive = isExec;
		}
	}
	
	public void ExecParamUpDead()
	{
		int aindex = 27;
		if (indexList.Contains(aindex) == false)
		{
			return;
		}
		
		foreach (AbilityParam ap in abilityList)
		{
			if (ap.conditionID != aindex)
			{
				continue;
			}
			
			// Condition 27 is on while the linked character is dead, so an unlinked entry never
			// switches on.
			bool isDead = IsAnotherCharaDead(ap);
			
			if (UpdateParamUp(isDead, ap) == false)
			{
				continue;
			}
			
			ap.isActive = isDead;
		}
	}

	public void ExecParamUpActive()
	{
		int aindex = 74;
		if (indexList.Contains(aindex) == false)
		{
			return;
		}
		
		foreach (AbilityParam ap in abilityList)
		{
			if (ap.conditionID != aindex)
			{
				continue;
			}
			
			// Condition 74 follows IsAnotherCharaActive and condition 22 follows
			// IsAnotherCharaHanger. Both switch back off when the linked character's state changes
			// on a later call.
			bool isActive = IsAnotherCharaActive(ap);
			
			if (UpdateParamUp(isActive, ap) == false)
			{
				continue;
			}
			
			ap.isActive = isActive;
		}
	}
	
	public void ExecParamUpHanger()
	{
		int aindex = 22;
		if (indexList.Contains(aindex) == false)
		{
			return;
		}
		
		foreach (AbilityParam ap in abilityList)
		{
			if (ap.conditionID != aindex)
			{
				continue;
			}
			
			bool isHanger = IsAnotherCharaHanger(ap);
			
			if (UpdateParamUp(isHanger, ap) == false)
			{
				continue;
			}
			
			ap.isActive = isHanger;
		}
	}
	
	public void ExecParamUpSpecificJob(bool isStartUPHp = false)
	{
		int aindex = 15;
		if (indexList.Contains(aindex) == false)
		{
			return;
		}
		
		foreach (AbilityParam ap in abilityList)
		{
			if (ap.conditionID != aindex)
			{
				continue;
			}
			
			bool isExec = false;
			if (IsAnotherCharaAlive(ap) && CheckParamUpSpecificJob(ap.conditionInt, param.jobType))
			{
				isExec = true;
			}
			
			if (UpdateParamUp(isExec, ap, isStartUPHp) == false)
			{
				continue;
			}
			
			ap.isActive = isExec;
		}
	}

	/// <summary>
	/// Values below 5 name a single job through BattleDataUtil.GetJobType. Values 5 to 11 name
	/// fixed groups, 99 matches any job, and any other value matches none. For example, cond 6
	/// accepts SHOOTER or CANNON.
	/// </summary>
	private bool CheckParamUpSpecificJob(int cond, JOB_TYPE job)
	{
		if (cond < 5)
		{
			JOB_TYPE tmp = BattleData.BattleDataUtil.GetJobType (cond);
			if (tmp == job)
			{
				return true;
			}
			return false;
		}
		
		bool result = false;
		
		switch (cond)
		{
			case 5: result = (job== JOB_TYPE.NONE || job == JOB_TYPE.TANK || job == JOB_TYPE.BRAVE); break;
			
			case 6: result = (job == JOB_TYPE.SHOOTER || job == JOB_TYPE.CANNON); break;
			
			case 7: result = (job == JOB_TYPE.NONE || job == JOB_TYPE.TANK || job == JOB_TYPE.SHOOTER); break;
			
			case 8: result = (job == JOB_TYPE.CANNON || job == JOB_TYPE.BRAVE); break;
			
			case 9: result = (job == JOB_TYPE.NONE || job == JOB_TYPE.TANK); break;
			
			case 10: result = (job == JOB_TYPE.ALL_FIGHTER); break;

			case 11: result = (job == JOB_TYPE.ALL_SHOOTER); break;
			
			case 99: result = true; break;
		}
		
		return result;
	}
	
	public void ExecParamUpSpecificField(bool isStartUPHp = false)
	{
		int aindex = 12;
		if (indexList.Contains(aindex) == false)
		{
			return;
		}
		
		foreach (AbilityParam ap in abilityList)
		{
			if (ap.conditionID != aindex)
			{
				continue;
			}
			
			bool isExec = false;
			if (IsAnotherCharaAlive(ap) && ap.conditionInt == Stage.StageDataManager.FieldType)
			{
				isExec = true;
			}
			
			if (UpdateParamUp(isExec, ap, isStartUPHp) == false)
			{
				continue;
			}
			
			ap.isActive = isExec;
		}
	}
	
	public void ExecParamUpSpecificTitle(bool isStartUPHp = false)
	{
		int aindex = (int)eConditionType.WIN_UP_SPECIFIC_TITLE;
		if (indexList.Contains(aindex) == false)
		{
			return;
		}
		
		foreach (AbilityParam ap in abilityList)
		{
			if (ap.conditionID != aindex)
			{
				continue;
			}
			
			bool isExec = false;
			// Title entries match conditionInt against the character's title value.
			if (IsAnotherCharaAlive(ap) && ap.conditionInt == param.title)
			{
				isExec = true;
			}
			
			if (UpdateParamUp(isExec, ap, isStartUPHp) == false)
			{
				continue;
			}
			
			ap.isActive = isExec;
		}
	}

	/// <summary>
	/// 対象船のHPにより能力アップ
	/// </summary>
	public void ExecParamUpShipHpUpper()
	{
		int aindex = 18;
		if (indexList.Contains(aindex) == false)
		{
			return;
		}
		
		BattleParam shipParam = GetShipBattleParam();
		
		foreach (AbilityParam ap in abilityList)
		{
			if (ap.conditionID != aindex)
			{
				continue;
			}
			
			bool isExec = false;
			// Condition 18 needs the linked character alive as well as a ship HP ratio above
			// conditionFloat. Condition 19 below drops the linked-character check.
			if (IsAnotherCharaAlive(ap) && AbilityManager.IsHpUpper(shipParam, ap.conditionFloat))
			{
				isExec = true;
			}
			
			if (UpdateParamUp(isExec, ap) == false)
			{
				continue;
			}
			
			ap.isActive = isExec;
		}
	}
	
	/// <summary>
	/// 船のHPにより能力アップ
	/// </summary>
	public void ExecParamUpShipHpUpperAll()
	{
		int aindex = 19;
		if (indexList.Contains(aindex) == false)
		{
			return;
		}
		
		BattleParam shipParam = GetShipBattleParam();
		
		foreach (AbilityParam ap in abilityList)
		{
			if (ap.conditionID != aindex)
			{
				continue;
			}
			
			bool isExec = false;
			if (AbilityManager.IsHpUpper(shipParam, ap.conditionFloat))
			{
				isExec = true;
			}
			
			if (UpdateParamUp(isExec, ap) == false)
			{
				continue;
			}
			
			ap.isActive = isExec;
		}
	}
	
	/// <summary>
	///対象の戦艦HPにより能力アップ
	/// </summary>
	public void ExecParamUpShipHpUnder()
	{
		int aindex = 20;
		if (indexList.Contains(aindex) == false)
		{
			return;
		}
		
		BattleParam shipParam = GetShipBattleParam();
		
		foreach (AbilityParam ap in abilityList)
		{
			if (ap.conditionID != aindex)
			{
				continue;
			}
			
			bool isExec = false;
			if (IsAnotherCharaAlive(ap) && AbilityManager.IsHpUnder(shipParam, ap.conditionFloat))
			{
				isExec = true;
			}
			
			if (UpdateParamUp(isExec, ap) == false)
			{
				continue;
			}
			
			ap.isActive = isExec;
		}
	}
	
	/// <summary>
	////船HPにより能力アップ
	/// </summary>
	public bool ExecParamUpShipHpUnderAll()
	{
		int aindex = 21;
		if (indexList.Contains(aindex) == false)
		{
			return false;
		}
		
		BattleParam shipParam = GetShipBattleParam();
		// isResult is not reset per entry. Once one entry passes its threshold, every later entry
		// is also switched on in this call, and the return value tells ShipUpdate whether any
		// passed.
		bool isResult = false;
		
		foreach (AbilityParam ap in abilityList)
		{
			if (ap.conditionID != aindex)
			{
				continue;
			}
			
			if (AbilityManager.IsHpUnder(shipParam, ap.conditionFloat))
			{
				isResult = true;
			}
			
			if (UpdateParamUp(isResult, ap) == false)
			{
				continue;
			}
			
			ap.isActive = isResult;
		}
		
		return isResult;
	}

	
	/// <summary>
	/// Entries follow AbilityManager.IsManaUpper for their conditionInt and core count. Update
	/// ignores the return value, which is true when any entry is on.
	/// </summary>
	bool ExecParamUpManaUpper()
	{
		int aindex = 120;
		if (indexList.Contains(aindex) == false)
		{
			return false;
		}
		
		bool isExec = false;
		
		foreach (AbilityParam ap in abilityList)
		{
			if (ap.conditionID != aindex)
			{
				continue;
			}
			
			bool isManaUpper = AbilityManager.IsManaUpper(ap.conditionInt, ap.numberOfCore) ;
			
			if (UpdateParamUp(isManaUpper, ap) == false)
			{
				continue;
			}
			
			ap.isActive = isManaUpper;
			isExec |= isManaUpper;
		}
		
		return isExec;
	}


	/// <summary>
	///　味方キャラ数
	/// </summary>
	bool ExecParamUpNumAllies(int ability, Battle.TagStatus status) {
		if (indexList.Contains(ability) == false)
		{
			return false;
		}
		
		bool isExec = false;
		
		foreach (AbilityParam ap in abilityList)
		{
			if (ap.conditionID != ability)
			{
				continue;
			}

			// NUMBER_OF_ALLIES_ON_FIELD uses its own last count. Every other ID passed here shares
			// lastNumberOfAllies.
			bool isField = (ability == (int)eConditionType.NUMBER_OF_ALLIES_ON_FIELD);
			int lastNumberOfAll = isField ? lastNumberOfAlliesField : lastNumberOfAllies;

			// Allies are same-type characters with the given status, minus one for the character
			// itself, capped at paramAddMax.
			int numberOfAllies = Battle.CharaManager.Search (myBehavior._charaParamInfo.type, Battle.TagMove.Chara, status).Count () - 1;
			if (numberOfAllies > ap.paramAddMax)
			{
				numberOfAllies = ap.paramAddMax;
			}

			// The last count is kept per condition, not per entry. A second entry of the same
			// condition therefore compares against the value the first entry just stored.
			if (numberOfAllies == lastNumberOfAll)
			{
				continue;
			}

			int diffNumberOfAllies = numberOfAllies - lastNumberOfAll;
			if (isField) {
				lastNumberOfAlliesField = numberOfAllies;
			} else {
				lastNumberOfAllies = numberOfAllies;
			}
			bool isAdd = diffNumberOfAllies > 0;
			if (diffNumberOfAllies < 0)
			{
				diffNumberOfAllies = -diffNumberOfAllies;
			}
			// isActive is set to the opposite of the wanted direction so each UpdateParamUp call
			// passes its state check. UpdateParamUp does not touch isActive, so the change is
			// applied once per ally. Going from 1 to 3 allies sets isActive false and adds twice;
			// going back to 2 sets it true and subtracts once.
			ap.isActive = !isAdd;
			for (int i = 0; i < diffNumberOfAllies; ++i)
			{
				UpdateParamUp (isAdd, ap);
			}

			isExec = true;
		}
		
		return isExec;
	}
	
	/// <summary>
	/// Switches on entries of an event-triggered condition. When skillTime is set, it stamps an
	/// expiry of battle time plus skillTime, and triggering again while active only pushes that
	/// expiry back. If the job or size filter rejects an entry, its isActive stays false.
	/// </summary>
	public void ExecParamUpAbility(int ability)
	{
		if (indexList.Contains(ability) == false)
		{
			return;
		}
		
		foreach (AbilityParam ap in abilityList)
		{
			if (ap.conditionID != ability)
			{
				continue;
			}
			
			if (ap.isActive == false)
			{
				ap.isActive = UpdateParamUp(true, ap);
			}
			
			if (ap.skillTime > 0.0f)
			{
				ap.timeLimit = ap.skillTime + BattleManager.Get()._battleTime;
			}
		}
	}
	
	/// <summary>
	/// Turns off any active entry of any condition whose expiry has passed. It then clears the
	/// expiry so the entry is not checked again.
	/// </summary>
	private void ExecParamUpTimeLimit()
	{
		foreach (AbilityParam ap in abilityList)
		{
			if (ap.isActive == false)
			{
				continue;
			}
			
			if (ap.timeLimit <= 0.0f)
			{
				continue;
			}
			
			if (ap.timeLimit < BattleManager.Get()._battleTime)
			{
				UpdateParamUp(false, ap);
				ap.isActive = false;
				ap.timeLimit = 0.0f;
			}
		}
	}
	
	/// <summary>
	/// 攻撃力参照するアビリティ
	/// </summary>
	public void ExecAttackUpParameter()
	{
		// Rewrites each stat-referencing entry's attack bonus as the chosen stat times
		// conditionFloat: hpMax 20000 with conditionFloat 0.05 gives atkUpVal 1000. The local
		// named param hides the field, hence this.param.
		foreach (AbilityParam ap in addAbilityList)
		{
			int param = 0;
			switch (ap.conditionID) {
				case (int)eConditionType.HP_MAX: param = this.param.hpMax; break;
				case (int)eConditionType.HP_NOW: param = this.param.hp; break;
				case (int)eConditionType.DEF: param = (int)DamageManager.Get().CalcDefenceStatus(myBehavior, null); break;
				case (int)eConditionType.AGI: param = this.param.agi; break;
			}
			
			// A zero stat leaves the previous bonus in place, except for defence, whose zero is
			// written through.
			if (param == 0 && ap.conditionID != (int)eConditionType.DEF) {
				continue;
			}
			
			ap.atkUpVal = (param * ap.conditionFloat);
		}
	}
	
	/// <summary>
	/// 特定クエストのみ与ダメージアップ
	/// </summary>
	public void ExecDamageUpSpeceficEvent(bool isStartUPHp = false)
	{
		foreach (AbilityParam ap in abilityList)
		{
			if (Constants.IsEventBounsAbility(ap.conditionID) == false)
			{
				continue;
			}
			
			bool isExec = false;
			
			// Event bonus entries apply only when conditionInt equals the current event ID and
			// that ID is not zero.
			if (ap.conditionInt == BattleDataManager.event_id && BattleDataManager.event_id != 0)
			{
				isExec = true;
			}
			
			if (UpdateParamUp(isExec, ap, isStartUPHp) == false)
			{
				continue;
			}
			
			ap.isActive = isExec;
		}
	}

	/// <summary>
	/// ダメージアップスキル
	/// </summary>
	public float CalcDamageUp(CharaBehavior target)
	{
		// Sums atkUpPer over every entry whose target condition matches. A boss target with a BOSS
		// entry of 0.2 and a matching ATTRIBUTE entry of 0.1 gives 0.3. Returns 0 without scanning
		// when HaveDamageUpSkill finds none of the checked IDs.
		float rate = 0.0f;
		
		if(HaveDamageUpSkill() == false)
		{
			return rate;
		}

		// Boss and ship status are looked up once, before the loop.
		bool b_isBoss = AbilityManager.IsBoss(target);
		bool b_isShip = AbilityManager.IsShip(target);
		
		foreach (AbilityParam ap in abilityList)
		{
			if (ap.conditionID == (int)eConditionType.BOSS)
			{
				if (b_isBoss)
				{
					rate += ap.atkUpPer;
				}
			}
			else if (ap.conditionID == (int)eConditionType.ATTRIBUTE)
			{
				if (AbilityManager.IsHaveAttribute(target, ap.conditionString))
				{
					rate += ap.atkUpPer;
				}
			}
			else if (ap.conditionID == (int)eConditionType.ABNORMAL_POSION_TARGET)
			{
				if (AbilityManager.IsAbnormalStatus(target, ap.conditionID))
				{
					rate += ap.atkUpPer;
				}
			}
			else if (ap.conditionID == (int)eConditionType.ABNORMAL_PARALYZE_TARGET)
			{
				if (AbilityManager.IsAbnormalStatus(target, ap.conditionID))
				{
					rate += ap.atkUpPer;
				}
			}
			else if (ap.conditionID == (int)eConditionType.ABNORMAL_SLOW_TARGET)
			{
				if (AbilityManager.IsAbnormalStatus(target, ap.conditionID))
				{
					rate += ap.atkUpPer;
				}
			}
			else if (ap.conditionID == (int)eConditionType.ABNORMAL_BLIND_TARGET)
			{
				if (AbilityManager.IsAbnormalStatus(target, ap.conditionID))
				{
					rate += ap.atkUpPer;
				}
			}
			else if (ap.conditionID == (int)eConditionType.ABNORMAL_SKILLBAN_TARGET)
			{
				if (AbilityManager.IsAbnormalStatus(target, ap.conditionID))
				{
					rate += ap.atkUpPer;
				}
			}
			else if (ap.conditionID == (int)eConditionType.SHIP)
			{
				if (b_isShip)
				{
					rate += ap.atkUpPer;
				}
			}
			else if (ap.conditionID == (int)eConditionType.JOBTYPE_TARGET)
			{
				// Job matching needs the target's stats and skips move types that Constants marks
				// as ignoring job type.
				if (target == null)
				{
					continue;
				}
				
				if (target._battleParamInfo == null)
				{
					continue;
				}
				
				if (Constants.IsIgnoreJobType(target._battleParamInfo.moveType))
				{
					continue;
				}
				
				if (ap.conditionInt == (int)target._battleParamInfo.jobType)
				{
					rate += ap.atkUpPer;
				}
			}
		}
		
		return rate;
	}

	/// <summary>
	/// Quick indexList check that lets CalcDamageUp skip its scan.
	/// </summary>
	bool HaveDamageUpSkill()
	{
		if(indexList.Contains(22) == true)
		{
			return true;
		}
		if(indexList.Contains((int)eConditionType.BOSS) == true)
		{
			return true;
		}
		if(indexList.Contains((int)eConditionType.ATTRIBUTE) == true)
		{
			return true;
		}
		if(indexList.Contains((int)eConditionType.ABNORMAL_POSION_TARGET) == true)
		{
			return true;
		}
		if(indexList.Contains((int)eConditionType.SHIP) == true)
		{
			return true;
		}
		if(indexList.Contains((int)eConditionType.JOBTYPE_TARGET) == true)
		{
			return true;
		}
		if(indexList.Contains((int)eConditionType.ABNORMAL_PARALYZE_TARGET) == true)
		{
			return true;
		}
		if(indexList.Contains((int)eConditionType.ABNORMAL_SLOW_TARGET) == true)
		{
			return true;
		}
		if(indexList.Contains((int)eConditionType.ABNORMAL_BLIND_TARGET) == true)
		{
			return true;
		}
		if(indexList.Contains((int)eConditionType.ABNORMAL_SKILLBAN_TARGET) == true)
		{
			return true;
		}
		
		return false;
	}
	

	/// <summary>
	/// 受けるダメージ軽減
	/// </summary>
	public float CalcDefanceDamage(CharaBehavior attacker)
	{
		// Starts at 1.0 and multiplies by each matching entry's defDamageRate, so entries of 0.8
		// and 0.9 leave 0.72 of the incoming damage.
		float rate = 1.0f;

		foreach (AbilityParam ap in abilityList)
		{
			if (ap.conditionID == (int)eConditionType.JOBTYPE)
			{
				if (attacker == null)
				{
					continue;
				}
				
				if (attacker._battleParamInfo == null)
				{
					continue;
				}
				
				if (Constants.IsIgnoreJobType(attacker._battleParamInfo.moveType))
				{
					continue;
				}
				
				if (ap.conditionInt == (int)attacker._battleParamInfo.jobType)
				{
					rate *= ap.defDamageRate;
				}
			}
			else if (ap.conditionID == (int)eConditionType.AVOID)
			{
				if (AbilityManager.IsHaveAttribute(attacker, ap.conditionString))
				{
					rate *= ap.defDamageRate;
				}
			}
		}

		return rate;
	}


	public float SkillDamgeCut()
	{
		// Starts at 1.0 and adds skillDamageCut for condition 1 always, condition 4 while the HP
		// ratio is above conditionFloat, and condition 5 while it is below. With hp 300 of 1000, a
		// condition-5 entry with threshold 0.5 and cut -0.2 gives 0.8.
		float rate = 1.0f;
		
		foreach (AbilityParam ap in abilityList)
		{
			if (ap.conditionID == 1)
			{
				rate += ap.skillDamageCut;
			}
			//被スキルダメ
			if (ap.conditionID == 4)
			{
				float hp_rate = (float)myBehavior._battleParamInfo.hp / (float)myBehavior._battleParamInfo.hpMax;
				if (hp_rate > ap.conditionFloat)
				{
					rate += ap.skillDamageCut;
				}
			}
			//被スキルダメ
			if (ap.conditionID == 5)
			{
				float hp_rate = (float)myBehavior._battleParamInfo.hp / (float)myBehavior._battleParamInfo.hpMax;
				if (hp_rate < ap.conditionFloat)
				{
					rate += ap.skillDamageCut;
				}
			}
		}
		
		return rate;
	}

	/// <summary>
	/// ガード率追加
	/// ガード率=1.20f+追加%
	/// </summary>
	public float CalcGuardRate()
	{
		// Sum of addGuardRate from ATTRIBUTE_NO entries.
		float addval = 0.0f;
		
		foreach (AbilityParam ap in abilityList)
		{
			if (ap.conditionID == (int)eConditionType.ATTRIBUTE_NO)
			{
				addval += ap.addGuardRate;
			}
		}
		
		return addval;
	}
	
	/// <summary>
	/// ガード効果を減衰＋ガード材と重複不可のため、マイナス値のみ
	/// </summary>
	public float CalcGuardCutRate()
	{
		// Sum of guardCutRate from ATTRIBUTE_NO_GUARD entries.
		float addval = 0.0f;
		
		foreach (AbilityParam ap in abilityList)
		{
			if (ap.conditionID == (int)eConditionType.ATTRIBUTE_NO_GUARD)
			{
				addval += ap.guardCutRate;
			}
		}
		
		return addval;
	}

	/// <summary>
	/// 状態異常付与
	/// </summary>
	//麻痺
	
	public StatusAbnormalInfo CalcParalyzedInfo(bool isCritical, bool isCounter, bool isDeath, float resist)
	{
		// Full resistance returns an empty info. Otherwise each qualifying entry is folded in
		// through ParamUpdate.
		StatusAbnormalInfo rs = new StatusAbnormalInfo();
		if (resist >= 1.0f)
		{
			return rs;
		}
		
		foreach (AbilityParam ap in abilityList)
		{
			if(Constants.IsBattleNearZero(ap.paralyzeRate))
			{
				continue;
			}
			
			if(IsExecAbnormalAttack(ap, isCritical, isCounter, isDeath) == false)
			{
				continue;
			}
			
			rs.ParamUpdate(ap.skillTime, ap.paralyzeRate);
		}

		// The folded probability is then scaled by 1 - resist, so 0.4 with resist 0.25 becomes
		// 0.3.
		rs.probability *= 1.0f - resist;
		return rs;
	}

	//毒状態

	public CharaStatus.PoisonData CalcPoisonInfo(bool isCritical, bool isCounter, bool isDeath, float resist)
	{
		if (resist >= 1.0f)
		{
			return null;
		}

		CharaStatus.PoisonData result = new CharaStatus.PoisonData ();
		// per starts at -1, so the first qualifying entry always wins. A later entry with an equal
		// or higher poisonRate replaces it, and the chosen entry supplies time, interval and
		// damage.
		float per = -1.0f;
		
		foreach (AbilityParam ap in abilityList)
		{
			if(ap == null){
				continue;
			}
			if(Constants.IsBattleNearZero(ap.poisonRate))
			{
				continue;
			}
			
			if(IsExecAbnormalAttack(ap, isCritical, isCounter, isDeath) == false)
			{
				continue;
			}

			if (per > ap.poisonRate)
			{
				continue;
			}

			per = ap.poisonRate;
			result.time = ap.skillTime;
			result.interval = ap.intervalTime;
			result.rate = ap.poisonDamageRate;
			result.value = ap.poisonDamageValue;
		}

		// With no qualifying entry, per stays negative. Otherwise, for example with rate 0.5 and
		// resist 0.2, the roll uses 0.4 and returns the data only when it succeeds.
		per *= 1.0f - resist;
		return Constants.IsExecRate (per) ? result : null;
	}

	
	//暗闇状態
	public CharaStatus.BlindData CalcBlindInfo(bool isCritical, bool isCounter, bool isDeath, float resist)
	{
		if (resist >= 1.0f) {
			return null;
		}
		
		CharaStatus.BlindData result = new CharaStatus.BlindData ();
		// Same highest-rate selection and resist roll as poison, with duration and blind strength
		// from the chosen entry.
		float per = -1.0f;
		
		foreach (AbilityParam ap in abilityList) {
			if(ap == null){
				continue;
			}
			if (Constants.IsBattleNearZero (ap.blindRate)) {
				continue;
			}
			
			if (IsExecAbnormalAttack (ap, isCritical, isCounter, isDeath) == false) {
				continue;
			}

			if (per > ap.blindRate)
			{
				continue;
			}
			
			per = ap.blindRate;
			result.time = ap.skillTime;
			result.rate = ap.blindSetRate;
		}
		
		per *= 1.0f - resist;
		return Constants.IsExecRate (per) ? result : null;
		
	}

	//スロー状態
	public CharaStatus.SlowData CalcSlowInfo(bool isCritical, bool isCounter, bool isDeath, float resist)
	{
		if (resist >= 1.0f)
		{
			return null;
		}

		CharaStatus.SlowData result = new CharaStatus.SlowData ();
		// Same selection and roll for slow, taking slowSetRate from the chosen entry.
		float per = -1.0f;
		
		foreach (AbilityParam ap in abilityList)
		{
			if(ap == null){
				continue;
			}
			if(Constants.IsBattleNearZero(ap.slowRate))
			{
				continue;
			}
			
			if(IsExecAbnormalAttack(ap, isCritical, isCounter, isDeath) == false)
			{
				continue;
			}

			if (per > ap.slowRate)
			{
				continue;
			}
		
			per = ap.slowRate;
			result.time = ap.skillTime;
			result.rate = ap.slowSetRate;
		}

		per *= 1.0f - resist;
		return Constants.IsExecRate (per) ? result : null;
	}
	
	//回復量低下
	public CharaStatus.HealDownData CalcHealDownInfo(bool isCritical, bool isCounter, bool isDeath, float resist)
	{
		if (resist >= 1.0f)
		{
			return null;
		}

		CharaStatus.HealDownData result = new CharaStatus.HealDownData ();
		// Same selection and roll for heal reduction, keyed on healDown.
		float per = -1.0f;
		
		foreach (AbilityParam ap in abilityList)
		{
			if(ap == null){
				continue;
			}
			if(Constants.IsBattleNearZero(ap.healDown))
			{
				continue;
			}
			
			if(IsExecAbnormalAttack(ap, isCritical, isCounter, isDeath) == false)
			{
				continue;
			}

			if (per > ap.healDown)
			{
				continue;
			}

			per = ap.healDown;
			result.time = ap.skillTime;
			result.rate = ap.healDownRate;
		}

		per *= 1.0f - resist;
		return Constants.IsExecRate (per) ? result : null;
	}
	
	//リジスト低下
	public CharaStatus.ResistDownData CalcResistDownInfo(bool isCritical, bool isCounter, bool isDeath, float resist)
	{
		if (resist >= 1.0f)
		{
			return null;
		}
		
		CharaStatus.ResistDownData result = new CharaStatus.ResistDownData ();
		// Same selection and roll for resist reduction, keyed on resistDown.
		float per = -1.0f;
		
		foreach (AbilityParam ap in abilityList)
		{
			if(ap == null){
				continue;
			}
			if(Constants.IsBattleNearZero(ap.resistDown))
			{
				continue;
			}
			
			if(IsExecAbnormalAttack(ap, isCritical, isCounter, isDeath) == false)
			{
				continue;
			}
			
			if (per > ap.resistDown)
			{
				continue;
			}
			
			per = ap.resistDown;
			result.time = ap.skillTime;
			result.rate = ap.resistDownRate;
		}
		
		per *= 1.0f - resist;
		return Constants.IsExecRate (per) ? result : null;
	}

	//行動間隔(攻撃間隔)低下
	public CharaStatus.AtkSpdDownData CalcAtkSpdDownInfo(bool isCritical, bool isCounter, bool isDeath, float resist)
	{
		if (resist >= 1.0f)
		{
			return null;
		}

		CharaStatus.AtkSpdDownData result = new CharaStatus.AtkSpdDownData ();
		float per = -1.0f;
		
		foreach (AbilityParam ap in abilityList)
		{
			if(ap == null){
				continue;
			}
			if(Constants.IsBattleNearZero(ap.atkSpeedDownRate))
			{
				continue;
			}
			
			if(IsExecAbnormalAttack(ap, isCritical, isCounter, isDeath) == false)
			{
				continue;
			}

			if (per > ap.atkSpeedDownRate)
			{
				continue;
			}

			per = ap.atkSpeedDownRate;
			result.time = ap.skillTime;
			// The slowdown amount reuses atkSpeedVal from the chosen entry.
			result.val = ap.atkSpeedVal;
		}

		per *= 1.0f - resist;
		return Constants.IsExecRate (per) ? result : null;
	}
	
	//スキル封印
	public StatusAbnormalInfo CalcSkillBanInfo(bool isCritical, bool isDeath)
	{
		// No resist is applied here. Qualifying entries are folded in through ParamUpdate, and the
		// caller receives the info as built.
		StatusAbnormalInfo rs = new StatusAbnormalInfo();
		
		foreach (AbilityParam ap in abilityList)
		{
			if(Constants.IsBattleNearZero(ap.skillBanRate))
			{
				continue;
			}
			
			if(IsExecAbnormalAttack(ap, isCritical, isDeath) == false)
			{
				continue;
			}
			
			rs.ParamUpdate(ap.skillTime, ap.skillBanRate);
		}
		
		return rs;
	}
	
	//詠唱封印
	public StatusAbnormalInfo CalcMindBanInfo(bool isCritical, bool isDeath)
	{
		StatusAbnormalInfo rs = new StatusAbnormalInfo();
		
		foreach (AbilityParam ap in abilityList)
		{
			if(Constants.IsBattleNearZero(ap.mindBanRate))
			{
				continue;
			}
			
			if(IsExecAbnormalAttack(ap, isCritical, isDeath) == false)
			{
				continue;
			}
			
			rs.ParamUpdate(ap.skillTime, ap.mindBanRate);
		}
		
		return rs;
	}

	//デバフ付与
	public CharaStatus.DebuffData CalcDebufInfo(eDamageType type, bool isDeath)
	{
		CharaStatus.DebuffData result = new CharaStatus.DebuffData ();

		foreach (AbilityParam ap in abilityList)
		{
			if(ap == null){
				continue;
			}
			// Skill hits use debufRateSkill and all other damage types use debufRateNormal.
			// Critical damage counts as critical for the condition test.
			float targetRate = (type == eDamageType.Skill) ? ap.debufRateSkill : ap.debufRateNormal;
			if(Constants.IsBattleNearZero(targetRate))
			{
				continue;
			}
			
			if(IsExecAbnormalAttack(ap, type == eDamageType.Critical, isDeath) == false)
			{
				continue;
			}
			// Keeps the highest-rate entry by comparing against result.rate. The final roll uses
			// result.rate.
			if (result.rate > targetRate)
			{
				continue;
			}
			result.SetPatam(ap, targetRate);
		}
		return Constants.IsExecRate (result.rate) ? result : null;
	}

	//ガード無視
	public bool IsGuardVoid(eDamageType type)
	{
		bool result = false;

		foreach (AbilityParam ap in abilityList)
		{
			if(ap == null){
				continue;
			}
			// guardVoid is a per-entry chance: each entry makes its own Random.value roll, and a
			// value of 1 always passes. Any passing, qualifying entry makes the result true, and
			// the loop does not stop early.
			if(ap.guardVoid < Random.value)
			{
				continue;
			}
			
			if(IsExecAbnormalAttack(ap, type == eDamageType.Critical) == false)
			{
				continue;
			}

			result = true;
		}
		return result;
	}
	//回復
	public bool ExecHealAttack(eDamageType type)
	{
		bool result = false;
		
		foreach (AbilityParam ap in abilityList)
		{
			if(ap == null){
				continue;
			}
			if(IsExecAbnormalAttack(ap, type == eDamageType.Critical) == false)
			{
				continue;
			}

			// Percentage and flat heals both apply, from every qualifying entry.
			if (ap.healPer > 0f)
			{
				myBehavior._attackInfo.HealPer (ap.healPer);
				result = true;
			}
			if (ap.healVal > 0)
			{
				myBehavior._attackInfo.Heal (ap.healVal);
				result = true;
			}
		}
		
		return result;
	}

	//カウンター
	public int GetReflectDamage(int damage, eWeaponType weaponType, eDamageType damageType)
	{
		bool isSkill = (damageType == eDamageType.Skill);
		// Skill damage looks for RESIST_ONLY_SKILL entries, and all other damage looks for
		// REFLECT_NMAL_DAMAGE entries.
		int target = (isSkill ? (int)eConditionType.RESIST_ONLY_SKILL : (int)eConditionType.REFLECT_NMAL_DAMAGE);
		int result = 0;
		
		if (indexList.Contains(target) == false)
		{
			return result;
		}
		
		foreach (AbilityParam ap in abilityList)
		{
			if (ap.conditionID != target)
			{
				continue;
			}
			//　通常攻撃は属性条件
			if(isSkill == false && Constants.IsExecBarrier(weaponType, ap.barrierActiveType) == false){
				continue;
			}
			
			// A fixed reflect value takes precedence over the rate. Damage 1000 with rate 0.3
			// reflects 300, and the last matching entry wins.
			if (ap.reflectDamageValue > 0)
			{
				result = ap.reflectDamageValue;
			}
			else
			{
				result = (int)(damage * ap.reflectDamageRate);
			}
		}
		
		return result; 
	}
	public int GetCounterDamage(int damage, eWeaponType weaponType, int ability)
	{
		int result = 0;
		
		if (indexList.Contains(ability) == false)
		{
			return result;
		}

		foreach (AbilityParam ap in abilityList)
		{
			if (ap.conditionID != ability)
			{
				continue;
			}
			// Counters fire only when the attacker's weapon matches the entry's barrierActiveType.
			if (Constants.IsExecBarrier(weaponType, ap.barrierActiveType) == false)
			{
				continue;
			}
			
			if (ap.reflectDamageValue > 0)
			{
				result = ap.reflectDamageValue;
			}
			else
			{
				result = (int)(damage * ap.reflectDamageRate);
			}
		}
		
		return result; 
	}
	/// <summary>
	/// True at the first entry of the given ID whose weapon condition matches.
	/// </summary>
	public bool IsCounterAbnormal(eWeaponType weaponType, int ability)
	{
		if (indexList.Contains(ability) == false)
		{
			return false;
		}

		foreach (AbilityParam ap in abilityList)
		{
			if (ap.conditionID != ability)
			{
				continue;
			}
			if (Constants.IsExecBarrier(weaponType, ap.barrierActiveType) == false)
			{
				continue;
			}
			
			return true;
		}
		
		return false;
	}
	
	//吹き飛ばし
	public float CalcBlowPower(bool isCritical)
	{
		float rs = 0.0f;
		
		foreach (AbilityParam ap in abilityList)
		{
			if(ap.blowPower <= 0.0f)
			{
				continue;
			}
			
			if(IsExecAbnormalAttack(ap, isCritical) == false)
			{
				continue;
			}
			
			// The strongest blow wins; powers do not stack.
			rs = Mathf.Max(rs, ap.blowPower);
		}
		
		return rs;
	}
	
	//バリア貫通
	public float GetBarrierThroughDamage(float damage)
	{
		// Every barrierVoid entry adds its flat and percentage attack bonus, without the condition
		// test IsBarrierVoid uses. Damage 1000 with one entry of atkUpVal 50 and atkUpPer 0.2
		// gives 50 + 1000 × 1.2 = 1250.
		float value = 0;
		float rate = 1.0f;
		
		foreach (AbilityParam ap in abilityList)
		{
			if (ap.barrierVoid == false)
			{
				continue;
			}
			
			value += ap.atkUpVal;
			rate += ap.atkUpPer;
		}
		
		return (value + (damage * rate));
	}
	
	public void CalcCrossComboDamageRate(int combo)
	{
		// Passes the cross-combo rate, and whether the combo is at 1 or less, to DamageManager.
		DamageManager.Get().AddCrossComboDamageUpRate(addCrossComboDamageRate, combo <= 1);
	}
	
	public void CalcSkillCoreDamageRate(int core)
	{
		// Extra cores beyond the skill's cost length raise damage quadratically. Cost length 2, 4
		// cores and damageUpCore 0.1 give 1 + 0.1 × 2 × 2 = 1.4. With no extra cores, the rate is
		// set to 0, not 1.
		int cnt = core - param.skill.cost.Length;
		if (cnt > 0)
		{
			SkillCoreDamageRate = 1.0f + (param.skill.damageUpCore * cnt * cnt);
		}
		else
		{
			SkillCoreDamageRate = 0.0f;
		}
	}
	
	
	/// <summary>
	/// Resist counterpart of ExecParamUpAlways for condition 31.
	/// </summary>
	public void ExecResistUpAlways()
	{
		int aindex = 31;
		if (indexList.Contains(aindex) == false)
		{
			return;
		}
		
		foreach (AbilityParam ap in abilityList)
		{
			if (ap.conditionID != aindex)
			{
				continue;
			}
			
			bool isExec = true;
			if (IsAnotherCharaAlive(ap) == false)
			{
				isExec = false;
			}
			
			if (UpdateResistUp(isExec, ap) == false)
			{
				continue;
			}
			
			ap.isActive = isExec;
		}
	}
	
	public float GetParalyzeResistRate()
	{
		// Negative totals count as zero, and the all-status resist is added on top, so paralyze
		// 0.2 with all 0.3 gives 0.5.
		float ret = (paralyzeResistRate > 0.0f) ? paralyzeResistRate : 0.0f;
		ret += (allResistRate > 0.0f) ? allResistRate : 0.0f;
		
		return ret;
	}
	
	public float GetPoisonResistRate()
	{
		float ret = (poisonResistRate > 0.0f) ? poisonResistRate : 0.0f;
		ret += (allResistRate > 0.0f) ? allResistRate : 0.0f;
		
		return ret;
	}
	
	public float GetBlindResistRate()
	{
		float ret = (blindResistRate > 0.0f) ? blindResistRate : 0.0f;
		ret += (allResistRate > 0.0f) ? allResistRate : 0.0f;
		
		return ret;
	}
	
	public float GetSlowResistRate()
	{
		float ret = (slowResistRate > 0.0f) ? slowResistRate : 0.0f;
		ret += (allResistRate > 0.0f) ? allResistRate : 0.0f;
		
		return ret;
	}
	
	public float GetSkillBanResistRate()
	{
		float ret = (skillBanResistRate > 0.0f) ? skillBanResistRate : 0.0f;
		ret += (allResistRate > 0.0f) ? allResistRate : 0.0f;
		
		return ret;
	}
	
	public float GetMindBanResistRate()
	{
		float ret = (mindBanResistRate > 0.0f) ? mindBanResistRate : 0.0f;
		ret += (allResistRate > 0.0f) ? allResistRate : 0.0f;
		
		return ret;
	}
	

	public float GetAtkDebuffResistRate()
	{
		return GetResistRate (atkDownResistRate);
	}
	
	public float GetDefDebuffResistRate()
	{
		return GetResistRate (defDownResistRate);
	}
	
	public float GetAvoidDebuffResistRate()
	{
		return GetResistRate (avoidDownResistRate);
	}
	
	public float GetShadowCloningResistRate()
	{
		float ret = shadowCloningResistRate;
		
		return ret;
	}
	
	/// <summary>
	/// Debuff resists add the general debuff resist instead of the all-status one, each clamped at
	/// zero first.
	/// </summary>
	public float GetResistRate(float r)
	{
		float ret = (r > 0.0f) ? r : 0.0f;
		ret += (debuffResistRate > 0.0f) ? debuffResistRate : 0.0f;
		return ret;
	}
	
	public float GetPoisonReduction()
	{
		// Converts the reduction into a remaining factor of 1 - reduction, floored at 0: 0.3 gives
		// 0.7, and 1.2 gives 0.
		float val = 100 - (poisonReduction * 100);
		val *= 0.01f;
		return (val < 0) ? 0 : val;
	}
	
	public int GetPoisonReductionVal()
	{
		return poisonReductionVal;
	}
	
	/// <summary>
	/// Same conversion for the spark reduction total.
	/// </summary>
	public float GetSparkReduction()
	{
		float val = 100 - (sparkReduction * 100);
		val *= 0.01f;
		return (val < 0) ? 0 : val;
	}
	
	public int GetSparkReductionVal()
	{
		return sparkReductionVal;
	}
	
	public float GetBlindReduction()
	{
		return blindReduction;
	}
	
	public float GetSlowReduction()
	{
		return slowReduction;
	}

	public float GetTimeReduction()
	{
		return timeReduction;
	}
	
	public float GetPoisionTimeReduction()
	{
		return poisonTimeReduction;
	}
	
	public float GetSparkTimeReduction()
	{
		return sparkTimeReduction;
	}
	
	public float GetSlowTimeReduction()
	{
		return slowTimeReduction;
	}
	
	public float GetBlindTimeReduction()
	{
		return blindTimeReduction;
	}
	
	public float GetParalyzeTimeReduction()
	{
		return paralyzeTimeReduction;
	}
	
	public float GetSkillBanTimeReduction()
	{
		return skillBanTimeReduction;
	}
	
	public float GetMindBanTimeReduction()
	{
		return mindBanTimeReduction;
	}

	public bool ExecShootDamageSResist()
	{
		if (shootDamageSResistCounter > 0)
		{
			return true;
		}

		return false;
	}

	public bool ExecBlowResist()
	{
		// Blow resistance also comes from the character's own skill state, not only from ability
		// entries.
		if (blowResistCounter > 0 || myBehavior._battleParamInfo.charaStat.GetSkillBlowResist())
		{
			return true;
		}

		return false;
	}
	
	public CharaStatus.DebuffData ExecAbnormalDeath()
	{
		// Builds debuff data from the first ABNOEMAL_DEATH entry, using conditionFloat as its
		// rate. Returns null when there is none.
		int aindex = (int)eConditionType.ABNOEMAL_DEATH;
		if (indexList.Contains(aindex) == false)
		{
			return null;
		}
		
		foreach (AbilityParam ap in abilityList)
		{
			if (ap.conditionID == aindex)
			{
				CharaStatus.DebuffData result = new CharaStatus.DebuffData ();
				result.SetPatam(ap, ap.conditionFloat);
				return result;
			}
		}

		return null;
	}

	public int CheckDamageLimit(int damage) 
	{
		// With a limit of 5000, damage of 8000 becomes 5000, while 3000 passes unchanged.
		if (damageLimit <= 0 || damage < damageLimit)
		{
			return damage;
		}

		return damageLimit;
	}
	public void ExecInvisible()
	{
		// Type 33 is always invisible, 34 is invisible while HP is above invisibleHpRate, and 35
		// while it is below. invisibleActive makes the start and end calls fire only on a change,
		// not every frame.
		if (invisibleAbilityType == 0) {
			return;
		}

		bool isInvisible = false;

		if (invisibleAbilityType == 33) {
			isInvisible = true;
		}
		if (invisibleAbilityType == 34) {
			if(AbilityManager.IsHpUpper(param, invisibleHpRate)){
				isInvisible = true;
			}
		}
		if (invisibleAbilityType == 35) {
			if(AbilityManager.IsHpUnder(param, invisibleHpRate)){
				isInvisible = true;
			}
		}
		if (isInvisible) {
			if(!invisibleActive){
				myBehavior._charaStatus.SetInvisible(0.0f, true, false);
				invisibleActive = true;
			}
		} else {
			if(invisibleActive){
				myBehavior._charaStatus.SetInvisibleEnd();
				invisibleActive = false;
			}
		}
	}
	
	public float CalcShadowCloningRate()
	{
		// Returns the highest shadowCloningRate among entries whose HP_UPPER, HP_UNDER or
		// UNIQUE_SKILL condition holds. Entries of other conditions are ignored.
		float ret = 0.0f;
		
		if(HaveUniqueSkill() == false)
		{
			return ret;
		}
		
		foreach (AbilityParam ap in abilityList)
		{
			if (ap.shadowCloningRate <= 0f)
			{
				continue;
			}
			
			if (ap.conditionID == (int)eConditionType.HP_UPPER)
			{
				if (AbilityManager.IsHpUpper (param, ap.conditionFloat) == false)
				{
					continue;
				}
			}
			else if (ap.conditionID == (int)eConditionType.HP_UNDER)
			{
				if (AbilityManager.IsHpUnder (param, ap.conditionFloat) == false)
				{
					continue;
				}
			}
			else if (ap.conditionID != (int)eConditionType.UNIQUE_SKILL)
			{
				continue;
			}
			
			ret = Mathf.Max (ret, ap.shadowCloningRate);
		}
		
		return ret;
	}

	bool HaveUniqueSkill()
	{
		if(indexList.Contains((int)eConditionType.HP_UPPER) == true)
		{
			return true;
		}
		if(indexList.Contains((int)eConditionType.HP_UNDER) == true)
		{
			return true;
		}
		if(indexList.Contains((int)eConditionType.UNIQUE_SKILL) == true)
		{
			return true;
		}
		
		return false;
	}
	
	public float GetMindFrequencyTime()
	{
		// Each call counts one use per entry, and an entry supplies its skillTime only for its
		// first conditionInt - 1 calls. With conditionInt 3, calls one and two return it and the
		// third does not. The last such entry in the list decides, and -1 means none applied.
		float ret = -1.0f;
		
		foreach (AbilityParam ap in abilityList)
		{
			if (ap.conditionID != (int)eConditionType.ABNORMAL_MIND_FREQUENCY)
			{
				continue;
			}
			
			ap.counter++;
			if (ap.counter >= ap.conditionInt)
			{
				continue;
			}

			ret = ap.skillTime;
		}
		
		return ret;
	}
	
	public bool IsExecMultiHit()
	{
		// True at the first multiHit entry whose condition passes, tested as a non-critical hit.
		foreach (AbilityParam ap in abilityList)
		{
			if (ap.multiHit == false)
			{
				continue;
			}
			
			if (IsExecAbnormalAttack (ap, false) == false)
			{
				continue;
			}
			
			return true;
		}
		
		return false;
	}

	public bool IsMultiHitVoid()
	{
		foreach (AbilityParam ap in abilityList)
		{
			// Any NO_MULTIHIT entry disables multi-hit, with no further condition.
			if (ap.conditionID == (int)eConditionType.NO_MULTIHIT)
			{
				return true;
			}
		}
		
		return false;
	}
	
	/// <summary>
	/// True at the first barrierVoid entry whose condition passes.
	/// </summary>
	public bool IsBarrierVoid(bool isCritical)
	{
		foreach (AbilityParam ap in abilityList)
		{
			if (ap.barrierVoid == false)
			{
				continue;
			}
			
			if (IsExecAbnormalAttack(ap, isCritical) == false)
			{
				continue;
			}

			return true;
		}
		
		return false;
	}
	
	
	/// <summary>
	/// Decides whether an entry's on-hit effect applies. Counter hits accept only the counter
	/// conditions, and death checks accept only the death condition. Otherwise HP thresholds,
	/// critical and awake are tested, ABNORMAL_ALWAYS passes, and any other condition is rejected,
	/// so passive stat entries never trigger on-hit effects.
	/// </summary>
	bool IsExecAbnormalAttack(AbilityParam ap, bool isCritical, bool isCounter = false, bool isDeath = false)
	{
		if(isCounter == true)
		{
			return (ap.conditionID == (int)eConditionType.COUNTER_NORMAL
			        || ap.conditionID == (int)eConditionType.RESIST_DMG_REFLECT_SKILL
			        || ap.conditionID == (int)eConditionType.COUNTER_ATTACK);
		}
		
		if(isDeath == true)
		{
			return (ap.conditionID == (int)eConditionType.ABNOEMAL_DEATH);
		}
		
		if (ap.conditionID == (int)eConditionType.ABNOMALE_HP_UPPER)
		{
			if (AbilityManager.IsHpUpper(param, ap.conditionFloat) == false)
			{
				return false;
			}
		}
		else if (ap.conditionID == (int)eConditionType.ABNOMALE_HP_UNDER)
		{
			if (AbilityManager.IsHpUnder(param, ap.conditionFloat) == false)
			{
				return false;
			}
		}
		else if (ap.conditionID == (int)eConditionType.ABNOMALE_CRITICAL)
		{
			if (isCritical == false)
			{
				return false;
			}
		}
		else if (ap.conditionID == (int)eConditionType.AWAKE)
		{
			if (this.isAwake == false)
			{
				return false;
			}
		}
		else if (ap.conditionID != (int)eConditionType.ABNORMAL_ALWAYS)
		{
			return false;
		}
		
		return true;
	}
	
	public PlayerManager.HealInfo ExecHealWaveStart()
	{
		// Sums healPer into heal, healWeak and healAll according to the wave-start condition.
		// Entries without a positive healPer are ignored.
		PlayerManager.HealInfo ret = new PlayerManager.HealInfo ();
		
		foreach (AbilityParam ap in abilityList)
		{
			if (ap.healPer <= 0)
			{
				continue;
			}
			
			if (ap.conditionID == (int)eConditionType.HEAL_WAVE_START_SELF)
			{
				ret.heal += ap.healPer;
			}
			else if (ap.conditionID == (int)eConditionType.HEAL_WAVE_START_TARGET)
			{
				ret.healWeak += ap.healPer;
			}
			else if (ap.conditionID == (int)eConditionType.HEAL_WAVE_START_ALL)
			{
				ret.healAll += ap.healPer;
			}
		}
		
		return ret;
	}
	
	public void ExecRegenerate()
	{
		// Heals regeneratePer on the first call. After that it heals each time the counter falls
		// below zero again, so with interval 5 the next heal comes about 5 seconds later.
		if (regeneratePer <= 0.0f)
		{
			return;
		}
		
		regenerateCounter -= BattleManagerCommon.GetDeltaTime ();
		if (regenerateCounter < 0.0f)
		{
			myBehavior._attackInfo.HealPer (regeneratePer);
			regenerateCounter = regenerateInterval;
		}
	}
	
	public bool IsExecExecRegenerate()
	{
		if (regeneratePer > 0.0f)
		{
			return true;
		}
		
		return false;
	}
	
	/// <summary>
	/// Each call counts one event, and every conditionInt events one stack is added until
	/// paramAddMax is reached. With conditionInt 3 and paramAddMax 2, stacks come on the 3rd and
	/// 6th calls and never again. The counter keeps cycling after the cap.
	/// </summary>
	public void ExecParamAddKill()
	{
		int aindex = (int)eConditionType.PARAM_ADD_KILL;
		if (indexList.Contains(aindex) == false)
		{
			return;
		}
		
		foreach (AbilityParam ap in abilityList)
		{
			if (ap.conditionID != aindex)
			{
				continue;
			}
			
			ap.counter++;
			if (ap.counter < ap.conditionInt)
			{
				continue;
			}
			ap.counter = 0;
			
			if (SetParamAdd(ap))
			{
				ap.paramAddCounter++;
			}
		}
	}

	public void ExecParamAddWave() 
	{
		int aindex = (int)eConditionType.PARAM_ADD_WAVE;
		if (indexList.Contains(aindex) == false)
		{
			return;
		}
		
		foreach (AbilityParam ap in abilityList)
		{
			if (ap.conditionID != aindex)
			{
				continue;
			}
			
			//味方の生存チェック。　敵防衛クエストの場合は敵を参照する
			if (IsAnotherCharaAlive(ap) == false)
			{
				continue;
			}
			
			ap.counter++;
			if (ap.counter < ap.conditionInt)
			{
				continue;
			}
			ap.counter = 0;

			if (SetParamAdd(ap))
			{
				ap.paramAddCounter++;
			}
		}
	}

	public void ExecParamAddHit()
	{
		int aindex = (int)eConditionType.PARAM_ADD_HIT;
		if (indexList.Contains(aindex) == false)
		{
			return;
		}
		
		foreach (AbilityParam ap in abilityList)
		{
			if (ap.conditionID != aindex)
			{
				continue;
			}
			
			// The hit and damaged variants check the cap before counting, so a capped entry stops
			// counting altogether.
			if (ap.paramAddCounter >= ap.paramAddMax)
			{
				continue;
			}
			
			ap.counter++;
			if (ap.counter < ap.conditionInt)
			{
				continue;
			}
			ap.counter = 0;
			
			ExecParamAdd(ap);
			ap.paramAddCounter++;
		}
	}
	
	public void ExecParamAddDamaged()
	{
		int aindex = (int)eConditionType.PARAM_ADD_DAMAGED;
		if (indexList.Contains(aindex) == false)
		{
			return;
		}
		
		foreach (AbilityParam ap in abilityList)
		{
			if (ap.conditionID != aindex)
			{
				continue;
			}
			
			if (ap.paramAddCounter >= ap.paramAddMax)
			{
				continue;
			}
			
			ap.counter++;
			if (ap.counter < ap.conditionInt)
			{
				continue;
			}
			ap.counter = 0;
			
			ExecParamAdd(ap);
			ap.paramAddCounter++;
		}
	}
	
	public void ExecCrossComboDamageDown(int combo = 100)
	{
		// An entry is active while conditionInt is at least the current combo. The default of 100
		// keeps only entries with conditionInt 100 or more. It uses ParamUpAdd and ParamUpSub
		// directly, so there is no job filter and no icons.
		int aindex = (int)eConditionType.CC_DAMAGE_DOWN;
		if (indexList.Contains(aindex) == false)
		{
			return;
		}
		
		foreach (AbilityParam ap in abilityList)
		{
			if (ap.conditionID != aindex)
			{
				continue;
			}
			
			if (ap.conditionInt < combo)
			{
				if(ap.isActive){
					ParamUpSub(ap);
					ap.isActive = false;
				}
				continue;
			}
			
			if (ap.isActive == false)
			{
				ParamUpAdd(ap);
				ap.isActive = true;
			}
		}
	}
	
	public void ExecParamAddFriendDead()
	{
		int aindex = (int)eConditionType.PARAM_ADD_FRIEND_DEAD;
		if (indexList.Contains(aindex) == false)
		{
			return;
		}
		
		foreach (AbilityParam ap in abilityList)
		{
			if (ap.conditionID != aindex)
			{
				continue;
			}
			
			ap.counter++;
			if (ap.counter < ap.conditionInt)
			{
				continue;
			}
			ap.counter = 0;
			
			if (SetParamAdd(ap))
			{
				ap.paramAddCounter++;
			}
		}
	}
	
	public void ExecParamAddAbility(int ability)
	{
		if (indexList.Contains(ability) == false)
		{
			return;
		}
		
		foreach (AbilityParam ap in abilityList)
		{
			if (ap.conditionID != ability)
			{
				continue;
			}
			
			ap.counter++;
			if (ap.counter < ap.conditionInt)
			{
				continue;
			}
			ap.counter = 0;
			
			if (SetParamAdd(ap))
			{
				ap.paramAddCounter++;
			}
		}
	}
	
	/// <summary>
	/// Cap check shared by the counted stacking conditions. Callers increment paramAddCounter only
	/// on true.
	/// </summary>
	bool SetParamAdd(AbilityParam ap)
	{
		if (ap.paramAddCounter >= ap.paramAddMax)
		{
			return false;
		}
		
		ExecParamAdd(ap);
		return true;
	}
	
	
	/// <summary>
	/// The barrier applies when a type is set, its count is not spent, its HP condition holds and
	/// the weapon matches barrierActiveType.
	/// </summary>
	public bool IsExecBarrier(eWeaponType type)
	{
		if (barrierType == eBarrierType.NONE)
		{
			return false;
		}
		
		if (barrierCount < 0)
		{
			return false;
		}
		
		if (barrierAbilityType == (int)eConditionType.BARRIER_HP_UNDER)
		{
			if (AbilityManager.IsHpUnder(param, barrierHpRate) == false)
			{
				return false;
			}
		}
		else if (barrierAbilityType == (int)eConditionType.BARRIER_HP_UPPER)
		{
			if (AbilityManager.IsHpUpper(param, barrierHpRate) == false)
			{
				return false;
			}
		}
		else if (barrierAbilityType != (int)eConditionType.BARRIER)
		{
			return false;
		}
		
		if (Constants.IsExecBarrier(type, barrierActiveType) == false)
		{
			return false;
		}
		
		return true;
	}
	
	public float ExecBarrier(float damage)
	{
		bool isBreak = false;
		float rs = damage;
		
		// CUT with a rate: 1000 damage and barrierDamagePer 0.4 leave 600. Without a rate, the
		// flat value is subtracted and the result is floored at 0.
		if (barrierType == eBarrierType.CUT)
		{
			if (barrierDamagePer > 0.0f)
			{
				//レートを優先(高防遠射獣)
				rs = damage * (1.0f - barrierDamagePer);
			}
			else
			{
				//値
				rs -= barrierDamageVal;
				if (rs < 0)
				{
					rs = 0;
				}
			}
		}
		else if (barrierType == eBarrierType.PENETRATE)
		{
			// PENETRATE blocks any hit up to barrierDamageVal entirely. A larger hit passes
			// unchanged and plays the break effect.
			if (rs <= barrierDamageVal)
			{
				rs = 0.0f;
			}
			else
			{
				isBreak = true;
			}
		}
		
		// With no effect list, no hit or break effect is played.
		if (myBehavior._abilityEffectList == null)
		{
		}
		else if (isBreak)
		{
			foreach (AbilityEffect ae in myBehavior._abilityEffectList)
			{
				ae.PlayBarrierBreakEffect ();
			}
		}
		else
		{
			foreach (AbilityEffect ae in myBehavior._abilityEffectList)
			{
				ae.PlayBarrierHitEffect ();
			}
		}
		
		// A count of 3 absorbs three hits and then becomes -1, which IsExecBarrier treats as
		// spent. A count of 0 is never decremented, so it never runs out.
		if (barrierCount > 0)
		{
			barrierCount--;
			
			if (barrierCount == 0)
			{
				barrierCount = -1;
			}
		}
		
		return rs;
	}
	
	/// <summary>
	/// HPアンダーで目覚める実行
	/// </summary>
	public void ExecAwakeHpUnder()
	{
		// Wakes on the first entry that qualifies. AWAKE_HP_UNDER needs HP below conditionFloat
		// and must switch on through UpdateParamUp, while AWAKE needs only the HP test and adds no
		// stats here.
		if (isAwake)
		{
			return;
		}
		
		foreach (AbilityParam ap in abilityList)
		{
			bool isHpUnder = false;
			if (ap.conditionID == (int)eConditionType.AWAKE_HP_UNDER)
			{
				if (AbilityManager.IsHpUnder(param, ap.conditionFloat))
				{
					isHpUnder = true;
				}
				
				if (UpdateParamUp(isHpUnder, ap) == false)
				{
					continue;
				}
			}
			else if (ap.conditionID == (int)eConditionType.AWAKE)
			{
				if (AbilityManager.IsHpUnder(param, ap.conditionFloat) == false)
				{
					continue;
				}
			}
			else
			{
				continue;
			}
			
			ExecAwake(ap);
			break;
		}
	}
	
	/// <summary>
	/// 船のHPアンダーで目覚める
	/// </summary>
	public void ExecAwakeShipHpUnder()
	{
		int aindex = (int)eConditionType.AWAKE_SHIP_HP_UNDER;
		if (indexList.Contains(aindex) == false)
		{
			return;
		}
		
		if (isAwake)
		{
			return;
		}
		
		BattleParam shipParam = GetShipBattleParam();
		
		foreach (AbilityParam ap in abilityList)
		{
			bool isHpUnder = false;
			if (ap.conditionID != aindex)
			{
				continue;
			}
			
			// Same rule as the HP-under awakening, but tested against the player ship's HP ratio.
			if (AbilityManager.IsHpUnder(shipParam, ap.conditionFloat))
			{
				isHpUnder = true;
			}
			
			if (UpdateParamUp(isHpUnder, ap) == false)
			{
				continue;
			}
			
			ExecAwake(ap);
			break;
		}
	}
	
	/// <summary>
	/// 戦艦のキル数で目覚める
	/// </summary>
	public void ExecAwakeKill()
	{
		int aindex = (int)eConditionType.AWAKE_KILL;
		if (indexList.Contains(aindex) == false)
		{
			return;
		}
		
		if (isAwake)
		{
			return;
		}
		
		foreach (AbilityParam ap in abilityList)
		{
			if (ap.conditionID != aindex)
			{
				continue;
			}
			
			// Counts one kill per call per entry. When the count reaches conditionInt, the entry's
			// stats are applied and the character wakes.
			ap.counter++;
			if (ap.counter < ap.conditionInt)
			{
				continue;
			}
			
			if (UpdateParamUp(true, ap) == false)
			{
				continue;
			}
			
			ExecAwake(ap);
			break;
		}
	}
	
	void ExecAwake(AbilityParam ap)
	{
		// Awakening is one-way; only InitParam clears isAwake. Without a status gauge, both the
		// name display and the status-change notice are skipped.
		ap.isActive = true;
		isAwake = true;
		
		if(myBehavior._statusGauge == null)
		{
			return;
		}
		
		// The name is shown only when dispName is not empty.
		if (ap.dispName != string.Empty)
		{
			myBehavior._statusGauge.SetResultStatus(StatusMessage.eStatusType.AttackUp, StatusMessage.eSkillType.Ability, ap.dispName);
		}
		
		Battle.CharaManager.CharaStatusChange(myBehavior, Battle.StatusChangeType.Awake);
	}
	
	public void Update()
	{
		// Per-frame pass over the conditions that can change during battle. ExecAttackUpParameter
		// runs after the stat conditions, so the stat-referencing bonus reads this frame's values.
		// The expiry check runs before the awake test.
		ExecParamUpHpUpper();
		ExecParamUpHpUnder();
		ExecRegistUpHpUnder();
		ExecRegistUpHpUpper();
		
		ExecParamUpShipHpUpper();
		ExecParamUpShipHpUnder();
		ExecParamUpPlayerArea();
		ExecParamUpPlayerAreaAllUnit();
		ExecParamUpEnemyArea();
		ExecParamUpEnemyAreaAllUnit();
		ExecParamUpAbnormal((int)eConditionType.ABNORMAL_HIT);
		ExecParamUpAbnormal((int)eConditionType.ABNORMAL_BUFF);
		ExecParamUpAbnormal((int)eConditionType.ABNORMAL_DEBUFF);
		ExecParamUpAbnormal((int)eConditionType.ABNORMAL_DAMAGED);
		ExecParamUpAbnormal((int)eConditionType.ABNORMAL_RESIST_DAMAGED);

		ExecInvisible();
		ExecParamUpTime();
		ExecParamUpManaUpper();
		ExecParamUpNumAllies((int)eConditionType.NUMBER_OF_ALLIES_PLAYER, Battle.TagStatus.Alive);
		ExecParamUpNumAllies((int)eConditionType.NUMBER_OF_ALLIES_ON_FIELD, Battle.TagStatus.AliveActive);
		
		ExecAttackUpParameter();
		
		ExecParamUpAttackInterval();
		ExecParamUpTimeLimit();
		if (!isAwake)
		{
			ExecAwakeHpUnder();
		}
	}
	
	public bool ShipUpdate()
	{
		// Ship-wide HP conditions. Returns whether any under-HP entry is on.
		ExecParamUpShipHpUpperAll();
		return ExecParamUpShipHpUnderAll();
	}
	
	public void ExecGameStart()
	{
		// Start pass. The calls made with true collect HP percentages into hpUpPer, so ExecHpBonus
		// must come after them. SetAttackUpParameter runs last and adds its entries once.
		ExecParamUpAlways(true);
		ExecDesignatedParamUpAlways(true);
		ExecParamUpSpecificJob(true);
		ExecDamageUpSpeceficEvent(true);
		ExecResistUpAlways();
		ExecRegistUpSpecificTitle();
		ExecParamUpSpecificStage(true);
		ExecParamUpSpecificField(true);
		ExecParamUpSpecificTitle(true);
		ExecParamUpHanger();
		ExecParamUpActive();
		ExecParamUpFlyingType(true);
		ExecHpBonus();
		ExecDamageLimit ();
		SetAttackUpParameter();
	}
	
	/// <summary>
	/// アビリティが発動したタイミングで一度だけ処理する、外部からの強制毎フレーム処理があるもの
	/// </summary>
	public void ExecActiveBonus()
	{
		// Entries already in the wanted state are left alone, so repeating this pass applies only
		// changes.
		ExecParamUpAlways();
		ExecDesignatedParamUpAlways ();
		ExecResistUpAlways();
		ExecRegistUpSpecificTitle();
		ExecParamUpBossWave ();
		ExecRegistUpBossWave ();
		ExecParamUpSpecificStage ();
		ExecParamUpSpecificField ();
		ExecParamUpSpecificJob();
		ExecParamUpSpecificTitle (false);
		ExecParamUpShipHpUnder ();
		ExecParamUpShipHpUpper ();
		ExecParamUpPlayerArea();
		ExecParamUpEnemyArea();
		ExecParamUpDead();
		ExecParamUpHanger ();
		ExecParamUpActive ();
		ExecParamUpPlayerAreaAllUnit ();
		ExecParamUpEnemyAreaAllUnit ();
		ExecParamUpFlyingType ();
	}
	
	/// <summary>
	/// 戦艦のキル数により発動する
	/// </summary>
	public void ExecKillBonus()
	{

		// Stacks are counted before the awake check, so one kill counts toward both.
		ExecParamAddKill();

		if (!isAwake)
		{
			ExecAwakeKill();
		}
	}
	
	public float GetAtkVal()
	{
		float atkval = 0.0f;
		
		// The flat attack bonus is the toggled total, plus the stacked total, plus every
		// addAbilityList entry's current atkUpVal.
		atkval += atkUpVal;
		atkval += addAtkUpVal;
		foreach (AbilityParam ap in addAbilityList)
		{
			atkval += ap.atkUpVal;
		}

		return atkval;
	}
	
	public float GetDefVal()
	{
		float defval = 0.0f;
		
		defval += defUpVal;
		defval += addDefUpVal;
		foreach (AbilityParam ap in addAbilityList)
		{
			defval += ap.defUpVal;
		}
		
		return defval;
	}
	
	public float GetAtkPer()
	{
		float atkper = 0.0f;

		atkper += atkUpPer;
		atkper += addAtkUpPer;
		// The interval bonus appears only in the attack percentage sum.
		atkper += atkIntervalAtkUpPer;
		foreach (AbilityParam ap in addAbilityList)
		{
			atkper += ap.atkUpPer;
		}
		
		return atkper;
	}
	
	public float GetDefPer()
	{
		float defper = 0.0f;
		
		defper += defUpPer;
		defper += addDefUpPer;
		foreach (AbilityParam ap in addAbilityList)
		{
			defper += ap.defUpPer;
		}
		
		return defper;
	}
	
	public float GetAtkSpeedVal()
	{
		float atkSpeedval = 0.0f;
		
		atkSpeedval += atkSpeedUpVal;
		atkSpeedval += addAtkSpeedUpVal;
		foreach (AbilityParam ap in addAbilityList)
		{
			atkSpeedval += ap.atkSpeedVal;
		}
		
		return atkSpeedval;
	}
	
	public float GetMoveSpeedVal()
	{
		float moveSpeedval = 0.0f;
		
		moveSpeedval += moveSpeedUpVal;
		moveSpeedval += addMoveSpeedUpVal;
		foreach (AbilityParam ap in addAbilityList)
		{
			moveSpeedval += ap.moveSpeedVal;
		}
		
		return moveSpeedval;
	}
	
	public float GetHpPer()
	{
		// After ExecHpBonus this is back to 1.0, and GetHpVal is back to 0.
		return hpUpPer;
	}

	public float GetHpVal()
	{
		return hpUpVal;
	}
	
	public float GetHitUpVal()
	{
		float hitupval = 0.0f;
		
		hitupval += hitUpVal;
		hitupval += addHitUpVal;
		foreach (AbilityParam ap in addAbilityList)
		{
			hitupval += ap.hitUpVal;
		}
		
		return hitupval;
	}
	
	public float GetAvoidUpVal()
	{
		float avoidupval = 0.0f;
		
		avoidupval += avoidUpVal;
		avoidupval += addAvoidUpVal;
		foreach (AbilityParam ap in addAbilityList)
		{
			avoidupval += ap.avoidUpVal;
		}
		
		return avoidupval;
	}
	
	public float GetCriticalUpVal()
	{
		float criticalupval = 0.0f;
		
		criticalupval += criticalUpVal;
		criticalupval += addCriticalUpVal;
		foreach (AbilityParam ap in addAbilityList)
		{
			criticalupval += ap.criticalUpVal;
		}
		
		return criticalupval;
	}
	
	public float GetCriticalDamageUpVal()
	{
		float criticaldamageupval = 0.0f;
		
		criticaldamageupval += criticalDamageUpVal;
		criticaldamageupval += addCriticalDamageUpVal;
		foreach (AbilityParam ap in addAbilityList)
		{
			criticaldamageupval += ap.criticalDamageUpPer;
		}
		
		return criticaldamageupval;
	}
	
	public float GetAttackMotionSpeedVal()
	{
		// Motion speed and the critical, damage-down and target-defence getters below add only the
		// toggled and stacked totals; addAbilityList is not included.
		float attackMotionSpeedval = 0.0f;
		
		attackMotionSpeedval += atkMotionSpeedVal;
		attackMotionSpeedval += addAtkMotionSpeedVal;
		
		return attackMotionSpeedval;
	}

	public float GetCriticalDamageDownPer()
	{
		float criticalDamageDownPer = 0.0f;
		
		criticalDamageDownPer += criticalDamageDown;
		criticalDamageDownPer += addCriticalDamageDownPer;
		
		return criticalDamageDownPer;
	}
	
	public float GetDamageDown()
	{
		float damageDown = 0.0f;
		
		damageDown += this.damageDown;
		damageDown += addDamageDown;
		
		return damageDown;
	}
	
	public float GetCritivalAvoid()
	{
		float criticalAvoid = 0.0f;
		
		criticalAvoid += this.criticalAvoid;
		criticalAvoid += addCriticalVoid;
		
		return criticalAvoid;
	}
	
	public float GetTargetDamageDownPer()
	{
		float ratioRate = 0.0f;
		
		ratioRate += targetDefDownPer;
		ratioRate += addTargetDefDownPer;
		
		return ratioRate;
	}
	
	public float GetTargetDamageDownVal()
	{
		float valueRate = 0.0f;
		
		valueRate += targetDefDownVal;
		valueRate += addTargetDefDownVal;
		
		return valueRate;
	}

	public void CreateDisplayTextureCache()
	{
		if (abilityList == null)
		{
			return;
		}
		// Preloads the display-name texture of each named ability.
		foreach (AbilityParam ap in abilityList)
		{
			if (ap == null || ap.dispName.IsNullOrEmpty())
			{
				continue;
			}
			Battle.BattleTextureCache.Load(AssetPathUtil.AbilityDispNameToFullPath(ap.dispName), ap.dispName);
		}
	}

	public float GetBossDamageUp(){
		float boss_damage_up = 0.0f;
		if(abilityList == null){
			return 0.0f;
		}
		// Sums every BOSS entry's bonus regardless of target, unlike CalcDamageUp, which requires
		// a boss target.
		foreach (AbilityParam ap in abilityList){
			if (ap == null){
				continue;
			}
			if(ap.conditionID != (int)eConditionType.BOSS){
				continue;
			}
			boss_damage_up += ap.atkUpPer;
		}
		return boss_damage_up;
	}

	public float GetTargetAbnormalDamageUp(){
		float damage_up = 0.0f;
		if(abilityList == null){
			return 0.0f;
		}
		// Sums the target-abnormal bonuses without checking the target's state.
		foreach (AbilityParam ap in abilityList){
			if (ap == null){
				continue;
			}
			switch(ap.conditionID){
			case (int)eConditionType.ABNORMAL_POSION_TARGET:
			case (int)eConditionType.ABNORMAL_PARALYZE_TARGET:
			case (int)eConditionType.ABNORMAL_SLOW_TARGET:
			case (int)eConditionType.ABNORMAL_BLIND_TARGET:
			case (int)eConditionType.ABNORMAL_SKILLBAN_TARGET:
				damage_up += ap.atkUpPer;
				break;
			default:
				break;
			}
		}
		return damage_up;
	}
}
