/*
 * Resolves a single hit between two PVP characters. The attacker side rolls a critical, and the
 * defender side then decides avoid, shadow clone, guard and barrier, rolls status ailments,
 * applies final damage to HP and does the kill, mission and record bookkeeping. Each CharaBehavior
 * owns one instance. Attack runs on the attacker side, calls Init on the target's instance and
 * then either its Attacked or, for a guardian attacker, its AttackedGuadian. AttackOther enters
 * Attacked directly as forced damage with no attacker. The per-hit flags live in the target's
 * instance: Attacked sets them and EffectDamage and AttackHits read them, so they have to be
 * cleared before every hit.
 */
using UnityEngine;
using System.Linq;
using System.Collections.Generic;
using System;

/// <summary>
/// One instance belongs to each character (cb). When it is on the receiving end, its flags describe
/// the hit being resolved against that character. When Attack runs on it, Attack stores the
/// critical roll and clears isAvoid and isGuard.
/// </summary>
public class PVPCharaAttack {

	/// <summary>
	/// SKILL makes the checks below read the attacker's skill parameters (critical bonus, hit
	/// bonus, guard void, ailment rates, skill attribute) instead of ability results and weapon
	/// type.
	/// </summary>
	public enum PVPDamageType {
		NORMAL,
		SKILL
	}

	/// <summary>
	/// Passed to EffectDamage to colour the damage number. UP means a critical or a favourable
	/// matchup. DOWN means guard, skill barrier or an unfavourable matchup. NONE covers the rest.
	/// </summary>
	public enum PVPDamageState {
		NONE,
		DOWN,
		UP
	}
	
	#region Field

	/// <summary>
	/// The character that owns this instance; as defender, its HP, gauges and status effects are
	/// the ones that change.
	/// </summary>
	private CharaBehavior cb;
	/// <summary>
	/// Critical roll made by Attack on this instance, exposed through IsCritical.
	/// </summary>
	private bool isCritical;
	/// <summary>
	/// Defender-side results set while Attacked runs. EffectDamage reads them to pick sound, status
	/// text and damage-text style, so they must describe the current hit.
	/// </summary>
	private bool isAvoid;
	private bool isGuard;

	/// <summary>
	/// Set when the defender's shadow clone dodged the hit; like isAvoid it zeroes the damage and
	/// hides the damage number.
	/// </summary>
	private bool isShadowCloning;
	/// <summary>
	/// True when the attacker ignores barriers for this hit. isBarrierSkill marks a barrier from
	/// the defender's barrier skill data and isBarrierAbility one from ability or formation; either
	/// one counts as a barrier for final damage.
	/// </summary>
	private bool isBarrierVoid;
	private bool isBarrierSkill;
	private bool isBarrierAbility;

	#endregion Field

	/// <summary>
	/// Initializes a new instance of the <see cref="PVPCharaAttack"/> class.
	/// </summary>
	/// <param name="cb">Cb.</param>
	public PVPCharaAttack(CharaBehavior cb)
	{
		this.cb = cb;
		this.isCritical = false;
		this.isAvoid = false;
		this.isGuard = false;
		this.isBarrierVoid = false;
		this.isBarrierSkill = false;
		this.isBarrierAbility = false;
		// Preloads one copy of the critical hit effect so AttackHits can take it from the cache
		// during a hit.
		Battle.Effect.EffectManager.PreCache("Assets/Design/Prefabs/Effects/GameCommon/eff_common_game_critical.prefab", 1);
	}

	/// <summary>
	/// キャラの攻撃が攻撃結果でクリティカルだったかを取得する
	/// </summary>
	public bool IsCritical
	{
		get {
			return this.isCritical;
		}
	}

	/// <summary>
	/// Init this instance.
	/// </summary>
	public void Init()
	{
		// Attack and AttackOther call this on the target before resolving a hit. Attacked leaves
		// isGuard and isShadowCloning untouched on some paths (forced damage, evasion,
		// ShadowCloningBreak), and without the reset EffectDamage would show the previous hit's
		// result.
		this.isCritical = false;
		this.isAvoid = false;
		this.isGuard = false;
		this.isShadowCloning = false;
		this.isBarrierAbility = false;
		this.isBarrierSkill = false;
		this.isBarrierVoid = false;
	}

	/// <summary>
	/// サーバーに依存しない他キャラへの攻撃
	/// </summary>
	/// <param name="target">Target.</param>
	/// <param name="damage">Damage.</param>
	/// <param name="attackType">Attack type.</param>
	/// <param name="hitEffectPrefab">Hit effect prefab.</param>
	public static void AttackOther(CharaBehavior target, int damage, int attackType, UnityEngine.GameObject hitEffectPrefab, CharaBehavior attacker = null)
	{
		// ステータスバフ効果などを無視する
		target.pvpCharaAction.Param.AtkInfo.Init();

		// Deals a fixed amount with no attacker. Attacked receives it as forced NORMAL damage, so
		// avoid, guard, barrier, ailment and core steps are all skipped, and the amount is
		// subtracted even when it is 0. HP is read first so that a kill shows up as a change from
		// above 0 to 0 or below.
		int lastHp = target._battleParamInfo.hp;

		target.pvpCharaAction.Param.AtkInfo.Attacked(
			PVPDamageType.NORMAL,
			null,
			damage,
			attackType,
			hitEffectPrefab,
			true,
			false,
			false);

		// ボス撃破の処理 
		if (target._battleParamInfo.hp <= 0 && lastHp > 0 && attacker != null) {

			// Kill credit is given here because Attacked received null and credits no one; a
			// target already at 0 HP gives no credit. Example: lastHp 50 and damage 80 leave -30,
			// unless keep-HP or guts raise it, so the count rises by one.
			attacker.pvpCharaAction.Param.KillNum++;
		}
	}

	/// <summary>
	/// Attack the specified target, pushPower, attackType, hitEffectPrefab, skillRate and deadCheck.
	/// </summary>
	/// <param name="target">Target.</param>
	/// <param name="pushPower">Push power.</param>
	/// <param name="attackType">Attack type.</param>
	/// <param name="hitEffectPrefab">Hit effect prefab.</param>
	/// <param name="skillRate">Skill rate.</param>
	/// <param name="deadCheck">If set to <c>true</c> dead check.</param>
	public void Attack(PVPDamageType dmgType, CharaBehavior target, float pushPower, int attackType, UnityEngine.GameObject hitEffectPrefab, float skillRate = 1f, bool deadCheck = false) {

		// クリティカル抽選
		bool isCritical = false;

		// Resolves an attack from cb on target in order: critical roll, base damage, then hand-off
		// to the guardian path or to the target's Attacked, then attacker-side follow-ups (mission
		// counters, ability counts, mana drop, move gauge cut, buff removal). isAvoid and isGuard
		// stay false here, because the defender's values are decided inside Attacked.
		bool isAvoid = false;

		bool isGuard = false;

		bool isForceDamage = false;

		// Clears the target's per-hit flags before anything reads them; both the guardian path and
		// Attacked rely on this.
		target.pvpCharaAction.Param.AtkInfo.Init();

		PVPDebugLog.Log(cb.CharaName + " => " + target.CharaName + " 攻撃開始");

		// クリティカル抽選
		float criticalRate = cb.pvpCharaAction.Param.CriticalRate(true, true, true);
		// Only logged when positive; a rate of 0 or below can never win the roll below.
		if (criticalRate > 0 ) {

			PVPDebugLog.Log(cb.CharaName + " : クリティカル発動率(バフ)_" + criticalRate);
		}

		if (dmgType == PVPDamageType.SKILL) {

			float skillUpRate = cb._battleParamInfo.skill.skillCriticalRate;
			if (skillUpRate > 0) {
				PVPDebugLog.Log(cb.CharaName + " : クリティカル発動率(必殺技)_" + skillUpRate);
			}

			// The skill's critical bonus adds to the buffed rate. Example: buff rate 0.10 plus
			// skill bonus 0.15 gives 0.25, so a roll of 0.20 is a critical and 0.30 is not.
			criticalRate += skillUpRate;
		}

		// isCritical is still false here, so this is a single roll of the rate taken as a 0 to 1
		// probability.
		if (isCritical == false && UnityEngine.Random.Range(0f, 1f) < criticalRate) {
			isCritical = true;
		}

		// The critical count in the record only counts player characters.
		if (isCritical) {
			if (cb._charaParamInfo.IsPlayerChara) {
				PVPDataRecord.AddCriticalCount();
			}
			PVPDebugLog.Log(cb.CharaName + " : クリティカル発動");
		}

		// Stored before the target's Attacked runs, since later steps read the attacker's critical
		// flag to decide effects, ailment releases, barrier checks and damage colour.
		this.isCritical = isCritical;
		this.isAvoid = isAvoid;
		this.isGuard = isGuard;

		// ダメージ計算
		float baseDmg = PVPDamageManager.Inst.CalcBaseDamage(cb, target, skillRate);

		PVPDebugLog.Log(cb.CharaName + " => " + target.CharaName + " : ダメージ_" + baseDmg);

		// Stays 0 on the guardian path, which returns before anything below runs.
		int appliedDmg = 0;

		// PVPガーディアンの場合
		if (cb._charaParamInfo.isGuardian) {

			// A guardian attacker skips every hit check and every attacker-side follow-up below;
			// the target's instance applies the multiplied damage directly.
			target.pvpCharaAction.Param.AtkInfo.AttackedGuadian(cb, baseDmg, attackType, hitEffectPrefab);

			return;
		}

		bool isAbsoluteHit = false;
		// ForceHit on the attacker makes the hit absolute. Attacked then skips the avoid and
		// shadow clone rolls, still runs the guard checks, and clears the avoid flag.
		if (cb.pvpCharaAction.Param.ForceHit()) {
			isAbsoluteHit = true;
		}

		// Returns 0 outside the battle sequence and when the hit was avoided or cloned, so every
		// follow-up keyed on appliedDmg > 0 is skipped in those cases.
		appliedDmg = target.pvpCharaAction.Param.AtkInfo.Attacked(
			dmgType, 
			cb, 
			baseDmg, 
			attackType, 
			hitEffectPrefab, 
			isForceDamage,
			deadCheck,
			isAbsoluteHit);

		// 麻痺状態付与の場合、スパーク演出を開始する
		if (appliedDmg > 0) {
			// Any positive damage starts the target's spark damage handling.
			target.pvpCharaAction.StatusEffect.ExecSparkDamage();
		}

		// 最大ダメージ値を更新(敵情報を獲得)
		if(target._charaParamInfo.IsEnemyChara && appliedDmg > MissionDataManager.Inst.MaximumDamage ) {
			// Keeps the highest single hit dealt to an enemy. Example: a stored 900 is replaced by
			// a hit of 1200 and kept after a hit of 800.
			MissionDataManager.Inst.MaximumDamage = appliedDmg;
		}

		// Counted whenever the attack rolled critical against an enemy, even if the hit dealt no
		// damage.
		if (target._charaParamInfo.IsEnemyChara && isCritical) {
			MissionDataManager.Inst.CriticalCount++;
		}

		// Counts every non-guardian attack on a player ship, whether it connected or not.
		if (target._charaParamInfo.IsPlayerChara
			&& target._battleParamInfo.moveType == MOVE_TYPE.SHIP)
		{
			MissionDataManager.Inst.ShipAttackedCount++;
		}

		// A landed hit advances the attacker's battle-up ability and formation counters and then
		// drains mana, depending on whether the hit was a skill and whether it was critical.
		if (appliedDmg > 0) {

			// 攻撃がヒットしたらバトルアップ回数を加算する
			this.cb.pvpCharaAction.Param.AddAbilityParam.ExecParamAdd(ABILITY_KIND.PVP_BATTLE_UP, null, null);
			this.cb.pvpCharaAction.Param.AddFormationParam.ExecParamAdd(ABILITY_KIND.PVP_BATTLE_UP, null, null);

			// 攻撃がヒットしたら、通常魔力、必殺技魔力を減らす
			this.cb.pvpCharaAction.Param.DropMana(
				dmgType == PVPDamageType.SKILL,
				this.cb.pvpCharaAction.Param.AtkInfo.IsCritical,
				0);
		}

		// ボスの撃破処理 
		if(target._battleParamInfo.hp <= 0) { 

			// nothing...

		} else if (appliedDmg > 0) {

			// Only a target that survived and took damage loses move gauge. The attacker's
			// reduction is scaled by the target's resistance, with negative resistance treated as
			// 0. Example: reduction 0.3 and resistance 0.5 give 0.3 × 0.5 = 0.15; resistance 1.2
			// gives a negative value and nothing is removed.
			float movedownGaugeRate = cb.pvpCharaAction.Param.ReducedMoveGauge(dmgType == PVPDamageType.SKILL, cb.pvpCharaAction.Param.AtkInfo.IsCritical);

			movedownGaugeRate = (1.0f - Mathf.Max(0, target.pvpCharaAction.Param.MoveGaugeResistRate())) * movedownGaugeRate;

			// ムーブゲージ減少
			if(movedownGaugeRate > 0) {

				target.pvpCharaAction.Param.CurrentGauge -= movedownGaugeRate;
				// Clamped at 0 so a large reduction cannot push the gauge negative; a gauge of 0.1
				// minus 0.15 becomes 0.
				target.pvpCharaAction.Param.CurrentGauge = Mathf.Max(0, target.pvpCharaAction.Param.CurrentGauge);
				// The gauge UI and the gauge-loss status text only update when the target has a
				// status gauge; the value itself changes either way.
				if(target._statusGauge != null) {

					target._statusGauge.SetPVPMoveGauge(target.pvpCharaAction.Param.CurrentGauge);
					target.pvpCharaAction.StatusEffect.SetBuffEffect(
						Battle.UI.StatusMessage.eStatusType.PVPMoveGaugeDel,
						Battle.UI.StatusMessage.eSkillType.None);
				}
			}

			// The attacker's buff-removal ability is checked for skill or critical and, when it
			// triggers after a damaging hit, clears all of the target's buffs.
			if (cb.pvpCharaAction.Param.RemoveBuff(dmgType == PVPDamageType.SKILL, cb.pvpCharaAction.Param.AtkInfo.IsCritical)) {

				// バフ状態解除
				target.pvpCharaAction.Param.ResetAllBuff();
			}
		}
	}

