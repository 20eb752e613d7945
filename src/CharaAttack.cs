/*
 * Resolves one character's outgoing attacks and incoming hits during battle. On the attacking
 * side, Attack decides the critical flag, base damage and knockback, then calls Attacked on the
 * target's own CharaAttack. Attacked works through avoid, shadow cloning, guard and barrier
 * checks, final damage, debuffs, knockback, counters, death bookkeeping and mission statistics.
 * AttackOther sends attacker-less damage through the same Attacked path, and reflect and counter
 * damage use it. The overkill flags, collected targets and recorded overkill attacker are
 * per-instance state set by SetOverKilledAttack and read by other callers. Heal, HealPer and the
 * ship-attack timer are separate helpers for the same character.
 */
using UnityEngine;
using System.Collections.Generic;
using Battle;
using System.Linq;
using Heaven.Linq;

public class CharaAttack
{
	// ステータス異常（付与）無効化用 処理
	public System.Action<CharaBehavior> ReduceHPAction;

    /// <summary>
    /// Owner of this instance: the character dealing damage in Attack, and the character receiving
    /// it in Attacked, CheckAvoid and the heal methods.
    /// </summary>
    private CharaBehavior myBehavior;
    /// <summary>
    /// The target's Attacked, CheckAvoid and EffectDamage read this through attacker._attackInfo,
    /// so Attack must set it before handing the hit to the target.
    /// </summary>
    public bool isCritical;                //クリティカル攻撃フラグ
    public float actionTime;            //行動タイム(攻撃時のウェイト等に使用)
    /// <summary>
    /// Absolute battle time at which a ship attack may start; while it stays near zero,
    /// IsStartAttackShip treats the timer as not armed.
    /// </summary>
    private float attackShipWaitTime = 0.0f;
	private int skillUseNum = 0;
	private int skillKilledNum = 0;
	private bool finalMovieSkill = false;
	private bool skillMovieSkip = false;
	private bool overkilledAttack = false; //オーバーキルアビリティ有効
	private bool overkilledAttackDelayDelate = false;
	private bool overkilledAttackBattleEnd = false;
	/// <summary>
	/// Targets hit while overkill is active, with no duplicates; it is only cleared when overkill
	/// is switched off.
	/// </summary>
	private List<CharaBehavior> overkilledAttackTargetList = new List<CharaBehavior>();
	/// <summary>
	/// Set on the receiving side: the attacker whose overkill hit reached this character, or null
	/// if none has.
	/// </summary>
	private CharaBehavior overkilledAtteckerCb = null; //スキル攻撃者
    /*************************************************************************/

    public CharaAttack(CharaBehavior chr)
    {
        myBehavior = chr;
        isCritical = false;
        attackShipWaitTime = 0.0f;
        skillUseNum = 0;
		skillKilledNum = 0;
		overkilledAttack = false;
		overkilledAttackTargetList.Clear();
		overkilledAtteckerCb = null;
		overkilledAttackDelayDelate = false;
		overkilledAttackBattleEnd = false;
	}
	public int SkillUseNum
	{
		set { skillUseNum = value; }
		get { return skillUseNum; }
	}
	public int SkillKilledNum
	{
		set { skillKilledNum = value; }
		get { return skillKilledNum; }
	}
	public bool IsFinalMovieSkill
	{
		set { finalMovieSkill = value; }
		get { return finalMovieSkill; }
	}
	public bool IsSkillMoviewSkip
	{
		set { skillMovieSkip = value; }
		get { return skillMovieSkip; }
	}

