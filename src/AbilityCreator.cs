/*
 * Builds the leader ability from the leader unit's pilot chip and the captain (ship) ability from
 * the captain's master data, storing each as an AbilityInfo. The Create methods have to run first,
 * because the Add methods and cut-in checks do nothing, or return false, while the matching field
 * is still null. AddLeaderAbility and AddCapAbility give each chosen character its own
 * AbilityParam built from the stored one, sometimes with a rewritten condition ID. The Send
 * methods later trigger battle-start or per-wave parameter boosts and heals on live, active player
 * characters.
 */
using Battle;
using Battle.UI;
using System;
using System.Collections.Generic;
using UnityEngine;

public class AbilityCreator
{
	/// <summary>
	/// Pairs a built AbilityParam with the name and detail text shown for it; for leader skills,
	/// detail holds the master row's detail key.
	/// </summary>
	public class AbilityInfo
	{
		public AbilityParam abParam;

		public string name;

		public string detail;

		public AbilityInfo(AbilityParam abp, string name, string detail)
		{
			abParam = abp;
			this.name = name;
			this.detail = detail;
		}
	}

	/// <summary>
	/// Stays null until CreateLeaderAbilityParam accepts a skill for the current quest or PvP mode;
	/// any failed lookup or mode check leaves it unchanged.
	/// </summary>
	private AbilityInfo leaderAbility;

	/// <summary>
	/// Set by CreateCapAbilityParam whenever captain skill data is found; unlike the leader
	/// ability, no quest-mode check gates it.
	/// </summary>
	private AbilityInfo capAbility;

	public AbilityInfo LeaderAbility
	{
		get
		{
			return leaderAbility;
		}
	}

	public AbilityInfo CapAbility
	{
		get
		{
			return capAbility;
		}
	}

	/// <summary>
	/// The leader is lUnit if one is given, otherwise the first non-null unit at posi 1. The method
	/// then walks pilot chip, then leader skill master data, and returns silently on a zero chip id
	/// or any missing record.
	/// </summary>
	public void CreateLeaderAbility(SSvUnit[] unitList, SSvUnit lUnit = null, bool isPVP = false)
	{
		if (unitList == null)
		{
			return;
		}
		SSvUnit leaderUnit = lUnit;
		if (leaderUnit == null)
		{
			foreach (SSvUnit unit in unitList)
			{
				if (unit != null && unit.posi == 1)
				{
					leaderUnit = unit;
					break;
				}
			}
		}
		if (leaderUnit == null)
		{
			return;
		}
		if (leaderUnit.p_chip_bid == 0)
		{
			return;
		}
		SSvPilotChipBaseData pilotChipBaseData = DataContext.GetPilotChipBaseData(leaderUnit.p_chip_bid);
		if (pilotChipBaseData == null)
		{
			return;
		}
		SSvSkillLeaderBaseData skillLeaderBaseData = DataContext.GetSkillLeaderBaseData(pilotChipBaseData.l_skill_id);
		if (skillLeaderBaseData == null)
		{
			return;
		}
		CreateLeaderAbilityParam(skillLeaderBaseData, isPVP);
	}

	/// <summary>
	/// Recipients depend on the converted skill id. Zero means leader-only: just the first non-ship
	/// unit at posi 1 gets the ability, and the loop stops there. An others-skill goes to every
	/// non-ship unit not at posi 1. Otherwise every unit gets a copy carrying the converted
	/// condition ID, and AddAbility still skips ships and map chips.
	/// </summary>
	public void AddLeaderAbility(List<CharaBehavior> cbList)
	{
		if (leaderAbility == null)
		{
			return;
		}
		int convertSkillId = AbilityManager.GetConvertSkillId(leaderAbility.abParam.conditionID);
		bool isLeaderOnly = convertSkillId == 0;
		bool isOthersSkill = AbilityManager.IsOthersSkill(leaderAbility.abParam.conditionID);
		foreach (CharaBehavior cb in cbList)
		{
			if (isLeaderOnly)
			{
				if (cb._battleParamInfo.posi == 1 && cb._battleParamInfo.moveType != MOVE_TYPE.SHIP)
				{
					AddAbility(cb, leaderAbility.abParam);
					break;
				}
			}
			else if (isOthersSkill)
			{
				if (cb._battleParamInfo.posi != 1 && cb._battleParamInfo.moveType != MOVE_TYPE.SHIP)
				{
					AddAbility(cb, leaderAbility.abParam);
				}
			}
			else
			{
				AddAbility(cb, leaderAbility.abParam, convertSkillId);
			}
		}
	}

