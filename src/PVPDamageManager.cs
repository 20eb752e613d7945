/*
 * Computes PvP damage in two stages. CalcBaseDamage turns the attacker's attack, buffs, skill
 * rate, attribute compatibility and critical rate into a raw figure. CalcFinalDamage then
 * subtracts CalcDefensePower's result and applies the random spread, reductions, guard, add/cut
 * rates and barriers, and floors the result. PVPBattleManager's global rates divide attack and
 * defence only when they are positive.
 */
using UnityEngine;

public class PVPDamageManager : MonoBehaviour 
{
	static PVPDamageManager inst;

	void Awake() 
	{
		enabled = BattleDataManager.battle.rule.isPVP;

		if (!enabled) 
			return;

		if (inst == null) 
			inst = this;
	}

	public static PVPDamageManager Inst 
	{
		get { return inst; }
	}

	//ダメージ計算（基礎ダメージ）
	public float CalcBaseDamage(CharaBehavior attacker, CharaBehavior defender, float skillRate)
	{                                                                                           
		float baseDamage = attacker._battleParamInfo.atk;

		baseDamage += attacker.pvpCharaAction.Param.AtkVal(defender, true, true);
		// Returns 0 as soon as the flat-buffed attack goes negative, so later multipliers never
		// act on a negative value.
		if (baseDamage < 0.0f)
			return 0.0f;

		baseDamage *= 1.0f + attacker.pvpCharaAction.Param.AtkPer(defender, true);
		if (baseDamage < 0.0f)
			return 0.0f;

		baseDamage *= skillRate;                                                                        //スキル威力値補正
		baseDamage *= Constants.GetRateCompatibility(attacker, defender);				                 //属性相性     

		if(attacker.pvpCharaAction.Param.AtkInfo.IsCritical)
			baseDamage *= attacker.pvpCharaAction.Param.CriticalDamageRate(true);

		// The global divisor applies only when positive, so there is no division by zero: 200 with
		// a rate of 2 gives 100.
		if(PVPBattleManager.Inst.AtkDamageRage > 0.0f)
			baseDamage /= PVPBattleManager.Inst.AtkDamageRage;

		return baseDamage;
	}


	//ダメージ計算（最終ダメージ）
	public int CalcFinalDamage(float damage, CharaBehavior defender, CharaBehavior attacker, bool isGuard, bool isSkill, bool isBarrier)
	{
		float defensePower = CalcDefensePower(defender, attacker, isSkill);
		damage -= defensePower;
		// Defence can't push damage below 0 before the random spread, so 80 damage against 100
		// defence becomes 0.
		damage = Mathf.Max(0.0f, damage);
	
		damage *= Random.Range(attacker._battleParamInfo.damageLowerRate, attacker._battleParamInfo.damageUpperRate);
			
		float reducedDamageVoid = attacker.pvpCharaAction.Param.ReducedDamageVoidAbility(isSkill, attacker.pvpCharaAction.Param.AtkInfo.IsCritical);

		if (isSkill)
			reducedDamageVoid += attacker._battleParamInfo.skill.reducedDamageVoid;
		reducedDamageVoid += attacker.pvpCharaAction.Param.AddMindParam.ReducedDamageVoid();
		reducedDamageVoid += attacker.pvpCharaAction.Param.AddSkillParam.GetReducedDamageVoid();

		// The ability reduction gets the attacker's summed void value, while the formation
		// reduction gets 0f.
		damage = defender.pvpCharaAction.Param.AddAbilityParam.ReduceDamage(damage, attacker._battleParamInfo.jobType, reducedDamageVoid);
		damage = defender.pvpCharaAction.Param.AddFormationParam.ReduceDamage(damage, attacker._battleParamInfo.jobType, 0f);

		if (isGuard)
		{	
			float guardCutRate = defender._battleParamInfo.guardCutRate;
			guardCutRate += defender.pvpCharaAction.Param.GuardDamageRate();
			// Clamping keeps guard from amplifying or healing: 0.7 base plus a 0.5 bonus becomes
			// 1.0 and cuts the damage to 0.
			guardCutRate = Mathf.Clamp(guardCutRate, 0.0f, 1.0f);				
			damage *= 1.0f - guardCutRate;
		}

		damage *= attacker.pvpCharaAction.Param.GetDamageAddPer();

		damage *= defender.pvpCharaAction.Param.GetDamageCutPer(true, true);

		//バリア系アビリティ
		if (isBarrier)
		{
			// A skill barrier takes priority; the ability barrier is used only when the defender
			// has none.
			if(defender._barrierSkillData != null)
				damage =  defender._barrierSkillData.ExecBarrier(damage);											//バリアスキル消費処理
			else
				damage = ExecAbilityBarrierDamage(defender, damage);													//アビリティバリア消費処理
		}

		//サポートアタックダメージ係数
		if (attacker._charaParamInfo.isHelpAttacker && PVPHelpAttackManager.Inst != null)
		{
			damage *= PVPHelpAttackManager.Inst.DamageRate;
		}

		//0ダメージの場合はダメージを10に修正. バリアでとめられた場合はそのまま0ダメージ
		if (damage <= 0f && !isBarrier)
			damage = 10f;

		// Damage at or below 0 has become 10 unless a barrier was in play, so a barrier hit can
		// end at 0. FloorToInt drops the fraction, so 99.9 becomes 99.
		return Mathf.FloorToInt(damage);
	}


