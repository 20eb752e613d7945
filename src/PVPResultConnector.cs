using System;
using System.Collections.Generic;
using Newtonsoft.Json;

/// <summary>
/// Sends the result of a PvP battle (PVPBattleManager) and keeps the server's answer for the
/// result screens (PVPResult, PanelResultManager): seiha and normal quests send the battle's
/// counts as the quest battle does (BattleManager); arena matches send each side's units with
/// their kills and the record of each unit's defeat, gathered through SetLogInfo.
/// </summary>
public class PVPResultConnector : ConnectBase
{
	/// <summary>
	/// The server's answer; null until it has come.
	/// </summary>
	public ServerWebResponse res { get; private set; }

	/// <summary>
	/// True when the arena's ranking tally time has ended (PVPResult then shows its message in place
	/// of the points); an answer, won or lost, leaves it false.
	/// </summary>
	public bool aggregateTimeEnd { get; private set; }

	public ServerWebResponse Response { get { return res; } }

	public bool IsSuccess { get; private set; }

	public bool IsPlayerRankUp { get; private set; }

	/// <summary>
	/// The result sent (1 won, 0 lost), kept for vs_data.resultType when the answer comes.
	/// </summary>
	private int sentResult;

	/// <summary>
	/// The record of each defeated unit, by its unique id.
	/// </summary>
	private Dictionary<long, SSvArenaDefeatInfo> defeatList = new Dictionary<long, SSvArenaDefeatInfo>();

	/// <summary>
	/// Kills made by each unit, by its unique id.
	/// </summary>
	private Dictionary<long, int> killCount = new Dictionary<long, int>();

	/// <summary>
	/// Records the defeat of cb on the given turn: the damage of the last blow, the attacker's
	/// unique id (0 for poison and the like), the kind of attack and its skill id.
	/// </summary>
	public void SetLogInfo(int turn, CharaBehavior cb, int damage, long uid, int type, int id)
	{
		long defUid = cb._battleParamInfo.unique_id;
		if (defeatList.ContainsKey(defUid))
		{
			return;
		}
		SSvArenaDefeatInfo info = new SSvArenaDefeatInfo();
		info.turn = turn;
		info.def_uid = defUid;
		info.def_dmg = damage;
		info.atk_uid = uid;
		info.atk_type = type;
		info.atk_id = id;
		defeatList.Add(defUid, info);
		if (uid != 0L)
		{
			int count;
			killCount.TryGetValue(uid, out count);
			killCount[uid] = count + 1;
		}
	}

	#region quest

	public bool RequestQuestMatchResult(int rslt)
	{
		sentResult = rslt;
		MissionDataManager m = MissionDataManager.Inst;
		return Request(GameQuestVsResultRequest.Create(BattleDataManager.pt, BattleDataManager.quest_id, rslt,
			PVPBattleManager.Inst._continueCount, PVPWaveManager.Inst.CurrentWave, m.MaximumDamage,
			m.SkillCountAttacker, m.SkillCountShooter, m.SkillCountDefender, m.SkillCountBrvs, m.SkillCountCnns,
			m.SkillHitCount, m.MindCount, m.KilledEnemyCount, m.UnitAttribute, m.CriticalCount,
			(int)PVPBattleManager.Inst.BattleTime, m.SkillFinishedType, m.DeadCount > 0 ? 0 : 1,
			m.ParalysisCount, m.PoisonCount, m.BlindCount, m.SlowCount,
			m.ParalysisRecoverCount, m.PoisonRecoverCount, m.BlindRecoverCount, m.SlowRecoverCount,
			m.AreaSkillKilled, m.GuardCounter, m.AvoidCounter, m.UsedSpeedMode, m.UsedAutoPlay,
			m.SPDead > 0 ? 0 : 1, m.SPKillEnemyCount),
			callbackQuest, true, errmsgHandler, errmsgHandlerFatal, true, isRetryFunc);
	}

	public bool RequestArenaSeihaResult(int rslt)
	{
		sentResult = rslt;
		MissionDataManager m = MissionDataManager.Inst;
		return Request(GameQuestArenaSeihaResultRequest.Create(BattleDataManager.pt, BattleDataManager.quest_id, rslt,
			PVPWaveManager.Inst.CurrentWave, m.MaximumDamage,
			m.SkillCountAttacker, m.SkillCountShooter, m.SkillCountDefender, m.SkillCountBrvs, m.SkillCountCnns,
			m.MindCount, 0, m.ShipRecoveryCount, m.KilledEnemyCount, m.UnitAttribute, m.KilledEnemyShipCount, new int[0],
			m.CriticalCount, m.SkillFinishedType, m.DeadCount > 0 ? 0 : 1, m.ShipAttackedCount > 0 ? 0 : 1, m.ChainCombo,
			m.ParalysisCount, m.PoisonCount, m.BlindCount, m.SlowCount,
			m.ParalysisRecoverCount, m.PoisonRecoverCount, m.BlindRecoverCount, m.SlowRecoverCount,
			m.AreaSkillKilled, m.GuardCounter, m.AvoidCounter, m.UsedSpeedMode, m.UsedAutoPlay),
			callbackQuest, true, errmsgHandler, errmsgHandlerFatal, true, isRetryFunc);
	}