	/// <summary>
	/// Uses skl_id by default and switches to skl_id2 only when that id is positive and the captain
	/// is level 10. For example, a level 9 captain keeps skl_id even if skl_id2 is set. If the
	/// chosen lookup returns null, nothing is built.
	/// </summary>
	public void CreateCapAbility(SSvCaptain captain)
	{
		if (captain == null)
		{
			return;
		}
		SSvCaptainBaseData captainBaseData = DataContext.GetCaptainBaseData(captain.bid);
		if (captainBaseData == null)
		{
			return;
		}
		SSvSkillCaptainBaseData skillCaptainBaseData = DataContext.GetSkillCaptainBaseData(captainBaseData.skl_id);
		if (captainBaseData.skl_id2 > 0 && captain.lv == 10)
		{
			skillCaptainBaseData = DataContext.GetSkillCaptainBaseData(captainBaseData.skl_id2);
		}
		if (skillCaptainBaseData != null)
		{
			CreateCapAbilityParam(skillCaptainBaseData);
		}
	}

	/// <summary>
	/// Condition IDs 62, 58 and 69 act directly instead of adding ability entries. 62 caps the
	/// ship's mana gauge max at skillTime (max 100 with skillTime 80 gives 80). 58 adds manaGetRate
	/// to the ship's almighty mana rate. 69 adds treasureUpPer as a battle bonus, and 61 does
	/// nothing here.
	/// </summary>
	public void AddCapAbility(CharaBehavior capBh, List<CharaBehavior> unitCbList, BattleShip.BattleShipRecover shipRecover)
	{
		if (capAbility == null)
		{
			return;
		}
		AbilityParam abParam = capAbility.abParam;
		switch (abParam.conditionID)
		{
		case 62:
			if (capBh != null)
			{
				capBh._battleParamInfo.shipManaGaugeMax = Mathf.Min(capBh._battleParamInfo.shipManaGaugeMax, abParam.skillTime);
			}
			break;
		case 58:
			capBh._battleParamInfo.almightyManaGetRate += abParam.manaGetRate;
			break;
		case 69:
			BattleManager.Get().AddBonus(abParam.treasureUpPer);
			break;
		default:
		{
			// Tries the ship-specific conversion first, then the general one, and finally falls
			// back to the raw condition ID. Each unit in unitCbList then receives its own copy
			// under that id.
			int skillId = AbilityManager.GetConvertSkillId(capAbility.abParam.conditionID, isShip: true);
			if (skillId == 0)
			{
				skillId = AbilityManager.GetConvertSkillId(capAbility.abParam.conditionID);
			}
			if (skillId == 0)
			{
				skillId = capAbility.abParam.conditionID;
			}
			if (skillId != 0)
			{
				foreach (CharaBehavior unitCb in unitCbList)
				{
					AddAbility(unitCb, abParam, skillId);
				}
			}
			break;
		}
		case 61:
			break;
		}
	}

	/// <summary>
	/// Runs each live, active player's wave-start ability effects, then applies the wave heals.
	/// heal restores that character, healWeak restores the player character FindChara reports as
	/// weakest, and healAll restores every character in the list. Each heal also resets the healed
	/// character's wave status.
	/// </summary>
	public void SendParamUpWaveBonus()
	{
		if (capAbility == null)
		{
			return;
		}
		List<CharaBehavior> list = CharaManager.Search(SearchTag.PlayerCharaAliveActive).Copy();
		foreach (CharaBehavior item in list)
		{
			if (item._battleParamInfo == null)
			{
				return;
			}
			if (item._battleParamInfo.abilityData == null)
			{
				return;
			}
			item._battleParamInfo.abilityData.ExecParamAddWave();
			item._battleParamInfo.abilityData.ExecParamUpBossWave();
			item._battleParamInfo.abilityData.ExecParamUpSpecificStage();
			item._battleParamInfo.abilityData.ExecRegistUpBossWave();
			item._battleParamInfo.abilityData.ExecParamUpSpecificField();
			PlayerManager.HealInfo healInfo = item._battleParamInfo.AbilityExecWaveHeal();
			if (healInfo.heal > 0f)
			{
				item._attackInfo.HealPer(healInfo.heal);
				item._charaStatus.ResetWaveStatus();
			}
			if (healInfo.healWeak > 0f)
			{
				CharaBehavior weakChara = FindChara.GetWeakChara(eCharaType.PLAYER);
				weakChara._attackInfo.HealPer(healInfo.healWeak);
				weakChara._charaStatus.ResetWaveStatus();
			}
			if (healInfo.healAll > 0f)
			{
				foreach (CharaBehavior item2 in list)
				{
					item2._attackInfo.HealPer(healInfo.healAll);
					item2._charaStatus.ResetWaveStatus();
				}
			}
		}
	}

