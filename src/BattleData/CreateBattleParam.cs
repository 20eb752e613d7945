using UnityEngine;

namespace BattleData
{
	/// <summary>
	/// Builds the BattleParam of a player's unit, a player's battleship and an enemy from their
	/// base data (GetBaseData), stats (GetBasicParam), remodel and parts bonuses (BonusMaker,
	/// PowerUpMaker), support skills (SupportMaker) and unit abilities (AbilityMaker).
	/// </summary>
	public class CreateBattleParam
	{
		/// <summary>
		/// A player's unit: its stats scaled by costRatio (and by the raid parameter when there is
		/// one), with its finisher, omega and combi skills and the abilities of its supports.
		/// Null when the unit's base data is missing.
		/// </summary>
		public BattleParam CreatePlayer(SSvUnit unit, SSvSupport[] supports, float costRatio, HelperType helperType, SSvRaidBattleParameter raidParam)
		{
			bool isPVP = BattleDataManager.battle != null && BattleDataManager.battle.rule.isPVP;
			BaseDataInfo info = new GetBaseData().MakeInfo(unit, isPVP);
			if (info == null)
			{
				return null;
			}
			StructDefExtentions.BasicParam basic = unit.GetBasicParam();
			if (basic == null)
			{
				return null;
			}

			BattleParam param = new BattleParam();
			param.helperType = helperType;
			param.unique_id = unit.uid;
			param.posi = unit.posi;
			param.limitBreak = unit.limit;
			SetUnitBase(param, info.unit);
			if (info.pilot_chip != null)
			{
				param.pilot_chip_id = info.pilot_chip.pilot_chip_id;
			}

			int hp = basic.Hp;
			int atk = basic.Atk;
			int def = basic.Def;
			int agi = basic.Agi;
			if (isPVP)
			{
				hp += unit.v_hp;
				atk += unit.v_atk;
				def += unit.v_def;
				agi += unit.v_agi;
			}
			hp = (int)(hp * costRatio);
			atk = (int)(atk * costRatio);
			def = (int)(def * costRatio);
			agi = (int)(agi * costRatio);
			if (raidParam != null)
			{
				hp = (int)(hp * raidParam.hp);
				atk = (int)(atk * raidParam.atk);
				def = (int)(def * raidParam.def);
				agi = (int)(agi * raidParam.agi);
			}
			SetStatus(param, hp, atk, def, agi);

			// 必殺技
			if (isPVP)
			{
				int lv = info.pvpFinish != null ? unit.GetArenaFinishLv(info.unit, info.pvpFinish.id) : 0;
				SetSkill(param.skill_normal, info.pvpFinish, param.jobType, lv);
				SetSkill(param.skill_omega, info.pvpFinishOmega, param.jobType, lv);
				SetSkill(param.skill_combi_base, info.pvpFinishCombi, param.jobType, lv);
				// the finishers' row ids (the arena log's defeats name the skill by them)
				param.skill_id = info.pvpFinish != null ? info.pvpFinish.id : 0;
				param.combi_skill_id = info.pvpFinishCombi != null ? info.pvpFinishCombi.id : 0;
			}
			else
			{
				int lv = info.finish != null ? unit.GetFinishLv(info.unit, info.finish.id) : 0;
				SetSkill(param.skill_normal, info.finish, param.jobType, lv);
				SetSkill(param.skill_omega, info.finishOmega, param.jobType, lv);
				SetSkill(param.skill_combi_base, info.finishCombi, param.jobType, lv);
				param.skill_id = info.finish != null ? info.finish.id : 0;
				param.combi_skill_id = info.finishCombi != null ? info.finishCombi.id : 0;
			}
			param.skillAttackRadius = param.skill_normal.atkRange;
			SetMind(param.mind, info, isPVP);

			// ユニットアビリティ
			AddUnitAbilities(param, isPVP ? info.pvpUnitSkillList : info.unitSkillList, isPVP);
			if (isPVP)
			{
				AddUnitAbilities(param, info.pvpUnitPAbilityList, true);
				AddUnitAbilities(param, info.pvpUnitDesignatedList, true);
			}

			// サポート
			if (supports != null)
			{
				foreach (SSvSupport sup in supports)
				{
					if (sup == null)
					{
						continue;
					}
					AbilityParam ability = SupportMaker.CreateSupportSkill(unit.bid, sup, isPVP);
					if (ability != null)
					{
						param.abilityData.abilityList.Add(ability);
					}
				}
			}
			return param;
		}

