using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Data of a versus (PvP-style) battle, built from what the server sent for it: the player's
/// party, the enemy's party or waves of enemy teams, the quest data the battle is played as, and
/// what the result screens need afterwards. BattleDataManager.VsPlay makes one per battle.
/// </summary>
public class VsDataManager
{
	/// <summary>
	/// Kind of versus battle.
	/// </summary>
	public enum VSType
	{
		BATTLE,			// 対人戦（通常）
		REVENGE,		// リベンジ
		RIVAL,			// ライバル
		GUILD,			// ギルド戦
		SEIHA_QUEST,	// 勢力戦
		QUEST,			// クエスト
		MULTI,			// マルチ
		ARENA = BATTLE,	// アリーナ: the normal match as PVPResult names it
	}

	/// <summary>
	/// Music of one wave: the tune it starts with, and the one it changes to once the condition
	/// (condType, condVal) is met (PVPBgmDataManager).
	/// </summary>
	public class BgmData
	{
		public string defaultBgmTitle;
		public string changeBgmTitle;
		public int condType;
		public int condVal;
		public bool onChanged;
	}

	/// <summary>
	/// Ground cells (column, row) of the player's nine formation places, front column first;
	/// GetPlayerPos takes a unit's posi from 0.
	/// </summary>
	public static readonly Vector2[] PlayerPosList = new Vector2[]
	{
		new Vector2(4, 0), new Vector2(4, 1), new Vector2(4, 2),
		new Vector2(5, 0), new Vector2(5, 1), new Vector2(5, 2),
		new Vector2(6, 0), new Vector2(6, 1), new Vector2(6, 2),
	};

	/// <summary>
	/// Cells of the enemy's nine formation places, front column first, counted from the first
	/// column of the field (PVPCharaDefine adds the field's start).
	/// </summary>
	public static readonly Vector2[] EnemyPosList = new Vector2[]
	{
		new Vector2(2, 0), new Vector2(2, 1), new Vector2(2, 2),
		new Vector2(1, 0), new Vector2(1, 1), new Vector2(1, 2),
		new Vector2(0, 0), new Vector2(0, 1), new Vector2(0, 2),
	};

	public VSType vs_type;

	public SSvUnitParty MyParty;
	public SSvUnit myLeader;
	public SSvUnit enemyLeader;
	public string enemyName = string.Empty;
	public SSvCaptain enemyBattleShip;

	/// <summary>
	/// True when the enemy is another user's party (the user's data is fought), not enemy data.
	/// </summary>
	public bool isVSUserDataRule;

	public SSvQuestBaseData VsQuestBase;
	public SSvQuestArenaSeihaBaseData VsSeihaQuestBase;
	public SSvMultiBattleSituation MultiSituation;
	public MultiBattleInfo.MultiBattleData multiBattleData;
	public SSvMultiBattleAssist[] MultiAssist;

	public int waveCount = 1;
	public int[] waveRule = new int[] { 0 };
	public SSvEnemyWave[] enemy_wave;
	public List<int> stageIDList = new List<int>();

	/// <summary>
	/// Enemy units of each wave, their bosses and big (raid) bosses, and each wave's guardian.
	/// </summary>
	public Dictionary<int, SSvUnit[]> enemyUnitDir = new Dictionary<int, SSvUnit[]>();
	public Dictionary<int, SSvUnit[]> bossUnitDir = new Dictionary<int, SSvUnit[]>();
	public Dictionary<int, SSvUnit[]> bigBossUnitDir = new Dictionary<int, SSvUnit[]>();
	public Dictionary<int, SSvUnit> guardianUnit = new Dictionary<int, SSvUnit>();

	public long enemyUserID;
	public int enemyUserType;
	public long logID;
	public SSvArenaRensyoBonusBaseData rensho;

	/// <summary>
	/// Filled by the result flow: the result kind, the server's result, the scene the result
	/// leads to, and whether a multi battle ended on an error.
	/// </summary>
	public int resultType;
	public ServerWebResponse resultResponse;
	public int changeSceneIndex;
	public string changeSceneMessage = string.Empty;
	public bool multiErrorEnd;

	private BgmData[] bgmDataList = new BgmData[0];