	/// <summary>
	/// Applies only the boss-wave parameter and resistance boosts; unlike the wave bonus, it does
	/// not require a captain ability.
	/// </summary>
	public void SendParamStartUpBonus()
	{
		List<CharaBehavior> list = CharaManager.Search(SearchTag.PlayerCharaAliveActive).Copy();
		foreach (CharaBehavior item in list)
		{
			if (item._battleParamInfo == null)
			{
				return;
			}
			if (item._battleParamInfo.abilityData == null)
			{
				return;
			}
			item._battleParamInfo.abilityData.ExecParamUpBossWave();
			item._battleParamInfo.abilityData.ExecRegistUpBossWave();
		}
	}

	/// <summary>
	/// True when the captain ability's condition ID is in AbilityManager.shipStartList; false when
	/// there is no captain ability.
	/// </summary>
	public bool SendStartCutin()
	{
		if (CapAbility == null)
		{
			return false;
		}
		return AbilityManager.shipStartList.Contains(CapAbility.abParam.conditionID);
	}

	/// <summary>
	/// Only condition IDs 7, 13 and 10 give a wave cut-in. For those IDs the method also re-runs
	/// the boss-wave, field, stage and resistance boosts on every live, active player before
	/// returning true.
	/// </summary>
	public bool SendWaveCaptainCutin()
	{
		if (capAbility == null)
		{
			return false;
		}
		if (capAbility.abParam.conditionID == 7 || capAbility.abParam.conditionID == 13 || capAbility.abParam.conditionID == 10)
		{
			CharaManager.Search(SearchTag.PlayerCharaAliveActive).SafeForEach(delegate(CharaBehavior ch)
			{
				if (ch._battleParamInfo == null)
				{
					return;
				}
				if (ch._battleParamInfo.abilityData == null)
				{
					return;
				}
				ch._battleParamInfo.abilityData.ExecParamUpBossWave();
				ch._battleParamInfo.abilityData.ExecParamUpSpecificField();
				ch._battleParamInfo.abilityData.ExecParamUpSpecificStage();
				ch._battleParamInfo.abilityData.ExecRegistUpBossWave();
			});
			return true;
		}
		return false;
	}

	/// <summary>
	/// Passes the master row's single condition and five parameter slots to AbilityMaker.Create,
	/// along with the leader base label and icon. If activatedAll is 1, the per-mode flags are
	/// bypassed and only LeaderAbilityAvailable must pass. Otherwise PvP checks the flag for the vs
	/// type (SEIHA_QUEST, MULTI, else arena), and PvE checks availability and then the flag for the
	/// quest type number.
	/// </summary>
	private void CreateLeaderAbilityParam(SSvSkillLeaderBaseData leaderBaseData, bool isPVP)
	{
		string nameKey = leaderBaseData.detail;
		string executerNum = "[setLeaderSkillBase]";
		AbilityParam abilityParam = BattleData.AbilityMaker.Create(new int[1]
		{
			leaderBaseData.cond1_type
		}, new float[1]
		{
			leaderBaseData.cond1_val
		}, new int[5]
		{
			leaderBaseData.param1_type,
			leaderBaseData.param2_type,
			leaderBaseData.param3_type,
			leaderBaseData.param4_type,
			leaderBaseData.param5_type
		}, new float[5]
		{
			leaderBaseData.param1_val,
			leaderBaseData.param2_val,
			leaderBaseData.param3_val,
			leaderBaseData.param4_val,
			leaderBaseData.param5_val
		}, executerNum, leaderBaseData.icon_image, leaderBaseData.leader_skill_id, isPVP);
		abilityParam.skillType = StatusMessage.eSkillType.Leader;
		if (abilityParam.activatedAll == 1)
		{
			if (LeaderAbilityAvailable(BattleDataManager.quest_base.type))
			{
				leaderAbility = new AbilityInfo(abilityParam, leaderBaseData.leader_skill_name, nameKey);
			}
			return;
		}
		if (BattleDataManager.battle.rule.isPVP)
		{
			if (BattleDataManager.vs_data.vs_type == VsDataManager.VSType.SEIHA_QUEST)
			{
				if (abilityParam.ActivatedSeihaVs != 1)
				{
					return;
				}
			}
			else if (BattleDataManager.vs_data.vs_type == VsDataManager.VSType.MULTI)
			{
				if (abilityParam.activatedMulti != 1)
				{
					return;
				}
			}
			else if (abilityParam.activatedArena != 1)
			{
				return;
			}
		}
		else
		{
			// Types 12, 4, 16, 14 and 15 all use activatedEvent. A quest type not listed here
			// passes with no flag check once LeaderAbilityAvailable allows it.
			int type = BattleDataManager.quest_base.type;
			if (!LeaderAbilityAvailable(BattleDataManager.quest_base.type))
			{
				return;
			}
			if (type == 1 && abilityParam.activatedStory != 1)
			{
				return;
			}
			if (type == 2 && abilityParam.activatedChallenge != 1)
			{
				return;
			}
			if (type == 3 && abilityParam.activatedChara != 1)
			{
				return;
			}
			if (type == 13 && abilityParam.activatedSeiha != 1)
			{
				return;
			}
			if (type == 12 && abilityParam.activatedEvent != 1)
			{
				return;
			}
			if (type == 4 && abilityParam.activatedEvent != 1)
			{
				return;
			}
			if (type == 16 && abilityParam.activatedEvent != 1)
			{
				return;
			}
			if (type == 14 && abilityParam.activatedEvent != 1)
			{
				return;
			}
			if (type == 15 && abilityParam.activatedEvent != 1)
			{
				return;
			}
		}
		leaderAbility = new AbilityInfo(abilityParam, leaderBaseData.leader_skill_name, nameKey);
	}