		/// <summary>
		/// A player's battleship: the captain's hp at its level scaled by costRatio, by the raid
		/// parameter and by (1 + coreRate); shipHp gets the resulting hp. Null without base data.
		/// </summary>
		public BattleParam CreatePlayerShip(SSvCaptain cap, float costRatio, out float shipHp, SSvRaidBattleParameter raidParam, float coreRate)
		{
			shipHp = 0f;
			SSvCaptainBaseData capBase = DataContext.GetCaptainBaseData(cap.bid);
			if (capBase == null)
			{
				return null;
			}
			BattleParam param = new BattleParam();
			param.unique_id = cap.uid;
			param.cid = capBase.id;
			param.pfb_id = capBase.id;
			param.moveType = MOVE_TYPE.SHIP;
			param.machineName = capBase.ship_name;
			param.pilotName = capBase.cap_name;
			param.title = capBase.title;
			param.limitBreak = cap.limit;
			param.img_cap = capBase.img_c;
			param.shootRange = capBase.attack_range;
			param.shipManaGaugeMax = capBase.mp_max;

			float hp = cap.GetHP() * costRatio;
			float atk = cap.GetAtk() * costRatio;
			if (raidParam != null)
			{
				hp *= raidParam.hp;
				atk *= raidParam.atk;
			}
			hp *= 1f + coreRate;
			SetStatus(param, (int)hp, (int)atk, 0, 0);
			shipHp = param.hp;
			SetShip(param, capBase);
			return param;
		}

		/// <summary>
		/// An enemy: the unit base data of its eneid with the stats, move type and skill of the
		/// EnemyInfo. Null when the base data is missing.
		/// </summary>
		public BattleParam CreateEnemy(EnemyInfo info, bool getArenaData)
		{
			BaseDataInfo baseInfo = new GetBaseData().MakeInfo(info.eneid, info.skill_id > 0 ? info.skill_id : -1, getArenaData);
			SSvUnitBaseData unitBase = (baseInfo != null) ? baseInfo.unit : DataContext.GetUnitBaseData(info.eneid);
			if (unitBase == null)
			{
				return null;
			}
			BattleParam param = new BattleParam();
			param.helperType = HelperType.None;
			SetUnitBase(param, unitBase);
			param.moveType = info.move_type;
			SetStatus(param, info.hp, info.attack, info.defence, info.agility);
			if (info.raidHpMax > 0)
			{
				param.hpMax = info.raidHpMax;
				param.hpMaxStart = info.raidHpMax;
			}
			if (baseInfo != null)
			{
				SetSkill(param.skill_normal, baseInfo.finish, param.jobType, 1);
				if (info.skl_omega > 0)
				{
					SetSkill(param.skill_omega, DataContext.GetSkillFinisherOmegaBaseData(info.skl_omega), param.jobType, 1);
				}
			}
			param.skill_id = (baseInfo != null && baseInfo.finish != null) ? baseInfo.finish.id : 0;
			param.skillAttackRadius = param.skill_normal.atkRange;
			if (baseInfo != null)
			{
				AddUnitAbilities(param, getArenaData ? baseInfo.pvpUnitSkillList : baseInfo.unitSkillList, getArenaData);
			}
			param.autoSkill = info.skill_time;
			param.firstAutoSkill = info.first_skill;
			param.skillNortice = info.skill_notice;
			return param;
		}

		private static void SetUnitBase(BattleParam param, SSvUnitBaseData b)
		{
			param.cid = b.id;
			param.machineName = b.m_name;
			param.pilotName = b.p_nick;
			param.title = b.title;
			param.pfb_id = b.pfb_id1;
			param.jobType = BattleDataUtil.GetJobType(b.role);
			param.moveSpeed = b.mv;
			param.attackSpeed = b.atk_speed;
			param.shotSpeed = b.shot_speed;
			param.shootRange = b.range;
			param.weaponType = (eWeaponType)b.w_attr;
			param.criticalRate = b.critical;
			param.criticalDamageRate = b.critical_rate;
			param.guardRate = b.guard;
			param.guardCutRate = b.cut;
			param.bodyRadius = b.rds_bd;
			param.attackRadius = b.rds_atk_b;
			param.extendAttackRadius = b.rds_atk_f;
			param.damageLowerRate = b.lower;
			param.damageUpperRate = b.upper;
			param.machineSize = b.size;
			param.modelScale = b.scale;
			param.fly = b.fly;
			param.img_pilot = b.img_p;
			param.img_machine = b.img_m;
			param.live2d_pilot = b.live2d;
			// Keys as PowerUpAdptMaker.AdptParam reads them: 0 field, 1 sea, 2 sky, 3 space.
			param.fieldCompatibility[0] = b.adapt_fld;
			param.fieldCompatibility[1] = b.adapt_sea;
			param.fieldCompatibility[2] = b.adapt_sky;
			param.fieldCompatibility[3] = b.adapt_spc;
			SetAttributes(param, b);
		}