	/// <summary>
	/// ガーディアンへの攻撃
	/// </summary>
	/// <param name="guardian">Guardian.</param>
	/// <param name="damage">Damage.</param>
	/// <param name="attackType">Attack type.</param>
	/// <param name="hitEffectPrefab">Hit effect prefab.</param>
	private int AttackedGuadian(
		 CharaBehavior guardian,
		 float damage, 
		 int attackType,
		 UnityEngine.GameObject hitEffectPrefab)
	{
		// 敵の攻撃回数分ダメージを与える
		int applyDmg = Mathf.FloorToInt(damage) * guardian.pvpCharaAction.Param.SkillUseNum;

		// Runs on the target's instance when the attacker (guardian) is a guardian. The floored
		// damage is multiplied by the guardian's SkillUseNum, with no avoid, guard, barrier or
		// ailment checks, and is shown as SKILL damage with state NONE. Example: damage 123.7 with
		// SkillUseNum 3 deals 123 × 3 = 369; SkillUseNum 0 deals nothing.
		EffectDamage(applyDmg, PVPDamageType.SKILL, guardian, attackType, PVPDamageState.NONE);

		// The guardian's per-hit flags are cleared after the damage number is shown and before the
		// hit effects are chosen.
		guardian.pvpCharaAction.Param.AtkInfo.Init();

		AttackHits(guardian, hitEffectPrefab, false, applyDmg, PVPDamageType.SKILL);

		int lastHp = cb._battleParamInfo.hp;

		// HP drops with no keep-HP floor and no guts check, unlike in Attacked, so it can end
		// below 0.
		cb._battleParamInfo.hp -= applyDmg;
		// Requests the heavy damage reaction and returns the animation to Wait.
		cb._charaParamInfo.isStateReq = eCharaState.DamageL;
		cb._animInfo.SetState(eCharaState.Wait);

		// Logged only when this hit takes HP from above 0 to 0 or below. Flag 2 marks a guardian
		// with IsOmegaSkill set and flag 1 any other guardian.
		if (cb._battleParamInfo.hp <= 0 && guardian != null && lastHp > 0) {
			// 撃破ログに残す
			int flag = guardian._battleParamInfo.IsOmegaSkill ? 2 : 1;
			PVPBattleManager.Inst.SetLogInfo(cb, applyDmg, guardian._battleParamInfo.unique_id, flag, guardian._battleParamInfo.skill_id);
		}
		PVPDebugLog.Log(guardian.CharaName + " : " + "最終ダメージ_" + applyDmg);

		return applyDmg;
	}