	/// <summary>
	/// Builds the ship ability the same way as the leader skill, but with the ship base label, no
	/// icon and no mode checks. It overwrites any earlier captain ability.
	/// </summary>
	private void CreateCapAbilityParam(SSvSkillCaptainBaseData capBaseData)
	{
		string name = capBaseData.name;
		string detail = capBaseData.detail;
		string executerNum = "[setShipSkillBase]";
		AbilityParam abilityParam = BattleData.AbilityMaker.Create(new int[1]
		{
			capBaseData.cond1_type
		}, new float[1]
		{
			capBaseData.cond1_val
		}, new int[5]
		{
			capBaseData.prm1_type,
			capBaseData.prm2_type,
			capBaseData.prm3_type,
			capBaseData.prm4_type,
			capBaseData.prm5_type
		}, new float[5]
		{
			capBaseData.prm1_val,
			capBaseData.prm2_val,
			capBaseData.prm3_val,
			capBaseData.prm4_val,
			capBaseData.prm5_val
		}, executerNum, string.Empty, capBaseData.id);
		abilityParam.skillType = StatusMessage.eSkillType.Ship;
		capAbility = new AbilityInfo(abilityParam, name, detail);
	}

	/// <summary>
	/// Ignores map chips, ships and a null param. Each recipient gets a new AbilityParam
	/// constructed from ab, and the condition ID change and ship reset are applied to that new
	/// object; a newConID of -1 keeps the original condition ID.
	/// </summary>
	private void AddAbility(CharaBehavior cb, AbilityParam ab, int newConID = -1, bool isShip = false)
	{
		if (cb._battleParamInfo.moveType == MOVE_TYPE.MAP_CHIP)
		{
			return;
		}
		if (cb._battleParamInfo.moveType == MOVE_TYPE.SHIP)
		{
			return;
		}
		if (ab == null)
		{
			return;
		}
		AbilityParam abilityParam = new AbilityParam(ab);
		if (newConID != -1)
		{
			abilityParam.conditionID = newConID;
		}
		if (isShip)
		{
			abilityParam.InitNoUseShipParam();
		}
		cb._battleParamInfo.abilityData.abilityList.Add(abilityParam);
	}

	/// <summary>
	/// Returns true for the listed story, challenge, character, seiha, youbi, kourin and bonus
	/// quest types, or for any PvP battle; every other quest type disables leader skills.
	/// </summary>
	private bool LeaderAbilityAvailable(int questType)
	{
		if (BattleDataManager.quest_base.type == GameDef.QUEST_TYPE_STORY)
		{
			return true;
		}
		if (BattleDataManager.quest_base.type == GameDef.QUEST_TYPE_CHALLENGE)
		{
			return true;
		}
		if (BattleDataManager.quest_base.type == GameDef.QUEST_TYPE_CHARACTER)
		{
			return true;
		}
		if (BattleDataManager.quest_base.type == GameDef.QUEST_TYPE_SEIHA)
		{
			return true;
		}
		if (BattleDataManager.quest_base.type == GameDef.QUEST_TYPE_YOUBI)
		{
			return true;
		}
		if (BattleDataManager.quest_base.type == GameDef.QUEST_TYPE_KOURIN)
		{
			return true;
		}
		if (BattleDataManager.quest_base.type == GameDef.QUEST_TYPE_KOURIN_BONUS)
		{
			return true;
		}
		if (BattleDataManager.quest_base.type == GameDef.QUEST_TYPE_TOUHA_BONUS)
		{
			return true;
		}
		if (BattleDataManager.quest_base.type == GameDef.QUEST_TYPE_RAID_BONUS)
		{
			return true;
		}
		if (BattleDataManager.battle.rule.isPVP)
		{
			return true;
		}
		return false;
	}
}