	/// <summary>
	/// Multi battle: the enemy fought (MultiBattleData), the party's counts, the damage dealt to a
	/// boss, and the helper.
	/// </summary>
	public bool RequestMultiResult(int rslt)
	{
		MissionDataManager m = MissionDataManager.Inst;
		VsDataManager vs = BattleDataManager.vs_data;
		MultiBattleInfo.MultiBattleData data = vs.multiBattleData;
		int assistUid = 0;
		if (vs.MultiAssist != null && vs.MultiAssist.Length > 0 && vs.MultiAssist[0] != null && vs.MultiAssist[0].assist_user != null)
		{
			assistUid = vs.MultiAssist[0].assist_user.user_id;
		}
		return Request(GameMultiBattleResultRequest.Create(
			data != null ? data.enemyType : 0, data != null ? data.uniqId : 0L,
			data != null ? data.posX : 0, data != null ? data.posY : 0, data != null ? data.partyId : 0,
			rslt, m.UsedAutoPlay, PVPWaveManager.Inst.CurrentWave, m.KilledEnemyCount, m.DeadCount,
			m.CriticalCount, m.GuardCounter, m.AvoidCounter, PVPDataRecord.BossDamage,
			m.MaximumDamage, m.SkillCountAttacker, m.SkillCountShooter, m.MindCount, 0,
			0, 0, 0, 0, 0,
			assistUid, PVPDataRecord.AssistDamage),
			callbackQuest, true, errmsgHandler, errmsgHandlerFatal, true, isRetryFunc);
	}

	#endregion

	#region arena

	/// <summary>
	/// Arena match result (rslt 1 win, 2 lose) to the endpoint of the match kind.
	/// </summary>
	public bool RequestArenaMatchResult(VsDataManager.VSType vsType, int rslt)
	{
		VsDataManager vs = BattleDataManager.vs_data;
		SideLog a = new SideLog(this, vs.MyParty != null ? vs.MyParty.unit : null, null, vs.MyParty != null ? vs.MyParty.cap : null);
		SSvUnit enemyGuardian;
		vs.guardianUnit.TryGetValue(0, out enemyGuardian);
		SSvUnit[] enemyUnits;
		vs.enemyUnitDir.TryGetValue(0, out enemyUnits);
		SideLog d = new SideLog(this, enemyUnits, enemyGuardian, vs.enemyBattleShip);
		int userId = (int)vs.enemyUserID;

		ServerWebRequestFunctions req;
		switch (vsType)
		{
		case VsDataManager.VSType.REVENGE:
			req = GameArenaRevengeResultRequest.Create(userId, vs.logID, rslt,
				a.uid[0], a.uid[1], a.uid[2], a.uid[3], a.uid[4], a.guardianUid, a.captainUid,
				a.kill[0], a.kill[1], a.kill[2], a.kill[3], a.kill[4], a.guardianKill, a.captainKill,
				d.uid[0], d.uid[1], d.uid[2], d.uid[3], d.uid[4], d.guardianUid, d.captainUid,
				d.kill[0], d.kill[1], d.kill[2], d.kill[3], d.kill[4], d.guardianKill, d.captainKill,
				a.defeat[0], a.defeat[1], a.defeat[2], a.defeat[3], a.defeat[4],
				d.defeat[0], d.defeat[1], d.defeat[2], d.defeat[3], d.defeat[4]);
			break;
		case VsDataManager.VSType.RIVAL:
			req = GameArenaRivalResultRequest.Create(userId, rslt,
				a.uid[0], a.uid[1], a.uid[2], a.uid[3], a.uid[4], a.guardianUid, a.captainUid,
				a.kill[0], a.kill[1], a.kill[2], a.kill[3], a.kill[4], a.guardianKill, a.captainKill);
			break;
		case VsDataManager.VSType.GUILD:
			req = GameGuildArenaMatchResultRequest.Create(userId, vs.logID, rslt,
				a.uid[0], a.uid[1], a.uid[2], a.uid[3], a.uid[4], a.guardianUid, a.captainUid,
				a.kill[0], a.kill[1], a.kill[2], a.kill[3], a.kill[4], a.guardianKill, a.captainKill,
				d.uid[0], d.uid[1], d.uid[2], d.uid[3], d.uid[4], d.guardianUid, d.captainUid,
				d.kill[0], d.kill[1], d.kill[2], d.kill[3], d.kill[4], d.guardianKill, d.captainKill,
				a.defeat[0], a.defeat[1], a.defeat[2], a.defeat[3], a.defeat[4],
				d.defeat[0], d.defeat[1], d.defeat[2], d.defeat[3], d.defeat[4]);
			break;
		default:
			req = GameArenaMatchResultRequest.Create(userId, vs.logID, rslt,
				a.uid[0], a.uid[1], a.uid[2], a.uid[3], a.uid[4], a.guardianUid, a.captainUid,
				a.kill[0], a.kill[1], a.kill[2], a.kill[3], a.kill[4], a.guardianKill, a.captainKill,
				d.uid[0], d.uid[1], d.uid[2], d.uid[3], d.uid[4], d.guardianUid, d.captainUid,
				d.kill[0], d.kill[1], d.kill[2], d.kill[3], d.kill[4], d.guardianKill, d.captainKill,
				a.defeat[0], a.defeat[1], a.defeat[2], a.defeat[3], a.defeat[4],
				d.defeat[0], d.defeat[1], d.defeat[2], d.defeat[3], d.defeat[4]);
			break;
		}
		return Request(req, callbackArena, true, errmsgHandler, errmsgHandlerFatal, true, isRetryFunc);
	}