	/// <summary>
	/// キャラ同士の攻撃が出た。
	/// </summary>
	/// <param name="toChara">HitCharaに攻撃した親玉（トドメを刺したキャラとか）</param>
	/// <param name="atkChara">親玉から飛んできた分身</param>
	/// <param name="hitCharaBot">分身が当たったキャラ</param>
	/// <param name="dmg">入ってくるダメージ</param>
	/// <param name="attackType">Attack type.</param>
	/// <param name="hitEffectPrefab">Hit effect prefab.</param>
	/// <param name="isForceDamage">Is force damage.</param>
	/// <param name="deadCheck">If set to <c>true</c> dead check.</param>
	private int Attacked(
		 PVPDamageType dmgType,
		 CharaBehavior attacker, 
		 float dmg, 
		 int attackType, 
		 UnityEngine.GameObject hitEffectPrefab, 
		 bool isForceDamage,
		 bool deadCheck,
		 bool absoluteHit)
	{

		// Defender side of a hit, run on the target's instance. It decides avoid, shadow clone,
		// guard and barrier, rolls ailments and computes final damage. It then updates HP with
		// keep-HP and guts, applies ailments if the defender survives and otherwise does the kill
		// bookkeeping, and returns the damage actually applied.
		if (!PVPBattleManager.Inst.IsBattleSequence) {
			return 0;
		}

		// Starting value only: avoid and clone replace it with 0, and CalcFinalDamage replaces it
		// when there is an attacker. Hits without an attacker therefore keep this floored value;
		// 99.9 becomes 99.
		int appliedDmg = Mathf.FloorToInt(dmg);

		// 攻撃自体が強制ダメージの場合は回避判定を通さない
		if (isForceDamage) {

			// nothing

		} else {

			// Forced damage skips this whole block, so isAvoid, isShadowCloning and isGuard keep
			// the values Init gave them.
			bool isEvaded = false;

			// Absolute hits skip the avoid and shadow clone rolls but still reach the guard
			// checks, because isEvaded stays false.
			if (absoluteHit == false) {

				// 攻撃ヒット判定
				bool isHelperAttack = false;
				if (attacker._charaParamInfo.isHelpAttacker) {

					isHelperAttack = true;
				}

				// Helper attackers are never avoided, but the shadow clone check below still runs
				// for them.
				if (isHelperAttack) {

					// 強制ダメージ、回避抜けのため
					this.isAvoid = false;

				} else {

					// AvoidHit returns true when the attack connects, so the result is negated.
					this.isAvoid = !AvoidHit(attacker, dmgType);
				}

				if (this.isAvoid) {

					isEvaded = true;

				} else {

					// 分身無効抽選
					bool isCloningVoid = false;
					// A skill with shadow-clone void skips the clone entirely. Otherwise the
					// defender's ShadowCloningBreak state suppresses the roll and leaves
					// isShadowCloning as Init set it.
					if (dmgType == PVPDamageType.SKILL && attacker._battleParamInfo.skill.skillShadowCloningVoid) {
						PVPDebugLog.Log(attacker.CharaName + " : 分身無効(必殺技)");
						isCloningVoid = true;
					}
 
					if (!isCloningVoid) {

						if (!this.cb.pvpCharaAction.Param.AddSkillParam.ShadowCloningBreak()) {

							// 影分身は起動しているかどうかを取得する
							this.isShadowCloning = CheckShadowCloning(attacker, dmgType == PVPDamageType.SKILL);
						}
					} else {

						this.isShadowCloning = false;
					}

					// A clone counts as evasion for the guard step, so a cloned hit is never also
					// guarded.
					isEvaded = this.isShadowCloning;
				}
			}

			if (!isEvaded) {

				// Guard is decided in priority order: the skill's guard-void chance, the
				// attacker's guard-void ability, the defender's GuardBreak state, and only then
				// the defender's own guard roll. Example: skillGuardVoid 0.4 with Random.value 0.3
				// voids the guard; with 0.5 the next checks run.
				if (dmgType == PVPDamageType.SKILL && attacker._battleParamInfo.skill.skillGuardVoid >= UnityEngine.Random.value) {
					// ガード無効抽選(必殺技)
					PVPDebugLog.Log(attacker.CharaName + " : ガード無効(必殺技)");
					this.isGuard = false;

				} else if (attacker.pvpCharaAction.Param.GuardVoidAbiliity(dmgType == PVPDamageType.SKILL, attacker.pvpCharaAction.Param.AtkInfo.IsCritical)) {

					// ガード無効化
					PVPDebugLog.Log(attacker.CharaName + " : ガード無効(アビリティ)");
					this.isGuard = false;

				} else if (this.cb.pvpCharaAction.Param.AddSkillParam.GuardBreak()) {

					// ガード貫通
					this.isGuard = false;
				}
				else {

					// ガード抽選
					isGuard = GuardCheck(attacker);
				}
			}
		}

		// 攻撃判定は大砲や空中の空爆弾など、回避を無視して攻撃することができる
		if (absoluteHit) {

			// 強制の場合は回避フラグを必ずオフにする
			this.isAvoid = false;
			// Absolute hits leave isAvoid false whatever came before, so neither the avoid branch
			// below nor the damage text treats them as dodged.
			PVPDebugLog.Log(cb.CharaName + " : 絶対攻撃");

		} else {

			// 会費判定、ガーディアン効果の回避では、回避演出を再生せずに攻撃を反映させる

			if (this.isAvoid) {

				// Avoid and clone go into the avoid record only for player defenders; the mission
				// avoid counter counts dodges of enemy attacks.
				if (cb._charaParamInfo.IsPlayerChara) {
					PVPDataRecord.AddAvoidCount();
				}

				// ミッション用 回避カウンター
				if (attacker != null && attacker._charaParamInfo.IsEnemyChara) {
					MissionDataManager.Inst.AvoidCounter++;
				}
				PVPDebugLog.Log(cb.CharaName + " : 回避成功");
			}

			if (this.isShadowCloning) {

				if (cb._charaParamInfo.IsPlayerChara) {
					PVPDataRecord.AddAvoidCount();
				}
				PVPDebugLog.Log(cb.CharaName + " : 影分身成功");
			}
		}

		// The guard record only counts player defenders.
		if (this.isGuard) {

			if (cb._charaParamInfo.IsPlayerChara) {
				PVPDataRecord.AddGuardCount();
			}
			PVPDebugLog.Log(cb.CharaName + " : ガード成功");
		}

		// Both barrier flags reset on every call, so a barrier only holds if this hit detects it
		// again.
		this.isBarrierAbility = false;
		this.isBarrierSkill = false;

		// バリア貫通抽選
		if (!this.isAvoid && !this.isShadowCloning) {

			// Barriers are checked only when the hit was neither avoided nor cloned. Against a
			// barrier-void attacker, an unbreakable barrier from the defender's ability or
			// formation can still hold, depending on the attack's weapon type (the skill attribute
			// for skills) and its critical flag.
			this.isBarrierVoid = CheckBarrierVoid(attacker, attackType, dmgType);

			if (!this.isBarrierVoid) {
			
				// Without barrier void, the sources are checked in the order skill data, ability,
				// formation, and the first match sets its flag.
				CheckBarrier(attacker, dmgType == PVPDamageType.SKILL);

			} else if (attacker != null) {

				if (this.cb.pvpCharaAction.Param.AddAbilityParam.UnBreakableBarrier()) {

					// バリア破壊条件付き
					eWeaponType weaponType = dmgType == PVPDamageType.SKILL ? attacker._battleParamInfo.skill.attr : attacker._battleParamInfo.weaponType;

					if (this.cb.pvpCharaAction.Param.AddAbilityParam.CheckBarrier(weaponType, attacker.pvpCharaAction.Param.AtkInfo.IsCritical)) {

						this.isBarrierAbility = true;
					}

				} else if (this.cb.pvpCharaAction.Param.AddFormationParam.UnBreakableBarrier()) {

					// バリア破壊条件付き
					eWeaponType weaponType = dmgType == PVPDamageType.SKILL ? attacker._battleParamInfo.skill.attr : attacker._battleParamInfo.weaponType;

					if (this.cb.pvpCharaAction.Param.AddFormationParam.CheckBarrier(weaponType, attacker.pvpCharaAction.Param.AtkInfo.IsCritical)) {

						this.isBarrierAbility = true;
					}
				}
			}

			// The defender's BarrierBreak state drops any barrier found above; it is applied after
			// all the barrier checks.
			if (this.cb.pvpCharaAction.Param.AddSkillParam.BarrierBreak()) {

				// バリア貫通できる状態だったらバリアを解除する
				if (this.isBarrierAbility) {

					this.isBarrierAbility = false;
				}

				if (this.isBarrierSkill) {

					this.isBarrierSkill = false;
				}
			}
		}

		// Ailment results default to none. They are only filled for a hit that was not dodged and
		// has an attacker, and only applied if the defender survives.
		float paralyzeTurn = 0;											// 麻痺ターン
		CharaStatus.PoisonData poisonData = null;						// 毒ターン
		CharaStatus.SparkData sparkData = null;							// スパークターン
		CharaStatus.BlindData blindData = null;							// 暗闇ターン
		CharaStatus.SlowData slowData = null;							// 鈍化ターン
		CharaStatus.BreakMaxHpData breakMaxHpData = null;				// 最大HP削りターン
		float skillBanTurn = 0f;										// 必殺技封印ターン
		float mindBanTurn = 0f;											// 精神封印ターン
		float healBanTurn = 0f;											// 回復封印ターン
		bool isAttackedHit = false;
		// Either barrier source counts for final damage; both flags are final at this point.
		bool isBarrier = this.isBarrierAbility || this.isBarrierSkill;
		bool isCriticalHit = false;

		// 回避処理
		if (this.isAvoid && !absoluteHit) {

			// A dodge deals no damage and advances the defender's avoid-related ability and
			// formation counters instead.
			appliedDmg = 0;
			this.cb.pvpCharaAction.Param.AddAbilityParam.ExecParamAdd(ABILITY_KIND.PVP_BATTLE_DOWN_AVOID, null, null);
			this.cb.pvpCharaAction.Param.AddAbilityParam.ExecParamAdd(ABILITY_KIND.PVP_AFTER_BATTLE_UP, null, null);
			this.cb.pvpCharaAction.Param.AddFormationParam.ExecParamAdd(ABILITY_KIND.PVP_BATTLE_DOWN_AVOID, null, null);
			this.cb.pvpCharaAction.Param.AddFormationParam.ExecParamAdd(ABILITY_KIND.PVP_AFTER_BATTLE_UP, null, null);
		}
		// 影分身処理
		else if (this.isShadowCloning && !absoluteHit) {

			appliedDmg = 0;
			// A clone also starts the clone animation on the defender and advances the
			// shadow-dodge counters in addition to the avoid ones.
			this.cb._shadowInfo.StartShadowCloning();
			this.cb.pvpCharaAction.Param.AddAbilityParam.ExecParamAdd(ABILITY_KIND.PVP_BATTLE_DOWN_AVOID, null, null);
			this.cb.pvpCharaAction.Param.AddAbilityParam.ExecParamAdd(ABILITY_KIND.PVP_AFTER_BATTLE_UP, null, null);
			this.cb.pvpCharaAction.Param.AddAbilityParam.ExecParamAdd(ABILITY_KIND.PVP_SHADOW_DODGE_UP, null, null);
			this.cb.pvpCharaAction.Param.AddFormationParam.ExecParamAdd(ABILITY_KIND.PVP_BATTLE_DOWN_AVOID, null, null);
			this.cb.pvpCharaAction.Param.AddFormationParam.ExecParamAdd(ABILITY_KIND.PVP_AFTER_BATTLE_UP, null, null);
			this.cb.pvpCharaAction.Param.AddFormationParam.ExecParamAdd(ABILITY_KIND.PVP_SHADOW_DODGE_UP, null, null);
		}
		else if (attacker != null) {

			// 異常状態振り分け
			paralyzeTurn = ParalyzedCheck(attacker, dmgType == PVPDamageType.SKILL, ref attackType);

			// Each ailment check can add its flag to attackType through ref. The three ban checks
			// return 0 when the defender already has that ban.
			poisonData = PoisonCheck(attacker, dmgType == PVPDamageType.SKILL, ref attackType);
			sparkData = SparkCheck(attacker, dmgType == PVPDamageType.SKILL, ref attackType);
			blindData = BlindCheck(attacker, dmgType == PVPDamageType.SKILL, ref attackType);
			slowData = SlowCheck(attacker, dmgType == PVPDamageType.SKILL, ref attackType);
			skillBanTurn = SkillBanCheck(attacker, dmgType == PVPDamageType.SKILL);
			mindBanTurn = MindBanCheck(attacker, dmgType == PVPDamageType.SKILL);
			healBanTurn = HealBanCheck(attacker, dmgType == PVPDamageType.SKILL);

			// 異常系ステータスを解除する
			if (CheckReStateAbnormal(attacker, dmgType == PVPDamageType.SKILL, attacker.pvpCharaAction.Param.AtkInfo.IsCritical)) {
				// These two act on the attacker, not the defender: a triggering ability clears the
				// attacker's own ailments or debuffs.
				attacker.pvpCharaAction.Param.ExecAbnormalRelease(true);
			}

			// デバフ系ステータスを解除する
			if (CheckReStateDebuff(attacker, dmgType == PVPDamageType.SKILL, attacker.pvpCharaAction.Param.AtkInfo.IsCritical)) {
				attacker.pvpCharaAction.Param.AddSkillParam.DebuffReset(true);
			}

			// 攻撃者の回復促進状態を更新する
			CheckHealPer(attacker, dmgType == PVPDamageType.SKILL, attacker.pvpCharaAction.Param.AtkInfo.IsCritical);

			// Final damage is computed from the raw dmg together with the defender's guard and
			// barrier state; hits without an attacker never reach here.
			appliedDmg = PVPDamageManager.Inst.CalcFinalDamage(dmg, this.cb, attacker, this.isGuard, dmgType == PVPDamageType.SKILL, isBarrier);
			isAttackedHit = true;
			// AttackHits plays the critical, hit and guard effects on the defender. It returns
			// true only when a barrier held and the defender's HP exceeds the damage.
			isCriticalHit = AttackHits(attacker, hitEffectPrefab, this.isGuard, appliedDmg, dmgType);

			// ガードが成立したら、パワーアップ回数を加算する
			if (isGuard) {

				// A guard advances the defender's power-up counters, and a barrier, just below,
				// advances its protect-up counters.
				this.cb.pvpCharaAction.Param.AddAbilityParam.ExecParamAdd(ABILITY_KIND.PVP_POWER_UP, null, null);
				this.cb.pvpCharaAction.Param.AddFormationParam.ExecParamAdd(ABILITY_KIND.PVP_POWER_UP, null, null);
			}

			// バリア状態が成立したら、プロテクトアップ回数を加算する
			if (isBarrier) {

				this.cb.pvpCharaAction.Param.AddAbilityParam.ExecParamAdd(ABILITY_KIND.PVP_PROTECT_UP, null, null);
				this.cb.pvpCharaAction.Param.AddFormationParam.ExecParamAdd(ABILITY_KIND.PVP_PROTECT_UP, null, null);
			}

			// ダメージを受けた場合
			if (appliedDmg > 0) {

				// 最大HP削りの状態を更新
				breakMaxHpData = attacker.pvpCharaAction.Param.BreakMaxHp(
					dmgType == PVPDamageType.SKILL,
					attacker.pvpCharaAction.Param.AtkInfo.IsCritical);

				// 攻撃ヒット後の効果アップの回数を更新
				this.cb.pvpCharaAction.Param.AddAbilityParam.ExecParamAdd(ABILITY_KIND.PVP_AFTER_HIT_UP, null, null);
				// Max-HP break is decided by the attacker only when damage landed, and the
				// defender's after-hit counters advance at the same time.
				this.cb.pvpCharaAction.Param.AddFormationParam.ExecParamAdd(ABILITY_KIND.PVP_AFTER_HIT_UP, null, null);
			}
		}

		PVPCharaAttack.PVPDamageState damageState = PVPDamageState.NONE;

		// Colour priority is critical, then guard, then skill barrier, then the compatibility
		// rate, where above 1 is UP, below 1 is DOWN and exactly 1 is NONE. An ability barrier
		// alone does not mark DOWN.
		if (attacker != null) {

			if (attacker.pvpCharaAction.Param.AtkInfo.IsCritical) {

				damageState = PVPDamageState.UP;

			} else if (isGuard) {

				damageState = PVPDamageState.DOWN;

			} else if (isBarrierSkill) {

				damageState = PVPDamageState.DOWN;

			} else {

				// 他の武器属性と属性相性を確認する
				float rate = Constants.GetRateCompatibility(attacker, this.cb);
				if (rate > 1f) {
					damageState = PVPDamageState.UP;
				} else if (rate < 1f) {
					damageState = PVPDamageState.DOWN;
				}
			}
		}

		// HP before damage. It separates a killing blow (from above 0) from a hit on an already
		// downed character and is the input to both guts checks.
		int lastHp = this.cb._battleParamInfo.hp;

		// The damage number is shown before HP changes, including 0 for guarded or barrier hits;
		// avoid and clone suppress it inside EffectDamage.
		this.EffectDamage(appliedDmg, dmgType, attacker, attackType, damageState);

		// ダメージを与えるなら
		if (appliedDmg > 0 || isForceDamage) {

			// Forced damage is subtracted even when it is 0, and HP is then raised to at least the
			// keep-HP value. Example: HP 500, damage 800 and keep-HP 1 leave 1 instead of -300.
			this.cb._battleParamInfo.hp -= appliedDmg;

			// 残るHPが最低でもキープできる値に修正する
			this.cb._battleParamInfo.hp = Mathf.Max(this.cb._battleParamInfo.hp, this.cb.pvpCharaAction.Param.AddMindParam.GetKeepHPVal());

			if (attacker != null)
			{
				// Damage reactions only happen with an attacker: light by default, heavy when a
				// skill hit.
				this.cb._charaParamInfo.isStateReq = eCharaState.DamageS;

				if (dmgType == PVPDamageType.SKILL) {

					// 必殺技が当たった
					this.cb._charaParamInfo.isStateReq = eCharaState.DamageL;

					if (attacker != null && attacker._charaParamInfo.IsPlayerChara) {
						MissionDataManager.Inst.SkillHitCount++;
					}
				}

				this.cb._animInfo.SetState(eCharaState.Wait);
			}
		}

		// Cores drop only for normal, non-forced hits; AddCore itself also returns early without
		// an attacker or when cores are disabled.
		if (dmgType == PVPDamageType.NORMAL && isForceDamage == false) {
			// コアを取得する
			this.AddCore(attacker);
		}
			

		// アビリティ所持者が倒された場合
		bool isActiveGutsReStateAbnormalEnable = false;
		bool isActiveGutsReStateDebuffEnable = false;
		// At 0 HP or below, ability guts may revive first, and formation guts is tried only if HP
		// is still 0 or below. Either one can request an ailment or debuff clear, which runs after
		// survival is confirmed.
		if (this.cb._battleParamInfo.hp <= 0) {

			// アビリティガッツ
			this.cb._battleParamInfo.hp = this.cb.pvpCharaAction.Param.AddAbilityParam.CheckGuts(lastHp, true);
			if (this.cb.pvpCharaAction.Param.AddAbilityParam.IsGutsActiveReStateAbnormalEnable) {
				isActiveGutsReStateAbnormalEnable = true;
			}

			if (this.cb.pvpCharaAction.Param.AddAbilityParam.IsGutsActiveReStateDebuffEnable) {
				isActiveGutsReStateDebuffEnable = true;
			}
		}

		if (this.cb._battleParamInfo.hp <= 0) {

			// ガーディアンガッツ
			this.cb._battleParamInfo.hp = this.cb.pvpCharaAction.Param.AddFormationParam.CheckGuts(lastHp, true);
			if (this.cb.pvpCharaAction.Param.AddFormationParam.IsGutsActiveReStateAbnormalEnable) {
				isActiveGutsReStateAbnormalEnable = true;
			}

			if (this.cb.pvpCharaAction.Param.AddFormationParam.IsGutsActiveReStateDebuffEnable) {
				isActiveGutsReStateDebuffEnable = true;
			}
		}

		// 生存チェック
		if (this.cb._battleParamInfo.hp > 0) {

			// とどめを刺されなかった場合、ステータス異常系ターンセットを行う

			// 麻痺付与
			if (paralyzeTurn > 0) {

				// The ailments rolled earlier are applied only to a defender still alive after
				// damage and guts.
				this.cb.pvpCharaAction.StatusEffect.SetParalyzed(paralyzeTurn);

				if (attacker._charaParamInfo.IsPlayerChara) {
					MissionDataManager.Inst.ParalysisCount++;
				}

				PVPDebugLog.Log(attacker.CharaName + " : " + paralyzeTurn + "ターン_麻痺付与");
			}

			// 毒付与
			if (poisonData != null) {

				// Poison damage is the larger of a share of max HP and the fixed value. Example:
				// hpMax 10000 × rate 0.05 = 500 against a value of 300 gives 500.
				int poisonLimit = (int)(this.cb._battleParamInfo.hpMax * poisonData.rate);
				this.cb.pvpCharaAction.StatusEffect.SetPoison(poisonData.time, Mathf.Max(poisonLimit, poisonData.value), poisonData.num, attacker);

				if (attacker._charaParamInfo.IsPlayerChara) {
					MissionDataManager.Inst.PoisonCount++;
				}

				PVPDebugLog.Log(attacker.CharaName + " : " + poisonData.time + "ターン_燃焼付与"	+ poisonData.num + "個");
			}

			// スパーク付与
			if (sparkData != null) {

				// Spark uses the same larger-of rule as poison.
				int sparkLimit = (int)(this.cb._battleParamInfo.hpMax * sparkData.rate);
				this.cb.pvpCharaAction.StatusEffect.SetSpark(sparkData.time, Mathf.Max(sparkLimit, sparkData.value), sparkData.num, attacker);
				PVPDebugLog.Log(attacker.CharaName + " : " + sparkData.time + "ターン_スパーク付与"	+ sparkData.num + "個");
			}

			// 暗闇付与
			if (blindData != null) {

				this.cb.pvpCharaAction.StatusEffect.SetBlind(blindData.time, blindData.rate, blindData.rate_per);

				if (attacker._charaParamInfo.IsPlayerChara) {
					MissionDataManager.Inst.BlindCount++;
				}

				PVPDebugLog.Log(attacker.CharaName + " : " + blindData.time + "ターン_暗闇付与");
			}

			// 鈍化付与
			if (slowData != null) {

				this.cb.pvpCharaAction.StatusEffect.SetSlow(slowData.time, slowData.rate);

				if (attacker._charaParamInfo.IsPlayerChara) {
					MissionDataManager.Inst.SlowCount++;
				}

				PVPDebugLog.Log(attacker.CharaName + " : " + slowData.time + "ターン_スロウ付与");
			}

			// 必殺技封印状態付与
			if (skillBanTurn > 0) {

				this.cb.pvpCharaAction.StatusEffect.SetSkillBan(skillBanTurn);
				PVPDebugLog.Log(attacker.CharaName + " : " + skillBanTurn + " : ターン_必殺封印付与");
			}

			// 精神封印状態付与
			if (mindBanTurn > 0) {

				this.cb.pvpCharaAction.StatusEffect.SetMindBan(mindBanTurn);
				PVPDebugLog.Log(attacker.CharaName + " : " + mindBanTurn + " : ターン_精神封印付与");
			}

			// 回復封印状態付与
			if (healBanTurn > 0) {

				this.cb.pvpCharaAction.StatusEffect.SetHealBan(healBanTurn);
				PVPDebugLog.Log(attacker.CharaName + " : " + healBanTurn + " : ターン_回復封印付与");
			}

			// 最大HP削り状態付与
			if (breakMaxHpData != null) {
				// Max-HP break uses the damage actually applied by this hit.
				this.cb.pvpCharaAction.Param.ExecBreakMaxHp(breakMaxHpData, appliedDmg);
			}

			// 必殺技が当たれば、攻撃者にスキルバフ効果を貼る
			if (isAttackedHit && dmgType == PVPDamageType.SKILL) {
				
				// After a surviving skill hit, SetSkillBuff is called on the defender's skill
				// parameters with the attacker. A skill with buff removal then clears all of the
				// defender's buffs.
				this.cb.pvpCharaAction.Param.AddSkillParam.SetSkillBuff(attacker, null, false);

				// バフ解除効果を持つなら、バフを全て解除する
				if (attacker._battleParamInfo.skill.skillRemoveBuff) {

					PVPDebugLog.Log(attacker.CharaName + " : バフ解除");
					this.cb.pvpCharaAction.Param.ResetAllBuff();
				}
			}

			// 蘇生したら解除状態を読み込む
			if (isActiveGutsReStateAbnormalEnable) {

				// 状態異常状態を全解除する
				this.cb.pvpCharaAction.Param.ExecAbnormalRelease(false);
			}

			if (isActiveGutsReStateDebuffEnable) {

				// デバフ状態を全解除する
				this.cb.pvpCharaAction.Param.AddSkillParam.DebuffReset(false);
			}

			// The cure effect plays once even when both clears ran.
			if (isActiveGutsReStateAbnormalEnable || isActiveGutsReStateDebuffEnable) {

				// 治療効果エフェクトを出す
				this.cb._charaStatus.SetHealAbnormalEffect();
			}

		} else { 

			// 敵を倒した場合やられの処理になる
			if (attacker != null && lastHp > 0) {

				// 倒した個数をカウントする
				attacker.pvpCharaAction.Param.KillNum++;
				// Kill credit for a defender that was alive before this hit: the attacker's kill
				// counts and its ability and formation kill effects advance.
				attacker._attackInfo.SkillKilledNum++;

				attacker.pvpCharaAction.Param.AddAbilityParam.ExecParamAddKill();
				attacker.pvpCharaAction.Param.AddAbilityParam.ExecAwakeAddKill();

				attacker.pvpCharaAction.Param.AddFormationParam.ExecParamAddKill();
				attacker.pvpCharaAction.Param.AddFormationParam.ExecAwakeAddKill();

				// ログに保存する
				int killedType = dmgType == PVPDamageType.NORMAL ? 0 : attacker._battleParamInfo.IsOmegaSkill ? 2 : 1;
				// Log type is 0 for normal, 1 for skill and 2 for an omega skill. A combination
				// skill overrides it to 6 and a battleship attacker to 5, and the last check wins.
				// Skill hits log the combination or normal skill id; normal hits log 0.
				if (attacker._battleParamInfo.IsStartCombiSkill) {
					killedType = 6;
				}
				if (attacker._charaParamInfo.isBattleShipAttacker) {
					killedType = 5;
				}
				int skillId = 0;
				if (dmgType == PVPDamageType.SKILL) {
					if(attacker._battleParamInfo.IsStartCombiSkill) {
						skillId = attacker._battleParamInfo.combi_skill_id;
					} else {
						skillId = attacker._battleParamInfo.skill_id;
					}
				}
				PVPBattleManager.Inst.SetLogInfo(cb, appliedDmg, attacker._battleParamInfo.unique_id, killedType, skillId);

				// Player kills add to the enemy skill count and enemy kills to the dead count in
				// the record.
				if (attacker._charaParamInfo.IsPlayerChara) {
					PVPDataRecord.AddEnemySkillCount();
				}
				else if (attacker._charaParamInfo.IsEnemyChara) {
					PVPDataRecord.AddDeadCount();
				}

				// Enemy defeats record the finishing type. Ships and other units are counted
				// separately, and map-chip units are counted in neither.
				if (cb._charaParamInfo.IsEnemyChara) {
					if (dmgType == PVPDamageType.SKILL) {
						MissionDataManager.Inst.SkillFinishedType = 1;
					} else {
						MissionDataManager.Inst.SkillFinishedType = 0;
					}

					// 倒されたのがボスなら倒したボスの数を加算する
					// ボスの判定はムーブ状態で見るので、チップで倒した場合は入らない
					if (cb._battleParamInfo.moveType == MOVE_TYPE.SHIP) {	
						MissionDataManager.Inst.KilledEnemyShipCount++;
					}
					else if(cb._battleParamInfo.moveType != MOVE_TYPE.MAP_CHIP) {
						MissionDataManager.Inst.KilledEnemyCount++;
						if (attacker != null && attacker._battleParamInfo.helperType == HelperType.SpGuest) {
							MissionDataManager.Inst.SPKillEnemyCount++;
						}

						// Builds a new array from the stored attributes plus each non-zero
						// attribute of the defeated unit, keeping duplicates. Example: stored [3]
						// and unit [0,5,7] give [3,5,7].
						var list = MissionDataManager.Inst.UnitAttribute == null ?
							new List<int>() : new List<int>(MissionDataManager.Inst.UnitAttribute);

						foreach (var attributeId in cb._battleParamInfo.attributeID) {

							if (attributeId == 0) {
								continue;
							}

							list.Add(attributeId);
						}

						MissionDataManager.Inst.UnitAttribute = list.ToArray();
					}
				}
				else if(cb._charaParamInfo.IsPlayerChara) {
					MissionDataManager.Inst.DeadCount++;
					if (cb._battleParamInfo.helperType == HelperType.SpGuest) {
						MissionDataManager.Inst.SPDead++;
					}
				}

				// 倒した数がウェーブなら勝利遷移アニメーションを開始する
				if (PVPWaveManager.Inst.IsLastWave) {

					bool isExecWinDirection = false;

					// Under a LIVING condition the win sequence starts when exactly one alive
					// character of the defeated one's type is found. Otherwise it starts when this
					// was a boss and the boss count is still 1, because the count is only lowered
					// further below.
					if (PVPWaveManager.Inst.CurrentWaveWinCond == PVPDataManager.VictoryType.LIVING) {

						// 生存が勝利条件であれば、最後の一体になったかどうかを取得する
						isExecWinDirection = Battle.CharaManager.Search(cb._charaParamInfo.type, Battle.TagMove.Chara, Battle.TagStatus.Alive).Count() == 1;

					} else {

						// 討伐ならば次のボスがいないかどうかを確認する
						isExecWinDirection = (cb.pvpCharaAction.Param.AddUnitParam.IsBossChara && PVPEnemyManager.Inst.CurrentBossNum == 1);
					}

					if (isExecWinDirection) {
						// Slows the game speed and starts the final fade-out.
						PVPBattleManager.Inst.ChangeGameSpeed(PVPInterfaceView.GameSpeedType.SLOW, false);
						PVPInterfaceManager.Inst.FinalFadeOut();
					}
				}

			// 敵チップ特攻の場合
			}else if (lastHp > 0) {

				// ミッション用 倒した敵カウンター(通常兵器)
				if (cb._charaParamInfo.IsEnemyChara
					&& cb._battleParamInfo.moveType != MOVE_TYPE.MAP_CHIP)
					{
						// Death with no attacker (forced or ailment damage): enemies that are not
						// map chips still count as kills. The log type is 3 when attackType
						// carries the poison flag and 4 otherwise, with no unit or skill id.
						MissionDataManager.Inst.KilledEnemyCount++;
						PVPDataRecord.AddEnemySkillCount();
					}

					if (cb._charaParamInfo.IsPlayerChara) {
						MissionDataManager.Inst.DeadCount++;
					}
					PVPBattleManager.Inst.SetLogInfo(cb, appliedDmg, 0L, Constants.GetAttackFlag(attackType, ATTACK_FLAG.POISON) ? 3 : 4, 0);
				
			}

			// ボス判定と殲滅ウェーブクリア判定を処理する
			if (lastHp > 0 && cb.pvpCharaAction.Param.AddUnitParam.IsBossChara)
			{
				// Boss and enemy counts drop once per death; lastHp > 0 keeps hits on a downed
				// unit from lowering them again.
				PVPEnemyManager.Inst.CurrentBossNum--;
				if (cb.pvpCharaAction.Param.AddUnitParam.IsBigBoss)
				{
					PVPEnemyManager.Inst.CurrentBigBossNum--;
				}
			}

			if (lastHp > 0 && cb._charaParamInfo.IsEnemyChara) {
				PVPEnemyManager.Inst.CurrentEnemyNum--;
			}

			// The defender's DeadCheck only runs when the caller asked for it.
			if (deadCheck) {
				cb.pvpCharaAction.State.DeadCheck();
			}
		}

		if (attacker != null) {
			
			PVPDebugLog.Log(attacker.CharaName + " : " + "最終ダメージ_" + appliedDmg);

		} else {

			PVPDebugLog.Log("最終ダメージ_" + appliedDmg);
		}

		// ミッション用 ボスダメージ
		if (cb._charaParamInfo.IsEnemyChara && cb.pvpCharaAction.Param.AddUnitParam.IsBigBoss)
		{
			// Every hit on an enemy big boss, including one that dealt 0, is added to boss damage.
			PVPDataRecord.AddBossDamage(appliedDmg);
		}

		if (attacker != null) {

			// 最大ダメージ値を更新
			if (attacker._charaParamInfo.IsPlayerChara) {

				// Records use the final applied damage, split by attacker side; helper and
				// battleship attackers are also tallied separately.
				PVPDataRecord.GetPlayerRecord.MaximumDamage(appliedDmg);

			} else if (attacker._charaParamInfo.IsEnemyChara) {

				PVPDataRecord.GetEnemyRecord.MaximumDamage(appliedDmg);
			}

			// ヘルパーによる被ダメージ
			if (attacker._charaParamInfo.isHelpAttacker) {
				PVPDataRecord.AddAssistDamage(appliedDmg);
			}

			// 戦艦被ダメージ
			if (attacker._charaParamInfo.isBattleShipAttacker) {
				PVPDataRecord.AddBattleShipDamage(appliedDmg);
			}
		}

		return appliedDmg;
	}