	// ここから追加処理（オーバーキル発動用）
	public bool IsOverKilledAttack
	{
		get { return overkilledAttack; }
	}
	/// <summary>
	/// Turning overkill off drops the collected targets. Turning it on resets the delay-delete and
	/// battle-end flags but keeps any targets already collected.
	/// </summary>
	public void SetOverKilledAttack(bool flag)
	{
		overkilledAttack = flag;
		if (!flag)
		{
			overkilledAttackTargetList.Clear();
		}
		else
		{
			overkilledAttackBattleEnd = false;
			overkilledAttackDelayDelate = false;
		}
	}
	private void AddOverKillTargetList(CharaBehavior target)
	{
		if (!overkilledAttackTargetList.Contains(target))
		{
			overkilledAttackTargetList.Add(target);
		}
	}
	/// <summary>
	/// Appends collected targets to the caller's list, skipping entries already present and null
	/// entries, and keeps collection order; a null list is ignored.
	/// </summary>
	public void RefarenceOverKillTarget(ref List<CharaBehavior> list)
	{
		if (list == null) { return; }
		foreach (CharaBehavior target in overkilledAttackTargetList)
		{
			if (!list.Contains(target) && target != null)
			{
				list.AddSafely(target);
			}
		}
	}
	public void SetOverKilledTarget(CharaBehavior attacker)
	{
		overkilledAtteckerCb = attacker;
	}
	/// <summary>
	/// True once any overkill hit has reached this character. The overload compares with a specific
	/// attacker, so passing null returns true when nothing is recorded.
	/// </summary>
	public bool IsOverKilledTarget()
	{
		return (overkilledAtteckerCb != null);
	}
	public bool IsOverKilledTarget(CharaBehavior attacker)
	{
		return (overkilledAtteckerCb == attacker);
	}
	/// <summary>
	/// Only SetOverKilledAttack(true) clears this flag again.
	/// </summary>
	public void SetOverKilledDeleyDelete()
	{
		overkilledAttackDelayDelate = true;
	}
	public bool IsOverKilledDeleyDelete()
	{
		return overkilledAttackDelayDelate;
	}
	/// <summary>
	/// Like the delay-delete flag, this is only reset when overkill is switched on again.
	/// </summary>
	public void SetOverkilledAttackBattleEnd()
	{
		overkilledAttackBattleEnd = true;
	}
	public bool IsOverkilledAttackBattleEnd()
	{
		return overkilledAttackBattleEnd;
	}
	/*************************************************************************/
	/// <summary>
	/// ダメージ取得
	/// </summary>
	public void Attack(eDamageType damageType, CharaBehavior target, float pushPower, int attackFlag, GameObject hitEffectPrefab, float skillParam = 1.0f, float damage_rate = 1.0f, float dispDelay = 0.0f)
	{
		// A target whose GameObject is inactive is skipped before any state changes, so isCritical
		// and the ability counters keep their previous values.
		if (target != null && target.gameObject != null && !target.gameObject.activeSelf)
		{	//F600対応
			return;
		}

		// アタックミンド置き換え処理
		CharaBehavior ma = target._charaStatus.GetMindExecSubstitute();

		// When the target's status provides a substitute, all following damage, recording and
		// bookkeeping use the substitute instead of the original target.
		if (ma != null)
		{
			target = ma;
		}

		// The critical flag is recomputed on every call from the damage type. Skill hits can also
		// roll a critical with the attacker's critical rate; a rate of 0.25 gives roughly one
		// critical in four skill hits.
		if (damageType == eDamageType.Critical)
		{
			isCritical = true;
		}
		else
		{
			isCritical = false;
		}

		if (damageType == eDamageType.Skill && UnityEngine.Random.Range(0f, 1.0f) < myBehavior._battleParamInfo.CalcCriticalRate())
		{
			isCritical = true;
		}

		// ターゲットリスト作成（オーバーキル対応）
		if (overkilledAttack)
		{
			// Recorded after substitution, so the overkill list holds the character that actually
			// takes the hit.
			AddOverKillTargetList(target);
		}

		float baseDamage = DamageManager.Get().CalcBaseDamage(myBehavior, target, skillParam);

		// checkDamage keeps the base damage from before damage_rate; EffectDamage compares it with
		// the attacker's _startAtkParam to pick the text color. With base 1000 and rate 0.5,
		// Attacked receives 500 as damage and 1000 as checkDamage.
		float checkDamage = baseDamage;
		baseDamage *= damage_rate;


		// Knockback is scaled here on the attacker's side, before the target's Attacked decides
		// whether the knockback applies.
		pushPower = this.CalcBlowPower(pushPower, damageType);

		//被弾
		int targetHpBefore = target._battleParamInfo.hp;
		// Runs on the target's own instance. It returns the final damage after the damage limit,
		// or 0 when the hit was rejected early, avoided or cloned.
		int damage = target._attackInfo.Attacked(damageType, myBehavior, baseDamage, pushPower, attackFlag, hitEffectPrefab, checkDamage, dispDelay, overkilledAttack);
		if (target._charaParamInfo.IsEnemyChara)
		{
			// Tracks the largest single hit dealt to an enemy across the mission.
			if (damage > MissionDataManager.Inst.MaximumDamage)
			{
				MissionDataManager.Inst.MaximumDamage = damage;
			}
		}
		// On-hit bonuses, critical counts and ship-hit counts only happen when damage was actually
		// dealt, so avoided or rejected hits do not count.
		if (damage > 0)
		{
			//処刑人の刃
			if (target._charaParamInfo.IsEnemyChara && isCritical)
			{
				MissionDataManager.Inst.CriticalCount++;
			}

			//リトルアークですが...
			if (target._charaParamInfo.IsPlayerChara && target._battleParamInfo.moveType == MOVE_TYPE.SHIP)
			{
				MissionDataManager.Inst.ShipAttackedCount++;
			}

			//アビリティ
			myBehavior._battleParamInfo.AbilityExecAttackHitBonus();
		}

		//アビリティ
		if (targetHpBefore > 0 && target._battleParamInfo.hp <= 0)
		{
			// Fires only when this call moves the target from above zero to zero or below, so hits
			// on an already dead target give no kill bonus.
			myBehavior._battleParamInfo.AbilityExecKillBonus();
		}
		//攻撃アドバンス
		myBehavior._battleParamInfo.abilityData.ResetParamUpAttackInterval(damageType);
		//攻撃したことを覚えておく
		myBehavior._battleParamInfo.isExecAttack = true;
	}
	/// <summary>
	/// ダメージ取得
	/// </summary>
	public static void AttackOther(eDamageType damageType, CharaBehavior target, int damage, float pushPower, int attackFlag, GameObject hitEffectPrefab = null)
	{
		// Damage from this path is raised to at least 10; a counter worth 3 still deals 10.
		if (damage < 10) { damage = 10; }

		// A null attacker makes Attacked skip avoid, guard, barrier, debuffs and the final damage
		// calculation, so the floored value goes straight to the damage limit and HP.
		target._attackInfo.Attacked(damageType, null, damage, pushPower, attackFlag, hitEffectPrefab, damage, 0, false);
	}
	/// <summary>
	/// ダメージ取得
	/// </summary>
	private int Attacked(eDamageType damageType, CharaBehavior attacker, float damage, float pushPower, int attackFlag, GameObject hitEffectPrefab, float checkDamage, float dispDelay = 0.0f, bool _overkillattack = false)
	{
		//攻撃ができなければ終わる
		if (BattleDataManager.battle.rule.isPVP)
		{
			// Outside the battle sequence nothing happens, not even overkill marking, and the hit
			// reports 0.
			if (!PVPBattleManager.Inst.IsBattleSequence) { return 0; }
		}
		else
		{
			if (!BattleManager.Get().IsBattleSequence) { return 0; }
		}

		// 被オーバーキル対応
		if (_overkillattack)
		{
			// The overkill attacker is recorded before the rejection checks below, so a hit that
			// is then refused still marks this character.
			SetOverKilledTarget(attacker);
		}

		// From here on every local refers to the receiving character, not the attacker.
		CharaStatus charaState = myBehavior._charaStatus;
		CharaParam charaParam = myBehavior._charaParamInfo;
		BattleParam battleParam = myBehavior._battleParamInfo;
		BattleAbility ability = battleParam.abilityData;

		//PC攻撃中の判定
		if (charaParam.IsPlayerChara)
		{
			// Player characters take no hits while in skill or mind mode, while a skill or mind
			// request is pending, or while they are the ship under the PvP default rule.
			eBehaviorMode mode = myBehavior.GetBehaviorMode();
			if (mode == eBehaviorMode.Skill)
			{
				return 0;
			}
			if (mode == eBehaviorMode.Mind)
			{
				return 0;
			}
			if (charaParam.skillRequest)
			{
				return 0;
			}
			if (charaParam.mindRequest)
			{
				return 0;
			}
			if (battleParam.moveType == MOVE_TYPE.SHIP && BattleDataManager.battle.rule.rule == daBattleRule.HeavenRule.PvPDefault)
			{
				return 0;
			}
		}

		//透過チェック
		if (charaState.IsInvisibleCheck()
			&& damageType != eDamageType.Skill && damageType != eDamageType.Force)
		{
			// Invisible characters only take Skill and Force damage.
			return 0;
		}

		//ここまで来て攻撃なしと言う事は既にHPが０なことを意味する
		if (!BattleDataManager.battle.rule.isPVP && !myBehavior.IsAlive())
		{
			// Outside PvP a dead character takes no further hits; in PvP this check is skipped.
			return 0;
		}

		//アクションを強制終了されていたら元に戻す
		myBehavior._animInfo.ChangeStopState(false);

		// Fractions are dropped, so 123.9 becomes 123. This value is used as-is when there is no
		// attacker.
		int execDamage = Mathf.FloorToInt(damage);
		bool isRight = true;

		Vector3 effectPos;
		effectPos = new Vector3();
		Vector3 effectRot;
		effectRot = new Vector3();
		if (attacker != null)
		{
			// isRight becomes false when the attacker stands left of this character on the ground
			// X axis. It chooses the mirrored effect offset and rotation. Without an attacker, the
			// position and rotation stay zero vectors.
			if (GroundManager.GetGroundFloatX(attacker.transform.position) < GroundManager.GetGroundFloatX(myBehavior.transform.position))
			{
				isRight = false;
			}
			if (battleParam.IsBigBossType)
			{
				// Big bosses place the hit effect by the attacker's ground row instead of by
				// machine size.
				effectPos = GetHitEffectBigBossPos(GroundManager.GetGroundZ(attacker._transform.position.z));
			}
			else
			{
				effectPos = GetHitEffectPos(isRight);
			}
			effectRot = GetHitEffectRot(isRight);
		}

		//ガード成功判定
		bool isGuard = false;
		bool isAvoid = false;
		bool ShadowCloning = false;
		bool barrier = false;
		bool skillBarrier = false;
		bool barrierAvoid = false;

		//通常攻撃ダメージエフェクト
		eDamageType effectType = eDamageType.Normal;

		//被スキル攻撃無効時
		bool voidCompatible = false;
		// The empty branches stop on any missing link in the attacker's data. Barrier void comes
		// from the attacker's mind, from an ability (which may depend on the critical flag) or
		// from the BARRIERVOID attack flag, and it is cancelled when this character has
		// barrierUnbreakable.
		if (attacker == null) { }
		else if (attacker._battleParamInfo == null) { }
		else if (attacker._battleParamInfo.charaStat == null) { }
		else if (attacker._battleParamInfo.abilityData == null) { }
		else if (attacker._battleParamInfo.charaStat.IsMindExecBarrierVoid() || attacker._battleParamInfo.abilityData.IsBarrierVoid(attacker._attackInfo.isCritical) || Constants.GetAttackFlag(attackFlag, ATTACK_FLAG.BARRIERVOID))
		{
			if (!myBehavior._battleParamInfo.abilityData.barrierUnbreakable)
			{
				voidCompatible = true;
			}
		}

		// Avoid, cloning and guard are only considered in the animation states IsExecStatus lists,
		// and never for Skill or Force hits or for ship and map-chip characters.
		if (IsExecStatus())
		{
			//特撃、Force対象外
			if (damageType == eDamageType.Skill) { }
			else if (damageType == eDamageType.Force) { }
			else if (battleParam.moveType == MOVE_TYPE.SHIP) { }
			else if (battleParam.moveType == MOVE_TYPE.MAP_CHIP) { }
			else
			{
				//Force判定
				if (attacker != null && !attacker._charaStatus.IsMindExecForceHit() && !attacker._charaStatus.IsSkillExecForceHit() && !charaState.GetSkillDebuffForceHit())
				{
					// A forced hit from the attacker's mind or skill, or this character's skill
					// debuff, skips both avoid and cloning, though guard can still happen. Cloning
					// is rolled first, and avoid is rolled only when cloning fails.
					if (CheckShadowCloning(attacker))
					{
						ShadowCloning = true;
					}
					else if (CheckAvoid(attacker))
					{
						isAvoid = true;
					}
				}

				if (ShadowCloning || isAvoid) { }
				// ガード無効化チェック
				else if (attacker != null && attacker._battleParamInfo != null && attacker._battleParamInfo.IsGuardVoid(damageType))
				{
					//回避していないし、ガード無効化が付いていればガードしない
				}
				else
				{
					// Guard needs a positive guard rate. Compatibility between the two characters
					// can grant guard outright; otherwise it is a random roll, so a rate of 0.3
					// guards about 30% of hits.
					float guardRate = CalcGuardRate();
					if (0 < guardRate)
					{
						isGuard = Constants.GetGuardCompatibility(attacker, myBehavior);
						if (UnityEngine.Random.Range(0f, 1f) < guardRate)
						{
							isGuard = true;
						}
					}
				}
			}
		}

		// バリア判定
		if (attacker != null && !ShadowCloning && !isAvoid && !voidCompatible)
		{
			// Barriers are matched against the skill attribute for skill hits and against the
			// weapon type otherwise. A skill or mind barrier takes priority over an ability
			// barrier, so at most one of the two flags is set.
			eWeaponType attrType = (damageType == eDamageType.Skill) ?
				attacker._battleParamInfo.skill.attr : attacker._battleParamInfo.weaponType;

			// (アビリティ優先) ミンド発動中及びキャラ固有（必殺包丁）属性
			if (myBehavior._barrierSkillData != null && myBehavior._barrierSkillData.IsExecBarrier(attrType))
			{
				skillBarrier = true;
			}
			else if (ability.IsExecBarrier(attrType))
			{
				// アビリティ属性
				barrier = true;
			}
		}
		else if (voidCompatible)
		{
			// When barrier void applies and a matching barrier exists, only barrierAvoid is passed
			// on, and the damage calculation treats the hit as unbarriered.
			eWeaponType attrType = (damageType == eDamageType.Skill) ?
				attacker._battleParamInfo.skill.attr : attacker._battleParamInfo.weaponType;

			// バリア無効化判定用の属性が存在する場合の解消対応
			if ((myBehavior._barrierSkillData != null && myBehavior._barrierSkillData.IsExecBarrier(attrType))
				|| ability.IsExecBarrier(attrType))
			{
				barrierAvoid = true;
			}
		}

		//デバフ初期化
		float paralyzedTime = 0f;
		// The debuff data is computed before HP is reduced, but it is applied further down only if
		// this character survives the hit.
		CharaStatus.SlowData slowData = null;
		CharaStatus.PoisonData poisonData = null;
		CharaStatus.BlindData blindData = null;
		CharaStatus.AtkSpdDownData atkSpdDownData = null;
		CharaStatus.HealDownData healDownData = null;
		CharaStatus.ResistDownData resistDownData = null;
		CharaStatus.DebuffData debuffData = null;
		float skillBan = 0f;
		float mindBan = 0f;
		//回避判定
		if (isAvoid)
		{
			// An avoid triggers abilities on both sides, marks the attacker's miss and runs the
			// avoid counter with the damage before it is zeroed.
			effectType = eDamageType.Avoid;
			ability.ExecParamAddAbility((int)eAbilityType.Avoid);
			if (attacker != null && attacker._battleParamInfo != null)
			{
				attacker._battleParamInfo.isAttackMiss = true;
				attacker._battleParamInfo.abilityData.ExecParamAddAbility((int)eAbilityType.AttackMiss);
				execCounter(
					attacker,
					execDamage,
					(damageType == eDamageType.Skill) ? attacker._battleParamInfo.skill.attr : attacker._battleParamInfo.weaponType,
					(int)eAbilityType.AvoidCounter,
					false,
					true,
					false
					);


			}
			execDamage = 0;

			//回避対象に敵がいるかどうか…
			if (attacker != null && attacker._charaParamInfo.IsEnemyChara)
			{
				MissionDataManager.Inst.AvoidCounter++;
			}
		}
		else if (ShadowCloning)
		{
			// Shadow cloning follows the same pattern as avoid but uses the cloning counter and
			// mission statistics are not counted.
			myBehavior._shadowInfo.StartShadowCloning();
			effectType = eDamageType.ShadowCloning;

			execCounter(
				attacker,
				execDamage,
				(damageType == eDamageType.Skill) ? attacker._battleParamInfo.skill.attr : attacker._battleParamInfo.weaponType,
				(int)eAbilityType.ShadowCloningCounter,
				false,
				false,
				true
				);

			execDamage = 0;
		}
		else
		{
			// Every hit that is neither avoided nor cloned gets the damaged bonus, including
			// guarded and barriered hits.
			battleParam.AbilityExecDamagedBonus();

			// デバフ
			if (attacker != null)
			{
				// 特殊挙動
				switch (battleParam.moveType)
				{
					// Ships and map chips never receive debuffs from hits.
					case MOVE_TYPE.SHIP:
					case MOVE_TYPE.MAP_CHIP:
						break;
					default:
						//相手キャラ参照
						paralyzedTime = attacker._battleParamInfo.CalcParalyzedAttack(damageType, battleParam.CalcParalyzedResistRate()) * battleParam.GetParalyzeTimeReduction();
						if (0f < paralyzedTime)
						{
							attackFlag = Constants.AddAttackFlag(attackFlag, ATTACK_FLAG.PARALYZED);
							if (attacker._charaParamInfo.IsPlayerChara)
							{
								MissionDataManager.Inst.ParalysisCount++;
							}
						}
						poisonData = attacker._battleParamInfo.CalcPoisonAttack(damageType, battleParam.CalcPoisonResistRate());
						if (poisonData != null)
						{
							// The time is scaled in place on the returned data. Only the flag and
							// the counter depend on the result being positive; the non-null data
							// is still passed to SetPoison later. Blind and slow below work the
							// same way.
							if ((poisonData.time *= battleParam.GetPoisionTimeReduction()) > 0f)
							{
								attackFlag = Constants.AddAttackFlag(attackFlag, ATTACK_FLAG.POISON);
								if (attacker._charaParamInfo.IsPlayerChara)
								{
									MissionDataManager.Inst.PoisonCount++;
								}
							}
						}
						blindData = attacker._battleParamInfo.CalcBlindAttack(damageType, battleParam.CalcBlindResistRate());
						if (blindData != null)
						{
							if ((blindData.time *= battleParam.GetBlindTimeReduction()) > 0f)
							{
								attackFlag = Constants.AddAttackFlag(attackFlag, ATTACK_FLAG.BLIND);
								if (attacker._charaParamInfo.IsPlayerChara)
								{
									MissionDataManager.Inst.BlindCount++;
								}
							}
						}
						slowData = attacker._battleParamInfo.CalcSlowAttack(damageType, battleParam.CalcSlowResistRate());
						if (slowData != null)
						{
							if ((slowData.time *= battleParam.GetSlowTimeReduction()) > 0f)
							{
								attackFlag = Constants.AddAttackFlag(attackFlag, ATTACK_FLAG.SLOW);
								if (attacker._charaParamInfo.IsPlayerChara)
								{
									MissionDataManager.Inst.SlowCount++;
								}
							}
						}
						// Attack speed down, heal down and resist down are computed with zero
						// resistance. Attack speed down gets no time reduction or flag, and it is
						// applied later only for non-skill hits.
						atkSpdDownData = attacker._battleParamInfo.CalcAtkSpdDownAttack(damageType, 0f);
						healDownData = attacker._battleParamInfo.CalcHealDownAttack(damageType, 0f);
						if (healDownData != null)
						{
							if ((healDownData.time *= battleParam.GetTimeReduction()) > 0f)
							{
								attackFlag = Constants.AddAttackFlag(attackFlag, ATTACK_FLAG.HEALDOWN);
							}
						}
						resistDownData = attacker._battleParamInfo.CalcResistDownAttack(damageType, 0f);
						if (resistDownData != null)
						{
							if ((resistDownData.time *= battleParam.GetTimeReduction()) > 0f)
							{
								attackFlag = Constants.AddAttackFlag(attackFlag, ATTACK_FLAG.RESISTDOWN);
							}
						}
						skillBan = attacker._battleParamInfo.CalcSkillBanAttack(damageType) * battleParam.GetSkillBanTimeReduction();
						// A complete resistance cancels any ban time that was rolled.
						if (0f < skillBan && battleParam.IsExecSkillBanResist()) { skillBan = 0f; }	//スキル封印に完全耐性がある場合は封印しない
						mindBan = attacker._battleParamInfo.CalcMindBanAttack(damageType) * battleParam.GetMindBanTimeReduction();
						if (0f < mindBan && battleParam.IsExecMindBanResist()) { mindBan = 0f; }	//ミンド封印に完全耐性がある場合は封印しない
						debuffData = attacker._battleParamInfo.CalcDebufInfo(damageType);
						break;
				}
			}


			//特殊攻撃エフェクト追加
			if (damageType == eDamageType.Skill)
			{
				// Skill hits shake harder and longer than other hits.
				myBehavior._charaMat.SetShake(CharaMaterial.eShakeMode.Skill, 1.0f, 3.0f);

				//特殊攻撃受けた
				if (attacker != null && attacker._charaParamInfo.IsPlayerChara)
				{
					MissionDataManager.Inst.SkillHitCount++;
				}

				//チェイン数に応じたダメージ低下
				PlayerManager pmgr = PlayerManager.Get();
				if (pmgr != null && pmgr._skillChainList != null)
				{
					// The current skill chain length feeds the cross-combo damage reduction; the
					// end of Attacked always calls it again with 100.
					ability.ExecCrossComboDamageDown(pmgr._skillChainList.Count);
				}
			}
			else
			{
				myBehavior._charaMat.SetShake(CharaMaterial.eShakeMode.OneShot, 0.1f, 1.0f);
			}

			//ヒットエフェクト
			if (hitEffectPrefab != null)
			{
				Battle.Effect.EffectParam hit = Battle.Effect.EffectManager.Take(hitEffectPrefab);
				myBehavior.ExecEffect(hit, effectPos, effectRot, true, attacker);
			}

			//完全ガードの場合のダメージエフェクト
			if(barrier || skillBarrier)
			{
				// The barrier text only replaces the normal text when the hit is not lethal.
				if(battleParam.hp > execDamage)
				{
					if(skillBarrier)
						effectType = eDamageType.BarrierSkill;
					else if(barrier)
						effectType = eDamageType.BarrierAbility;
				}
			}

			//ガード判定
			if (isGuard)
			{
				// Guard is assigned after the barrier check, so it overrides any barrier effect
				// type.
				effectType = eDamageType.Guard;

				// The guard effect is played on top of any hit effect, at the same position and
				// rotation.
				Battle.Effect.EffectParam guard = Battle.Effect.EffectManager.Take("Assets/Design/Prefabs/Effects/CharaCommon/eff_common_guard.prefab");

				myBehavior.ExecEffect(guard, effectPos, effectRot, true, attacker);

				ability.ExecParamAddAbility((int)eAbilityType.GuardCounter);

				//アタック側にガード強化以上UPする場合は攻撃側にもガード優位を付与
				if (attacker != null && attacker._battleParamInfo != null)
				{
					attacker._battleParamInfo.abilityData.ExecParamAddAbility((int)eAbilityType.GuardCompat);
				}

				//回避対象に敵がいるかどうか…
				if (attacker != null && attacker._charaParamInfo.IsEnemyChara)
				{
					MissionDataManager.Inst.GuardCounter++;
				}
			}
		}

		// ガード・回避がなければダメージ計算
		if (!isAvoid && !ShadowCloning && attacker != null)
		{
			// The final damage is only calculated when there is an attacker. Avoid and cloning
			// keep 0, and every path then goes through the ability damage limit.
			execDamage = DamageManager.Get().CalcFinalDamage(damage, myBehavior, attacker, isGuard, (damageType == eDamageType.Skill), (barrier || skillBarrier), barrierAvoid);
		}

		// アビリティダメージ処理（ダメージ最大値処理）
		execDamage = ability.CheckDamageLimit(execDamage);
		//ダメージエフェクト発生
		EffectDamage(execDamage, damageType, effectType, attacker, attackFlag, checkDamage, barrier, skillBarrier, dispDelay);

		//HPを減らす
		if (execDamage > 0 || damageType == eDamageType.Force)
		{

			// The HP before the hit is kept for the death-transition check below. Force hits enter
			// this block even at 0 damage. HP never goes below zero, so 50 HP taking 80 ends at 0.
			int target_hp = battleParam.hp;
			battleParam.hp -= execDamage;
			battleParam.hp = Mathf.Max(battleParam.hp, 0);

			// ステータス異常再生成処理
			if (ReduceHPAction != null)
			{
				// The handler fires and is then cleared.
				ReduceHPAction(myBehavior);
				ReduceHPAction = null;
			}

			//ボス戦に勝利したときに特殊演出を入れる
			if (attacker != null)
			{
				if (attacker._enemyInfo != null)
				{
					if (Constants.IsBossType(attacker._enemyInfo.type))
					{
						// Marks that a boss-type enemy has damaged this character.
						battleParam.isAttackedBoss = true;
					}
				}
			}

			//パンチ方向
			float newPushPower = pushPower;
			// Knockback is zeroed and restored only for ordinary characters that are not a ship,
			// map chip or big boss and are not in hit-stop or playing a skill.
			pushPower = 0f;
			//次のビヘイビアを呼び出す
			if (battleParam.moveType == MOVE_TYPE.SHIP)
			{
			}
			else if (battleParam.moveType == MOVE_TYPE.MAP_CHIP)
			{
			}
			else if (battleParam.IsBigBossType)
			{
			}
			else if (myBehavior._isHitStopping)
			{
			}
			else if (myBehavior.IsSkillPlaying())
			{
			}
			else
			{
				pushPower = newPushPower;

				//通常攻撃と特殊攻撃を判断する
				if (damageType != eDamageType.Skill)
				{
					// Non-skill knockback is adjusted by the compatibility rules, which use
					// whether this character is walking and whether it guarded.
					pushPower = Constants.GetBackCompatibility(attacker, myBehavior, myBehavior._animInfo.state == eCharaState.Walk, isGuard, pushPower);
				}
				else
				{
					// スキルによるのけぞりに耐性がある場合はのけぞらない
					if (ability.ExecBlowResist()) pushPower = 0;

					// Tanks ignore skill knockback unless the attacker is a cannon; with no
					// attacker the condition is false.
					if(battleParam.jobType == JOB_TYPE.TANK &&
					   attacker != null && attacker._battleParamInfo.jobType != JOB_TYPE.CANNON)
					{
						pushPower = 0;
					}
				}

				// Any remaining knockback requests a small damage state, or a large one for skill
				// hits, and interrupts the current animation.
				if (!Constants.IsBattleNearZero(pushPower))
				{
					//吹き飛ばす状態

					charaParam.isStateReq = eCharaState.DamageS;
					if (damageType == eDamageType.Skill && !Constants.IsBattleNearZero(pushPower))
					{
						charaParam.isStateReq = eCharaState.DamageL;
					}

					myBehavior._animInfo.SetState(eCharaState.Wait);
					if (!BattleDataManager.battle.rule.isPVP)
					{
						// Outside PvP the behavior index moves to the array count.
						myBehavior.SetBehaviorIndex(myBehavior._behaviorArray.Count);
					}
				}
			}

			// 通常吹き飛ばし
			if (battleParam.moveType != MOVE_TYPE.SHIP)
			{
				if (attacker != null)
				{
					if (battleParam.hp > 0)
					{
						// The knockback sign follows the attacker's facing: 2.0 from an attacker
						// facing left becomes -2.0.
						pushPower *= (attacker.IsDirectionLeft ? -1 : 1);
						if (!pushPower.IsBattleNearZero())
						{
							charaState.SetPushPower(pushPower, 1f);
						}
						// Paralysis and bans need more than 1 second, while the other debuffs
						// apply whenever their data exists. None of them apply if the hit was
						// lethal.
						if (paralyzedTime > 1f)
						{
							charaState.SetParalyzed(paralyzedTime);
						}
						if (poisonData != null)
						{
							charaState.SetPoison(poisonData);
						}
						if (blindData != null)
						{
							charaState.SetBlind(blindData);
						}
						if (slowData != null)
						{
							charaState.SetSlow(slowData);
						}
						if (healDownData != null)
						{
							charaState.SetHealDown(healDownData);
						}
						if (resistDownData != null)
						{
							charaState.SetResistDown(resistDownData);
						}
						if (skillBan > 1f)
						{
							charaState.SetSkillBan(skillBan);
						}
						if (mindBan > 1f)
						{
							charaState.SetMindBan(mindBan);
						}
						if (debuffData != null)
						{
							charaState.SetDebuff(debuffData);
						}
						if (damageType != eDamageType.Skill && atkSpdDownData != null)
						{
							charaState.SetAtkSpdDown(atkSpdDownData);
						}
					}

					// 相手からのデバフ状態
					if (damageType == eDamageType.Skill)
					{
						// Skill hits can pass on the attacker's skill debuff; other hits let the
						// attacker run its heal-on-attack ability.
						if (attacker._battleParamInfo != null && attacker._battleParamInfo.skill.debuff)
						{
							charaState.SetSkillDebuff(attacker);
						}
					}
					else
					{
						attacker._battleParamInfo.abilityData.ExecHealAttack(damageType);
					}
				}

				//アビリティ
				if (damageType == eDamageType.Skill)
				{
					// A DamageIndex ability trigger runs on every skill hit that reaches this
					// point.
					battleParam.abilityData.ExecParamAddAbility((int)eAbilityType.DamageIndex);
				}
				//反撃Dam参照攻撃（無効）
				if (attacker != null && (battleParam.hp > 0))
				{
					eWeaponType attackType = (damageType == eDamageType.Skill) ?
						attacker._battleParamInfo.skill.attr : attacker._battleParamInfo.weaponType;

					// Reflect damage is based on the final damage and sent back as a Force hit
					// through AttackOther, so it is at least 10 and runs the attacker's full
					// Attacked.
					float reflectDamage = battleParam.abilityData.GetReflectDamage(execDamage, attackType, damageType);
					if(reflectDamage > 0)
					{
					 	AttackOther(eDamageType.Force, attacker, (int)reflectDamage, 0f, 0, null);
					}
					//反撃デバフ攻撃（ガードカウンター）
					if(isGuard)
					{
						// The guard counter only runs when this character guarded and survived.
						execCounter(
							attacker,
							execDamage,
							attackType,
							(int)eAbilityType.GuardAbnormal,
							true,
							false,
							false
							);
					}
				}
			}

			//死亡処理
			if (target_hp > 0 && battleParam.hp <= 0)
			{
				//**死亡**
				//死んだ時、デバフ付ける前に反映させる
				CharaManager.UpdateChara(myBehavior);

				//攻撃者がいなかったらデバフを掛けない
				if (attacker != null)
				{
					// SkillKilledNum counts every kill by this attacker, of any damage type.
					attacker._moveInfo.ResetReturnTime();
					attacker._attackInfo.SkillKilledNum++;

					// The death-triggered abnormal rolls in setAbnormalState run whenever death
					// data exists; the debuff itself only lands when its rate check passes.
					CharaStatus.DebuffData execData = battleParam.abilityData.ExecAbnormalDeath();
					if (execData != null)
					{
						setAbnormalState(attacker, false, true);
						if (Constants.IsExecRate(execData.rate))
						{
							attacker._charaStatus.SetDebuff(execData);
						}
					}
				}

				//バフを解除しておく
				charaState.ClearBuffList();

				if (charaParam.IsEnemyChara)
				{
					//特殊が完了
					if (damageType == eDamageType.Skill)
					{
						// Records whether the killing blow on an enemy was a skill hit.
						MissionDataManager.Inst.SkillFinishedType = 1;
					}
					else
					{
						MissionDataManager.Inst.SkillFinishedType = 0;
					}

					if (battleParam.moveType == MOVE_TYPE.SHIP)
					{
						MissionDataManager.Inst.KilledEnemyShipCount++;
					}
					else if (battleParam.moveType == MOVE_TYPE.MAP_CHIP)
					{
					}
					else
					{
						MissionDataManager.Inst.KilledEnemyCount++;

						//スペシャルゲスト...
						if (attacker != null && attacker._battleParamInfo.helperType == HelperType.SpGuest)
						{
							MissionDataManager.Inst.SPKillEnemyCount++;
						}

						//属性を加算させる
						List<int> attribute = (MissionDataManager.Inst.UnitAttribute == null) ? new List<int>() : new List<int>(MissionDataManager.Inst.UnitAttribute);
						foreach (int id in battleParam.attributeID)
						{
							if (id == 0)
							{
								continue;
							}
							attribute.Add(id);
						}
						MissionDataManager.Inst.UnitAttribute = attribute.ToArray();
					}
				}
				else if (charaParam.IsPlayerChara)
				{
					// DeadCount counts player character deaths; SPDead also counts deaths of
					// special-guest helpers.
					MissionDataManager.Inst.DeadCount++;

					if (battleParam.helperType == HelperType.SpGuest)
					{
						MissionDataManager.Inst.SPDead++;
					}
				}
			}

			//船長がダメージを受けたときのカットイン
			if (battleParam.moveType == MOVE_TYPE.SHIP && charaParam.IsPlayerChara)
			{
				// Runs whenever the player ship takes damage, whether or not the hit was lethal.
				InterfaceManager.Get().ExecCaptainDamagedCutInEvent(this.myBehavior);
			}
		}

		//対人戦のみの処理
		if (BattleDataManager.battle.rule.rule == daBattleRule.HeavenRule.PvPDefault && charaParam.IsEnemyChara && attacker != null && attacker._battleParamInfo.moveType != MOVE_TYPE.SHIP)
		{
			// Under the PvP default rule, an enemy hit by a non-ship attacker adopts that attacker
			// as its search target if it has no live one. If the enemy ship is hit, every other
			// live enemy character does this instead. It runs even when the hit dealt 0.
			if (battleParam.moveType == MOVE_TYPE.SHIP)
			{
				CharaManager.Search(TagChara.Enemy, TagMove.Chara, TagStatus.AliveActive).ReadonlyForEach((searchChrara) =>
					{
						if (searchChrara == this.myBehavior)
						{
							return;
						}

						if (searchChrara._charaParamInfo._searchAttack == null || searchChrara._charaParamInfo._searchAttack.IsAlive() == false)
						{
							searchChrara._charaParamInfo._searchAttack = attacker;
						}

					});
			}
			else
			{
				if (charaParam._searchAttack == null || charaParam._searchAttack.IsAlive() == false)
				{
					charaParam._searchAttack = attacker;
				}
			}
		}

		// アビリティ（クロス（特殊）攻撃中ダメージ低下）
		battleParam.abilityData.ExecCrossComboDamageDown(100);
		//被攻撃したことを覚えておく
		battleParam.isExecAttacked = true;
		// The value is after the damage limit; 0 also comes back for avoided, cloned and rejected
		// hits.
		return execDamage;
	}

