/*
 * Turns one ability's server data, given as parallel arrays of condition types and values and of
 * parameter types and values, into a filled AbilityParam. Every condition type is range-checked
 * first, and any failure yields null. The arrays are then wrapped in CondTypeToValue and
 * ParamTypeToValue lookups. The first condition is stored in whichever typed field matches, and
 * each parameter type is copied into its field. Integer flags become booleans, and a few rates
 * that came out near zero get defaults before the display image and ability ID are attached.
 */
namespace BattleData
{
	/// <summary>
	/// アビリティパラメータ作成.
	/// </summary>
	public static class AbilityMaker
	{
		/// <summary>
		/// 作成.
		/// </summary>
		/// <param name="conds">条件配列.</param>
		/// <param name="condVals">条件値.</param>
		/// <param name="paramTypes">パラメータ種類配列.</param>
		/// <param name="paramValues">パラメータ値.</param>
		/// <param name="errorPrefix">エラーメッセージ接頭詞.</param>
		/// <param name="image">画像.</param>
		/// <param name="abilityID">アビリティID.引数で受けているのは、発動したアビリティのID特定に使用されるから.</param>
		/// <param name="isPVP">PVPかどうか.</param>
		public static AbilityParam Create(int[] conds, float[] condVals, int[] paramTypes, float[] paramValues, string errorPrefix, string image, int abilityID, bool isPVP = false)
		{
			// The prefix plus the method tag is passed to each range check, so its error message
			// names where the data came from.
			var funcLog = errorPrefix + "[setAbilitParam]";

			// データの范囲チェック.
			foreach (var cond in conds)
			{
				// The accepted range runs from eAbilityConditionType.None to Num minus one. A
				// single bad entry aborts the whole build with null before any lookup is made.
				if (!BattleDataCheck.ParamRangeCheck(cond, (int)eAbilityConditionType.None, (int)eAbilityConditionType.Num - 0x01, funcLog))
				{
					return null;
				}
			}

			// Both lookups also receive errorPrefix. Condition values are read only for conds[0]
			// below, while paramDic is read once per parameter field.
			var condDic = new CondTypeToValue(conds, condVals, errorPrefix);
			var paramDic = new ParamTypeToValue(paramTypes, paramValues, errorPrefix);

			var param = new AbilityParam();

			// 条件.
			param.conditionID = conds[0];
			// The checks run int, then float, then string, and the first match wins, so at most
			// one of conditionInt, conditionFloat and conditionString is set. A type matching none
			// leaves all three untouched. conds must hold at least one entry, because conds[0] is
			// indexed directly.
			if (condDic.intCheck(param.conditionID))
			{
				param.conditionInt = condDic.GetInt(param.conditionID);
			}
			else if (condDic.floatCheck(param.conditionID))
			{
				param.conditionFloat = condDic.GetFloat(param.conditionID);
			}
			else if (condDic.stringCheck(param.conditionID))
			{
				param.conditionString = condDic.GetString(param.conditionID);
			}

			// 能力アップの下限チェックはサーバーでやっているので、現状はここではやってない.
			param.atkUpVal = paramDic.GetInt((int)eAbilityParamType.AttackPow);
			// Each line reads one parameter type with either GetInt or GetFloat. The getter
			// matches the field's type, so changing a field's type means changing its getter too.
			param.atkUpPer = paramDic.GetFloat((int)eAbilityParamType.AttackPer);
			param.atkDownVal = paramDic.GetInt((int)eAbilityParamType.AttackDownVal);
			param.atkDownPer = paramDic.GetFloat((int)eAbilityParamType.AttackDownPer);
			param.defUpPer = paramDic.GetFloat((int)eAbilityParamType.ArmorPer);
			param.defUpVal = paramDic.GetInt((int)eAbilityParamType.ArmorPow);
			param.defDownPer = paramDic.GetFloat((int)eAbilityParamType.ArmorDownPer);
			param.defDownVal = paramDic.GetInt((int)eAbilityParamType.ArmorDownVal);
			param.moveSpeedVal = paramDic.GetFloat((int)eAbilityParamType.ExcSpeed);
			param.moveSpeedDownVal = paramDic.GetFloat((int)eAbilityParamType.ExcSpeedDown);
			param.hitUpVal = paramDic.GetFloat((int)eAbilityParamType.HitUp);
			param.hitDownVal = paramDic.GetFloat((int)eAbilityParamType.HitDownVal);
			param.avoidUpVal = paramDic.GetFloat((int)eAbilityParamType.AvoidUp);
			param.avoidDownVal = paramDic.GetFloat((int)eAbilityParamType.AvoidDownVal);
			param.criticalUpVal = paramDic.GetFloat((int)eAbilityParamType.CriticalUp);
			param.criticalDownVal = paramDic.GetFloat((int)eAbilityParamType.CriticalDownVal);
			param.criticalDamageUpPer = paramDic.GetFloat((int)eAbilityParamType.CriticalDamageUpPer);
			param.criticalDamageDownPer = paramDic.GetFloat((int)eAbilityParamType.CriticalDamageDownPer);
			param.timeReduction = paramDic.GetFloat((int)eAbilityParamType.PassiveTime);
			param.poisonTimeReduction = paramDic.GetFloat((int)eAbilityParamType.PoisonTimeReduction);
			param.sparkTimeReduction = paramDic.GetFloat((int)eAbilityParamType.SparkTimeReduction);
			param.paralyzeTimeReduction = paramDic.GetFloat((int)eAbilityParamType.ParalyzeTimeReduction);
			param.slowTimeReduction = paramDic.GetFloat((int)eAbilityParamType.SlowTimeReduction);
			param.blindTimeReduction = paramDic.GetFloat((int)eAbilityParamType.BlindTimeReduction);
			param.skillBanTimeReduction = paramDic.GetFloat((int)eAbilityParamType.SkillBlockTimeReduction);
			param.mindBanTimeReduction = paramDic.GetFloat((int)eAbilityParamType.MindBlockTimeReduction);
			param.atkSpeedVal = paramDic.GetFloat((int)eAbilityParamType.ExcAttack);	// 増加値.
			param.atkMotionSpeedVal = paramDic.GetFloat((int)eAbilityParamType.AtkMotionSpeed);
			param.paralyzeResistRate = paramDic.GetFloat((int)eAbilityParamType.NarrowResist);
			param.poisonResistRate = paramDic.GetFloat((int)eAbilityParamType.BurnResist);
			param.sparkResistRate = paramDic.GetFloat((int)eAbilityParamType.SparkResist);
			param.blindResistRate = paramDic.GetFloat((int)eAbilityParamType.DarkResist);
			param.slowResistRate = paramDic.GetFloat((int)eAbilityParamType.SlowResist);
			param.allResistRate = paramDic.GetFloat((int)eAbilityParamType.AllResist);
			param.atkDownResistRate = paramDic.GetFloat((int)eAbilityParamType.AttackDownResist);
			param.defDownResistRate = paramDic.GetFloat((int)eAbilityParamType.ArmorDownResist);
			param.avoidDownResistRate = paramDic.GetFloat((int)eAbilityParamType.AvoidDownResist);
			param.debuffResistRate = paramDic.GetFloat((int)eAbilityParamType.NormalAilmentResist);
			param.shadowCloningResistRate = paramDic.GetFloat((int)eAbilityParamType.ShadowCloningResist);
			// These flags become true only when the stored int equals eFlag.Yes; every other value
			// yields false.
			param.blowResist = (paramDic.GetInt((int)eAbilityParamType.BlowResist) == (int)eFlag.Yes) ? true : false;
			param.shootDamageSResist = (paramDic.GetInt((int)eAbilityParamType.ShootDamageSResist) == (int)eFlag.Yes) ? true : false;
			// バフ状態異常減少率.
			param.poisonReduction = paramDic.GetFloat((int)eAbilityParamType.PoisonReduction);
			// Each reduction comes as a float rate, and poison and spark also take a separate
			// integer amount.
			param.poisonReductionVal = paramDic.GetInt((int)eAbilityParamType.PoisonReductionVal);
			param.sparkReduction = paramDic.GetFloat((int)eAbilityParamType.SparkReduction);
			param.sparkReductionVal = paramDic.GetInt((int)eAbilityParamType.SparkReductionVal);
			param.blindReduction = paramDic.GetFloat((int)eAbilityParamType.BlindReduction);
			param.slowReduction = paramDic.GetFloat((int)eAbilityParamType.SlowReduction);
			param.invisible = (paramDic.GetInt((int)eAbilityParamType.Invisible) == (int)eFlag.Yes) ? true : false;
			param.shadowCloningRate = paramDic.GetFloat((int)eAbilityParamType.ShadowCloning);
			param.paralyzeRate = paramDic.GetFloat((int)eAbilityParamType.Narrow);
			param.poisonRate = paramDic.GetFloat((int)eAbilityParamType.Burning);
			param.sparkRate = paramDic.GetFloat((int)eAbilityParamType.Poison);
			param.blindRate = paramDic.GetFloat((int)eAbilityParamType.Dark);
			param.slowRate = paramDic.GetFloat((int)eAbilityParamType.SlowMove);
			param.atkSpeedDownRate = paramDic.GetFloat((int)eAbilityParamType.SlowAttackSpd);
			param.skillBanRate = paramDic.GetFloat((int)eAbilityParamType.SkillBlock);
			param.mindBanRate = paramDic.GetFloat((int)eAbilityParamType.MindBlock);
			param.healBanRate = paramDic.GetFloat((int)eAbilityParamType.HealBlock);
			param.multiHit = (paramDic.GetInt((int)eAbilityParamType.MultiHit) == (int)eFlag.Yes) ? true : false;
			param.blowPower = paramDic.GetFloat((int)eAbilityParamType.BlowPower);
			param.barrierVoid = (paramDic.GetInt((int)eAbilityParamType.BarrierVoid) == (int)eFlag.Yes) ? true : false;
			param.skillDamageRate = paramDic.GetFloat((int)eAbilityParamType.SkillDamageUp);
			// skillTime, shipManaTime and PVPSupportTime all read ActiveTime, so one stored value
			// fills all three fields.
			param.skillTime = paramDic.GetFloat((int)eAbilityParamType.ActiveTime);
			param.skillCost = paramDic.GetInt((int)eAbilityParamType.ActiveManaNeed);
			param.healPer = paramDic.GetFloat((int)eAbilityParamType.HealRatio);
			param.healVal = paramDic.GetInt((int)eAbilityParamType.HealPow);
			param.regeneratePer = paramDic.GetFloat((int)eAbilityParamType.RegenerateRatio);
			// intervalTime comes from NormalAttackTime and may be replaced by a default further
			// down when poison is set.
			param.intervalTime = paramDic.GetFloat((int)eAbilityParamType.NormalAttackTime);
			param.manaStartUpVal = paramDic.GetInt((int)eAbilityParamType.StartManaUp);
			param.manaGetRate = paramDic.GetFloat((int)eAbilityParamType.ManaGetRatio);
			param.guardCutRate = paramDic.GetFloat((int)eAbilityParamType.GuardCut);
			param.shipHealPer = paramDic.GetFloat((int)eAbilityParamType.HealPartyPer);
			param.shipManaTime = paramDic.GetFloat((int)eAbilityParamType.ActiveTime);
			// The stored integers are cast straight to eBarrierType and eBarrierActiveType. A C#
			// enum cast does not validate, so an integer outside either enum is kept as it is.
			param.barrierType = (eBarrierType)paramDic.GetInt((int)eAbilityParamType.BarrierType);
			param.barrierActiveType = (eBarrierActiveType)paramDic.GetInt((int)eAbilityParamType.BarrierActiveType);
			param.barrierDamageVal = paramDic.GetInt((int)eAbilityParamType.BarrierDamagePow);
			param.barrierDamagePer = paramDic.GetFloat((int)eAbilityParamType.BarrierDamageRatio);
			param.barrierRatePer = paramDic.GetFloat((int)eAbilityParamType.BarrierEffectRatio);
			param.barrierRateVal = paramDic.GetFloat((int)eAbilityParamType.BarrierEffectPow);
			param.barrierCount = paramDic.GetInt((int)eAbilityParamType.BarrierCount);
			param.treasureUpPer = paramDic.GetFloat((int)eAbilityParamType.TransfArmoredGroundRatio);
			param.paramAddMax = paramDic.GetInt((int)eAbilityParamType.ParamUpMax);
			param.defDamageRate = paramDic.GetFloat((int)eAbilityParamType.DefDamage);
			param.addGuardRate = paramDic.GetFloat((int)eAbilityParamType.GuardUp);
			param.hpUpPer = paramDic.GetFloat((int)eAbilityParamType.HpPer);
			param.hpUpVal = paramDic.GetInt((int)eAbilityParamType.HpPow);
			param.poisonDamageRate = paramDic.GetFloat((int)eAbilityParamType.BurnTimeDamage);
			param.poisonDamageValue = paramDic.GetInt((int)eAbilityParamType.BurnTimeDamageVal);
			param.sparkDamageRate = paramDic.GetFloat((int)eAbilityParamType.SparkTimeDamage);
			param.sparkDamageValue = paramDic.GetInt((int)eAbilityParamType.SparkTimeDamageVal);
			param.blindSetRate = paramDic.GetFloat((int)eAbilityParamType.DarkPer);
			// blindSetRatePer starts at 1.0 and is replaced only by a positive DarkPerPer value. A
			// value of 0 or below keeps 1.0, while 0.5 gives 0.5.
			param.blindSetRatePer = 1.0f;
			float blindSetRatePer = paramDic.GetFloat((int)eAbilityParamType.DarkPerPer);
			if (blindSetRatePer > 0.0f)
			{
				param.blindSetRatePer = blindSetRatePer;
			}
			param.slowSetRate = paramDic.GetFloat((int)eAbilityParamType.SlowPer);
			// Each activated field keeps the raw integer for one kind of battle content, with no
			// conversion to a flag here.
			param.activatedAll = paramDic.GetInt((int)eAbilityParamType.AllIsValid);
			param.activatedStory = paramDic.GetInt((int)eAbilityParamType.QuestNormal);
			param.activatedChallenge = paramDic.GetInt((int)eAbilityParamType.QuestHard);
			param.activatedChara = paramDic.GetInt((int)eAbilityParamType.EventChara);
			param.activatedEvent = paramDic.GetInt((int)eAbilityParamType.EventBattle);
			param.activatedArena = paramDic.GetInt((int)eAbilityParamType.Arena);
			param.activatedSeiha = paramDic.GetInt((int)eAbilityParamType.Noble);
			param.ActivatedSeihaVs = paramDic.GetInt((int)eAbilityParamType.NobleVs);
			param.activatedMulti = paramDic.GetInt((int)eAbilityParamType.Multi);
			param.targetDefDownVal = paramDic.GetFloat((int)eAbilityParamType.ArmaringStrentVal);
			param.targetDefDownPer = paramDic.GetFloat((int)eAbilityParamType.ArmaringStrentPer);
			param.criticalAvoid = paramDic.GetFloat((int)eAbilityParamType.CriticalAvoid);
			param.criticalDamageDown = paramDic.GetFloat((int)eAbilityParamType.CriticalDamageDownPer);
			param.damageDown = paramDic.GetFloat((int)eAbilityParamType.Damagecut);
			param.skillBanResistRate = paramDic.GetFloat((int)eAbilityParamType.SkillBlockResist);
			param.mindBanResistRate = paramDic.GetFloat((int)eAbilityParamType.MindBlockResist);
			param.healBanResistRate = paramDic.GetFloat((int)eAbilityParamType.HealBlockResist);
			param.moveGaugeResistRate = paramDic.GetFloat((int)eAbilityParamType.PVPActionDistanceResist);
			param.PVPSupportTime = paramDic.GetFloat((int)eAbilityParamType.ActiveTime);
			param.probability = paramDic.GetFloat((int)eAbilityParamType.EffectRatio);
			param.guardVoid = paramDic.GetFloat((int)eAbilityParamType.PVPLessenPer);
			param.defVoid = paramDic.GetFloat((int)eAbilityParamType.AvoidNomalDamageRatio);
			// Unlike the rates around them, these two are flags, true only for eFlag.Yes.
			param.shadowCloningVoid = paramDic.GetInt((int)eAbilityParamType.PVPDissolution) == (int)eFlag.Yes ? true : false;
			param.removeBuff = paramDic.GetInt((int)eAbilityParamType.PVPActionTimeDel) == (int)eFlag.Yes ? true : false;
			param.reducedMoveGauge = paramDic.GetFloat((int)eAbilityParamType.PVPActionTimeDelPer);
			param.dropCore = paramDic.GetInt((int)eAbilityParamType.Fall);
			param.reStateAbnormal = paramDic.GetFloat((int)eAbilityParamType.ReBirth);
			param.reStateDebuff = paramDic.GetFloat((int)eAbilityParamType.ReDebuff);
			// Written without the ternary, this comparison gives the same result: true only for
			// eFlag.Yes.
			param.barrierUnbreakable = paramDic.GetInt((int)eAbilityParamType.BarrierUnbreakable) == (int)eFlag.Yes;
			param.skillDamageCut = paramDic.GetFloat((int)eAbilityParamType.SkillDamageCut);
			param.splashRangeChange = paramDic.GetFloat((int)eAbilityParamType.SplashRange);
			param.splashRangeDamageRate = paramDic.GetFloat((int)eAbilityParamType.SplashRangeDamage);
			param.reflectDamageValue = paramDic.GetInt((int)eAbilityParamType.ReflectDamage);
			param.reflectDamageRate = paramDic.GetFloat((int)eAbilityParamType.ReflectDamageRatio);
			param.debufRateNormal = paramDic.GetFloat((int)eAbilityParamType.CharaAilmentRatio);
			param.debufRateSkill = paramDic.GetFloat((int)eAbilityParamType.ShipAilmentRatio);
			param.unControl = paramDic.GetInt((int)eAbilityParamType.UnControl) == (int)eFlag.Yes;
			param.numberOfCore = paramDic.GetInt((int)eAbilityParamType.CoreNumIncrease);
			param.counterAtkRate = paramDic.GetFloat((int)eAbilityParamType.CounterDamageRatio);
			param.machineSize = paramDic.GetInt((int)eAbilityParamType.MachineSize);
			param.jobType = paramDic.GetInt((int)eAbilityParamType.JobType);
			param.reducedDamageRate = paramDic.GetFloat((int)eAbilityParamType.ReducedDamageRate);
			param.reducedDamageValue = paramDic.GetInt((int)eAbilityParamType.ReducedDamageValue);
			param.gutsHpRate = paramDic.GetFloat((int)eAbilityParamType.Guts);
			param.skillUpPer = paramDic.GetFloat((int)eAbilityParamType.SkillPowerUpPer);
			param.flyingType = paramDic.GetInt((int)eAbilityParamType.FlyingType);
			param.healDown = paramDic.GetFloat((int)eAbilityParamType.HealPowerDown);
			param.healDownRate = paramDic.GetFloat((int)eAbilityParamType.HealPowerDownRatio);
			param.resistDown = paramDic.GetFloat((int)eAbilityParamType.ResistDown);
			param.resistDownRate = paramDic.GetFloat((int)eAbilityParamType.ResistDownRatio);
			param.reducedMindTime = paramDic.GetInt((int)eAbilityParamType.ShipSkillUseTime);
			param.mindTimeLonger = paramDic.GetInt((int)eAbilityParamType.ShipSkillMax);
			param.addCrossComboDamageRate = paramDic.GetFloat((int)eAbilityParamType.AddCrossDamageRatio);
			param.counterAttackVoid = paramDic.GetInt((int)eAbilityParamType.VoidPVPCounter) == (int)eFlag.Yes;
			param.reducedDamageVoid = paramDic.GetFloat((int)eAbilityParamType.VoidPVPReducedDamage);
			param.wideAttackRange = paramDic.GetInt((int)eAbilityParamType.WideAtkRange);
			param.breakDamageHpPer = paramDic.GetFloat((int)eAbilityParamType.BreakDamageHp);
			param.breakMaxHpPer = paramDic.GetFloat((int)eAbilityParamType.BreakMaxHp);
			param.abnormalRate = paramDic.GetFloat((int)eAbilityParamType.Abnormal);
			param.absoluteAvoid = paramDic.GetInt((int)eAbilityParamType.AbsoluteAvoid);
			// Kept as raw integers, not turned into booleans like the eFlag fields above.
			param.absoluteHit = paramDic.GetInt((int)eAbilityParamType.AbsoluteHit);

			// 以降はデフォルト値.
			if (param.poisonRate > 0.0f && Constants.IsBattleNearZero(param.intervalTime))
			{
				// When poisonRate is above zero and Constants.IsBattleNearZero holds for
				// intervalTime, the interval falls back to 2.2. For example, poisonRate 0.2 with
				// intervalTime 0 gives 2.2, while an intervalTime of 1.5 is kept. The rate test is
				// strict, so a zero or negative poisonRate never triggers it.
				param.intervalTime = 2.2f;
			}

			if (param.slowRate > 0.0f && Constants.IsBattleNearZero(param.slowSetRate))
			{
				// The same pattern applies to slow: slowRate 0.4 with slowSetRate 0 gives 0.3,
				// while a set value such as 0.5 stays.
				param.slowSetRate = 0.3f;
			}

			if (param.blindRate > 0.0f && !isPVP)
			{
				// The blind default applies only outside PvP, where blindRate 0.1 with
				// blindSetRate 0 gives 0.45. In PvP, blindSetRate stays as read from DarkPer, even
				// when it is zero.
				if (Constants.IsBattleNearZero(param.blindSetRate))
				{
					param.blindSetRate = 0.45f;
				}
			}

			// image is stored unchanged as the display name.
			param.dispName = image;

			// 特殊.
			param.abilityID = abilityID;

			// This is the only path that returns a filled object; the other exit is the null from
			// a failed range check.
			return param;
		}
	}
}