		private static void AddUnitAbilities(BattleParam param, System.Collections.Generic.List<SSvSkillUnitBaseData> skills, bool isPVP)
		{
			if (skills == null)
			{
				return;
			}
			foreach (SSvSkillUnitBaseData skill in skills)
			{
				if (skill == null)
				{
					continue;
				}
				AbilityParam ability = AbilityMaker.Create(
					new int[] { skill.cond1_type },
					new float[] { skill.cond1_val },
					new int[] {
						skill.prm1_type, skill.prm2_type, skill.prm3_type, skill.prm4_type, skill.prm5_type,
						skill.prm6_type, skill.prm7_type, skill.prm8_type, skill.prm9_type, skill.prm10_type
					}, new float[] {
						skill.prm1_val, skill.prm2_val, skill.prm3_val, skill.prm4_val, skill.prm5_val,
						skill.prm6_val, skill.prm7_val, skill.prm8_val, skill.prm9_val, skill.prm10_val
					}, "[CreateUnitAbility]", skill.image, skill.id, isPVP);
				if (ability != null)
				{
					param.abilityData.abilityList.Add(ability);
				}
			}
		}

		private static void SetStatus(BattleParam param, int hp, int atk, int def, int agi)
		{
			param.hp = hp;
			param.hpMax = hp;
			param.hpMaxStart = hp;
			param.atk = atk;
			param.def = def;
			param.agi = agi;
		}

		// A finisher row as the skill of its level: its kind (the SKILL_ID bhSkill and the PvP run),
		// name, cost, attribute, colour, effect and parameters.
		private static void SetSkill(SkillParam skill, SSvSkillFinisherBaseData data, JOB_TYPE jobType, int lv)
		{
			if (data == null)
			{
				return;
			}
			skill.id = data.type;
			skill.name = data.name;
			skill.cost = BattleDataUtil.GetManaCost(data.cost, jobType);
			SetSkillRow(skill, data.attr, data.color, data.effect, lv,
				new int[] { data.p1t, data.p2t, data.p3t, data.p4t, data.p5t, data.p6t, data.p7t, data.p8t, data.p9t },
				new float[] { data.p1v, data.p2v, data.p3v, data.p4v, data.p5v, data.p6v, data.p7v, data.p8v, data.p9v },
				new float[] { data.p1u, data.p2u, data.p3u, data.p4u, data.p5u, data.p6u, data.p7u, data.p8u, data.p9u });
		}

		// An arena finisher row likewise, with its PvP range (ip, the cells' bit mask).
		private static void SetSkill(SkillParam skill, SSvSkillFinisherArenaBaseData data, JOB_TYPE jobType, int lv)
		{
			if (data == null)
			{
				return;
			}
			SetSkill(skill, data.SkillConvet(), jobType, lv);
			skill.pvpSkillRangeBit = data.ip;
		}