	/// <summary>
	/// Runs this character's counter against the attacker: counter damage goes out as a Force hit
	/// and a counter abnormal state may follow. A status name is shown only if something actually
	/// happened and the matching name is not empty.
	/// </summary>
	private void execCounter(
		CharaBehavior attacker,
		int execDamage,
		eWeaponType weaponType,
		int ability,
		bool guardCounter,
		bool avoidCounter,
		bool shadowCloningCounter
		)
	{
		bool isExec = false;
		BattleAbility execAbility = myBehavior._battleParamInfo.abilityData;

		// カウンターダメージ
		float counterDamage = execAbility.GetCounterDamage(execDamage, weaponType, ability);
		if(0 < counterDamage)
		{
			AttackOther(eDamageType.Force, attacker, (int)counterDamage, 0, 0, null);
			isExec = true;
		}

		// カウンター状態異常付与
		if(execAbility.IsCounterAbnormal(weaponType, ability) && setAbnormalState(attacker, true, false))
		{
			isExec = true;
		}

		if (!isExec) return;

		// ステータス表示
		if (guardCounter && !string.IsNullOrEmpty(myBehavior._battleParamInfo.guardCounterName))
		{
			myBehavior._statusGauge.SetResultStatus(
				Battle.UI.StatusMessage.eStatusType.Guard,
				Battle.UI.StatusMessage.eSkillType.None,
				myBehavior._battleParamInfo.guardCounterName
				);
		}
		if (avoidCounter && !string.IsNullOrEmpty(myBehavior._battleParamInfo.avoidCounterName))
		{
			myBehavior._statusGauge.SetResultStatus(
				Battle.UI.StatusMessage.eStatusType.Avoid,
				Battle.UI.StatusMessage.eSkillType.None,
				myBehavior._battleParamInfo.avoidCounterName
				);
		}
		if (shadowCloningCounter && !string.IsNullOrEmpty(myBehavior._battleParamInfo.shadowCloningCounterName))
		{
			myBehavior._statusGauge.SetResultStatus(
				Battle.UI.StatusMessage.eStatusType.ShadowCloning,
				Battle.UI.StatusMessage.eSkillType.None,
				myBehavior._battleParamInfo.shadowCloningCounterName
				);
		}
	}