	/// <summary>
	/// Arena battle against another user's party (a revenge when isRevenge).
	/// </summary>
	public VsDataManager(SSvArenaParty myParty, SSvArenaParty enemyParty, int enemy_user_id, int enemy_user_type, string enemy_user_name, long log_id, bool isRevenge, SSvArenaRensyoBonusBaseData rensho)
	{
		vs_type = isRevenge ? VSType.REVENGE : VSType.BATTLE;
		enemyUserType = enemy_user_type;
		this.rensho = rensho;
		SetUserBattle(myParty, enemyParty != null ? enemyParty.unit : null, enemyParty != null ? enemyParty.gunit : null,
			enemyParty != null ? enemyParty.captain : null, enemyParty != null ? enemyParty.leader : 0, enemy_user_id, enemy_user_name, log_id);
	}

	/// <summary>
	/// Battle against a rival's party.
	/// </summary>
	public VsDataManager(SSvArenaParty myParty, SSvArenaRivalParty enemyParty, int enemy_user_id, string enemy_user_name, long log_id)
	{
		vs_type = VSType.RIVAL;
		SetUserBattle(myParty, enemyParty != null ? enemyParty.unit : null, enemyParty != null ? enemyParty.gunit : null,
			enemyParty != null ? enemyParty.captain : null, enemyParty != null ? enemyParty.leader : 0, enemy_user_id, enemy_user_name, log_id);
	}

	/// <summary>
	/// Guild battle against another member's party.
	/// </summary>
	public VsDataManager(SSvArenaParty myParty, SSvArenaParty enemyParty, int enemy_user_id, string enemy_user_name, long log_id)
	{
		vs_type = VSType.GUILD;
		SetUserBattle(myParty, enemyParty != null ? enemyParty.unit : null, enemyParty != null ? enemyParty.gunit : null,
			enemyParty != null ? enemyParty.captain : null, enemyParty != null ? enemyParty.leader : 0, enemy_user_id, enemy_user_name, log_id);
	}

	/// <summary>
	/// Seiha (area control) quest against waves of enemy teams.
	/// </summary>
	public VsDataManager(SSvArenaParty myParty, SSvArenaSeihaEnemyTeam[] enemyPartys, int questID)
	{
		vs_type = VSType.SEIHA_QUEST;
		VsSeihaQuestBase = DataContext.GetQuestArenaSeihaBasedata(questID);
		VsQuestBase = MakeQuestBase(questID);
		SetMyParty(myParty);
		SetSeihaWaves(enemyPartys);
	}

	/// <summary>
	/// Story quest played as a versus battle against waves of enemy teams (isQuest).
	/// </summary>
	public VsDataManager(SSvArenaParty myParty, SSvArenaSeihaEnemyTeam[] enemyPartys, int questID, bool isQuest)
	{
		vs_type = isQuest ? VSType.QUEST : VSType.SEIHA_QUEST;
		VsQuestBase = DataContext.GetQuestBaseData(questID);
		if (VsQuestBase == null)
		{
			VsQuestBase = MakeQuestBase(questID);
		}
		SetMyParty(myParty);
		SetSeihaWaves(enemyPartys);
		stageIDList.Clear();
		stageIDList.Add(VsQuestBase.stage_id);
	}

	/// <summary>
	/// Multi battle against waves of enemy teams in a situation of the field map.
	/// </summary>
	public VsDataManager(SSvMultiBattleParty myParty, SSvMultiBattleEnemyTeam[] enemyPartys, SSvMultiBattleSituation situation, MultiBattleInfo.MultiBattleData multiBattleData, SSvMultiBattleAssist[] assist)
	{
		vs_type = VSType.MULTI;
		MultiSituation = situation;
		this.multiBattleData = multiBattleData;
		MultiAssist = assist;
		// 1 and 2 are a player's and an AI's party: the data of a user is fought.
		isVSUserDataRule = situation != null && (situation.enemy_type == 1 || situation.enemy_type == 2);

		VsQuestBase = new SSvQuestBaseData();
		VsQuestBase.stage_id = PVPContext.StageID;
		VsQuestBase.rule = BATTLE_RULE.PVP_DEFAULT;
		VsQuestBase.grid = (int)QuestGridType.BasisIGrid;
		if (situation != null)
		{
			VsQuestBase.name = situation.name;
			VsQuestBase.stage_id = situation.stage_id != 0 ? situation.stage_id : PVPContext.StageID;
			VsQuestBase.time_limit = situation.time_limit_base;
		}

		MyParty = new SSvUnitParty();
		if (myParty != null)
		{
			MyParty.id = myParty.pt_no;
			MyParty.unit = myParty.unit;
			MyParty.cap = myParty.captain;
			myLeader = FindUnit(myParty.unit, myParty.leader);
		}

		int count = enemyPartys != null ? enemyPartys.Length : 0;
		SetWaveCount(count);
		for (int i = 0; i < count; i++)
		{
			SSvMultiBattleEnemyTeam team = enemyPartys[i];
			if (team == null)
			{
				continue;
			}
			SetWave(i, team.wave_id, team.wave_cnt, team.win_cond, team.unit_list, team.gunit, team.boss_list, RaidBossIDs(team.raid_boss_list),
				team.bgm1, team.bgm2, team.bgm2_cond_type, team.bgm2_cond_val);
			if (i == 0)
			{
				enemyBattleShip = team.captain;
				enemyName = situation != null && !string.IsNullOrEmpty(situation.leader_name) ? situation.leader_name : team.team_name;
				enemyLeader = FindLeader(team.unit_list, team.leader);
			}
		}
		stageIDList.Clear();
		stageIDList.Add(VsQuestBase.stage_id);
	}