	/// <summary>
	/// One side's five units (in party order), guardian and captain: their unique ids, their
	/// kills, and each unit's defeat record as JSON (empty when it was not defeated).
	/// </summary>
	private class SideLog
	{
		public long[] uid = new long[5];
		public int[] kill = new int[5];
		public string[] defeat = new string[5];
		public long guardianUid;
		public int guardianKill;
		public long captainUid;
		public int captainKill;

		public SideLog(PVPResultConnector owner, SSvUnit[] units, SSvUnit guardian, SSvCaptain captain)
		{
			for (int i = 0; i < uid.Length; i++)
			{
				defeat[i] = string.Empty;
				if (units == null || i >= units.Length || units[i] == null)
				{
					continue;
				}
				uid[i] = units[i].uid;
				kill[i] = owner.KillsOf(uid[i]);
				SSvArenaDefeatInfo info;
				if (owner.defeatList.TryGetValue(uid[i], out info))
				{
					defeat[i] = JsonConvert.SerializeObject(info);
				}
			}
			if (guardian != null)
			{
				guardianUid = guardian.uid;
				guardianKill = owner.KillsOf(guardianUid);
			}
			if (captain != null)
			{
				captainUid = captain.uid;
				captainKill = owner.KillsOf(captainUid);
			}
		}
	}

	private int KillsOf(long uid)
	{
		int count;
		return uid != 0L && killCount.TryGetValue(uid, out count) ? count : 0;
	}

	#endregion

	#region callbacks

	void callbackQuest(bool success, ServerWebResponse response)
	{
		IsSuccess = success;
		MissionDataManager.Inst.ResetAllCache();
		if (success)
		{
			res = response;
			// ReturnMenuMain hands the reply on to the screen the battle returns to, a won one (1) with
			// its first clear.
			BattleDataManager.vs_data.resultResponse = response;
			BattleDataManager.vs_data.resultType = sentResult;
			int beforeExp = 0;
			int afterExp = 0;
			GameQuestVsResultResponse vsRes = response as GameQuestVsResultResponse;
			GameQuestArenaSeihaResultResponse seihaRes = response as GameQuestArenaSeihaResultResponse;
			if (vsRes != null)
			{
				beforeExp = vsRes.before_exp;
				afterExp = vsRes.after_exp;
			}
			else if (seihaRes != null)
			{
				beforeExp = seihaRes.before_exp;
				afterExp = seihaRes.after_exp;
			}
			else
			{
				return;
			}
			// As the quest result: the player's rank went up when the level from the exp changed.
			if (UserInfo.Inst.GetUserLvFromExp(beforeExp) != UserInfo.Inst.GetUserLvFromExp(afterExp))
			{
				IsPlayerRankUp = true;
			}
		}
		else
		{
			errorDialog(response);
		}
	}

	void callbackArena(bool success, ServerWebResponse response)
	{
		IsSuccess = success;
		if (success)
		{
			res = response;
		}
		else
		{
			errorDialog(response);
		}
	}

	bool isRetryFunc(ServerWebResponse response)
	{
		// As the quest result: a result registration error is not retried.
		return (response != null && response.state != ServerWebResponse.STATE.RESULT_ERROR);
	}

	bool errmsgHandler(ServerWebResponse response)
	{
		return true;
	}

	bool errmsgHandlerFatal(ServerWebResponse response)
	{
		return true;
	}

	void errorDialog(ServerWebResponse response)
	{
		if (response == null)
		{
			return;
		}
		CommonDialog.ClosePeekDialog();
		NetworkExceptionDialog.Request(NetworkExceptionDialog.CALLER_ID.WEBACCESS_FATAL, response.exception, null);
	}

	#endregion
}