		// The row's common fields and its parameters (pNt a GameDef SKILL_TYPE_*, as AbilityMaker
		// reads its types; pNv the value at level 1 and pNu more a level, lv 0 read as 1) into the
		// skill's fields.
		private static void SetSkillRow(SkillParam skill, int attr, int color, byte effect, int lv, int[] types, float[] values, float[] ups)
		{
			skill.attr = (eWeaponType)attr;
			skill.color = color;
			skill.effect = effect;
			for (int i = 0; i < types.Length; i++)
			{
				float v = values[i] + ups[i] * (Mathf.Max(lv, 1) - 1);
				switch (types[i])
				{
				case GameDef.SKILL_TYPE_STRENGTH_UP_VAL: skill.atkUpVal = v; break;
				case GameDef.SKILL_TYPE_DEFENCE_UP_VAL: skill.defUpVal = v; break;
				case GameDef.SKILL_TYPE_MOVE_SPEED_VAL: skill.moveSpeedVal = v; break;
				case GameDef.SKILL_TYPE_CRITICAL_UP_VAL: skill.criticalUpVal = v; break;
				case GameDef.SKILL_TYPE_STRENGTH_DOWN_ENEMY_VAL: skill.atkDownEnemyVal = v; break;
				case GameDef.SKILL_TYPE_DEFENCE_DOWN_ENEMY_VAL: skill.defDownEnemyVal = v; break;
				case GameDef.SKILL_TYPE_STRENGTH_PER: skill.atkUpPer = v; break;
				case GameDef.SKILL_TYPE_DEFENCE_PER: skill.defUpPer = v; break;
				case GameDef.SKILL_TYPE_DEF_DAMAGE_PER: skill.defDamagePer = v; break;
				case GameDef.SKILL_TYPE_ATK_LENGTH: skill.atkLength = v; break;
				case GameDef.SKILL_TYPE_ATK_RANGE: skill.atkRange = v; break;
				case GameDef.SKILL_TYPE_BOX_WIDTH: skill.boxWidth = v; break;
				case GameDef.SKILL_TYPE_BOX_HEIGHT: skill.boxHeight = v; break;
				case GameDef.SKILL_TYPE_HEAL_PER: skill.healPer = v; break;
				case GameDef.SKILL_TYPE_HEAL_VAL: skill.healVal = (int)v; break;
				case GameDef.SKILL_TYPE_KNOCK: skill.blowPower = v; break;
				case GameDef.SKILL_TYPE_TIME: skill.activeTime = v; break;
				case GameDef.SKILL_TYPE_CHARGE_TIME: skill.chargeTime = v; break;
				case GameDef.SKILL_TYPE_PROBABILITY: skill.probability = v; break;
				case GameDef.SKILL_TYPE_HIT_UP_VAL: skill.hitUpVal = v; break;
				case GameDef.SKILL_TYPE_AVOID_UP_VAL: skill.avoidUpVal = v; break;
				case GameDef.SKILL_TYPE_MALTI_HIT: skill.flag = Constants.AddAttackFlag(skill.flag, ATTACK_FLAG.MULTIHIT); break;
				case GameDef.SKILL_TYPE_SKILL_DAMAGE_RATE: skill.damageRate = v; break;
				case GameDef.SKILL_TYPE_SKILL_ATTACK_COUNT: skill.attackCount = (int)v; break;
				case GameDef.SKILL_TYPE_INTERVAL: skill.attackInterval = v; break;
				case GameDef.SKILL_TYPE_RANBU_DAMAGE_RATE: skill.ranbuDamageRate = v; break;
				case GameDef.SKILL_TYPE_ATK_SPEED_VAL: skill.atkSpeedVal = v; break;
				}
			}
		}

		/// <summary>
		/// The unit row's attributes (attr1 to attr4, 0: none): their ids, and as the strings the
		/// attribute conditions compare (CondTypeToValue.GetString, BattleParam.IsHaveAttribute).
		/// </summary>
		private static void SetAttributes(BattleParam param, SSvUnitBaseData b)
		{
			int[] attrs = { b.attr1, b.attr2, b.attr3, b.attr4 };
			for (int i = 0; i < attrs.Length; i++)
			{
				param.attributeID[i] = attrs[i];
				param.attribute[i] = attrs[i] != 0 ? attrs[i].ToString() : null;
			}
		}

