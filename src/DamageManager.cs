/*
 * Computes battle damage. CalcBaseDamage builds the attacker's value. CalcFinalDamage subtracts
 * CalcDefenceStatus, applies the CalcDefDamageStatus multiplier and then the skill, ability,
 * random, guard, barrier, critical, damage-down and cross-combo factors, and ends with a floor of
 * 10. Attack and defence are each divided by BattleManager's rate settings when those are
 * positive. The first enabled instance is kept as a static singleton returned by Get.
 */
using UnityEngine;

public class DamageManager : MonoBehaviour {

	[System.Serializable]
	public class DamageData
	{
		[SerializeField]
		public float damage1;

		[SerializeField]
		public float damage2;
	}

	static DamageManager _instance = null;

	[SerializeField]
	private float		_baseDamageAdd;

	[SerializeField]
	private DamageData[] _baseDamage;

	[SerializeField]
	private float		_finalDamageAdd;

	[SerializeField]
	private DamageData[] _finalDamage;

	public float CrossComboDamageUpRate { get; private set; }

	// Use this for initialization
	private void Awake () {
		// In PVP the component disables itself and never registers, so Get returns whatever was
		// registered earlier, possibly null.
		enabled = (BattleDataManager.battle.rule.isPVP) ? false : true;
		if (!enabled)
		{
			return;
		}

		// Later instances don't replace the first one.
		if( _instance == null ){
			_instance = this;
		}
	}

	private void OnValidate()
	{
		if (_baseDamageAdd < 0f)
		{
			_baseDamageAdd = 0f;
		}
		if (_finalDamageAdd < 0f)
		{
			_finalDamageAdd = 0f;
		}
		if (_baseDamage != null)
		{
			for (int i = 0; i < _baseDamage.Length; ++i)
			{
				if (_baseDamage[i].damage1 < 0f)
				{
					_baseDamage[i].damage1 = 0f;
				}
				if (_baseDamage[i].damage2 < 0f)
				{
					_baseDamage[i].damage2 = 0f;
				}
			}
		}
		if (_finalDamage != null)
		{
			for (int i = 0; i < _finalDamage.Length; ++i)
			{
				if (_finalDamage[i].damage1 < 0f)
				{
					_finalDamage[i].damage1 = 0f;
				}
				if (_finalDamage[i].damage2 < 0f)
				{
					_finalDamage[i].damage2 = 0f;
				}
			}
		}
	}
	
	public static DamageManager Get(){
		return _instance;
	}

	/// <summary>
	/// Starts at 1 and multiplies in the skill and mind percentages; for example, 0.8 and 0.9 give
	/// 0.72.
	/// </summary>
	public float CalcDefDamageStatus( CharaBehavior defender )
	{
		float rate = 1f;

		// キャラクター情報側で設定されている数字の乗算となるので、数字を設定していないと0倍になる
		// キャラクター情報で近接防御ダメージの数字を設定していない場合は、直前までの計算を維持して0倍を避ける
		if (defender._battleParamInfo == null)
		{
			return rate;
		}

		if (defender._charaStatus == null)
		{
			return rate;
		}

		rate *= defender._charaStatus.GetSkillDefDamagePer();

		rate *= defender._charaStatus.GetMindDefDamagePer();

		return rate;
	}