	// カウンター・強撃参照のデバフ付与
	private bool setAbnormalState(CharaBehavior target, bool counter, bool death)
	{
		// Rolls paralysis, poison, blind and slow from this character's abilities against the
		// target's resistances, and returns true if any landed. Unlike Attacked, any positive
		// paralysis time is applied here.
		bool execAbnormal = false;

		BattleParam execBattleParam = myBehavior._battleParamInfo;
		BattleParam targetBattleParam = target._battleParamInfo;

		float paralyzedTime = execBattleParam.CalcParalyzedAttack(eDamageType.Normal, targetBattleParam.CalcParalyzedResistRate(), counter, death) * targetBattleParam.GetParalyzeTimeReduction();
		if (0f < paralyzedTime)
		{
			execAbnormal = true;
			target._charaStatus.SetParalyzed(paralyzedTime);
			if (myBehavior._charaParamInfo.IsPlayerChara)
			{
				MissionDataManager.Inst.ParalysisCount++;
			}
		}
		CharaStatus.PoisonData postionData = execBattleParam.abilityData.CalcPoisonInfo(false, counter, death, targetBattleParam.CalcPoisonResistRate());
		if (postionData != null)
		{
			execAbnormal = true;
			target._charaStatus.SetPoison(postionData);
			if (myBehavior._charaParamInfo.IsPlayerChara)
			{
				MissionDataManager.Inst.PoisonCount++;
			}
		}
		CharaStatus.BlindData blindData = execBattleParam.abilityData.CalcBlindInfo(false, counter, death, targetBattleParam.CalcBlindResistRate());
		if (blindData != null)
		{
			execAbnormal = true;
			target._charaStatus.SetBlind(blindData);

			if (myBehavior._charaParamInfo.IsPlayerChara)
			{
				MissionDataManager.Inst.BlindCount++;
			}
		}
		CharaStatus.SlowData slowData = execBattleParam.abilityData.CalcSlowInfo(false, counter, death, targetBattleParam.CalcSlowResistRate());
		if (slowData != null)
		{
			execAbnormal = true;
			target._charaStatus.SetSlow(slowData);
			if (myBehavior._charaParamInfo.IsPlayerChara)
			{
				MissionDataManager.Inst.SlowCount++;
			}
		}

		return execAbnormal;
	}