	//防御力計算
	private float CalcDefensePower(CharaBehavior defender, CharaBehavior attacker, bool isSkill)
	{
		float defensePower = defender._battleParamInfo.def;
		defensePower += defender.pvpCharaAction.Param.DefVal(true, true);
	
		if (defensePower < 0.0f)
			return 0.0f;

		defensePower *= 1.0f + defender.pvpCharaAction.Param.DefPer(true);			

		float defVoid = 0f;
		
		defVoid += isSkill ? attacker._battleParamInfo.skill.skillDefVoidRate : 0f;
		defVoid += attacker.pvpCharaAction.Param.AddSkillParam.GetDefVoid();
		defVoid += attacker.pvpCharaAction.Param.AddMindParam.GetDefVoid();
		defVoid += attacker.pvpCharaAction.Param.DefVoidAbility(isSkill, attacker.pvpCharaAction.Param.AtkInfo.IsCritical);

		// Void rates add up; at 1.0 or more the factor is clamped to 0, so defence vanishes rather
		// than turning negative.
		defensePower *= Mathf.Max(0f, 1.0f - defVoid);			

		if (defensePower < 0.0f)
			return 0.0f;

		if(PVPBattleManager.Inst.DefDamangeRate > 0.0f)
			defensePower /= PVPBattleManager.Inst.DefDamangeRate;

		return defensePower;
	}

	/// <summary>
	/// アビリティ・バリア査定
	/// </summary>
	/// <returns>査定したダメージ</returns>
	/// <param name="defender">防御者オブジェクト</param>
	/// <param name="damage">査定前ダメージ値.</param>
	private float ExecAbilityBarrierDamage(CharaBehavior defender, float damage)
	{
		bool isBreak = false;
		float damageResult = damage;
		PVPAdditionAbilityParam.BarrierDataInfo _dataInfo = defender.pvpCharaAction.Param.AddAbilityParam.BarrierData;
		if (null == _dataInfo)
		{
			return damageResult;
		}
		if (_dataInfo.type == eBarrierType.CUT)
		{
			if (_dataInfo.damagePer > 0.0f)
			{
				// When both damagePer and damageVal are set, the flat branch below overwrites this
				// result, because it recomputes from the original damage.
				damageResult = Mathf.Max(0.0f, damage * (1.0f - (_dataInfo.damagePer + defender.pvpCharaAction.Param.AddAbilityParam.GetBarrierRatePer())));
			}

			if (_dataInfo.damageVal > 0.0f)
			{
				damageResult = Mathf.Max(0.0f, damage - (_dataInfo.damageVal + defender.pvpCharaAction.Param.AddAbilityParam.GetBarrierRateVal()));
			}
		}
		else if (_dataInfo.type == eBarrierType.PENETRATE)
		{
			// A hit below the threshold is blocked completely. A hit at or above it passes
			// unreduced and marks the barrier as broken, which picks the break effect.
			if (damage < _dataInfo.damageVal + defender.pvpCharaAction.Param.AddAbilityParam.GetBarrierRateVal())
			{
				damageResult = 0;
			}
			else
			{
				isBreak = true;
			}
		}
		// Without an effect list, the damage is returned without playing either effect.
		if (null == defender._abilityEffectList)
		{
			return damageResult;
		}

		if (isBreak)
		{
			// 破壊0ダメージ演出
			foreach (var effect in defender._abilityEffectList)
			{
				effect.PlayBarrierBreakEffect();
			}
		}
		else
		{
			// 努力0ダメージ演出
			foreach (var effect in defender._abilityEffectList)
			{
				effect.PlayBarrierHitEffect();
			}
		}
		return damageResult;
	}

}
