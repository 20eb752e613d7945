// The game server's stand-in: base and master data (game/GetBaseData*.do). Each call answers its data
// versions and, for every table its Response class parses
// (ServerResponseParseHelper.ParseClass_GameGetBaseData*Response), the rows of that table in the data
// file basedata.json beside this program (table name -> rows, in the shape the table's parser reads;
// made-up figures whose ids follow the game's DataStruct.IDTypeUtility), or an empty table where the
// file has none. The player ranks are computed here (my page reads the current and the next rank's
// exp for its exp bar).
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

public static class BaseData
{
	// The starting captain that every new player owns (its row is in basedata.json): a captain id is
	// eight digits starting with 4.
	public const int StartCaptainId = 40000001;

	private static readonly Dictionary<string, JsonElement> Rows =
		JsonSerializer.Deserialize<Dictionary<string, JsonElement>>(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "basedata.json")));

	// The rows of one table of the data file (none where it has no such table).
	public static IEnumerable<JsonElement> Table(string table)
	{
		JsonElement rows;
		return Rows.TryGetValue(table, out rows) && rows.ValueKind == JsonValueKind.Array ? rows.EnumerateArray() : new JsonElement[0];
	}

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
			JsonElement rows;
			reply[table] = Rows.TryGetValue(table, out rows) ? rows : new object[0];
		}
		if (call == "game/GetBaseData.do")
		{
			JsonElement cardExp;
			reply["card_exp"] = Rows.TryGetValue("card_exp", out cardExp) ? cardExp : new Dictionary<string, object>();
			reply["user_rank"] = UserRanks();
		}
		if (call == "game/GetBaseDataUnit.do" || call == "game/GetBaseDataUnitParamArena.do")
		{
			reply["total"] = 0;
		}
	}

	// SSvUserRankBaseData: ranks 1 to MaxRank, 100 exp a rank apart; the stamina ceiling is a new
	// player's st_max (Players.Add) at its starting rank and grows by one a rank; cont_rel: the
	// contents each rank releases (Items.ReleasedAt).
	public const int MaxRank = 20;

	private static object[] UserRanks()
	{
		object[] ranks = new object[MaxRank];
		for (int rank = 1; rank <= MaxRank; rank++)
		{
			ranks[rank - 1] = new Dictionary<string, object>
			{
				{ "rank", rank },
				{ "exp", (rank - 1) * 100 },
				{ "sta", 20 + rank - Items.StartRank },
				{ "cost", 50 + rank },
				{ "fri", 20 },
				{ "cont_rel", Items.ReleasedAt(rank) },
			};
		}
		return ranks;
	}
}