	/// <summary>
	/// The ability guard bonus is added on top of the base rate.
	/// </summary>
	public float CalcGuardRate()
	{
		float rate = CalcGuardBaseRate();
		rate += myBehavior._battleParamInfo.abilityData.CalcGuardRate();
		return rate;
	}

	/// <summary>
	/// The base guard rate plus defense divided by 50000: a guardRate of 0.1 with def 10000 gives
	/// 0.3.
	/// </summary>
	public float CalcGuardBaseRate()
	{
		float rate = myBehavior._battleParamInfo.guardRate;
		rate += ((float)myBehavior._battleParamInfo.def / 50000.0f);
		return rate;
	}
	private Vector3 GetHitEffectBigBossPos(int posZ)
	{
		// Rows outside 0–3 fall back to the row 0 position.
		switch (posZ)
		{
			case 0:
				return new Vector3(0.08f, 3.35f, -2.9f);
			case 1:
				return new Vector3(0.64f, 4.77f, -2.9f);
			case 2:
				return new Vector3(0.85f, 5.82f, -2.9f);
			case 3:
				return new Vector3(1.09f, 7.14f, -2.9f);
			default:
				return new Vector3(0.08f, 3.35f, -2.9f);
		}
	}
	private Vector3 GetHitEffectPos(bool isRight)
	{
		// Size 3 and any unlisted size share the default offset. The left-hand positions mirror X.
		switch (myBehavior._battleParamInfo.machineSize)
		{
			case 1:
				if (isRight) { return new Vector3(0.08f, 3.35f, -2.9f); }
				else { return new Vector3(-0.08f, 3.35f, -2.9f); }
			case 2:
				if (isRight) { return new Vector3(0.16f, 3.65f, -2.9f); }
				else { return new Vector3(-0.16f, 3.65f, -2.9f); }
			case 4:
				if (isRight) { return new Vector3(0.26f, 4.0f, -2.9f); }
				else { return new Vector3(-0.26f, 4.0f, -2.9f); }
			case 5:
				if (isRight) { return new Vector3(0.32f, 4.2f, -2.9f); }
				else { return new Vector3(-0.32f, 4.2f, -2.9f); }
			case 3:
			default:
				if (isRight) { return new Vector3(0.2f, 3.8f, -2.9f); }
				else { return new Vector3(-0.2f, 3.8f, -2.9f); }
		}
	}
	private Vector3 GetHitEffectRot(bool isRight)
	{
		// isRight is true when the attacker is not left of this character, and then the effect
		// turns 180 degrees around Y.
		if (isRight)
		{
			return new Vector3(0.0f, 180.0f, 0.0f);
		}
		else
		{
			return new Vector3(0.0f, 0.0f, 0.0f);
		}
	}
	/// <summary>
	/// For non-skill hits the ability blow power acts as a floor, and both skill and non-skill
	/// values are multiplied by 1.503. A push of 1.0 with an ability value of 2.0 gives 3.006.
	/// </summary>
	private float CalcBlowPower(float pushPower, eDamageType damageType)
	{
		if (damageType != eDamageType.Skill)
		{
			//通常攻撃
			float parameter = myBehavior._battleParamInfo.abilityData.CalcBlowPower(damageType == eDamageType.Critical);
			if (parameter > pushPower)
			{
				pushPower = parameter;
			}
		}
		return pushPower * 1.503f;
	}
	/// <summary>
	/// A resistance above 1 blocks cloning, a negative resistance replaces the rate with its
	/// magnitude, and otherwise the rate is scaled by 1 − resist. A rate of 0.4 with resist 0.25
	/// gives 0.3, and resist -0.2 gives 0.2 if the rate is positive.
	/// </summary>
	public bool CheckShadowCloning(CharaBehavior attacker)
	{
		//シャドウクローンあり
		float resist = attacker._battleParamInfo.abilityData.GetShadowCloningResistRate();
		if (resist > 1f) { return false; }	//シャドウクローンに完全耐性あり

		float rate = myBehavior._battleParamInfo.AbilityCalcShadowCloningRate();
		float total = (rate <= 0f) ? 0f : (resist < 0f) ? -resist : rate * (1f - resist);
		if (total <= 0f) { return false; }

		if (UnityEngine.Random.Range(0f, 1.0f) < total) { return true; }
		return false;
	}
	/// <summary>
	/// Mind, skill and ability avoid bonuses are added and the skill-debuff penalty is subtracted;
	/// without a status the result is 0.
	/// </summary>
	public float CalcAvoidRate()
	{
		float avoidRate = 0.0f;
		if (myBehavior._charaStatus == null) { return avoidRate; }
		avoidRate = myBehavior._charaStatus.GetMindAvoidVal();
		avoidRate += myBehavior._charaStatus.GetSkillAvoidVal();
		avoidRate += myBehavior._battleParamInfo.AbilityCalcAvoidUpVal();
		avoidRate -= myBehavior._charaStatus.GetSkillDebuffAvoidVal();
		return avoidRate;
	}
	public bool CheckAvoid(CharaBehavior attacker)
	{
		// Forced avoid from this character's mind or skill, or from the attacker's skill debuff,
		// always succeeds without a roll.
		if (myBehavior._charaStatus.IsMindExecForceAvoid(true)) { return true; }
		if (myBehavior._charaStatus.IsSkillExecForceAvoid()) { return true; }
		if (attacker._charaStatus.GetSkillDebuffForceAvoid()) { return true; }

		// Agility adds 0.00002 per point, so 5000 agility gives 0.1. The attacker's hit rate is
		// subtracted, critical avoid is added against critical attackers, and a negative total
		// never avoids.
		float avoidRate = myBehavior._battleParamInfo.agi * 0.00002f;
		avoidRate += CalcAvoidRate();
		avoidRate -= attacker._attackInfo.CalcHitRate();
		if (attacker._attackInfo.isCritical)
		{
			avoidRate += myBehavior._battleParamInfo.abilityData.GetCritivalAvoid();
		}

		// デバフ
		avoidRate -= myBehavior._charaStatus._debuffAvoidVal;

		if (avoidRate < 0f) { return false; }
		if (UnityEngine.Random.Range(0f, 1f) < avoidRate)
		{
			return true;
		}
		return false;
	}
	/// <summary>
	/// Mind, skill and ability hit bonuses minus blindness and the skill-debuff penalty; CheckAvoid
	/// subtracts this from the defender's avoid rate.
	/// </summary>
	public float CalcHitRate()
	{
		float hitRate = 0.0f;
		if (myBehavior._charaStatus == null) { return hitRate; }
		hitRate = myBehavior._charaStatus.GetMindHitVal();
		hitRate += myBehavior._charaStatus.GetSkillHitVal();
		hitRate += myBehavior._battleParamInfo.AbilityCalcHitUpVal();
		hitRate -= myBehavior._charaStatus.GetBlindRate();
		hitRate -= myBehavior._charaStatus.GetSkillDebuffHitVal();
		return hitRate;
	}
	/// <summary>
	/// Text type priority is guard, then critical, then skill, then cannon against tank. The color
	/// is red or gray when checkDamage is above or below the attacker's _startAtkParam, yellow when
	/// they are equal, and magenta for poison-flagged hits with no attacker. A weak-point ability
	/// overrides both. A display delay halves the RGB values. Avoid and cloning show a status but
	/// no number.
	/// </summary>
	public void EffectDamage(int damage, eDamageType damageType, eDamageType guardType, CharaBehavior attacker, int attackFlag, float checkDamage, bool isBarrier = false, bool isSkillbarrier = false, float dispDelay = 0f)
	{
		UnityEngine.Color color = UnityEngine.Color.yellow;
		Battle.UI.DamageTextType type = Battle.UI.DamageTextType.Normal;
		Battle.UI.TxtDamage.eIconType icon = Battle.UI.TxtDamage.eIconType.None;

		if (guardType == eDamageType.Guard)
		{
			type = Battle.UI.DamageTextType.Protect;
		}
		else if (attacker != null && attacker._attackInfo.isCritical)
		{
			type = Battle.UI.DamageTextType.Critical;
		}
		else if (damageType == eDamageType.Critical)
		{
			type = Battle.UI.DamageTextType.Critical;
		}
		else if (damageType == eDamageType.Skill)
		{
			type = Battle.UI.DamageTextType.Skill;
		}
		else if (attacker != null && attacker._battleParamInfo.jobType == JOB_TYPE.CANNON && myBehavior._battleParamInfo.jobType == JOB_TYPE.TANK)
		{
			type = Battle.UI.DamageTextType.Critical;
		}


		if (attacker == null)
		{
			if (Constants.GetAttackFlag(attackFlag, ATTACK_FLAG.POISON))
			{
				color = UnityEngine.Color.magenta;
			}
		}
		else if (checkDamage > attacker._charaStatus._startAtkParam)
		{
			color = UnityEngine.Color.red;
		}
		else if (checkDamage < attacker._charaStatus._startAtkParam)
		{
			color = UnityEngine.Color.gray;
		}

		//弱点属性受けた時の色変更
		if (BattleDataManager.event_id != 0 && attacker != null && attacker._battleParamInfo.abilityData != null && attacker._battleParamInfo.abilityData.abilityList != null)
		{
			// Applies only when an event is active and the attacker has an ability whose condition
			// matches that event with a weak-damage condition type.
			if (attacker._battleParamInfo.abilityData.abilityList.Any(ap => ap.conditionInt == BattleDataManager.event_id && (ap.conditionID == (int)eAbilityWeakType.Damage_Dynamic || ap.conditionID == (int)eAbilityWeakType.WeekDmg)))
			{
				type = Battle.UI.DamageTextType.Weak;
				color = new UnityEngine.Color(1.0f, 0.5f, 0.0f);
			}
		}


		if (myBehavior._statusGauge != null)
		{
			if (guardType == eDamageType.Guard)
			{
				//ガードした
				SeManager.PlaySE(Battle.Sound.SEBattleDef.GUARD);
				myBehavior._statusGauge.SetResultStatus(Battle.UI.StatusMessage.eStatusType.Guard, Battle.UI.StatusMessage.eSkillType.None, string.Empty);
			}
			else if (guardType == eDamageType.Avoid)
			{
				//回避した
				SeManager.PlaySE(Battle.Sound.SEBattleDef.AVOID);
				myBehavior._statusGauge.SetResultStatus(Battle.UI.StatusMessage.eStatusType.Avoid, Battle.UI.StatusMessage.eSkillType.None, string.Empty);
			}
			else if (guardType == eDamageType.ShadowCloning)
			{
				SeManager.PlaySE(Battle.Sound.SEBattleDef.SHADOW_CLONING);
				myBehavior._statusGauge.SetResultStatus(Battle.UI.StatusMessage.eStatusType.ShadowCloning, Battle.UI.StatusMessage.eSkillType.Ability, string.Empty);
			}
			if (guardType == eDamageType.BarrierSkill || isSkillbarrier)
			{
				myBehavior._statusGauge.SetResultStatus(Battle.UI.StatusMessage.eStatusType.Barrier, Battle.UI.StatusMessage.eSkillType.Skill, myBehavior._battleParamInfo.barrierName);
			}
			else if (guardType == eDamageType.BarrierAbility || isBarrier)
			{
				myBehavior._statusGauge.SetResultStatus(Battle.UI.StatusMessage.eStatusType.Barrier, Battle.UI.StatusMessage.eSkillType.Ability, myBehavior._battleParamInfo.barrierName);
			}
		}

		if (guardType != eDamageType.Avoid && guardType != eDamageType.ShadowCloning)
		{
			if (attacker != null && attacker._attackInfo.isCritical || damageType == eDamageType.Critical)
			{
				if (attacker != null && attacker._statusGauge != null)
				{
					attacker._statusGauge.SetResultStatus(Battle.UI.StatusMessage.eStatusType.Critical, Battle.UI.StatusMessage.eSkillType.None, string.Empty);
				}
			}

			// オーバーキルディレイ対応
			if (dispDelay > 0f)
			{
				color.r *= 0.5f;
				color.g *= 0.5f;
				color.b *= 0.5f;
			}

			if (myBehavior._statusGauge != null)
			{
				myBehavior._statusGauge.SetResultText(damage.ToString(), color, type, icon, dispDelay);
			}
			else if(!BattleDataManager.battle.rule.isPVP)
			{
				// Characters without their own gauge show damage on the ship gauge outside PvP;
				// the delay is not passed here.
				if(InterfaceManager.Get().GetShipStatusGauge(myBehavior) != null)
					InterfaceManager.Get().GetShipStatusGauge(myBehavior).SetResultText(damage.ToString(), color, type, icon);
			}
		}
	}
	/// <summary>
	/// Does nothing for dead characters. A heal-down rate of 0.3 turns a 1000 heal into 700, and
	/// rates above 1 block healing entirely. HP is capped at hpMax, so the text shows the actual
	/// gain, for example "+0" at full HP.
	/// </summary>
	public void Heal(int healValue)
	{
		if (!myBehavior.IsAlive()) { return; }
		if (myBehavior._charaStatus._healDownRate > 0f)
		{
			float rate = 1f - myBehavior._charaStatus._healDownRate;
			if (rate < 0f) { rate = 0f; }
			healValue = (int)(healValue * rate);
		}
		int orgHp = myBehavior._battleParamInfo.hp;
		myBehavior._battleParamInfo.hp = Mathf.Min(myBehavior._battleParamInfo.hpMax, myBehavior._battleParamInfo.hp + healValue);

		string diff = "+" + (myBehavior._battleParamInfo.hp - orgHp).ToString();

		if (myBehavior._statusGauge != null)
		{
			myBehavior._statusGauge.SetResultText(
				diff,
				UnityEngine.Color.green,
				Battle.UI.DamageTextType.Heal);
		}
		else if (InterfaceManager.Get().GetShipStatusGauge(myBehavior) != null)
		{
			InterfaceManager.Get().GetShipStatusGauge(myBehavior).SetResultText(
				diff,
				UnityEngine.Color.green,
				Battle.UI.DamageTextType.Heal);
		}

		myBehavior._charaStatus.SetHealEffect();
	}
	public void HealPer(float healPer)
	{
		// The fraction of max HP is truncated: 0.05 of 1234 gives 61. A result of zero or less
		// skips the heal, including its text and effect.
		int healValue = (int)(myBehavior._battleParamInfo.hpMax * healPer);
		if (healValue > 0)
		{
			Heal(healValue);
		}
	}
	/// <summary>
	/// Lists the animation states in which this character can still avoid, clone or guard; any
	/// other state, such as damage states, takes hits without those checks.
	/// </summary>
	private bool IsExecStatus()
	{
		if (myBehavior._animInfo.state == eCharaState.Wait ||
			 myBehavior._animInfo.state == eCharaState.Walk ||
			 myBehavior._animInfo.state == eCharaState.Attack ||
			 myBehavior._animInfo.state == eCharaState.Shot ||
			 myBehavior._animInfo.state == eCharaState.SpAttack ||
			 myBehavior._animInfo.state == eCharaState.SpShot ||
			 myBehavior._animInfo.state == eCharaState.Guard ||
			 myBehavior._animInfo.state == eCharaState.Avoid)
		{
			return true;
		}
		return false;
	}
	public void SetAttackShipTime()
	{
		// Arms the ship attack to start 30 seconds of battle time from now.
		attackShipWaitTime = BattleManager.Get()._battleTime + 30.0f;
	}
	public bool IsStartAttackShip()
	{
		// True only when the timer is armed, the move type is DEF_SHIP or STOP_SHOOTER, the time
		// has been reached and the rule is not PvP default.
		if (Constants.IsBattleNearZero(attackShipWaitTime)) { return false; }
		if (myBehavior._battleParamInfo.moveType != MOVE_TYPE.DEF_SHIP
			&& myBehavior._battleParamInfo.moveType != MOVE_TYPE.STOP_SHOOTER) { return false; }
		if (attackShipWaitTime > BattleManager.Get()._battleTime) { return false; }
		//対人戦か判断
		if (BattleDataManager.battle.rule.rule == daBattleRule.HeavenRule.PvPDefault) { return false; }
		return true;
	}

}