	/// <summary>
	/// The flat total is clamped at 0 before the percentage rate is applied. Example: def 100 plus
	/// 20 ability plus 10 skill minus 30 debuff gives 100. A rate of 1 + 0.2 + 0.1 = 1.3 gives 130,
	/// and a DefDamageRate of 2 then gives 65.
	/// </summary>
	public float CalcDefenceStatus( CharaBehavior defender, CharaBehavior attacker, bool damage_rate = true )
	{
		// def is read only when _battleParamInfo is set; otherwise 0 is returned by the check
		// below.
		float fix = (defender._battleParamInfo != null) ? defender._battleParamInfo.def : 0f;
		
		if (defender._battleParamInfo == null)
		{
			return fix;
		}

		if (defender._charaStatus == null)
		{
			return fix;
		}

		fix += defender._battleParamInfo.AbilityCalcDefVal();

		fix += defender._charaStatus.GetSkillDefVal();

		fix -= defender._charaStatus.GetSkillDebuffDefVal();

		if (attacker != null)
		{
			fix -= attacker._battleParamInfo.abilityData.GetTargetDamageDownVal();
		}

		
		// 防御力がマイナスになることはないので、-になるなら0を返す
		if (fix < 0)
		{
			return 0.0f;
		}
		
		float rate = 1.0f;

		rate += defender._battleParamInfo.AbilityCalcDefPer();

		rate += defender._charaStatus.GetSkillDefPer();
		
		rate += defender._charaStatus.GetMindDefPer();

		if (attacker != null)
		{
			rate -= attacker._battleParamInfo.abilityData.GetTargetDamageDownPer();
		}

		if (rate <= 0)
		{
			return 0.0f;
		}
		
		fix *= rate;
		
		// damage_rate lets callers get defence without the global divisor; a divisor of zero or
		// less is skipped so there is no division by zero.
		if (damage_rate && (BattleManager.Get().DefDamageRate > 0))
		{	//防御力もコントロール
			fix /= BattleManager.Get().DefDamageRate;
		}
		
		return fix;
	}

	/// <summary>
	/// Mirrors CalcDefenceStatus for attack. Example: atk 200 + 50 − 50 = 200, times a rate of 1.5
	/// gives 300, and skillRate 2 gives 600. The defender is passed to AbilityCalcAtkPer so that
	/// ability can depend on the target.
	/// </summary>
	public float CalcBaseDamage( CharaBehavior attacker, CharaBehavior defender = null, float skillRate = 1f )
	{
		// atk is read only when _battleParamInfo is set; otherwise 0 is returned by the check below.
		float fix = (attacker._battleParamInfo != null) ? attacker._battleParamInfo.atk : 0f;

		if (attacker._battleParamInfo == null)
		{
			return fix;
		}

		if (attacker._charaStatus == null)
		{
			return fix;
		}

		fix += attacker._battleParamInfo.AbilityCalcAtkVal();
		fix += attacker._charaStatus.GetSkillAtkVal();
		fix -= attacker._charaStatus.GetSkillDebuffAtkVal();

		if (fix < 0)
		{
			return 0.0f;
		}

		float rate = 1.0f;

		rate += attacker._battleParamInfo.AbilityCalcAtkPer(defender);
		rate += attacker._charaStatus.GetSkillAtkPer();
		rate += attacker._charaStatus.GetMindAtkPer();

		if (rate <= 0)
		{
			return 0.0f;
		}

		fix *= rate;

		fix *= skillRate;

		
		// Compatibility scaling needs a defender and is applied only when neither side is a big
		// boss or bomb type.
		bool isNotZakoFornBossOrBomb = true;
		//ボスはザコの属性補正を受けない。
		if ( defender != null ){
			if( defender._battleParamInfo.IsBigBossType
				|| attacker._battleParamInfo.IsBigBossType
				|| defender._battleParamInfo.IsBombType
				|| attacker._battleParamInfo.IsBombType )
			{
				isNotZakoFornBossOrBomb = false;
			}
			
			if( isNotZakoFornBossOrBomb )
			{
				fix *= Constants.GetRateCompatibility(attacker, defender);
			}
		}
		
		// Unlike defence, this divisor has no flag to turn it off.
		if (BattleManager.Get().AtkDamageRate > 0)
		{	//攻撃力もコントロール
			fix /= BattleManager.Get().AtkDamageRate;
		}

		return fix;
	}