		/// <summary>
		/// The ship's finisher (the captain row's f_skl_id: its skill_finisher_captain row, or in PvP
		/// its arena row, as GetBaseData.MakeCapInfo finds them) as SetSkill takes a unit's: its kind
		/// (the row's type, the SKILL_ID bhSkill and the PvP run), name and parameters, and the row's
		/// id (skill_id, which CharacterFactory reads for the arena ship's turn); and its cut-in image
		/// (the captain row's one image name, img_c, which the captain's and the ship's cut-in
		/// textures share); and the captain's lines of the ship's mana and damage cut-ins (the captain
		/// row's serif_core, serif_u99, serif_u50 and serif_u25: msg_serif_base rows, as the captain's
		/// cut-in takes skl_serif).
		/// </summary>
		private static void SetShip(BattleParam param, SSvCaptainBaseData capBase)
		{
			param.img_ship = capBase.img_c;
			param.serifCore = GetSerif(capBase.serif_core);
			param.serifFirstDamage = GetSerif(capBase.serif_u99);
			param.serifHalfDamage = GetSerif(capBase.serif_u50);
			param.serifQuarterDamage = GetSerif(capBase.serif_u25);
			CapBaseDataInfo info = new GetBaseData().MakeCapInfo(capBase.id);
			if (info == null)
			{
				return;
			}
			bool isPVP = BattleDataManager.battle != null && BattleDataManager.battle.rule.isPVP;
			if (isPVP && info.pvpFinish != null)
			{
				SSvSkillFinisherCaptainArenaBaseData f = info.pvpFinish;
				SetShipSkill(param, f.id, f.type, f.name, f.attr, f.color,
					new int[] { f.p1t, f.p2t, f.p3t, f.p4t, f.p5t, f.p6t, f.p7t, f.p8t, f.p9t },
					new float[] { f.p1v, f.p2v, f.p3v, f.p4v, f.p5v, f.p6v, f.p7v, f.p8v, f.p9v });
				param.skill_normal.pvpSkillRangeBit = f.ip;
			}
			else if (!isPVP && info.finish != null)
			{
				SSvSkillFinisherCaptainBaseData f = info.finish;
				SetShipSkill(param, f.id, f.type, f.name, f.attr, f.color,
					new int[] { f.p1t, f.p2t, f.p3t, f.p4t, f.p5t, f.p6t, f.p7t, f.p8t, f.p9t },
					new float[] { f.p1v, f.p2v, f.p3v, f.p4v, f.p5v, f.p6v, f.p7v, f.p8v, f.p9v });
			}
		}

		private static string GetSerif(int id)
		{
			SSvMessageSerifBaseData serif = DataContext.GetSayingBaseData(id);
			return serif != null ? serif.say : string.Empty;
		}

		private static void SetShipSkill(BattleParam param, int id, int type, string name, int attr, int color, int[] types, float[] values)
		{
			param.skill_normal.id = type;
			param.skill_normal.name = name;
			SetSkillRow(param.skill_normal, attr, color, 0, 1, types, values, new float[types.Length]);
			param.skill_id = id;
			param.skillAttackRadius = param.skill_normal.atkRange;
		}

