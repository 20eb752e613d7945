/*
 * Walks through the master data fetch as a chain of requests. Update waits for the get-url scene,
 * then starts the chain once. Each store callback writes its tables into DataContext and starts
 * the next request, so only one request is in flight at a time. Two unit tables come in pages that
 * build up in lists and are converted when the last page arrives. The connector, the language and
 * the platform captured at awake are shared by every step. Destroying the singleton aborts the
 * connector.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 基礎データ接続: the "basedata" scene. Once the get-url scene has its answer, fetches every master
/// data table from the server, one request after the other, and stores each table in DataContext.
/// IsCompleted turns true when the last table is stored; a failed request stops the sequence (the
/// connection manager's error dialog takes over).
/// </summary>
public class BaseDataConnectMain : SingletonBase<BaseDataConnectMain>
{
	/// <summary>
	/// Set true only in the last callback of the chain; callers poll it. After any failed step it
	/// stays false for the life of this instance.
	/// </summary>
	public bool IsCompleted { get; private set; }

	private ConnectBase connector;
	/// <summary>
	/// Makes Update start the chain at most once; it is set before RequestBaseData, so the next
	/// frame returns early even while the first request is still pending.
	/// </summary>
	private bool started;
	/// <summary>
	/// Read once at awake and sent with every request in the chain, so a language change made later
	/// is not seen by these requests.
	/// </summary>
	private int lang;
	private int platform;

	// ユニットデータは分割して取得する
	private List<SSvUnitBaseData2> unitPages = new List<SSvUnitBaseData2>();
	/// <summary>
	/// Pages build up across recursive RequestUnitParamArena calls; RequestUnit clears the list
	/// before asking for page 0.
	/// </summary>
	private List<SSvUnitParamArenaBaseData> unitArenaPages = new List<SSvUnitParamArenaBaseData>();

	protected override void OnSingletonAwake()
	{
		IsCompleted = false;
		started = false;
		connector = new ConnectBase();
		lang = SaveContext.language;
		platform = LoginUtil.PLATFORM_ID;
	}

	protected override void OnSingletonDestroy()
	{
		if (connector != null)
		{
			// Aborts whatever request the chain has in flight; nothing here restarts the chain
			// afterwards.
			connector.Abort();
			connector = null;
		}
	}

	private void Update()
	{
		if (started)
		{
			return;
		}
		// The server addresses come from the get-url scene; wait for it when it is loaded.
		if (SingletonBase<GetUrlMain>.Instance != null && !SingletonBase<GetUrlMain>.Instance.isSuccess)
		{
			return;
		}
		started = true;
		RequestBaseData();
	}

	private void RequestBaseData()
	{
		Request<GameGetBaseDataResponse>(GameGetBaseDataRequest.Create(lang, platform), delegate(GameGetBaseDataResponse res)
		{
			DataContext.svDataVer = res.sv_data_ver;
			DataContext.clDataVer = res.cl_data_ver;
			DataContext.unit_attr = res.unit_attr;
			DataContext.captain = res.captain;
			DataContext.support = res.support;
			DataContext.rein_card = res.rein_card;
			DataContext.remodel_growth = res.remodel_growth;
			DataContext.remodel_bonus = res.remodel_bonus;
			DataContext.remodel_cost = res.remodel_cost;
			DataContext.parts = res.parts;
			DataContext.pilot_chip = res.pilot_chip;
			DataContext.pilot_chip_detail = res.pilot_chip_detail;
			DataContext.quest_story = res.quest_story;
			DataContext.quest_rank = res.quest_rank;
			DataContext.quest_domination = res.quest_seiha;
			DataContext.scenario_base = res.quest_scenario;
			DataContext.sp_guest = res.sp_guest;
			DataContext.campaign = res.campaign;
			DataContext.mapchip = res.mapchip;
			DataContext.mapset = res.mapset;
			DataContext.msg_title_base = res.msg_title_base;
			DataContext.msg_serif_base = res.msg_serif_base;
			DataContext.card_exp = res.card_exp;
			DataContext.user_rank = res.user_rank;
			DataContext.banner = res.banner;
			DataContext.telop = res.telop_json;
			DataContext.missionPremiumBase = res.mission_premium;
			DataContext.sakaba = res.sakaba;
			DataContext.social_achievement = res.social_achievement;
			DataContext.item_base = res.item;
			DataContext.questCat = res.quest_cat;
			DataContext.stage_base = res.stage;
			DataContext.combine_evolve = res.combine_evolve;
			DataContext.combine_cost = res.combine_evolve_cost;
			DataContext.combine_energy = res.combine_energy;
			DataContext.help_base = res.help;
			DataContext.arena_rensho_bonus = res.arena_bonus;
			DataContext.role_balance = res.role_balance;
			DataContext.role_balance_arena = res.role_balance_arena;
			DataContext.twitter_base = res.twitter;
			DataContext.arena_parts = res.arena_parts;
			DataContext.arena_seiha_base = res.quest_arena_seiha;
			DataContext.arena_parts_main = res.arena_parts_main;
			DataContext.msg_gekitai_base = res.msg_gekitai_base;
			DataContext.recommend_title = res.recommend_title;
			DataContext.guild_grade = res.guild_grade;
			DataContext.multi_boss = res.multi_boss_appear;
			DataContext.item_convert = res.item_convert;
			DataContext.sort_filter = res.sort_filter;
			// Turned into lookups keyed by id; when the server omits the table, the DataContext
			// value is left as it was.
			if (res.msg_filter_category != null)
			{
				DataContext.msg_filter_category = DataContext.ConvDictionary(x => x.id, res.msg_filter_category);
			}
			if (res.msg_filter_effect != null)
			{
				DataContext.msg_filter_effect = DataContext.ConvDictionary(x => x.id, res.msg_filter_effect);
			}
			if (res.crossomega_combi != null)
			{
				// スキルIDごとに合流するユニットの組 [unit1_id, unit2_id]
				Dictionary<int, List<List<int>>> combi = new Dictionary<int, List<List<int>>>();
				// Groups the rows by skill. For example, rows (skill 5, units 1 and 2) and (skill
				// 5, units 3 and 4) give combi[5] = [[1,2],[3,4]]. Duplicate rows are kept as
				// separate pairs.
				foreach (SSvCrossomegaCombinationBaseData c in res.crossomega_combi)
				{
					if (!combi.ContainsKey(c.skill_id))
					{
						combi.Add(c.skill_id, new List<List<int>>());
					}
					combi[c.skill_id].Add(new List<int> { c.unit1_id, c.unit2_id });
				}
				// Replaces the whole lookup rather than merging into an earlier one.
				DataContext.crossomega_combi = combi;
			}
			if (res.crossomega_evolve != null)
			{
				DataContext.SetSSvCrossomegaEvolveBaseData(res.crossomega_evolve);
			}
			// The next request starts only from inside this callback, which is what keeps the
			// tables strictly in order; a step that fails never reaches this call.
			RequestSkill();
		});
	}

	private void RequestSkill()
	{
		Request<GameGetBaseDataSkillResponse>(GameGetBaseDataSkillRequest.Create(lang, platform), delegate(GameGetBaseDataSkillResponse res)
		{
			DataContext.skill_unit = res.skill_unit;
			DataContext.skill_mind = res.skill_mind;
			DataContext.skill_leader = res.skill_leader;
			DataContext.skill_finisher = res.skill_finisher;
			DataContext.skill_captain = res.skill_captain;
			DataContext.skill_support = res.skill_support;
			DataContext.skill_exp = res.skill_exp;
			DataContext.skill_gekitai = res.skill_gekitai;
			DataContext.skill_finisher_omega = res.skill_finisher_omega;
			DataContext.skill_finisher_crossomega = res.skill_finisher_crossomega;
			if (res.skill_finisher_captain != null)
			{
				DataContext.skill_finisher_captain = DataContext.ConvDictionary(x => x.id, res.skill_finisher_captain);
			}
			RequestSkillArena();
		});
	}

	private void RequestSkillArena()
	{
		Request<GameGetBaseDataSkillArenaResponse>(GameGetBaseDataSkillArenaRequest.Create(lang, platform), delegate(GameGetBaseDataSkillArenaResponse res)
		{
			DataContext.skill_unit_arena = res.skill_unit_arena;
			DataContext.skill_mind_arena = res.skill_mind_arena;
			DataContext.skill_finisher_arena = res.skill_finisher_arena;
			DataContext.skill_captain_arena = res.skill_captain_arena;
			DataContext.skill_finisher_omega_arena = res.skill_finisher_omega_arena;
			DataContext.skill_finisher_crossomega_arena = res.skill_finisher_crossomega_arena;
			if (res.skill_finisher_captain_arena != null)
			{
				DataContext.skill_finisher_captain_arena = DataContext.ConvDictionary(x => x.id, res.skill_finisher_captain_arena);
			}
			RequestQuest();
		});
	}

	private void RequestQuest()
	{
		Request<GameGetBaseDataQuestResponse>(GameGetBaseDataQuestRequest.Create(lang, platform), delegate(GameGetBaseDataQuestResponse res)
		{
			DataContext.quest = res.quest;
			RequestQuestDrop();
		});
	}

	private void RequestQuestDrop()
	{
		Request<GameGetBaseDataQuestDropResponse>(GameGetBaseDataQuestDropRequest.Create(lang, platform), delegate(GameGetBaseDataQuestDropResponse res)
		{
			// A null or empty drop table skips the conversion and leaves DataContext's drop data
			// untouched.
			if (res.quest_drop != null && res.quest_drop.Length > 0)
			{
				DataContext.ForceConvertBaseDataQuestDrop(res.quest_drop);
			}
			RequestQuestBonus();
		});
	}

	private void RequestQuestBonus()
	{
		Request<GameGetBaseDataQuestBonusResponse>(GameGetBaseDataQuestBonusRequest.Create(lang, platform), delegate(GameGetBaseDataQuestBonusResponse res)
		{
			DataContext.quest_bonus = res.quest_bonus;
			RequestQuestUnit();
		});
	}

	private void RequestQuestUnit()
	{
		Request<GameGetBaseDataQuestUnitResponse>(GameGetBaseDataQuestUnitRequest.Create(lang, platform), delegate(GameGetBaseDataQuestUnitResponse res)
		{
			DataContext.unit_quest_base = res.quest_unit;
			RequestMission();
		});
	}

	private void RequestMission()
	{
		Request<GameGetBaseDataMissionResponse>(GameGetBaseDataMissionRequest.Create(lang, platform), delegate(GameGetBaseDataMissionResponse res)
		{
			DataContext.missionBase = res.mission;
			RequestPilotChip();
		});
	}

	private void RequestPilotChip()
	{
		Request<GameGetBaseDataPilotChipResponse>(GameGetBaseDataPilotChipRequest.Create(lang, platform), delegate(GameGetBaseDataPilotChipResponse res)
		{
			DataContext.skill_unit_arena_pilot = res.skill_unit_arena_pilot;
			DataContext.pilot_chip_growth = res.pilot_chip_growth;
			DataContext.pilot_chip_rank_growth = res.pilot_chip_rank_growth;
			DataContext.pilot_chip_skill = res.pilot_chip_skill;
			// the lookups DataContext reads the pilot chip tables through
			DataContext.dic_skill_unit_arena_pilot = new Dictionary<KeyValuePair<int, int>, SSvSkillUnitArenaPilotBaseData>();
			// Keyed by the pair (id, rank); with a duplicate key the later row overwrites the
			// earlier. A null table yields an empty lookup, not null.
			Array.ForEach(res.skill_unit_arena_pilot ?? new SSvSkillUnitArenaPilotBaseData[0], t => DataContext.dic_skill_unit_arena_pilot[new KeyValuePair<int, int>(t.id, t.rank)] = t);
			DataContext.dic_pilot_chip_growth = new Dictionary<int, SSvPilotChipGrowthBaseData>();
			Array.ForEach(res.pilot_chip_growth ?? new SSvPilotChipGrowthBaseData[0], t => DataContext.dic_pilot_chip_growth[t.id] = t);
			DataContext.dic_pilot_chip_rank_growth = new Dictionary<int, SSvPilotChipRankGrowthBaseData>();
			Array.ForEach(res.pilot_chip_rank_growth ?? new SSvPilotChipRankGrowthBaseData[0], t => DataContext.dic_pilot_chip_rank_growth[t.id] = t);
			DataContext.dic_pilot_chip_skill = new Dictionary<KeyValuePair<int, int>, SSvPilotChipSkillBaseData>();
			// Keyed by (pilot_chip_id, skill_pos), so each chip has one row per skill slot.
			Array.ForEach(res.pilot_chip_skill ?? new SSvPilotChipSkillBaseData[0], t => DataContext.dic_pilot_chip_skill[new KeyValuePair<int, int>(t.pilot_chip_id, t.skill_pos)] = t);
			// Cleared here, before page 0, so rows from an earlier run of the chain are not
			// counted toward total.
			unitPages.Clear();
			RequestUnit(0);
		});
	}

	/// <summary>
	/// ユニットデータ: page cnt of the table; pages are asked for until total rows are in.
	/// </summary>
	private void RequestUnit(int cnt)
	{
		Request<GameGetBaseDataUnitResponse>(GameGetBaseDataUnitRequest.Create(lang, platform, cnt), delegate(GameGetBaseDataUnitResponse res)
		{
			if (res.unit != null)
			{
				unitPages.AddRange(res.unit);
			}
			// Asks for the next page while rows are still missing. For example, with total 250 and
			// pages of 100: after page 0 the count is 100, then 200 after page 1, then 250 after
			// page 2, and it stops. A null or empty page also stops it, even below total.
			if (res.unit != null && res.unit.Length > 0 && unitPages.Count < res.total)
			{
				RequestUnit(cnt + 1);
				return;
			}
			// With no rows at all, DataContext.unit becomes an empty array rather than null.
			SSvUnitBaseData[] units = new SSvUnitBaseData[0];
			if (unitPages.Count > 0)
			{
				DataContext.ForceConvertBaseDataUnit(ref units, unitPages.ToArray());
			}
			DataContext.unit = units;
			unitArenaPages.Clear();
			RequestUnitParamArena(0);
		});
	}

	private void RequestUnitParamArena(int cnt)
	{
		Request<GameGetBaseDataUnitParamArenaResponse>(GameGetBaseDataUnitParamArenaRequest.Create(lang, platform, cnt), delegate(GameGetBaseDataUnitParamArenaResponse res)
		{
			if (res.unit != null)
			{
				unitArenaPages.AddRange(res.unit);
			}
			if (res.unit != null && res.unit.Length > 0 && unitArenaPages.Count < res.total)
			{
				RequestUnitParamArena(cnt + 1);
				return;
			}
			UnitParamArenaBaseData[] units = new UnitParamArenaBaseData[0];
			if (unitArenaPages.Count > 0)
			{
				DataContext.ForceConvertBaseDataUnitArena(ref units, unitArenaPages.ToArray());
			}
			DataContext.arena_unit_base = units;
			// The chain's only end point; reached only after every earlier step succeeded.
			IsCompleted = true;
		});
	}

	/// <summary>
	/// Sends one request; a reply that came back as its response class is handed to store, anything
	/// else stops the sequence.
	/// </summary>
	private void Request<T>(ServerWebRequestFunctions req, Action<T> store) where T : ServerWebResponse
	{
		connector.Request(req, delegate(bool success, ServerWebResponse response)
		{
			T res = response as T;
			// On failure, or when the reply is not of type T, store is never called, so no later
			// request is made.
			if (success && res != null)
			{
				store(res);
			}
		});
	}
}