	/// <summary>
	/// Attacks the hits.
	/// </summary>
	/// <param name="attacker">Attacker.</param>
	/// <param name="hitEffectPrefab">Hit effect prefab.</param>
	/// <param name="isGuard">Is guard.</param>
	/// <param name="dmg">Dmg.</param>
	private bool AttackHits(CharaBehavior attacker, UnityEngine.GameObject hitEffectPrefab, bool isGuard, float dmg, PVPDamageType dmgType) {

		// ヒットエフェクト
		UnityEngine.Vector3 hitEfPos = this.GetHitEffectPos(attacker._charaParamInfo.IsPlayerChara);
		// Effects are placed at an offset chosen by the defender's machine size and mirrored by
		// the attacker's side. The critical, hit and guard effects can all play on the same hit.
		UnityEngine.Vector3 hitEfRot = this.GetHitEffectRot(attacker._charaParamInfo.IsPlayerChara);

		// クリティカルエフェクト再生
		if (attacker.pvpCharaAction.Param.AtkInfo.IsCritical) {

			Battle.Effect.EffectParam criticalEffect = Battle.Effect.EffectManager.Take(
				"Assets/Design/Prefabs/Effects/GameCommon/eff_common_game_critical.prefab");
			// Uses the critical prefab the constructor cached.
			this.cb.ExecEffect(criticalEffect, hitEfPos, hitEfRot);
		}

		if (hitEffectPrefab != null) {
			// ヒットエフェクト再生
			Battle.Effect.EffectParam hitEffect = Battle.Effect.EffectManager.Take(hitEffectPrefab);
			this.cb.ExecEffect(hitEffect, hitEfPos, hitEfRot);
		}

		// ガード時は、ガード用のガードエフェクトを出す
		if (isGuard) {
			Battle.Effect.EffectParam guardEffect = Battle.Effect.EffectManager.Take(
				"Assets/Design/Prefabs/Effects/CharaCommon/eff_common_guard.prefab");
            

            this.cb.ExecEffect(guardEffect, hitEfPos, hitEfRot);
		}

		// バリアされたかチェック
		if (isBarrierSkill || isBarrierAbility) {

			// バリアで防いで体力が残る場合
			if (cb._battleParamInfo.hp > dmg) {
				// True only when a barrier is up and the defender's HP, not yet reduced, exceeds
				// the damage. Example: HP 300 with damage 250 returns true; damage 300 returns
				// false.
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// Machine sizes 1, 2, 4 and 5 have their own positions and any other size uses the default.
	/// The x sign flips by side, and y rises from size 1 to size 5.
	/// </summary>
	private UnityEngine.Vector3 GetHitEffectPos(bool isPlayer) {
		switch(cb._battleParamInfo.machineSize) {
		case 1:
			return isPlayer ? new Vector3(0.08f, 3.35f, -2.9f) : new Vector3(-0.08f, 3.35f, -2.9f);
		case 2:
			return isPlayer ? new Vector3(0.16f, 3.65f, -2.9f) : new Vector3(-0.16f, 3.65f, -2.9f);
		case 4:
			return isPlayer ? new Vector3(0.26f, 4.0f, -2.9f) : new Vector3(-0.26f, 4.0f, -2.9f);
		case 5:
			return isPlayer ? new Vector3(0.32f, 4.2f, -2.9f) : new Vector3(-0.32f, 4.2f, -2.9f);
		default:
			return isPlayer ? new Vector3(0.20f, 3.8f, -2.9f) : new Vector3(-0.20f, 3.8f, -2.9f);
		}
	}

	/// <summary>
	/// Effects for player attackers turn 180 degrees about the vertical axis; enemy attackers use
	/// no rotation.
	/// </summary>
	private UnityEngine.Vector3 GetHitEffectRot(bool isPlayer) {
		if (isPlayer) {
			return UnityEngine.Vector3.up * 180;
		}
		return UnityEngine.Vector3.zero;
	}

	/// <summary>
	/// Avoid
	/// </summary>
	/// <returns><c>true</c>, if the attack hits, <c>false</c> otherwise.</returns>
	/// <param name="atkChara">Atk chara.</param>
	private bool AvoidHit(CharaBehavior atkChara, PVPDamageType dmgType)
	{
		// Hit chance is the attacker's buffed hit rate, plus the skill hit bonus for skills, minus
		// the defender's avoid rate, rolled once. Example: 0.9 + 0.1 − 0.3 = 0.7, so a roll of
		// 0.75 misses. A null attacker returns false, meaning no hit.
		if(atkChara == null) {

			// 攻撃者がいない場合はターン経過などの回避なし攻撃をする
			return false;
		}

		// 回避率を取得(ボスかマルチのヘルパーかプレイヤーか)
		// アビリティからバフで与えられる回避率を取得する
		// フォーメーションからバフで与えられる回避率を取得する

		// 回避系デバフ効果
		if (cb.pvpCharaAction.Param.ForceAvoid(true)) {
			// The defender's ForceAvoid state makes the attack miss before any rate is read.
			return false;
		}

		// 攻撃者の命中率を取得
		float hitRate = atkChara.pvpCharaAction.Param.HitRate(true, true, true, true);

		// 攻撃者の必殺命中率を取得
		if (dmgType == PVPDamageType.SKILL) {

			hitRate += atkChara._battleParamInfo.skill.hitUpVal;
			if (atkChara._battleParamInfo.skill.hitUpVal > 0) {
				PVPDebugLog.Log(cb.CharaName + " : 命中率(必殺技)_" + atkChara._battleParamInfo.skill.hitUpVal);
			}
		}

		// 自分自身の回避率を取得
		hitRate -= this.cb.pvpCharaAction.Param.AvoidRate(true, true, true, true);

		// A negative chance is a sure miss, and a chance above 1 always hits.
		if (hitRate < 0) {
			return false;
		}

		// ヒット率を抽選
		if (UnityEngine.Random.Range(0f, 1f) < hitRate) {
			return true;
		}

		return false;
	}

	/// <summary>
	/// ガード抽選
	/// </summary>
	/// <returns><c>true</c>, if guard hit was checked, <c>false</c> otherwise.</returns>
	/// <param name="atkChara">Atk chara.</param>
	private bool GuardCheck(CharaBehavior atkChara)
	{
		// Guard is only rolled when the attacker has neither a mind-skill nor a skill-param guard
		// void; a roll below the defender's guard rate then guards.
		if(atkChara == null) {
			return false;
		}

		// アビリティ効果のガード無効処理
		if (atkChara.pvpCharaAction.Param.AddMindParam.GetGuardVoid()) {
			return false;
		}

		// 強化メンタルスキルガード無効処理
		if (atkChara.pvpCharaAction.Param.AddSkillParam.GetGuardVoid()) {
			return false;
		}

		// ガードかどうか判定する
		bool isGuardHit = false;
		if (UnityEngine.Random.Range(0f, 1f) < cb.pvpCharaAction.Param.GuardRate(true, true)) {
			isGuardHit = true;
		}

		return isGuardHit;
	}

	/// <summary>
	/// 状態異常回復状態をチェック
	/// </summary>
	/// <returns><c>true</c>, if re state abnormal was checked, <c>false</c> otherwise.</returns>
	/// <param name="atkChara">Atk chara.</param>
	/// <param name="isSkill">Is skill.</param>
	/// <param name="isCritical">Is critical.</param>
	private bool CheckReStateAbnormal(CharaBehavior atkChara, bool isSkill, bool isCritical) {

		// Returns false without an attacker, otherwise the attacker's ReStateAbnormal result for
		// this skill and critical combination.
		if (atkChara == null) {
			return false;
		}

		if (atkChara.pvpCharaAction.Param.ReStateAbnormal(isSkill, isCritical)) {
			return true;
		}
		return false;
	}

	/// <summary>
	/// デバフ回復状態をチェック
	/// </summary>
	/// <returns><c>true</c>, if re state debuff was checked, <c>false</c> otherwise.</returns>
	/// <param name="atkChara">Atk chara.</param>
	/// <param name="isSkill">Is skill.</param>
	/// <param name="isCritical">Is critical.</param>
	private bool CheckReStateDebuff(CharaBehavior atkChara, bool isSkill, bool isCritical)
	{
		// Returns false without an attacker, otherwise the attacker's ReStateDebuff result for
		// this skill and critical combination.
		if(atkChara == null) {
			return false;
		}

		if (atkChara.pvpCharaAction.Param.ReStateDebuff(isSkill, isCritical)) {
			return true;
		}
		return false;
	}

	/// <summary>
	/// 回復促進効果の設定
	/// </summary>
	/// <returns><c>true</c>, if hel p was checked, <c>false</c> otherwise.</returns>
	/// <param name="atkChara">Atk chara.</param>
	/// <param name="isSkill">Is skill.</param>
	/// <param name="isCritical">Is critical.</param>
	private bool CheckHealPer(CharaBehavior atkChara, bool isSkill, bool isCritical) {

		// Returns false without an attacker, otherwise the attacker's HealPerAbility result for
		// this skill and critical combination.
		if (atkChara == null) {
			return false;
		}

		if (atkChara.pvpCharaAction.Param.HealPerAbility(isSkill, isCritical)) {
			return true;
		}
		return false;
	}

	/// <summary>
	/// 影分身起動チェック
	/// </summary>
	/// <returns><c>true</c>, if shadow cloning was checked, <c>false</c> otherwise.</returns>
	/// <param name="atkChara">Atk chara.</param>
	private bool CheckShadowCloning(CharaBehavior atkChara, bool isSkill)
	{
		// Clone chance is the sum of the defender's ability and formation rates, each a base rate
		// plus low-HP and high-HP bonuses. A clone void from the attacker's skill param, mind
		// skill or ability stops the check first. Example: 0.1 + 0.05 + 0 + 0.1 + 0 + 0 = 0.25,
		// and a roll of 0.2 clones.
		if(atkChara == null)
		{
			return false;
		}

		// 攻撃者が影分身貫通をもっているかどうか
		if (atkChara.pvpCharaAction.Param.AddSkillParam.GetShadowCloningVoid()) {
			return false;
		}

		if (atkChara.pvpCharaAction.Param.AddMindParam.GetShadowCloningVoid()) {
			return false;
		}

		if (atkChara.pvpCharaAction.Param.ShadowCloningVoidAbility(isSkill, atkChara.pvpCharaAction.Param.AtkInfo.IsCritical)) {
			return false;
		}

		// アビリティからバフで与えられる影分身率を取得する
		float checkRate = cb.pvpCharaAction.Param.AddAbilityParam.GetShadowCloningRate();

		// 退却による影分身起動率UP
		checkRate += cb.pvpCharaAction.Param.AddAbilityParam.GetShadowCloningRateHpUnder();

		// 体力による影分身起動率UP
		checkRate += cb.pvpCharaAction.Param.AddAbilityParam.GetShadowCloningRateHpUpper();

		// フォーメーションからバフで与えられる影分身率を取得する
		checkRate += cb.pvpCharaAction.Param.AddFormationParam.GetShadowCloningRate();

		// ヘルパー退却による影分身起動率UP
		checkRate += cb.pvpCharaAction.Param.AddFormationParam.GetShadowCloningRateHpUnder();

		// 体力による影分身起動率UP
		checkRate += cb.pvpCharaAction.Param.AddFormationParam.GetShadowCloningRateHpUpper();

		// A negative total never clones.
		if (checkRate < 0) {
			return false;
		}

		// 影分身発動率を抽選
		if (UnityEngine.Random.Range(0f, 1f) < checkRate) {
			return true;
		}

		return false;
	}

	/// <summary>
	/// バリア無効効果のチェック
	/// </summary>
	/// <returns><c>true</c>, if barrier void was checked, <c>false</c> otherwise.</returns>
	/// <param name="atkChara">Atk chara.</param>
	/// <param name="atkType">Atk type.</param>
	private bool CheckBarrierVoid(CharaBehavior atkChara, int atkType, PVPDamageType damageType) {

		// A null attacker counts as barrier-void, so hits without an attacker never meet a
		// barrier. Otherwise the attacker's skill param, mind skill, ability roll or the
		// BARRIERVOID flag in the attack type each void the barrier.
		if (atkChara == null) {
			return true;
		}

		// 攻撃者バリア無効効果を持ってるかどうか
		if (atkChara.pvpCharaAction.Param.AddSkillParam.GetBarrierVoid()) {
			return true;
		}

		if (atkChara.pvpCharaAction.Param.AddMindParam.IsMindExecBarrierVoid()) {
			return true;
		}

		if (atkChara.pvpCharaAction.Param.BarrierVoidAbility(damageType == PVPDamageType.SKILL, atkChara.pvpCharaAction.Param.AtkInfo.IsCritical)) {
			return true;
		}

		// 攻撃がバリア無効フラグをたてていたら無効なら
		if (Constants.GetAttackFlag(atkType, ATTACK_FLAG.BARRIERVOID)) {
			return true;
		}

		return false;
	}

	/// <summary>
	/// バリアチェック
	/// </summary>
	/// <returns><c>true</c>, if barrier was checked, <c>false</c> otherwise.</returns>
	/// <param name="atkChara">Atk chara.</param>
	/// <param name="isSkill">Is skill.</param>
	private bool CheckBarrier(CharaBehavior atkChara, bool isSkill) {

		// Weapon type is the skill attribute for skills and the weapon type otherwise. The skill
		// barrier also needs barrier data on the defender. The result lives in the flags, and the
		// method returns true in every case.
		eWeaponType weaponType = isSkill ? atkChara._battleParamInfo.skill.attr : atkChara._battleParamInfo.weaponType;

		// 必殺技のバリア属性を調べる
		if (cb._barrierSkillData != null && cb._barrierSkillData.IsExecBarrier(weaponType)) {
			this.isBarrierSkill = true;
		}
		else if (cb.pvpCharaAction.Param.AddAbilityParam.CheckBarrier(weaponType, atkChara.pvpCharaAction.Param.AtkInfo.IsCritical)) {

			// アビリティで与えられたバリアを見る
			this.isBarrierAbility = true;

		} else if (cb.pvpCharaAction.Param.AddFormationParam.CheckBarrier(weaponType, atkChara.pvpCharaAction.Param.AtkInfo.IsCritical)) {

			// フォーメーションでバフから与えられたバリアを見る
			this.isBarrierAbility = true;
		}
		return true;
	}

	/// <summary>
	/// 麻痺状態ターンを取得する
	/// </summary>
	/// <returns>The checked paralyze turn.</returns>
	/// <param name="atkChara">Atk chara.</param>
	/// <param name="isSkill">Is skill.</param>
	/// <param name="attackType">Attack type.</param>
	private float ParalyzedCheck(CharaBehavior atkChara, bool isSkill, ref int attackType) {

		// A defender that is already paralyzed is not paralyzed again by this hit.
		if (cb.pvpCharaAction.StatusEffect.IsParalyzed) {
			return 0.0f;
		}

		SkillParam param = atkChara._battleParamInfo.skill;
		StatusAbnormalInfo info = new StatusAbnormalInfo();

		// Skill hits use the skill's active time and paralysis rate and stop when the rate is near
		// zero. Normal hits use ability info with formation info layered on top of it.
		if (isSkill) {
			// 必殺技
			if(Constants.IsBattleNearZero(param.paralyzeRate)) {
				return 0f;
			}

			info.ParamUpdate(param.activeTime, param.paralyzeRate);
		} else {

			info = atkChara.pvpCharaAction.Param.AddAbilityParam.CalcParalyzedInfo(null);
			info = atkChara.pvpCharaAction.Param.AddFormationParam.CalcParalyzedInfo(info);
		}

		// 鈍器率増減を含んだ発動確率を取得する
		if (info.probability > 0) {

			// The attacker's ailment rate bonus only applies when a base chance exists, so it
			// cannot create a chance from nothing.
			info.probability += atkChara.pvpCharaAction.Param.AbnormalRate();
		}

		// 麻痺抵抗を取得する
		float paralyzeResistRate = cb.pvpCharaAction.Param.ParalyzedResistRate(true) + cb.pvpCharaAction.Param.AllResistRate(true, true, true);
		// Resistance is the specific plus the all-ailment resistance, minus the defender's
		// resist-down effects, and it lowers the chance only if it stays positive. Resist-down
		// beyond resistance never raises the chance. Example: 0.3 + 0.1 = 0.4, minus 0.15 = 0.25,
		// so a chance of 0.6 becomes 0.35.
		if (paralyzeResistRate > 0) {

			paralyzeResistRate -= cb.pvpCharaAction.Param.AddSkillParam.ParalyzeResistDown() + cb.pvpCharaAction.Param.AddSkillParam.AllResistDown();
			if (paralyzeResistRate > 0) {

				info.probability -= paralyzeResistRate;
			}
		}

		float ret = CalcAbnormalTurn(info);
		if (ret > 0) {
			// On success the PARALYZED flag is added to the caller's attackType.
			attackType = Constants.AddAttackFlag(attackType, ATTACK_FLAG.PARALYZED);
		}

		return ret;
	}

	/// <summary>
	/// 毒状態データを取得する
	/// </summary>
	/// <returns>The checked poison data.</returns>
	/// <param name="atkChara">Atk chara.</param>
	/// <param name="isSkill">Is skill.</param>
	/// <param name="attackType">Attack type.</param>
	private CharaStatus.PoisonData PoisonCheck(CharaBehavior atkChara, bool isSkill, ref int attackType) {

		// Rolls like paralysis but without the check for an existing ailment. The skill path
		// copies time, damage share, fixed damage, interval and count from the skill, and the
		// normal path takes both rate and data from the attacker's ability.
		SkillParam param = atkChara._battleParamInfo.skill;
		CharaStatus.PoisonData poisonData = new CharaStatus.PoisonData();
		float rate = 0f;

		if (isSkill)
		{
			if (Constants.IsBattleNearZero(param.poisonRate)) {
				return null;
			}

			rate = param.poisonRate;

			poisonData.time = param.activeTime;
			poisonData.rate = param.poisonDamageRate;
			poisonData.value = param.poisonDamageValue;
			poisonData.interval = param.attackInterval;
			poisonData.num = param.poisonNum;

		} else {

			var info = atkChara.pvpCharaAction.Param.AddAbilityParam.CalcPoisonInfo();
			rate = info.Item1;
			poisonData = info.Item2;
		}

		// 毒発動確率を浮動化（妨害中なら発動率を高く、抵抗中なら発動率を低く）
		if (rate > 0) {
			rate += atkChara.pvpCharaAction.Param.AbnormalRate();
		}

		// 毒状態の耐性処理
		float poisonResistRate = cb.pvpCharaAction.Param.PoisonResistRate(true) + cb.pvpCharaAction.Param.AllResistRate(true, true, true);
		if (poisonResistRate > 0) {

			poisonResistRate -= cb.pvpCharaAction.Param.AddSkillParam.PoisonResistDown() + cb.pvpCharaAction.Param.AddSkillParam.AllResistDown();
			if (poisonResistRate > 0) {

				rate -= poisonResistRate;
			}
		}

		// 毒の発動確率処理
		float ramdomRate = UnityEngine.Random.Range(0f, 1f);
		// A roll below the final rate keeps the data and sets the POISON flag; otherwise null is
		// returned, which Attacked reads as no poison. A rate of 0 or below never triggers.
		if (ramdomRate < rate) {

			attackType = Constants.AddAttackFlag(attackType, ATTACK_FLAG.POISON);

		} else {

			poisonData = null;
		}

		return poisonData;
	}

	/// <summary>
	/// スパーク状態のデータを取得する
	/// </summary>
	/// <returns>The checked spark data.</returns>
	/// <param name="atkChara">Atk chara.</param>
	/// <param name="isSkill">Is skill.</param>
	/// <param name="attackType">Attack type.</param>
	private CharaStatus.SparkData SparkCheck(CharaBehavior atkChara, bool isSkill, ref int attackType) {
		
		// Same flow as PoisonCheck, with spark rates and the SPARK flag.
		SkillParam param = atkChara._battleParamInfo.skill;
		CharaStatus.SparkData sparkData = new CharaStatus.SparkData();
		float rate = 0f;

		if (isSkill)
		{
			if (Constants.IsBattleNearZero(param.sparkRate)) {
				return null;
			}

			rate = param.sparkRate;
			sparkData.time = param.activeTime;
			sparkData.rate = param.sparkDamageRate;
			sparkData.value = param.sparkDamageValue;
			sparkData.interval = param.attackInterval;
			sparkData.num = param.sparkNum;

		} else {

			var info = atkChara.pvpCharaAction.Param.AddAbilityParam.CalcSparkInfo();
			rate = info.Item1;
			sparkData = info.Item2;
		}

		// スパーク発動率を浮動化（妨害中なら発動率を高く、抵抗中なら発動率を低く）
		if (rate > 0) {
			rate += atkChara.pvpCharaAction.Param.AbnormalRate();
		}

		// スパーク状態の抵抗処理
		float sparkResistRate = cb.pvpCharaAction.Param.SparkResistRate(true) + cb.pvpCharaAction.Param.AllResistRate(true, true, true);
		if (sparkResistRate > 0) {

			sparkResistRate -= cb.pvpCharaAction.Param.AddSkillParam.SparkResistDown() + cb.pvpCharaAction.Param.AddSkillParam.AllResistDown();
			if (sparkResistRate > 0) {

				rate -= sparkResistRate;
			}
		}

		// スパークの発動確率処理
		float ramdomRate = UnityEngine.Random.Range(0f, 1f);
		if (ramdomRate < rate) {

			attackType = Constants.AddAttackFlag(attackType, ATTACK_FLAG.SPARK);

		} else {

			sparkData = null;
		}

		return sparkData;
	}

	/// <summary>
	/// 暗闇ターンを取得する
	/// </summary>
	/// <returns>The checked blind data.</returns>
	/// <param name="atkChara">Atk chara.</param>
	/// <param name="isSkill">Is skill.</param>
	/// <param name="attackType">Attack type.</param>
	private CharaStatus.BlindData BlindCheck(CharaBehavior atkChara, bool isSkill, ref int attackType) {

		// Same flow as PoisonCheck; blind data carries time, rate and rate_per, and success sets
		// the BLIND flag.
		SkillParam param = atkChara._battleParamInfo.skill;
		CharaStatus.BlindData blindData = new CharaStatus.BlindData();
		float rate = 0f;
		if (isSkill) {

			if (Constants.IsBattleNearZero(param.blindRate)) {
				return null;
			}

			rate = param.blindRate;
			blindData.time = param.activeTime;
			blindData.rate = param.blindSetRate;
			blindData.rate_per = param.blindSetRatePer;

		} else {

			var info = atkChara.pvpCharaAction.Param.AddAbilityParam.CalcBlindInfo();
			rate = info.Item1;
			blindData = info.Item2;
		}

		// 暗闇発動率を浮動化（妨害中なら発動率を高く、抵抗中なら発動率を低く）
		if (rate > 0) {

			rate += atkChara.pvpCharaAction.Param.AbnormalRate();
		}

		// 暗闇状態の抵抗処理
		float blindResistRate = cb.pvpCharaAction.Param.BlindResistRate(true) + cb.pvpCharaAction.Param.AllResistRate(true, true, true);
		if (blindResistRate > 0) {

			blindResistRate -= cb.pvpCharaAction.Param.AddSkillParam.BlindResistDown() + cb.pvpCharaAction.Param.AddSkillParam.AllResistDown();
			if (blindResistRate > 0) {

				rate -= blindResistRate;
			}
		}

		// 暗闇の発動確率処理
		float ramdomRate = UnityEngine.Random.Range(0f, 1f);
		if (ramdomRate < rate) {

			attackType = Constants.AddAttackFlag(attackType, ATTACK_FLAG.BLIND);

		} else {

			blindData = null;
		}

		return blindData;
	}

	/// <summary>
	/// 鈍化ターンを取得する
	/// </summary>
	/// <returns>The checked slow data.</returns>
	/// <param name="atkChara">Atk chara.</param>
	/// <param name="isSkill">Is skill.</param>
	/// <param name="attackType">Attack type.</param>
	private CharaStatus.SlowData SlowCheck(CharaBehavior atkChara, bool isSkill, ref int attackType) {

		// Same flow as PoisonCheck; slow data carries time and rate, and success sets the SLOW
		// flag.
		SkillParam param = atkChara._battleParamInfo.skill;
		CharaStatus.SlowData slowData = new CharaStatus.SlowData();
		float rate = 0f;
		if (isSkill) {

			if (Constants.IsBattleNearZero(param.slowRate)) {
				return null;
			}

			rate = param.slowRate;
			slowData.time = param.activeTime;
			slowData.rate = param.slowSetRate;
		}
		else {

			var info = atkChara.pvpCharaAction.Param.AddAbilityParam.CalcSlowInfo();
			rate = info.Item1;
			slowData = info.Item2;
		}

		// 鈍化発動率を浮動化（妨害中なら発動率を高く、抵抗中なら発動率を低く）
		if (rate > 0) {

			rate += atkChara.pvpCharaAction.Param.AbnormalRate();
		}

		// 鈍化状態の抵抗処理
		float slowResistRate = cb.pvpCharaAction.Param.SlowResistRate(true) + cb.pvpCharaAction.Param.AllResistRate(true, true, true);
		if (slowResistRate > 0) {

			slowResistRate -= cb.pvpCharaAction.Param.AddSkillParam.SlowResistDown() + cb.pvpCharaAction.Param.AddSkillParam.AllResistDown();
			if (slowResistRate > 0) {

				rate -= slowResistRate;
			}
		}

		// 鈍化の発動確率処理
		float ramdomRate = UnityEngine.Random.Range(0f, 1f);
		if (ramdomRate < rate) {

			attackType = Constants.AddAttackFlag(attackType, ATTACK_FLAG.SLOW);

		} else {

			slowData = null;
		}

		return slowData;
	}

	/// <summary>
	/// 必殺技封印のターンを取得する
	/// </summary>
	/// <returns>The ban check.</returns>
	/// <param name="atkChara">Atk chara.</param>
	/// <param name="isSkill">Is skill.</param>
	private float SkillBanCheck(CharaBehavior atkChara, bool isSkill) {

		// すでに必殺技封印を受けているなら、上書きされない(スキルに依存)
		if (cb.pvpCharaAction.StatusEffect.IsSkillBan) {
			// An existing skill ban is never extended or replaced by this hit.
			return 0f;
		}

		// Rolls like ParalyzedCheck but sets no attack flag, and the normal path uses ability info
		// only.
		SkillParam param = atkChara._battleParamInfo.skill;
		StatusAbnormalInfo info = new StatusAbnormalInfo();
		if (isSkill) {

			// 必殺技
			if(Constants.IsBattleNearZero(param.skillBanRate)) {
				return 0f;
			}

			info.ParamUpdate(param.activeTime, param.skillBanRate);

		} else {
			
			info = atkChara.pvpCharaAction.Param.AddAbilityParam.CalcSkillBanInfo();
		}

		// 状態異常発動確率を取得する
		if (info.probability > 0) {
			info.probability += atkChara.pvpCharaAction.Param.AbnormalRate();
		}

		// 状態異常発動抵抗を取得する
		float skillBanResistRate = cb.pvpCharaAction.Param.SkillBanResistRate(true) + cb.pvpCharaAction.Param.AllResistRate(true, true, true);
		if (skillBanResistRate > 0) {

			skillBanResistRate -= cb.pvpCharaAction.Param.AddSkillParam.SkillBanResistDown() + cb.pvpCharaAction.Param.AddSkillParam.AllResistDown();
			if (skillBanResistRate > 0) {

				info.probability -= skillBanResistRate;
			}
		}

		// The result is the ban duration, or 0 when the roll fails.
		float ret = CalcAbnormalTurn(info);
		if (ret <= 0) {
			info = null;
		}

		return ret;
	}

	/// <summary>
	/// 精神封印のターンを取得する
	/// </summary>
	/// <returns>The ban check.</returns>
	/// <param name="atkChara">Atk chara.</param>
	/// <param name="isSkill">Is skill.</param>
	private float MindBanCheck(CharaBehavior atkChara, bool isSkill) {

		// すでに精神封印を受けているなら、上書きされない(スキルに依存)
		if (cb.pvpCharaAction.StatusEffect.IsMindBan) {
			// An existing mind ban is kept as it is; the roll otherwise follows SkillBanCheck with
			// mind-ban rates and resistances.
			return 0f;
		}

		SkillParam param = atkChara._battleParamInfo.skill;
		StatusAbnormalInfo info = new StatusAbnormalInfo();
		if (isSkill) {

			// 必殺技
			if(Constants.IsBattleNearZero(param.mindBanRate)) {
				return 0f;
			}

			info.ParamUpdate(param.activeTime, param.mindBanRate);

		} else {

			info = atkChara.pvpCharaAction.Param.AddAbilityParam.CalcMindBanInfo();
		}

		// 状態異常発動確率を取得する
		if (info.probability > 0) {
			info.probability += atkChara.pvpCharaAction.Param.AbnormalRate();
		}

		// 状態異常発動抵抗を取得する
		float mindBanResistRate = cb.pvpCharaAction.Param.MindBanResistRate(true) + cb.pvpCharaAction.Param.AllResistRate(true, true, true);
		if (mindBanResistRate > 0) {

			mindBanResistRate -= cb.pvpCharaAction.Param.AddSkillParam.MindBanResistDown() + cb.pvpCharaAction.Param.AddSkillParam.AllResistDown();
			if (mindBanResistRate > 0) {

				info.probability -= mindBanResistRate;
			}
		}

		float ret = CalcAbnormalTurn(info);
		if (ret <= 0) {
			info = null;
		}

		return ret;
	}

	/// <summary>
	/// 回復封印のターンを取得する
	/// </summary>
	/// <returns>The ban check.</returns>
	/// <param name="atkChara">Atk chara.</param>
	/// <param name="isSkill">Is skill.</param>
	private float HealBanCheck(CharaBehavior atkChara, bool isSkill) {

		// すでに回復封印を受けているなら、上書きされない(スキルに依存)
		if (cb.pvpCharaAction.StatusEffect.IsHealBan) {
			return 0f;
		}

		SkillParam param = atkChara._battleParamInfo.skill;
		StatusAbnormalInfo info = new StatusAbnormalInfo();
		if (isSkill) {

			// 必殺技
			if(Constants.IsBattleNearZero(param.healBanRate)) {
				return 0f;
			}

			info.ParamUpdate(param.activeTime, param.healBanRate);

		} else {

			info = atkChara.pvpCharaAction.Param.AddAbilityParam.CalcHealBanInfo();
		}

		// 状態異常発動確率を取得する
		if (info.probability > 0) {
			info.probability += atkChara.pvpCharaAction.Param.AbnormalRate();
		}

		// 状態異常発動抵抗を取得する
		float healBanResistRate = cb.pvpCharaAction.Param.HealBanResistRate() + cb.pvpCharaAction.Param.AllResistRate(true, true, true);
		// Heal-ban resistance takes no argument, unlike the other specific resistances; the roll
		// otherwise follows SkillBanCheck.
		if (healBanResistRate > 0) {

			healBanResistRate -= cb.pvpCharaAction.Param.AddSkillParam.HealBanResistDown() + cb.pvpCharaAction.Param.AddSkillParam.AllResistDown();
			if (healBanResistRate > 0) {

				info.probability -= healBanResistRate;
			}
		}

		float value = CalcAbnormalTurn(info);
		if (value <= 0) {
			info = null;
		}

		return value;
	}

	/// <summary>
	/// 状態異常はステータス情報にエンコードされて発生する。
	/// </summary>
	/// <returns>The abnormal turn.</returns>
	/// <param name="info">Info.</param>
	private float CalcAbnormalTurn(StatusAbnormalInfo info)
	{
		// Returns the full duration on success and 0 otherwise; null info, a near-zero time or a
		// near-zero chance all give 0. Example: time 2, chance 0.35 and a roll of 0.3 return 2.
		if (info == null) {
			return 0;
		}

		if (Constants.IsBattleNearZero(info.time) || 
			Constants.IsBattleNearZero(info.probability)) {
			return 0;
		}

		float ramdomRate = UnityEngine.Random.Range(0f, 1f);
		if (ramdomRate < info.probability) {
			return info.time;
		}

		return 0;
	}

	/// <summary>
	/// ダメージを表示する
	/// </summary>
	/// <param name="damage">Damage.</param>
	/// <param name="attacker">Attacker.</param>
	/// <param name="attackType">Attack type.</param>
	/// <param name="dmgState">Dmg state.</param>
	private void EffectDamage(int damage, PVPDamageType dmgType, CharaBehavior attacker, int attackType, PVPDamageState dmgState) {
			
		UnityEngine.Color c = UnityEngine.Color.yellow;
		Battle.UI.DamageTextType type = Battle.UI.DamageTextType.Normal;
		Battle.UI.TxtDamage.eIconType icon = Battle.UI.TxtDamage.eIconType.None;

		// ガードはクリティカルより下にしないと、クリティカルで表示される
		if (isGuard) {
			type = Battle.UI.DamageTextType.Protect;
		}
		else if (attacker != null && attacker.pvpCharaAction.Param.AtkInfo.IsCritical) {
			type = Battle.UI.DamageTextType.Critical;
		}

		// Without an attacker the colour is magenta with the POISON flag, a light cyan with the
		// SPARK flag, and yellow otherwise. With an attacker it is red for UP, gray for DOWN and
		// yellow for NONE.
		if (attacker == null) {

			// 毒攻撃
			if (Constants.GetAttackFlag(attackType, ATTACK_FLAG.POISON)) {
				c = UnityEngine.Color.magenta;
			}

			// スパーク攻撃
			else if (Constants.GetAttackFlag(attackType, ATTACK_FLAG.SPARK)) {
				c = new UnityEngine.Color(0.25f, 0.9f, 1f);
			}

		} else {

			// PVP属性値(小数点第1まで)(LV 1.0 ～1.5 ～2.0) 有利 = 高 不利 = 低

			if (dmgState == PVPDamageState.UP) {
				c = UnityEngine.Color.red;

			} else if (dmgState == PVPDamageState.DOWN) {
				c = UnityEngine.Color.gray;
			}
		}

		// Guard, avoid and clone each play their own sound and status text. Barrier text names the
		// defender's barrier from battle data or ability data.
		if (isGuard) {
			SeManager.PlaySE(Battle.Sound.SEBattleDef.GUARD, false);
			cb._statusGauge.SetResultStatus(Battle.UI.StatusMessage.eStatusType.Guard, Battle.UI.StatusMessage.eSkillType.None);
		}

		if (isAvoid) {
			SeManager.PlaySE(Battle.Sound.SEBattleDef.AVOID, false);
			cb._statusGauge.SetResultStatus(Battle.UI.StatusMessage.eStatusType.Avoid, Battle.UI.StatusMessage.eSkillType.None);
		}

		if (isShadowCloning) {
			SeManager.PlaySE(Battle.Sound.SEBattleDef.SHADOW_CLONING, false);
			cb._statusGauge.SetResultStatus(Battle.UI.StatusMessage.eStatusType.ShadowCloning, Battle.UI.StatusMessage.eSkillType.Ability);
		}

		if (isBarrierSkill) {
			cb._statusGauge.SetResultStatus(Battle.UI.StatusMessage.eStatusType.Barrier, Battle.UI.StatusMessage.eSkillType.Skill, cb._battleParamInfo.barrierName);
		}

		if (isBarrierAbility) {
			cb._statusGauge.SetResultStatus(Battle.UI.StatusMessage.eStatusType.Barrier, Battle.UI.StatusMessage.eSkillType.Ability, cb.pvpCharaAction.Param.AddAbilityParam.BarrierData.name);
		}

		// Dodged hits show no damage number and no critical text on the attacker.
		if ((!isAvoid) && (!isShadowCloning)) {

			if (attacker != null && attacker._statusGauge != null && attacker.pvpCharaAction.Param.AtkInfo.IsCritical) {
				attacker._statusGauge.SetResultStatus(Battle.UI.StatusMessage.eStatusType.Critical, Battle.UI.StatusMessage.eSkillType.None);
			}

			cb._statusGauge.SetResultText(damage.ToString(), c, type, icon);
		}
	}

	/// <summary>
	/// コアを追加する
	/// </summary>
	/// <param name="attacker">Attacker.</param>
	private void AddCore(CharaBehavior attacker) {

		// リザルト受け取り済み時は何もしない
		if (PVPBattleManager.Inst != null
			&& PVPBattleManager.Inst.SealedCoreDropAtk) {
			// No core drops once results are sealed, when the rule has no cores, or without an
			// attacker.
			return;
		}

		// バトルお急ぎなら何もしない
		if (BattleDataManager.battle.rule.IsNoneCore) {
			return;
		}

		if (attacker == null) {
			return;
		}

		// The colour comes from the attacker's job type, and the mind-skill drop change replaces
		// it with 10.
		int manaColor = BattleData.BattleDataUtil.GetManaColor(attacker._battleParamInfo.jobType);

		// メンタルスキルのコア色変更を取得
		if (attacker.pvpCharaAction.Param.AddMindParam.ChangeDropMana()) {
			manaColor = 10;
		}

		// When the defender is of enemy type the core goes to the enemy manager, otherwise to the
		// player manager, spawned at the defender's mana icon.
		if(cb._charaParamInfo.type == eCharaType.ENEMY) {

			PVPEnemyManager.Inst.AddMana(manaColor, cb._statusGauge.GetManaIconPos());

		} else {

			PlayerManager.Get().AddManaFromGUIPosition(manaColor, cb._statusGauge.GetManaIconPos());
		}
	}
}
