// The game server's stand-in: base and master data (game/GetBaseData*.do). The stand-in holds no rows:
// each call answers its data versions and, for every table its Response class parses
// (ServerResponseParseHelper.ParseClass_GameGetBaseData*Response), an empty table.
using System.Collections.Generic;

public static class BaseData
{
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
		}
		if (call == "game/GetBaseDataUnit.do" || call == "game/GetBaseDataUnitParamArena.do")
		{
			reply["total"] = 0;
		}
	}
}