		// The unit's mind (the arena's in PvP): its kind (the row's type, as bhMind.ExecMind switches
		// on it), name, detail and parameters (pNt a GameDef SKILL_TYPE_*, as AbilityMaker reads its
		// types; the time is seconds in a quest, the unit's turns in PvP).
		private static void SetMind(MindParam mind, BaseDataInfo info, bool isPVP)
		{
			SSvSkillMindBaseData row = info.mind;
			if (isPVP)
			{
				SSvSkillMindArenaBaseData a = info.pvpMind;
				row = a == null ? null : new SSvSkillMindBaseData {
					type = a.type, name = a.name, detail = a.detail, p1t = a.p1t, p1v = a.p1v, p2t = a.p2t, p2v = a.p2v,
					p3t = a.p3t, p3v = a.p3v, p4t = a.p4t, p4v = a.p4v, p5t = a.p5t, p5v = a.p5v };
			}
			if (row == null)
			{
				mind.name = string.Empty;
				return;
			}
			mind.id = row.type;
			mind.name = row.name;
			mind.detail = row.detail;
			int[] types = { row.p1t, row.p2t, row.p3t, row.p4t, row.p5t };
			float[] values = { row.p1v, row.p2v, row.p3v, row.p4v, row.p5v };
			for (int i = 0; i < types.Length; i++)
			{
				float v = values[i];
				switch (types[i])
				{
				case GameDef.SKILL_TYPE_TIME: mind.activeTime = v; break;
				case GameDef.SKILL_TYPE_ATK_LENGTH_UP_VAL: mind.atkLengthUpVal = (int)v; break;
				case GameDef.SKILL_TYPE_MOVE_SPEED_VAL: mind.moveSpeedVal = v; break;
				case GameDef.SKILL_TYPE_CRITICAL_UP_VAL: mind.criticalUpVal = v; break;
				case GameDef.SKILL_TYPE_STRENGTH_PER: mind.atkUpPer = v; break;
				case GameDef.SKILL_TYPE_DEFENCE_PER: mind.defUpPer = v; break;
				case GameDef.SKILL_TYPE_DEF_DAMAGE_PER: mind.defDamagePer = v; break;
				case GameDef.SKILL_TYPE_ATK_SPEED_PER: mind.atkSpeedPer = v; break;
				case GameDef.SKILL_TYPE_ATK_SPEED_VAL: mind.atkSpeedVal = v; break;
				case GameDef.SKILL_TYPE_ATK_LENGTH: mind.length = v; break;
				case GameDef.SKILL_TYPE_ATK_RANGE: mind.range = v; break;
				case GameDef.SKILL_TYPE_HEAL_PER: mind.healPer = v; break;
				case GameDef.SKILL_TYPE_HEAL_VAL: mind.healVal = (int)v; break;
				case GameDef.SKILL_TYPE_REGENERATE_PER: mind.regeneratePer = v; break;
				case GameDef.SKILL_TYPE_REGENERATE_VAL: mind.regenerateVal = (int)v; break;
				case GameDef.SKILL_TYPE_INTERVAL: mind.regenerateInterval = v; break;
				case GameDef.SKILL_TYPE_SHIP_HEAL_PER: mind.healShipPer = v; break;
				case GameDef.SKILL_TYPE_SHIP_HEAL_VAL: mind.healShipVal = (int)v; break;
				case GameDef.SKILL_TYPE_PARALYZE_RESIST: mind.paralyzeResistRate = v; break;
				case GameDef.SKILL_TYPE_POISON_RESIST: mind.poisonResistRate = v; break;
				case GameDef.SKILL_TYPE_SPARK_RESIST: mind.sparkResistRate = v; break;
				case GameDef.SKILL_TYPE_BLIND_RESIST: mind.blindResistRate = v; break;
				case GameDef.SKILL_TYPE_SLOW_RESIST: mind.slowResistRate = v; break;
				case GameDef.SKILL_TYPE_SKILL_BAN_RESIST: mind.skillBanResistRate = v; break;
				case GameDef.SKILL_TYPE_MIND_BAN_RESIST: mind.mindBanResistRate = v; break;
				case GameDef.SKILL_TYPE_ALL_RESIST: mind.allResistRate = v; break;
				case GameDef.SKILL_TYPE_HIT_UP_VAL: mind.hitUpVal = v; break;
				case GameDef.SKILL_TYPE_AVOID_UP_VAL: mind.avoidUpVal = v; break;
				case GameDef.SKILL_TYPE_ATTACK_MOTION_SPEED: mind.atkMotionSpeed = v; break;
				case GameDef.SKILL_TYPE_GET_MANA_OWN: mind.getManaOwn = (int)v; break;
				case GameDef.SKILL_TYPE_GET_MANA_ALL: mind.getManaAll = (int)v; break;
				case GameDef.SKILL_TYPE_INVISIBLE: mind.invisible = v == (int)eFlag.Yes; break;
				case GameDef.SKILL_TYPE_MALTI_HIT: mind.multiHit = v == (int)eFlag.Yes; break;
				case GameDef.SKILL_TYPE_BARRIER_VOID: mind.barrierVoid = v == (int)eFlag.Yes; break;
				case GameDef.SKILL_TYPE_PROVOKE: mind.provoke = v == (int)eFlag.Yes; break;
				case GameDef.SKILL_TYPE_DROP_MANA_ALL: mind.dropManaAll = v == (int)eFlag.Yes; break;
				case GameDef.SKILL_TYPE_STATUS_RECOVER: mind.statusRecover = v == (int)eFlag.Yes; break;
				case GameDef.SKILL_TYPE_PARALYZE_RECOVER: mind.paralyzeRecover = v == (int)eFlag.Yes; break;
				case GameDef.SKILL_TYPE_POISON_RECOVER: mind.poisonRecover = v == (int)eFlag.Yes; break;
				case GameDef.SKILL_TYPE_BLIND_RECOVER: mind.blindRecover = v == (int)eFlag.Yes; break;
				case GameDef.SKILL_TYPE_SLOW_RECOVER: mind.slowRecover = v == (int)eFlag.Yes; break;
				case GameDef.SKILL_TYPE_SKILL_BAN_RECOVER: mind.skillBanRecover = v == (int)eFlag.Yes; break;
				case GameDef.SKILL_TYPE_MIND_BAN_RECOVER: mind.mindBanRecover = v == (int)eFlag.Yes; break;
				}
			}
		}
	}
}
