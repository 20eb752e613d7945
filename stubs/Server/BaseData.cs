// The game server's stand-in: base and master data (game/GetBaseData*.do). Each call answers its data
// versions and, for every table its Response class parses
// (ServerResponseParseHelper.ParseClass_GameGetBaseData*Response), a table: empty, except the rows of
// the starting captain that every new player owns (its captain row, and the captain skill row its two
// skill slots name), which the game looks up when it builds the captain's ship, and the player ranks
// (my page reads the current and the next rank's exp for its exp bar).
using System.Collections.Generic;

public static class BaseData
{
	// The starting captain: a captain id is eight digits starting with 4, a captain skill id six
	// digits starting with 6 (the game's DataStruct.IDTypeUtility).
	public const int StartCaptainId = 40000001;
	public const int StartCaptainSkillId = 600001;

	private static readonly Dictionary<string, string[]> Tables = new Dictionary<string, string[]>
	{
		{ "game/GetBaseDataMission.do", new string[] { "mission" } },
		{ "game/GetBaseDataPilotChip.do", new string[] { "skill_unit_arena_pilot", "pilot_chip_growth", "pilot_chip_rank_growth", "pilot_chip_skill" } },
		{ "game/GetBaseDataQuestBonus.do", new string[] { "quest_bonus" } },
		{ "game/GetBaseDataQuestChara.do", new string[] { "chara_quest" } },
		{ "game/GetBaseDataQuestDrop.do", new string[] { "quest_drop" } },
		{ "game/GetBaseDataQuest.do", new string[] { "quest" } },
		{ "game/GetBaseDataQuestUnit.do", new string[] { "quest_unit" } },
		{ "game/GetBaseDataQuestVsDrop.do", new string[] { "quest_vs_drop" } },
		{ "game/GetBaseDataQuestVs.do", new string[] { "quest_vs" } },
		{ "game/GetBaseData.do", new string[] { "unit_attr", "captain", "support", "rein_card", "remodel_growth", "remodel_bonus", "remodel_cost", "parts", "pilot_chip", "pilot_chip_detail", "quest_story", "quest_rank", "quest_seiha", "quest_scenario", "sp_guest", "campaign", "mapchip", "mapset", "msg_title_base", "msg_serif_base", "user_rank", "banner", "telop_json", "mission_premium", "sakaba", "social_achievement", "item", "quest_cat", "stage", "combine_evolve", "combine_evolve_cost", "combine_energy", "help", "arena_bonus", "role_balance", "role_balance_arena", "twitter", "arena_parts", "quest_arena_seiha", "arena_parts_main", "msg_gekitai_base", "recommend_title", "guild_grade", "multi_boss_appear", "item_convert", "sort_filter", "msg_filter_category", "msg_filter_effect", "crossomega_combi", "crossomega_evolve" } },
		{ "game/GetBaseDataSkillArena.do", new string[] { "skill_unit_arena", "skill_mind_arena", "skill_leader_arena", "skill_finisher_arena", "skill_captain_arena", "skill_support_arena", "skill_finisher_omega_arena", "skill_finisher_captain_arena", "skill_finisher_crossomega_arena" } },
		{ "game/GetBaseDataSkill.do", new string[] { "skill_unit", "skill_mind", "skill_leader", "skill_finisher", "skill_captain", "skill_support", "skill_exp", "skill_gekitai", "skill_finisher_omega", "skill_finisher_captain", "skill_finisher_crossomega" } },
		{ "game/GetBaseDataUnitParamArena.do", new string[] { "unit" } },
		{ "game/GetBaseDataUnit.do", new string[] { "unit" } },
	};

	public static bool Knows(string call)
	{
		return Tables.ContainsKey(call);
	}

	public static void Fill(string call, Dictionary<string, object> reply)
	{
		reply["sv_data_ver"] = "1";
		reply["cl_data_ver"] = "1";
		foreach (string table in Tables[call])
		{
			reply[table] = new object[0];
		}
		if (call == "game/GetBaseData.do")
		{
			reply["card_exp"] = new Dictionary<string, object>();
			reply["captain"] = new object[] { StartCaptain() };
			reply["user_rank"] = UserRanks();
		}
		if (call == "game/GetBaseDataSkill.do")
		{
			reply["skill_captain"] = new object[] { StartCaptainSkill() };
		}
		if (call == "game/GetBaseDataUnit.do" || call == "game/GetBaseDataUnitParamArena.do")
		{
			reply["total"] = 0;
		}
	}

	// SSvUserRankBaseData: ranks 1 to MaxRank, 100 exp a rank apart; the stamina ceiling starts at a
	// new player's st_max (Players.Add) and grows by one a rank.
	public const int MaxRank = 10;

	private static object[] UserRanks()
	{
		object[] ranks = new object[MaxRank];
		for (int rank = 1; rank <= MaxRank; rank++)
		{
			ranks[rank - 1] = new Dictionary<string, object>
			{
				{ "rank", rank },
				{ "exp", (rank - 1) * 100 },
				{ "sta", 19 + rank },
				{ "cost", 50 + rank },
				{ "fri", 20 },
				{ "cont_rel", new int[0] },
			};
		}
		return ranks;
	}

	// SSvCaptainBaseData: a plain captain, cost 1, both skill slots on the starting captain skill,
	// no finisher.
	private static Dictionary<string, object> StartCaptain()
	{
		return new Dictionary<string, object>
		{
			{ "id", StartCaptainId },
			{ "cap_name", "Captain" },
			{ "ship_name", "Ship" },
			{ "rarity", 1 },
			{ "cost", 1 },
			{ "cost_arena", 1 },
			{ "hp", 1000 },
			{ "rec", 100 },
			{ "atk", 100 },
			{ "skl_id", StartCaptainSkillId },
			{ "skl_id2", StartCaptainSkillId },
			{ "move_range", 1 },
			{ "search_range", 1 },
			{ "attack_range", 1 },
			{ "f_skl_id", 0 },
		};
	}

	// SSvSkillCaptainBaseData: a skill with no condition and no effect.
	private static Dictionary<string, object> StartCaptainSkill()
	{
		return new Dictionary<string, object>
		{
			{ "id", StartCaptainSkillId },
			{ "name", "Skill" },
			{ "detail", string.Empty },
		};
	}
}
