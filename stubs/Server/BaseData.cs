// The game server's stand-in: base and master data (game/GetBaseData*.do). Each call answers its data
// versions and, for every table its Response class parses
// (ServerResponseParseHelper.ParseClass_GameGetBaseData*Response), the rows of that table in the data
// file basedata.json beside this program (table name -> rows, in the shape the table's parser reads;
// made-up figures whose ids follow the game's DataStruct.IDTypeUtility), or an empty table where the
// file has none. The player ranks are computed here (my page reads the current and the next rank's
// exp for its exp bar), and so are the card exp curves; the unit rows go out in the columns the
// game's unit reply carries.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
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

	// A number of a row (0 where the row has none).
	public static int Int(JsonElement row, string key)
	{
		JsonElement value;
		return row.TryGetProperty(key, out value) && value.ValueKind == JsonValueKind.Number ? value.GetInt32() : 0;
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
		if (call == "game/GetBaseDataUnit.do")
		{
			reply["unit"] = UnitColumns();
		}
		if (call == "game/GetBaseDataUnitParamArena.do")
		{
			reply["unit"] = UnitArenaColumns();
		}
		if (call == "game/GetBaseData.do")
		{
			reply["card_exp"] = CardExps();
			reply["user_rank"] = UserRanks();
		}
		if (call == "game/GetBaseDataUnit.do" || call == "game/GetBaseDataUnitParamArena.do")
		{
			// every row comes in the first page (cnt 0), so the game asks no further page
			reply["total"] = Table("unit").Count();
		}
	}

	// SSvUserRankBaseData: ranks 1 to MaxRank, 100 exp a rank apart; the stamina ceiling is a new
	// player's st_max (Players.Add) at its starting rank and grows by one a rank; cont_rel: the
	// contents each rank releases (Items.ReleasedAt).
	public const int MaxRank = 20;

	// the exp a rank starts at, and its party cost ceiling
	public static int RankExp(int rank)
	{
		return (rank - 1) * 100;
	}

	public static int RankCost(int rank)
	{
		return 50 + rank;
	}

	// the stamina ceiling of a rank
	public static int RankStamina(int rank)
	{
		return 20 + rank - Items.StartRank;
	}

	private static object[] UserRanks()
	{
		object[] ranks = new object[MaxRank];
		for (int rank = 1; rank <= MaxRank; rank++)
		{
			ranks[rank - 1] = new Dictionary<string, object>
			{
				{ "rank", rank },
				{ "exp", RankExp(rank) },
				{ "sta", RankStamina(rank) },
				{ "cost", RankCost(rank) },
				{ "fri", Friends.FriendMax },
				{ "cont_rel", Items.ReleasedAt(rank) },
			};
		}
		return ranks;
	}

	// The unit table travels in columns (SSvUnitBaseData2: s, i, f, b arrays), each in the order of
	// the game's DataContext.ForceConvertBaseDataUnit; a key a row of basedata.json leaves out is
	// "", 0 or 0.0.
	private static readonly string[] UnitStrings = { "m_name", "m_code", "p_name", "p_nick", "p_code1", "p_code2", "p_code3", "p_code4", "p_code5", "p_sub", "w_name", "movie", "img_p", "img_m", "detail_m", "detail_p", "live2d" };
	private static readonly string[] UnitInts = { "id", "group_id", "rarity", "cost", "size", "role", "attr1", "attr2", "attr3", "attr4", "attr5", "ng_base", "ng_mat", "ng_sell", "ring", "gold", "ss", "exp", "hp_s", "hp_e", "hp_lb", "hp1", "hp2", "atk_s", "atk_e", "atk_lb", "atk1", "atk2", "def_s", "def_e", "def_lb", "def1", "def2", "agi_s", "agi_e", "agi_lb", "agi1", "agi2", "grow_type", "exp_type", "r_cost", "bns1", "bns2", "bns3", "slot", "search", "skl_f1", "skl_f1s", "skl_f2", "skl_f2s", "skl_f3", "skl_f3s", "skl_m1", "skl_m1_lv", "skl_m1_omega", "skl_m1s", "skl_m2", "skl_m2_lv", "skl_m2_omega", "skl_m2s", "skl_m3", "skl_m3_lv", "skl_m3_omega", "skl_m3s", "skl_u1", "skl_u1f", "skl_u2", "skl_u2f", "skl_u3", "skl_u3f", "skl_u4", "skl_u4f", "pfb_id1", "pfb_id2", "pfb_id3", "range", "w_attr", "title", "skl_sp1", "skl_sp2", "skl_sp3", "skl_sp4", "skl_sp5", "skl_sp6", "skl_sp7", "skl_sp8", "notice_skill_id", "album_hidden", "voice", "skl_f_omega", "sell_group_id" };
	private static readonly string[] UnitFloats = { "mv", "guard", "cut", "rds_bd", "rds_atk_b", "rds_atk_f", "scale", "lower", "upper", "atk_speed", "shot_speed", "critical", "critical_rate" };
	private static readonly string[] UnitBytes = { "adapt_fld", "adapt_sea", "adapt_sky", "adapt_spc", "fly" };

	private static object[] UnitColumns()
	{
		return Table("unit").Select(row => (object)new Dictionary<string, object>
		{
			{ "s", UnitStrings.Select(key => row.TryGetProperty(key, out JsonElement v) ? v.GetString() : "").ToArray() },
			{ "i", UnitInts.Select(key => row.TryGetProperty(key, out JsonElement v) ? v.GetInt32() : 0).ToArray() },
			{ "f", UnitFloats.Select(key => row.TryGetProperty(key, out JsonElement v) ? v.GetDouble() : 0.0).ToArray() },
			{ "b", UnitBytes.Select(key => row.TryGetProperty(key, out JsonElement v) ? v.GetInt32() : 0).ToArray() },
		}).ToArray();
	}

	// The units' PvP figures, in the columns of DataContext.ForceConvertBaseDataUnitArena (i: id,
	// four ex abilities, cost, personalize bonus; b: four ex limits; f: critical, critical damage,
	// hit, avoid, abnormal, abnormal resist), taken from each unit's row; the personalize bonus (a
	// skill_unit_arena row, 0: none) from the unit's unit_personalize row.
	private static object[] UnitArenaColumns()
	{
		return Table("unit").Select(row => (object)new Dictionary<string, object>
		{
			{ "i", new int[] { row.GetProperty("id").GetInt32(), 0, 0, 0, 0, row.GetProperty("cost").GetInt32(), Table("unit_personalize").Where(p => Int(p, "unit_id") == row.GetProperty("id").GetInt32()).Select(p => Int(p, "personalize_bonus_id")).FirstOrDefault() } },
			{ "b", new int[] { 0, 0, 0, 0 } },
			{ "f", new double[] { row.GetProperty("critical").GetDouble(), row.GetProperty("critical_rate").GetDouble(), 1.0, 0.0, 0.0, 0.0 } },
		}).ToArray();
	}

	// SSvCardExpBaseData: the total exp of each level 1 to 99 on the three growth curves (exp_type
	// 0 little, 1 normal, 2 many), which the game's CardExpContext reads up to row 99.
	public const int MaxCardLv = 99;

	public static int CardExp(int expType, int lv)
	{
		return (lv - 1) * lv / 2 * (expType + 1) * 10;
	}

	private static Dictionary<string, object> CardExps()
	{
		Dictionary<string, object> table = new Dictionary<string, object>();
		string[] curves = { "little", "normal", "many" };
		for (int type = 0; type < curves.Length; type++)
		{
			object[] rows = new object[MaxCardLv];
			for (int lv = 1; lv <= MaxCardLv; lv++)
			{
				rows[lv - 1] = new Dictionary<string, object> { { "lv", lv }, { "exp", CardExp(type, lv) } };
			}
			table[curves[type]] = rows;
		}
		return table;
	}
}