	/// <summary>
	/// Every unit of the battle: the player's party, the enemies of every wave, the guardians and
	/// the helpers.
	/// </summary>
	public List<SSvUnit> AllUnitList
	{
		get
		{
			List<SSvUnit> list = new List<SSvUnit>();
			if (MyParty != null && MyParty.unit != null)
			{
				list.AddRange(MyParty.unit);
			}
			foreach (SSvUnit[] units in enemyUnitDir.Values)
			{
				if (units != null)
				{
					list.AddRange(units);
				}
			}
			list.AddRange(guardianUnit.Values);
			if (MultiAssist != null)
			{
				foreach (SSvMultiBattleAssist assist in MultiAssist)
				{
					if (assist != null && assist.assist_unit != null)
					{
						list.Add(assist.assist_unit);
					}
				}
			}
			list.RemoveAll(t => t == null);
			return list;
		}
	}

	/// <summary>
	/// Music of the wave; null when the wave names none.
	/// </summary>
	public BgmData GetBgmData(int wave)
	{
		if (wave < 0 || wave >= bgmDataList.Length)
		{
			return null;
		}
		return bgmDataList[wave];
	}

	/// <summary>
	/// Cell of the player's formation place posi (from 0).
	/// </summary>
	public static Vector2 GetPlayerPos(int posi)
	{
		int index = Mathf.Clamp(posi, 0, PlayerPosList.Length - 1);
		return PlayerPosList[index];
	}

	#region building

	private void SetUserBattle(SSvArenaParty myParty, SSvUnit[] enemyUnits, SSvUnit enemyGuardian, SSvCaptain enemyCaptain, long enemyLeaderID, int enemy_user_id, string enemy_user_name, long log_id)
	{
		isVSUserDataRule = true;
		enemyUserID = enemy_user_id;
		enemyName = enemy_user_name ?? string.Empty;
		logID = log_id;
		VsQuestBase = MakeQuestBase(0);
		SetMyParty(myParty);
		SetWaveCount(1);
		SetWave(0, 0, 1, 0, enemyUnits, enemyGuardian, null, null, null, null, 0, 0);
		enemyBattleShip = enemyCaptain;
		enemyLeader = FindLeader(enemyUnits, enemyLeaderID);
	}

	private void SetSeihaWaves(SSvArenaSeihaEnemyTeam[] enemyPartys)
	{
		isVSUserDataRule = false;
		int count = enemyPartys != null ? enemyPartys.Length : 0;
		SetWaveCount(count);
		for (int i = 0; i < count; i++)
		{
			SSvArenaSeihaEnemyTeam team = enemyPartys[i];
			if (team == null)
			{
				continue;
			}
			SetWave(i, team.wave_id, team.wave_cnt, team.win_cond, team.unit_list, team.gunit, team.boss_list, RaidBossIDs(team.raid_boss_list),
				team.bgm1, team.bgm2, team.bgm2_cond_type, team.bgm2_cond_val);
			if (i == 0)
			{
				enemyBattleShip = team.captain;
				enemyName = team.team_name ?? string.Empty;
				enemyLeader = FindLeader(team.unit_list, team.leader);
			}
		}
		stageIDList.Clear();
		stageIDList.Add(VsQuestBase != null ? VsQuestBase.stage_id : PVPContext.StageID);
	}

	private void SetMyParty(SSvArenaParty myParty)
	{
		MyParty = new SSvUnitParty();
		if (myParty == null)
		{
			return;
		}
		MyParty.id = myParty.pt_no;
		MyParty.unit = myParty.unit;
		MyParty.cap = myParty.captain;
		myLeader = FindUnit(myParty.unit, myParty.leader);
	}