	/// <summary>
	/// Defence is subtracted before any multiplier, so every later factor scales the value left
	/// after defence. That value can be negative until the final floor raises it to 10.
	/// </summary>
	public int CalcFinalDamage( float damage, 
		CharaBehavior defender, 
		CharaBehavior attacker,
		bool isGuard, 
		bool isSkill, 
		bool isBarrier,
		bool isBarrierThroug )	//バトル持続型スキルのバリア判定		
	{
		//貫通特性
		if( isBarrierThroug ){
			
			// Barrier-through replaces the raw damage before defence is subtracted.
			damage = attacker._battleParamInfo.abilityData.GetBarrierThroughDamage(damage);
		}
		
		damage -= CalcDefenceStatus( defender, attacker, true );

		damage *= CalcDefDamageStatus( defender );

		// The skill damage cut applies only when both of the defender's info objects exist.
		if (isSkill && (defender._battleParamInfo != null) && (defender._charaStatus != null))
		{
			damage *= defender._battleParamInfo.abilityData.SkillDamgeCut();
		}

		damage *= defender._battleParamInfo.abilityData.CalcDefanceDamage( attacker );

		// 乱数幅補正
		damage *= UnityEngine.Random.Range(attacker._battleParamInfo.damageLowerRate, attacker._battleParamInfo.damageUpperRate);

		// ガード補正
		if (isGuard)
		{
			// guardCutRate is the fraction removed and is clamped, so a guard never raises damage:
			// 0.3 leaves 0.7, and 1.5 leaves 0.
			float guard_rate = 1f - defender._battleParamInfo.guardCutRate;
			if (guard_rate < 0f)
			{
				guard_rate = 0f;
			}
			if (guard_rate > 1f)
			{
				guard_rate = 1f;
			}
			damage *= guard_rate;
		}
		// バリア補正
		if (isBarrier)
		{
			//バリア処理ここに
			if( defender._barrierSkillData != null )
			{
				// Barrier skill data takes precedence over the ability barrier; its return value
				// replaces the damage.
				damage = defender._barrierSkillData.ExecBarrier( damage );
			}
			else
			{
				damage = defender._battleParamInfo.abilityData.ExecBarrier( damage );
			}
		}

		// クリティカル補正
		if (attacker._attackInfo.isCritical)
		{
			float critical_rate = CalcCriticalDamageRate(attacker);
			damage *= critical_rate;
		}

		//クリティカル被能力ダウン
		if( attacker._attackInfo.isCritical ){
			// Critical hits use the critical damage-down percentage and other hits use the general
			// damage-down. Each factor is floored at 0 so it cannot flip the sign.
			damage *= Mathf.Max(0f, 1f - defender._battleParamInfo.abilityData.GetCriticalDamageDownPer());
		}else{	//ダメージダウン
			damage *= Mathf.Max(0f, 1f - defender._battleParamInfo.abilityData.GetDamageDown());
		}
		
		//クロスコンボ補正
		if( isSkill ){
			damage *= attacker._battleParamInfo.GetCrossComboDamageRate();	
		}
		
		// Every hit deals at least 10, even one guarded or barriered down to zero; larger values
		// are truncated with a floor.
		if (damage < 10f)
		{
			return 10;
		}
		else
		{
			return Mathf.FloorToInt(damage);
		}
	}

	/// <summary>
	/// The ability bonus is added, not multiplied: 1.5 + 0.2 gives 1.7.
	/// </summary>
	public float CalcCriticalDamageRate( CharaBehavior attacker )
	{
		float critical_rate = attacker._battleParamInfo.criticalDamageRate;
		
		critical_rate += attacker._battleParamInfo.AbilityCalcCriticalDamageUpVal();
		
		return critical_rate;
	}

	/// <summary>
	/// With reset, the rate becomes exactly add; without it, successive adds accumulate.
	/// </summary>
	public void AddCrossComboDamageUpRate(float add, bool reset){
		if( reset ){
			CrossComboDamageUpRate = 0f;
		}
		CrossComboDamageUpRate += add;
	}

	public bool isActive( eCharaType type ){
		bool ret = false;
		return ret;
	}
}