	/// <summary>
	/// The quest the battle is played as: the seiha quest's stage, rule and grid when there is
	/// one, else the PvP stage with the PvP rule and grid.
	/// </summary>
	private SSvQuestBaseData MakeQuestBase(int questID)
	{
		SSvQuestBaseData quest = new SSvQuestBaseData();
		quest.id = questID;
		quest.stage_id = PVPContext.StageID;
		quest.rule = BATTLE_RULE.PVP_DEFAULT;
		quest.grid = (int)QuestGridType.BasisIGrid;
		if (VsSeihaQuestBase != null)
		{
			quest.name = VsSeihaQuestBase.name;
			quest.story_id = VsSeihaQuestBase.story_id;
			quest.stage_id = VsSeihaQuestBase.stage_id != 0 ? VsSeihaQuestBase.stage_id : PVPContext.StageID;
			quest.rule = VsSeihaQuestBase.rule;
			quest.grid = VsSeihaQuestBase.grid;
			quest.con = VsSeihaQuestBase.con;
			quest.enemy_id = VsSeihaQuestBase.enemy_id;
		}
		stageIDList.Clear();
		stageIDList.Add(quest.stage_id);
		return quest;
	}

	private void SetWaveCount(int count)
	{
		waveCount = Mathf.Max(count, 1);
		waveRule = new int[waveCount];
		enemy_wave = new SSvEnemyWave[waveCount];
		bgmDataList = new BgmData[waveCount];
		for (int i = 0; i < waveCount; i++)
		{
			enemy_wave[i] = new SSvEnemyWave();
			enemy_wave[i].stage_id = VsQuestBase != null ? VsQuestBase.stage_id : PVPContext.StageID;
		}
	}

	private void SetWave(int wave, int waveID, int waveCnt, int winCond, SSvUnit[] units, SSvUnit guardian, int[] bossIDs, int[] bigBossIDs,
		string bgm1, string bgm2, int bgm2CondType, int bgm2CondVal)
	{
		waveRule[wave] = winCond;
		enemy_wave[wave].wave_id = waveID;
		enemy_wave[wave].wave_cnt = waveCnt;
		enemy_wave[wave].win_cond = winCond;
		enemy_wave[wave].bgm = bgm1;

		SSvUnit[] list = units ?? new SSvUnit[0];
		enemyUnitDir[wave] = list;
		bossUnitDir[wave] = System.Array.FindAll(list, t => t != null && bossIDs != null && System.Array.IndexOf(bossIDs, t.bid) >= 0);
		bigBossUnitDir[wave] = System.Array.FindAll(list, t => t != null && bigBossIDs != null && System.Array.IndexOf(bigBossIDs, t.bid) >= 0);
		if (guardian != null)
		{
			guardianUnit[wave] = guardian;
		}

		if (!string.IsNullOrEmpty(bgm1))
		{
			bgmDataList[wave] = new BgmData()
			{
				defaultBgmTitle = bgm1,
				changeBgmTitle = bgm2,
				condType = bgm2CondType,
				condVal = bgm2CondVal,
				onChanged = false,
			};
		}
	}

	private static int[] RaidBossIDs(SSvArenaSeihaRaidBoss[] raidBosses)
	{
		if (raidBosses == null)
		{
			return null;
		}
		return System.Array.ConvertAll(raidBosses, t => t != null ? t.raid_boss_id : 0);
	}

	private static int[] RaidBossIDs(SSvMultiBattleRaidBoss[] raidBosses)
	{
		if (raidBosses == null)
		{
			return null;
		}
		return System.Array.ConvertAll(raidBosses, t => t != null ? t.raid_boss_id : 0);
	}

	private static SSvUnit FindUnit(SSvUnit[] units, long uid)
	{
		if (units == null)
		{
			return null;
		}
		return System.Array.Find(units, t => t != null && t.uid == uid);
	}

	/// <summary>
	/// The leader of an enemy party: the unit of the leader's uid, else the one on the leader's
	/// formation place.
	/// </summary>
	private static SSvUnit FindLeader(SSvUnit[] units, long leader)
	{
		SSvUnit unit = FindUnit(units, leader);
		if (unit == null && units != null)
		{
			unit = System.Array.Find(units, t => t != null && t.posi == leader);
		}
		return unit;
	}

	#endregion
}
