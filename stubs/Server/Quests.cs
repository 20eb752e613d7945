// The game server's stand-in: the quests group's calls (the sortie dialog's battle menu, the quest
// list of mission selection, the party and supporters of team confirmation, the quest start, the
// status missions and the story album), each answering what the matching Response class of the game
// parses, computed from the quest rows of basedata.json and the saved player.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;

public static class Quests
{
	// The story quests of the tutorial (TutorialManager's quest ids): a player past the tutorial has
	// cleared them and the quest list leaves them out, as the game does with its master rows.
	internal static readonly int[] TutorialQuests = { 15100001, 15100002, 15100003 };

	// The ranks at which the sortie dialog's other menus open (the game's TutorialSealedManager
	// ranks in MyPage.Sally.Manager): multi 5, arena 11, conquest 12.
	private const int MultiRank = 5;
	private const int ArenaRank = 11;
	private const int ConquestRank = 12;

	// The quest type (and mission selection tab) of the challenge quests.
	private const int ChallengeType = 2;

	// Stamina recovers one point every this many seconds up to the player's ceiling.
	public const int StaminaSeconds = 180;

	// Brings the player's stamina up to now (the points recovered since st_at).
	public static void RecoverStamina(Player player)
	{
		long now = DateTimeOffset.UtcNow.ToUnixTimeSeconds();
		if (player.st >= player.st_max)
		{
			player.st_at = now;
			return;
		}
		long gained = (now - player.st_at) / StaminaSeconds;
		player.st = (int)Math.Min(player.st_max, player.st + gained);
		player.st_at = player.st >= player.st_max ? now : player.st_at + gained * StaminaSeconds;
	}

	// Seconds to the next point of stamina (st_time), and to a full ceiling (st_time_max); 0 when full.
	public static int StaminaTime(Player player)
	{
		RecoverStamina(player);
		return player.st >= player.st_max ? 0 : StaminaSeconds - (int)(DateTimeOffset.UtcNow.ToUnixTimeSeconds() - player.st_at);
	}

	public static int StaminaTimeMax(Player player)
	{
		int next = StaminaTime(player);
		return next == 0 ? 0 : next + StaminaSeconds * (player.st_max - player.st - 1);
	}

	public static Dictionary<string, object> Call(string call, Player player, Dictionary<string, string> form, Players players)
	{
		switch (call)
		{
		case "game/BattleMenu.do":
			return BattleMenu(player);
		case "game/QuestList.do":
			return QuestList(player, GameCalls.Number(form, "tab"));
		case "game/UserHelp.do":
			return UserHelp(player, players);
		case "game/UserPartyList.do":
			// GameUserPartyListResponse: the parties of the party window that team confirmation
			// opens, showing the asked one (-1: the main one)
			Dictionary<string, object> parties = GameCalls.Ok();
			parties["party"] = Units.Parties(player);
			parties["main_pt"] = player.main_party;
			parties["disp_party_no"] = GameCalls.Number(form, "party_no");
			parties["cost"] = 0;
			parties["end_time"] = 0;
			return parties;
		case "game/UserStamina.do":
			// GameUserStaminaResponse: the stamina the party window shows against the quest's cost
			Dictionary<string, object> stamina = GameCalls.Ok();
			int stTime = StaminaTime(player);
			stamina["stamina"] = new Dictionary<string, object> { { "st", player.st }, { "st_max", player.st_max }, { "st_time", stTime }, { "st_time_max", StaminaTimeMax(player) } };
			return stamina;
		case "game/UserCardDetail.do":
			return CardDetail(player, GameCalls.Number(form, "user_id"), Long(GameCalls.Field(form, "uniq_id")), players);
		case "game/MenuAlbumSenario.do":
			// GameMenuAlbumSenarioResponse: the story album of the option list: the tutorial's
			// quests and the story quests the player has cleared, and the event scenarios
			// (quest_scenario rows, each with the folder of its story data)
			Dictionary<string, object> album = GameCalls.Ok();
			album["tu"] = TutorialQuests.Where(player.cleared_quests.Contains).ToArray();
			album["st"] = player.cleared_quests.Where(q => !TutorialQuests.Contains(q)).OrderBy(q => q).ToArray();
			album["ev"] = BaseData.Table("quest_scenario").Select(row => (object)new Dictionary<string, object> { { "id", BaseData.Int(row, "id") }, { "name", "scenario_" + BaseData.Int(row, "group") } }).ToArray();
			return album;
		case "game/UserMissionList.do":
			return MissionList(player);
		case "game/UserMissionGetPrize.do":
			return MissionPrize(player, GameCalls.Number(form, "id"), players);
		case "game/QuestPlay.do":
			return QuestPlay(player, GameCalls.Number(form, "qid"), players);
		case "game/UserMissionAllGetPrize.do":
			return MissionAllPrize(player, GameCalls.Field(form, "ids"), GameCalls.Number(form, "type"), players);
		case "game/MainPartySet.do":
		{
			// GameMainPartySetResponse: the party window's team star makes the party the main one
			// (the one my page shows and the sorties take); a party without units is refused
			int party = GameCalls.Number(form, "party");
			OwnedParty chosen = player.parties.FirstOrDefault(p => p.id == party);
			if (chosen == null || chosen.units.All(uid => uid == 0))
			{
				return GameCalls.Refusal("This team has no units.");
			}
			player.main_party = party;
			players.Save();
			return GameCalls.Ok();
		}
		case "game/QuestSpecialAbilityList.do":
		{
			// GameQuestSpecialAbilityListResponse: the units of a quest's special lineup with the
			// ability each has in that quest (its quest_special_ability rows); none for another quest
			Dictionary<string, object> lineup = GameCalls.Ok();
			lineup["list"] = SpecialLineup(GameCalls.Number(form, "qid")).Select(row => (object)new Dictionary<string, object> { { "id", BaseData.Int(row, "unit_id") }, { "skill_id", BaseData.Int(row, "skill_id") } }).ToArray();
			return lineup;
		}
		case "game/QuestSkipResult.do":
			return SkipResult(player, GameCalls.Number(form, "qid"), GameCalls.Number(form, "sp"), players);
		case "game/UserPartyVsList.do":
			return PartyVsList(player, GameCalls.Number(form, "qid"), GameCalls.Number(form, "party_no"));
		case "game/QuestVsPlay.do":
			return QuestVsPlay(player, GameCalls.Number(form, "qid"), GameCalls.Number(form, "uid"), GameCalls.Number(form, "pt"), players);
		}
		return null;
	}

	private static long Long(string text)
	{
		long value;
		return long.TryParse(text, out value) ? value : 0;
	}

	private static string Text(JsonElement row, string key)
	{
		JsonElement value;
		return row.TryGetProperty(key, out value) && value.ValueKind == JsonValueKind.String ? value.GetString() : string.Empty;
	}

	// The quest rows of basedata.json.
	public static JsonElement? Quest(int qid)
	{
		foreach (JsonElement row in BaseData.Table("quest"))
		{
			if (BaseData.Int(row, "id") == qid)
			{
				return row;
			}
		}
		return null;
	}

	// GameBattleMenuResponse: the sortie dialog's four menus (quest, arena, conquest, multi), each
	// closed until the player's rank reaches the rank the game opens it at.
	private static Dictionary<string, object> BattleMenu(Player player)
	{
		Dictionary<string, object> reply = GameCalls.Ok();
		reply["info"] = new object[]
		{
			MenuInfo(false),
			MenuInfo(player.rank < ArenaRank),
			MenuInfo(player.rank < ConquestRank),
			MenuInfo(player.rank < MultiRank),
		};
		return reply;
	}

	private static Dictionary<string, object> MenuInfo(bool closed)
	{
		return new Dictionary<string, object> { { "label_id", new int[0] }, { "free_text", string.Empty }, { "is_close", closed ? 1 : 0 } };
	}

	// The quests of one type (1 story, 2 challenge, 6 the touha event's while Events.TouhaOpen) in id
	// order, without the tutorial's; each is open when it is the first or the one before it is cleared
	// (each challenge is open by itself).
	internal static List<int> OpenQuests(Player player, int type)
	{
		if (type == Events.TouhaType && !Events.TouhaOpen(player))
		{
			return new List<int>();
		}
		List<int> ids = BaseData.Table("quest").Where(q => BaseData.Int(q, "type") == type).Select(q => BaseData.Int(q, "id")).Where(id => !TutorialQuests.Contains(id)).OrderBy(id => id).ToList();
		List<int> open = new List<int>();
		for (int i = 0; i < ids.Count; i++)
		{
			if (i == 0 || type == ChallengeType || player.cleared_quests.Contains(ids[i - 1]) || player.cleared_quests.Contains(ids[i]))
			{
				open.Add(ids[i]);
			}
		}
		return open;
	}

	// The campaign kinds (CampaignDef) that act on the stand-in's quests: the stamina a quest takes
	// and the player's exp it gives.
	const int CampaignStamina = 3, CampaignExp = 4;

	// The stamina a sortie of the quest takes: its row's, times a running campaign's (rounded up).
	internal static int Stamina(JsonElement quest)
	{
		return (int)Math.Ceiling(BaseData.Int(quest, "stamina") * MyPage.CampaignParam(CampaignStamina, quest));
	}

	// The player's exp a won battle of the quest gives: ten a stamina point of its row, times a
	// running campaign's.
	internal static int Exp(JsonElement quest)
	{
		return (int)(BaseData.Int(quest, "stamina") * 10 * MyPage.CampaignParam(CampaignExp, quest));
	}

	// The card exp a won battle of the quest gives each unit of the party that sortied: ten a
	// stamina point of its row, as the player's exp.
	internal static int CardExp(JsonElement quest)
	{
		return BaseData.Int(quest, "stamina") * 10;
	}

	// The unit cards of the party that sortied: for a VS battle (vs) the arena attack party pt_no pt,
	// else the party window's team pt (an index of the player's parties).
	internal static List<long> PartyUnits(Player player, bool vs, int pt)
	{
		if (vs)
		{
			ArenaParty arena = PvP.Parties(player, PvP.AttackParty).FirstOrDefault(p => p.pt_no == pt);
			return arena == null ? new List<long>() : arena.u.Where(u => u != 0).ToList();
		}
		return pt < 0 || pt >= player.parties.Count ? new List<long>() : player.parties[pt].units.Where(u => u != 0).ToList();
	}

	// Gives each of the unit cards exp, held at the exp of its level cap (Units.AddExp, as synthesis).
	internal static void GiveCardExp(Player player, IEnumerable<long> uids, int exp)
	{
		foreach (OwnedCard card in player.cards.Where(c => c.type == Units.CardTypeUnit && uids.Contains(c.uniq_id)))
		{
			Units.AddExp(card, exp);
		}
	}

	// A quest's status: 1 cleared, 0 started and not cleared, -1 not started (GameDef.QUEST_STATUS_*).
	private static int Status(Player player, int qid)
	{
		if (player.cleared_quests.Contains(qid))
		{
			return 1;
		}
		return player.played_quests.Contains(qid) ? 0 : -1;
	}

	// GameQuestListResponse: the open quests of the tab (1 story, 2 challenge; the stand-in has no
	// quests of the other tabs but the event's, Events.TouhaList) with the player's status of each,
	// and how many of the story's and of the challenge's are not started yet.
	// A quest that takes skip passports (p_flg 1) can be skipped once cleared (skip 1; -1 until then);
	// sp 1 marks a quest with a special lineup (quest_special_ability rows).
	private static Dictionary<string, object> QuestList(Player player, int tab)
	{
		List<object> list = new List<object>();
		if (tab == 1 || tab == ChallengeType)
		{
			foreach (int qid in OpenQuests(player, tab))
			{
				int status = Status(player, qid);
				int skip = BaseData.Int(Quest(qid).Value, "p_flg") != 1 ? 0 : status == 1 ? 1 : -1;
				list.Add(new Dictionary<string, object>
				{
					{ "qid", qid }, { "type", tab }, { "rank", player.quest_ranks.TryGetValue(qid, out int best) ? best : 0 }, { "status", status },
					{ "t1", Taken(player, qid, 1) }, { "t2", Taken(player, qid, 2) }, { "t3", Taken(player, qid, 3) }, { "t4", Taken(player, qid, 4) }, { "r_cnt", 0 }, { "skip", skip }, { "sp", SpecialLineup(qid).Any() ? 1 : 0 },
				});
			}
		}
		Dictionary<string, object> reply = GameCalls.Ok();
		reply["user"] = GameCalls.User(player);
		reply["list"] = list;
		reply["c_list"] = MyPage.Campaigns();
		reply["ap_list"] = list.Select(q => (int)((Dictionary<string, object>)q)["qid"]).Where(qid => MyPage.CampaignParam(CampaignStamina, Quest(qid).Value) != 1)
			.Select(qid => (object)new Dictionary<string, object> { { "qid", qid }, { "ap", Stamina(Quest(qid).Value) } }).ToArray();
		// the badges: each tab's open quests not started yet, whichever tab was asked for
		reply["s_cnt"] = OpenQuests(player, 1).Count(qid => Status(player, qid) == -1);
		reply["clg_cnt"] = OpenQuests(player, ChallengeType).Count(qid => Status(player, qid) == -1);
		reply["s_num"] = list.Count;
		reply["raid_info"] = Events.RaidInfo(player);
		reply["raid_list"] = Events.RaidList(player);
		reply["close_list"] = new int[0];
		Events.TouhaList(player, tab, reply);
		return reply;
	}

	// 1 where the player has taken the quest's drop slot (1-4), else 0 (the quest list's drop marks).
	private static int Taken(Player player, int qid, int slot)
	{
		List<int> taken;
		return player.quest_drops.TryGetValue(qid, out taken) && taken.Contains(slot) ? 1 : 0;
	}

	// SSvFriendList: a player offered as a supporter, with the leader of its main party (the unit
	// card at its first position) and that card's figures.
	private static Dictionary<string, object> Helper(Player other)
	{
		Dictionary<string, object> row = Helper(other.user_id, other.name, other.rank);
		OwnedParty party = other.parties == null ? null : other.parties.FirstOrDefault(p => p.id == other.main_party);
		OwnedCard leader = party == null ? null : other.cards.FirstOrDefault(c => party.units.Length > 0 && c.uniq_id == party.units[0]);
		if (leader != null)
		{
			Dictionary<string, object> card = Units.Card(other, leader);
			row["l_uid"] = leader.uniq_id;
			row["l_bid"] = leader.bid;
			foreach (string key in new string[] { "lv", "hp", "atk", "def", "agi", "mov", "total" })
			{
				row["l_" + key] = card[key];
			}
			row["lb"] = card["limit"];
			row["p_chip_bid"] = card["p_chip_bid"];
		}
		return row;
	}

	// GameUserHelpResponse: the supporters of team confirmation, the other players of the stand-in:
	// the members of the player's guild in member_list, its other friends in friend_list, the rest in
	// helper_list, each row marked (is_g_member, is_friend) from the saved guild and friends; a player
	// in the tutorial (tutorial_seq under 13) also gets the starting data's rivals (Events.Rivals), so
	// a lone new player has helpers.
	private static Dictionary<string, object> UserHelp(Player player, Players players)
	{
		Func<Player, bool> member = p => player.guild_id != 0 && p.guild_id == player.guild_id;
		Func<Player, bool> friend = p => player.friends.Contains(p.user_id);
		Func<Player, object> row = p =>
		{
			Dictionary<string, object> helper = Helper(p);
			helper["is_g_member"] = member(p) ? 1 : 0;
			helper["is_friend"] = friend(p) ? 1 : 0;
			return helper;
		};
		List<Player> others = players.Others(player).ToList();
		Dictionary<string, object> reply = GameCalls.Ok();
		reply["member_list"] = others.Where(member).Select(row).ToArray();
		reply["friend_list"] = others.Where(p => !member(p) && friend(p)).Select(row).ToArray();
		reply["helper_list"] = others.Where(p => !member(p) && !friend(p)).Select(row)
			.Concat(player.tutorial_seq < 13 ? Events.Rivals.Select((r, i) => (object)RivalHelper(r.uid, r.name, 30 + i, r.bid)) : Enumerable.Empty<object>()).ToArray();
		return reply;
	}

	// a supporter's row without its leader unit
	private static Dictionary<string, object> Helper(int uid, string name, int rank)
	{
		return new Dictionary<string, object>
		{
			{ "user_id", uid },
			{ "name", name },
			{ "rank", rank },
			{ "lasttime", 0 },
			{ "comment", string.Empty },
			{ "is_g_member", 0 },
			{ "is_friend", 0 },
		};
	}

	// a rival as a supporter: its leader unit (the rival's unit row) at level 1, the row's starting figures
	private static Dictionary<string, object> RivalHelper(int uid, string name, int rank, int bid)
	{
		JsonElement unit = BaseData.Table("unit").First(u => BaseData.Int(u, "id") == bid);
		Dictionary<string, object> row = Helper(uid, name, rank);
		row["l_uid"] = 0L;
		row["l_bid"] = bid;
		row["l_lv"] = 1;
		row["l_mov"] = unit.GetProperty("mv").GetDouble();
		int total = 0;
		foreach (string key in new string[] { "hp", "atk", "def", "agi" })
		{
			total += BaseData.Int(unit, key + "_s");
			row["l_" + key] = BaseData.Int(unit, key + "_s");
		}
		row["l_total"] = total;
		return row;
	}

	// GameUserCardDetailResponse: a unit card of the player (user_id -1) or of another player (a
	// supporter's leader), as the party window's columns show it.
	private static Dictionary<string, object> CardDetail(Player player, int userId, long uniqId, Players players)
	{
		Player owner = userId == -1 || userId == player.user_id ? player : players.ByUserId(userId);
		OwnedCard card = owner == null ? null : owner.cards.FirstOrDefault(c => c.uniq_id == uniqId);
		if (card == null || card.type != Units.CardTypeUnit)
		{
			return GameCalls.Error("no such unit card");
		}
		Dictionary<string, object> figures = Units.Card(owner, card);
		JsonElement unit = BaseData.Table("unit").First(u => BaseData.Int(u, "id") == card.bid);
		Dictionary<string, object> reply = GameCalls.Ok();
		reply["type"] = Units.CardTypeUnit;
		reply["maxlv"] = Units.MaxLevel(BaseData.Int(unit, "rarity"), card.limit);
		reply["unit"] = new Dictionary<string, object>
		{
			{ "uid", card.uniq_id }, { "bid", card.bid }, { "is_lock", card.is_lock }, { "lv", figures["lv"] }, { "limit", card.limit },
			{ "exp", card.exp }, { "total", figures["total"] }, { "f1_lv", 1 }, { "m1_lv", 1 },
		};
		return reply;
	}

	// The chance that a drop slot's box (1 bronze, 2 silver, 3 gold) drops from its enemy.
	private static double DropRate(int box)
	{
		return box == 3 ? 0.1 : box == 2 ? 0.3 : 0.5;
	}

	// GameQuestPlayResponse: the start of a quest the player has open. The quest's stamina is
	// taken from the saved player (a player without it is refused) and the quest counts as
	// started; the reply carries the enemy waves of the quest's enemy set (quest_wave rows) and the
	// drops of its quest_drop row, each slot carried by one of the waves' enemies in turn.
	private static Dictionary<string, object> QuestPlay(Player player, int qid, Players players)
	{
		JsonElement? found = Quest(qid);
		if (found == null || !OpenQuests(player, BaseData.Int(found.Value, "type")).Contains(qid))
		{
			return GameCalls.Error("quest not open");
		}
		JsonElement quest = found.Value;
		int cost = Stamina(quest);
		if (!TakeSortie(player, qid, cost))
		{
			return GameCalls.Error("not enough stamina");
		}
		players.Save();

		List<object> waves = new List<object>();
		List<int> enemies = new List<int>();
		foreach (JsonElement row in BaseData.Table("quest_wave").Where(w => BaseData.Int(w, "enemy_set") == BaseData.Int(quest, "enemy_id")))
		{
			Dictionary<string, object> wave = new Dictionary<string, object>();
			foreach (JsonProperty field in row.EnumerateObject())
			{
				if (field.Name != "enemy_set")
				{
					wave[field.Name] = field.Value;
				}
			}
			waves.Add(wave);
			enemies.AddRange(row.GetProperty("enemy").EnumerateArray().Select(e => BaseData.Int(e, "enemy_id")));
		}

		List<object> drops = new List<object>();
		JsonElement dropRow = BaseData.Table("quest_drop").FirstOrDefault(d => d.GetProperty("i")[0].GetInt32() == qid);
		if (dropRow.ValueKind == JsonValueKind.Object && enemies.Count > 0)
		{
			int[] i = dropRow.GetProperty("i").EnumerateArray().Select(v => v.GetInt32()).ToArray();
			for (int slot = 0; slot < 4; slot++)
			{
				int box = i[1 + slot * 4], type = i[2 + slot * 4], id = i[3 + slot * 4], num = i[4 + slot * 4];
				if (type == 0)
				{
					continue;
				}
				drops.Add(new Dictionary<string, object>
				{
					{ "id", slot + 1 }, { "rate", DropRate(box) }, { "enemy", enemies[slot % enemies.Count] }, { "box_type", box },
					{ "prize_type", type }, { "prize_id", id }, { "prize_num", num },
				});
			}
		}

		Dictionary<string, object> reply = GameCalls.Ok();
		reply["enemy_wave"] = waves;
		reply["drop_list"] = drops;
		reply["rank_list"] = new object[0];
		reply["drama"] = BattleDrama(qid);
		reply["fe_result"] = 0;
		reply["event_id"] = 0;
		reply["bgm_change"] = 0;
		return reply;
	}

	// The battle's story of a quest (SSvDramaBaseData rows): its script under dramas/ (<quest id>.txt,
	// as the quest without a battle's, Story.cs), played before the battle (timing 0); none where it
	// has none.
	internal static object[] BattleDrama(int qid)
	{
		string file = Path.Combine(AppContext.BaseDirectory, "dramas", qid + ".txt");
		return File.Exists(file) ? new object[] { new Dictionary<string, object> { { "id", qid }, { "timing", 0 }, { "story", File.ReadAllText(file) } } } : new object[0];
	}

	// Starts the daily counts over on a new day.
	private static void Today(Player player)
	{
		int day = int.Parse(DateTime.Now.ToString("yyyyMMdd"));
		if (player.mission_day != day)
		{
			player.mission_day = day;
			player.day_sorties = 0;
			player.day_stamina = 0;
			player.missions_received.RemoveAll(m => BaseData.Table("mission").Any(row => BaseData.Int(row, "m_id") == m && BaseData.Int(row, "mtype") == 2));
		}
	}

	// A status mission's count (its ctype: 1 story quests cleared, 2 sorties today, 3 stamina used
	// today), its status (0 under way, 1 reached and not received, 2 received) and its reward (cp,
	// five a count it asks for).
	private static Dictionary<string, object> Mission(Player player, JsonElement row)
	{
		int id = BaseData.Int(row, "m_id");
		int goal = BaseData.Int(row, "c_val");
		int ctype = BaseData.Int(row, "ctype");
		int count = ctype == 1 ? player.cleared_quests.Count : ctype == 2 ? player.day_sorties : ctype == 3 ? player.day_stamina : 0;
		int status = player.missions_received.Contains(id) ? 2 : count >= goal ? 1 : 0;
		return new Dictionary<string, object>
		{
			{ "m_id", id }, { "mtype", BaseData.Int(row, "mtype") }, { "cnt", Math.Min(count, goal) }, { "status", status },
			{ "topic", Text(row, "topic") }, { "hint", Text(row, "hint") }, { "attr", BaseData.Int(row, "attr") },
			{ "pp", new object[] { new Dictionary<string, object> { { "id", id }, { "idx", 1 }, { "p_type", Items.PrizeCp }, { "p_id", 0 }, { "p_num", goal * 5 }, { "name", string.Empty } } } },
			{ "premium", 0 }, { "premium_num", 0 },
		};
	}

	// GameUserMissionListResponse: the status missions of the mission rows with the player's
	// progress (the beginner ones, mtype 4, until received); the daily ones reset at the end of the
	// day (rtime).
	private static Dictionary<string, object> MissionList(Player player)
	{
		Today(player);
		List<Dictionary<string, object>> list = BaseData.Table("mission").Select(row => Mission(player, row)).Where(m => (int)m["mtype"] != 4 || (int)m["status"] != 2).ToList();
		Dictionary<string, object> reply = GameCalls.Ok();
		reply["list"] = list;
		reply["rtime"] = new DateTimeOffset(DateTime.Now.Date.AddDays(1)).ToUnixTimeSeconds();
		reply["edate"] = 0;
		reply["pdate"] = 0;
		reply["d_b_num"] = list.Count(m => (int)m["mtype"] == 2 && (int)m["status"] == 1);
		reply["n_b_num"] = list.Count(m => (int)m["mtype"] == 0 && (int)m["status"] == 1);
		reply["e_b_num"] = 0;
		reply["prtime"] = 0;
		// how many reached missions one "receive all" takes: all of them
		reply["limit"] = list.Count;
		return reply;
	}

	// Home's mission_list: the beginner missions (mtype 4) not yet received, for my page's banner.
	internal static object[] BeginnerMissions(Player player)
	{
		Today(player);
		return BaseData.Table("mission").Where(row => BaseData.Int(row, "mtype") == 4).Select(row => Mission(player, row)).Where(m => (int)m["status"] != 2).ToArray();
	}

	// GameUserMissionGetPrizeResponse: receives the reward of a reached mission (its cp goes to the
	// saved player); one not reached or already received is refused (err 1).
	private static Dictionary<string, object> MissionPrize(Player player, int id, Players players)
	{
		Today(player);
		JsonElement row = BaseData.Table("mission").FirstOrDefault(m => BaseData.Int(m, "m_id") == id);
		Dictionary<string, object> reply = GameCalls.Ok();
		int err = 1;
		if (row.ValueKind == JsonValueKind.Object && (int)Mission(player, row)["status"] == 1)
		{
			player.missions_received.Add(id);
			player.cp_free += BaseData.Int(row, "c_val") * 5;
			players.Save();
			err = 0;
		}
		reply["err"] = err;
		reply["e_err"] = 0;
		reply["p_err"] = 0;
		reply["id"] = new int[0];
		reply["gg_id"] = 0;
		reply["pid"] = new int[0];
		reply["psid"] = new int[0];
		reply["pp"] = new object[0];
		return reply;
	}

	// GameUserMissionAllGetPrizeResponse: the "receive all" of a mission tab (type: the missions'
	// mtype): the rewards of the asked missions (ids) of that type that are reached and not received
	// go to the saved player, as one by one; with none of them reached the answer is err 1 (expired),
	// on which the game reloads the list.
	private static Dictionary<string, object> MissionAllPrize(Player player, string ids, int type, Players players)
	{
		Today(player);
		List<int> received = new List<int>();
		foreach (string id in ids.Split(',', StringSplitOptions.RemoveEmptyEntries))
		{
			JsonElement row = BaseData.Table("mission").FirstOrDefault(m => BaseData.Int(m, "m_id").ToString() == id);
			if (row.ValueKind == JsonValueKind.Object && BaseData.Int(row, "mtype") == type && (int)Mission(player, row)["status"] == 1)
			{
				player.missions_received.Add(BaseData.Int(row, "m_id"));
				player.cp_free += BaseData.Int(row, "c_val") * 5;
				received.Add(BaseData.Int(row, "m_id"));
			}
		}
		players.Save();
		Dictionary<string, object> reply = GameCalls.Ok();
		reply["err"] = received.Count > 0 ? 0 : 1;
		reply["e_err"] = 0;
		reply["id"] = received;
		reply["pid"] = new int[0];
		reply["psid"] = new int[0];
		return reply;
	}

	// The quest_special_ability rows of a quest: its special lineup.
	private static IEnumerable<JsonElement> SpecialLineup(int qid)
	{
		return BaseData.Table("quest_special_ability").Where(row => BaseData.Int(row, "quest_id") == qid);
	}

	// The skip passport (ItemDef.PASSPORT): one skips one battle of a cleared quest.
	private const int SkipPassport = 42;

	// GameQuestSkipResultResponse: `count` battles of a cleared quest that takes skip passports
	// (p_flg 1) skipped at once: each takes the quest's stamina and one passport from the saved player
	// and gives what a won battle gives (ten exp a stamina point, a hundred money a quest level, the
	// main party's units their card exp) and
	// every drop of the quest's quest_drop row (taken, with the prize for all four and the unit
	// quests opened, as a battle's); a player short of passports or stamina is refused.
	private static Dictionary<string, object> SkipResult(Player player, int qid, int count, Players players)
	{
		JsonElement? found = Quest(qid);
		if (found == null || BaseData.Int(found.Value, "p_flg") != 1 || !player.cleared_quests.Contains(qid) || count < 1)
		{
			return GameCalls.Refusal("This quest can't be skipped.");
		}
		JsonElement quest = found.Value;
		int cost = Stamina(quest) * count;
		RecoverStamina(player);
		if (Items.Count(player, SkipPassport) < count)
		{
			return GameCalls.Refusal("Not enough skip passports.");
		}
		if (player.st < cost)
		{
			return GameCalls.Refusal("Not enough stamina.");
		}
		if (player.st >= player.st_max)
		{
			player.st_at = DateTimeOffset.UtcNow.ToUnixTimeSeconds();
		}
		player.st -= cost;
		Items.AddItem(player, SkipPassport, -count);
		Today(player);
		player.day_sorties += count;
		player.day_stamina += cost;
		int beforeExp = player.exp, beforeGold = Items.Count(player, Items.Gold);
		List<int> open = QuestBattle.UnitQuests(player);
		int exp = Exp(quest) * count, gold = BaseData.Int(quest, "lv") * 100 * count;
		Players.AddExp(player, exp);
		Items.AddItem(player, Items.Gold, gold);
		// the card exp goes to the team the skip window shows: the main party (a VS quest's first
		// attack party)
		int cardExp = CardExp(quest) * count;
		bool vs = BaseData.Int(quest, "battle_type") == 1;
		GiveCardExp(player, PartyUnits(player, vs, vs ? PvP.Parties(player, PvP.AttackParty)[0].pt_no : player.main_party), cardExp);
		List<object> drops = new List<object>();
		List<object> comp = new List<object>();
		JsonElement dropRow = BaseData.Table("quest_drop").FirstOrDefault(d => d.GetProperty("i")[0].GetInt32() == qid);
		if (dropRow.ValueKind == JsonValueKind.Object)
		{
			int[] i = dropRow.GetProperty("i").EnumerateArray().Select(v => v.GetInt32()).ToArray();
			bool complete = QuestBattle.Complete(player, qid);
			for (int slot = 0; slot < 4; slot++)
			{
				int box = i[1 + slot * 4], type = i[2 + slot * 4], id = i[3 + slot * 4], num = i[4 + slot * 4];
				if (type != 0)
				{
					QuestBattle.Give(player, type, id, num * count);
					drops.Add(new Dictionary<string, object> { { "drop_id", slot + 1 }, { "type", type }, { "id", id }, { "num", num * count }, { "box_type", box }, { "is_new", QuestBattle.TakeDrop(player, qid, slot + 1) } });
				}
			}
			comp = QuestBattle.Comp(player, qid, i, complete);
		}
		List<object> unitQuests = QuestBattle.OpenUnitQuests(player, open);
		players.Save();
		Dictionary<string, object> reply = GameCalls.Ok();
		reply["exp"] = exp;
		reply["card_exp"] = cardExp;
		reply["gold"] = gold;
		reply["before_exp"] = beforeExp;
		reply["after_exp"] = player.exp;
		reply["before_gold"] = beforeGold;
		reply["after_gold"] = Items.Count(player, Items.Gold);
		reply["next_id_list"] = new int[0];
		reply["card"] = new object[0];
		reply["drop"] = drops;
		reply["comp"] = comp;
		reply["quest_unit"] = unitQuests;
		return reply;
	}

	// An open VS quest (battle_type 1): its row.
	private static JsonElement? VsQuest(Player player, int qid)
	{
		JsonElement? found = Quest(qid);
		return found != null && BaseData.Int(found.Value, "battle_type") == 1 && OpenQuests(player, BaseData.Int(found.Value, "type")).Contains(qid) ? found : null;
	}

	// SSvArenaSeihaEnemyTeam rows: the enemy team of a VS quest, one wave a quest_wave row of its
	// enemy set, each enemy a unit of its enemy_id at the quest's level, led by the first, the team
	// named after the quest.
	private static List<object> VsWaves(JsonElement quest)
	{
		List<JsonElement> rows = BaseData.Table("quest_wave").Where(w => BaseData.Int(w, "enemy_set") == BaseData.Int(quest, "enemy_id")).ToList();
		return rows.Select((row, n) =>
		{
			List<object> units = row.GetProperty("enemy").EnumerateArray().Select((e, i) => (object)new Dictionary<string, object>
			{
				{ "posi", i }, { "uid", (long)(n * 10 + i + 1) }, { "bid", BaseData.Int(e, "enemy_id") }, { "lv", BaseData.Int(quest, "lv") }, { "limit", 0 }, { "exp", 0 }, { "f1_lv", 1 }, { "m1_lv", 1 },
			}).ToList();
			return (object)new Dictionary<string, object>
			{
				{ "wave_id", n + 1 }, { "wave_cnt", n + 1 }, { "wave_max", rows.Count }, { "win_cond", 0 }, { "leader", 1L + n * 10 }, { "posi", 0 },
				{ "unit_list", units }, { "captain", new Dictionary<string, object> { { "uid", 0 }, { "bid", BaseData.StartCaptainId }, { "lv", 1 }, { "skl_lv", 1 } } },
				{ "team_name", Text(quest, "name") }, { "img", 0 }, { "bgm1", "" }, { "bgm2", "" }, { "qid", BaseData.Int(quest, "id") }, { "ap", Stamina(quest) },
			};
		}).ToList();
	}

	// GameUserPartyVsListResponse: the PvP formation of a VS quest: the player's attack parties (as the
	// arena's), the shown one (party_no, -1 the first) and the quest's enemy team; the launcher's
	// formation asks it with quest 0: the parties with no enemy team.
	private static Dictionary<string, object> PartyVsList(Player player, int qid, int partyNo)
	{
		JsonElement? quest = VsQuest(player, qid);
		if (quest == null && qid != 0)
		{
			return GameCalls.Refusal("This quest is not open.");
		}
		List<ArenaParty> parties = PvP.Parties(player, PvP.AttackParty);
		Dictionary<string, object> reply = GameCalls.Ok();
		reply["party_own"] = parties.Select(p => (object)PvP.PartyReply(player, p)).ToArray();
		reply["enemy_wave"] = quest == null ? new List<object>() : VsWaves(quest.Value);
		reply["main_pt"] = parties[0].pt_no;
		reply["disp_party_no"] = partyNo < 0 ? parties[0].pt_no : partyNo;
		return reply;
	}

	// GameQuestVsPlayResponse: a VS quest starts with the attack party `pt` (and the supporter uid's
	// leader unit): the quest's stamina is taken from the saved player and the quest counts as started;
	// a player without the stamina is refused.
	private static Dictionary<string, object> QuestVsPlay(Player player, int qid, int uid, int pt, Players players)
	{
		JsonElement? quest = VsQuest(player, qid);
		if (quest == null)
		{
			return GameCalls.Refusal("This quest is not open.");
		}
		int cost = Stamina(quest.Value);
		if (!TakeSortie(player, qid, cost))
		{
			return GameCalls.Refusal("Not enough stamina.");
		}
		players.Save();
		ArenaParty party = PvP.Parties(player, PvP.AttackParty).FirstOrDefault(p => p.pt_no == pt) ?? PvP.Party(player, PvP.AttackParty);
		Player helper = uid > 0 ? players.ByUserId(uid) : null;
		OwnedParty helperParty = helper == null ? null : helper.parties.FirstOrDefault(p => p.id == helper.main_party);
		OwnedCard helperLeader = helperParty == null ? null : helper.cards.FirstOrDefault(c => helperParty.units.Length > 0 && c.uniq_id == helperParty.units[0]);
		Dictionary<string, object> reply = GameCalls.Ok();
		reply["party_own"] = new object[] { PvP.PartyReply(player, party) };
		reply["help_unit"] = helperLeader != null ? Units.PartyUnit(helper, helperLeader, 6) : new Dictionary<string, object> { { "uid", 0L } };
		reply["enemy_wave"] = VsWaves(quest.Value);
		reply["rank_list"] = new object[0];
		reply["drama"] = BattleDrama(qid);
		reply["event_id"] = 0;
		return reply;
	}

	// A sortie of the quest qid: the stamina it costs taken (recovered first), counted for the day's
	// missions, and the quest played; false, with nothing taken, where the player has too little
	private static bool TakeSortie(Player player, int qid, int cost)
	{
		RecoverStamina(player);
		if (player.st < cost)
		{
			return false;
		}
		if (player.st >= player.st_max)
		{
			player.st_at = DateTimeOffset.UtcNow.ToUnixTimeSeconds();
		}
		player.st -= cost;
		Today(player);
		player.day_sorties++;
		player.day_stamina += cost;
		if (!player.cleared_quests.Contains(qid) && !player.played_quests.Contains(qid))
		{
			player.played_quests.Add(qid);
		}
		return true;
	}
}

// The battle's calls (BattleManager): the stamina a battle spends at its start, and the battle's end.
public static class QuestBattle
{
	public static Dictionary<string, object> Call(string call, Player player, Dictionary<string, string> form, Players players)
	{
		switch (call)
		{
		case "game/UserConsumeAp.do":
			// the quest's stamina was taken by its sortie (QuestPlay); the battle may only start a
			// quest that was sortied
			int qid = GameCalls.Number(form, "qid");
			return qid == 0 || player.played_quests.Contains(qid) || player.cleared_quests.Contains(qid) ? GameCalls.Ok() : GameCalls.Error("quest not sortied");
		case "game/QuestResult.do":
			return Result(player, form, players);
		case "game/UserContinue.do":
			return Continue(player, GameCalls.Number(form, "type"), players);
		case "game/QuestVsResult.do":
			// GameQuestVsResultResponse: the end of a sortied VS quest, as a quest battle's end
			return Result(player, form, players);
		}
		return null;
	}

	// GameQuestResultResponse: the end of a sortied quest (rslt 1 won, 0 lost). A win gives the
	// player the quest's exp (Quests.Exp: ten a stamina point, a running campaign's times) and money (a hundred a quest level), the units
	// of the party that sortied (pt) the card exp (Quests.CardExp, card_exp), the drops
	// the battle picked up (prize: the drop ids of QuestPlay's drop_list, from the quest_drop row)
	// and, on the first clear, the quest's prize; the quest counts as cleared. The drops taken are
	// kept (TakeDrop, the prize for all four in comp), a quest_bonus row's chests go with the rank
	// (bonus), and the unit quests the win opens are named (quest_unit).
	private static Dictionary<string, object> Result(Player player, Dictionary<string, string> form, Players players)
	{
		int qid = GameCalls.Number(form, "qid");
		JsonElement? found = Quests.Quest(qid);
		if (found == null || !(player.played_quests.Contains(qid) || player.cleared_quests.Contains(qid)))
		{
			return GameCalls.Error("quest not sortied");
		}
		JsonElement quest = found.Value;
		bool won = GameCalls.Number(form, "rslt") == 1;
		int beforeExp = player.exp, beforeGold = Items.Count(player, Items.Gold);
		List<object> drops = new List<object>();
		List<object> clear = new List<object>();
		Dictionary<string, object> rank = new Dictionary<string, object> { { "rank", 0 }, { "cl1", 0 }, { "cl2", 0 }, { "cl3", 0 }, { "s_prize", 0 }, { "is_new_u", 0 }, { "is_new_ps", 0 } };
		int exp = 0, gold = 0, cardExp = 0;
		List<object> bonus = new List<object>();
		List<object> comp = new List<object>();
		List<int> open = UnitQuests(player);
		List<object> unitQuests = new List<object>();
		if (won)
		{
			exp = Quests.Exp(quest);
			gold = BaseData.Int(quest, "lv") * 100;
			Players.AddExp(player, exp);
			Items.AddItem(player, Items.Gold, gold);
			cardExp = Quests.CardExp(quest);
			Quests.GiveCardExp(player, Quests.PartyUnits(player, BaseData.Int(quest, "battle_type") == 1, GameCalls.Number(form, "pt")), cardExp);
			JsonElement dropRow = BaseData.Table("quest_drop").FirstOrDefault(d => d.GetProperty("i")[0].GetInt32() == qid);
			bool complete = Complete(player, qid);
			foreach (string id in GameCalls.Field(form, "prize").Split(',', StringSplitOptions.RemoveEmptyEntries))
			{
				int slot = int.Parse(id) - 1;
				if (dropRow.ValueKind != JsonValueKind.Object || slot < 0 || slot > 3)
				{
					continue;
				}
				int[] i = dropRow.GetProperty("i").EnumerateArray().Select(v => v.GetInt32()).ToArray();
				int box = i[1 + slot * 4], type = i[2 + slot * 4], pid = i[3 + slot * 4], num = i[4 + slot * 4];
				int isNew = IsNewUnit(player, type, pid);
				Give(player, type, pid, num);
				drops.Add(new Dictionary<string, object> { { "drop_id", slot + 1 }, { "type", type }, { "id", pid }, { "num", num }, { "box_type", box }, { "is_new_u", isNew }, { "is_new_ps", 0 }, { "is_new", TakeDrop(player, qid, slot + 1) } });
			}
			if (dropRow.ValueKind == JsonValueKind.Object)
			{
				comp = Comp(player, qid, dropRow.GetProperty("i").EnumerateArray().Select(v => v.GetInt32()).ToArray(), complete);
			}
			if (!player.cleared_quests.Contains(qid))
			{
				player.cleared_quests.Add(qid);
				player.played_quests.Remove(qid);
				int isNew = IsNewUnit(player, BaseData.Int(quest, "prize_type"), BaseData.Int(quest, "prize_id"));
				Give(player, BaseData.Int(quest, "prize_type"), BaseData.Int(quest, "prize_id"), BaseData.Int(quest, "prize_num"));
				clear.Add(new Dictionary<string, object> { { "type", BaseData.Int(quest, "prize_type") }, { "id", BaseData.Int(quest, "prize_id") }, { "num", BaseData.Int(quest, "prize_num") }, { "is_new_u", isNew }, { "is_new_ps", 0 } });
			}
			// the quest's rank (its quest_rank row): 1 (C) and one more a goal the battle met; the
			// first S rank (4) gives the row's prize; the best rank is kept for the quest list
			JsonElement rankRow = BaseData.Table("quest_rank").FirstOrDefault(r => BaseData.Int(r, "quest_id") == qid);
			if (rankRow.ValueKind == JsonValueKind.Object)
			{
				int best;
				player.quest_ranks.TryGetValue(qid, out best);
				int pType = BaseData.Int(rankRow, "p_type"), pId = BaseData.Int(rankRow, "p_id");
				rank["cl1"] = Met(rankRow, 1, form);
				rank["cl2"] = Met(rankRow, 2, form);
				rank["cl3"] = Met(rankRow, 3, form);
				rank["rank"] = 1 + (int)rank["cl1"] + (int)rank["cl2"] + (int)rank["cl3"];
				rank["s_prize"] = best == 4 ? 1 : 0;
				rank["is_new_u"] = IsNewUnit(player, pType, pId);
				if ((int)rank["rank"] == 4 && best < 4)
				{
					Give(player, pType, pId, BaseData.Int(rankRow, "p_num"));
				}
				player.quest_ranks[qid] = Math.Max(best, (int)rank["rank"]);
			}
			bonus = Chests(player, qid, (int)rank["rank"]);
			unitQuests = OpenUnitQuests(player, open);
			players.Save();
		}
		Dictionary<string, object> reply = GameCalls.Ok();
		reply["exp"] = exp;
		reply["card_exp"] = cardExp;
		reply["gold"] = gold;
		reply["before_exp"] = beforeExp;
		reply["after_exp"] = player.exp;
		reply["before_gold"] = beforeGold;
		reply["after_gold"] = Items.Count(player, Items.Gold);
		reply["next_id_list"] = new int[0];
		reply["card"] = new object[0];
		reply["drop"] = drops;
		reply["comp"] = comp;
		reply["clear"] = clear;
		reply["bonus"] = bonus;
		reply["rank"] = rank;
		int[] raid = won ? Events.RaidAppear(player, players) : new int[2];
		reply["quest_unit"] = unitQuests;
		reply["raid_unit_id"] = raid[0];
		reply["raid_lv"] = raid[1];
		Events.TouhaResult(player, quest, won, reply, players);
		return reply;
	}

	// A drop slot (1-4) of a quest taken into the saved player (the quest list's marks): 1 where it is
	// the first of that slot (is_new: mission selection opens its mark), else 0.
	internal static int TakeDrop(Player player, int qid, int slot)
	{
		List<int> taken;
		if (!player.quest_drops.TryGetValue(qid, out taken))
		{
			taken = player.quest_drops[qid] = new List<int>();
		}
		if (taken.Contains(slot))
		{
			return 0;
		}
		taken.Add(slot);
		return 1;
	}

	// Whether the player has taken all four drops of a quest (a quest with an empty slot never has).
	internal static bool Complete(Player player, int qid)
	{
		List<int> taken;
		return player.quest_drops.TryGetValue(qid, out taken) && taken.Count == 4;
	}

	// The prize for all four drops (the quest_drop row i's last three: type, id, num), given to the
	// saved player on the call that takes the last of them (complete: whether all were taken before);
	// drop_id 0 marks it as the complete drops' prize.
	internal static List<object> Comp(Player player, int qid, int[] i, bool complete)
	{
		List<object> comp = new List<object>();
		int type = i[17], id = i[18], num = i[19];
		if (!complete && Complete(player, qid) && type != 0)
		{
			int isNew = IsNewUnit(player, type, id);
			Give(player, type, id, num);
			comp.Add(new Dictionary<string, object> { { "drop_id", 0 }, { "type", type }, { "id", id }, { "num", num }, { "is_new_u", isNew }, { "is_new_ps", 0 } });
		}
		return comp;
	}

	// The unit quests open to the player (the story_id of their quest_unit rows): those it opened
	// before (unit_quests) and each whose unit the player has a card of at the row's open_lv or above.
	internal static List<int> UnitQuests(Player player)
	{
		return BaseData.Table("quest_unit").Where(row => player.cards.Any(c => c.type == Units.CardTypeUnit && c.bid == BaseData.Int(row, "unit_id") && Units.Level(c) >= BaseData.Int(row, "open_lv")))
			.Select(row => BaseData.Int(row, "story_id")).Union(player.unit_quests).ToList();
	}

	// The unit quests a call opened (open after it, not before: open), kept in the saved player and
	// named as SSvQuestUnitOpen rows (uid the unit, did the row's drama) for the "unit quest unlocked"
	// notice.
	internal static List<object> OpenUnitQuests(Player player, List<int> open)
	{
		player.unit_quests = UnitQuests(player);
		return BaseData.Table("quest_unit").Where(row => player.unit_quests.Contains(BaseData.Int(row, "story_id")) && !open.Contains(BaseData.Int(row, "story_id")))
			.Select(row => (object)new Dictionary<string, object> { { "uid", BaseData.Int(row, "unit_id") }, { "did", BaseData.Int(row, "drama_id") } }).ToList();
	}

	// The clear-rank chests of a won quest with a quest_bonus row: as many as the row's count for the
	// rank (rank_c .. rank_s for ranks 1 to 4; rank_none where it is set), each holding one prize of
	// the row's lineup, drawn by the lineup's rates, given to the saved player.
	private static List<object> Chests(Player player, int qid, int rank)
	{
		List<object> chests = new List<object>();
		JsonElement row = BaseData.Table("quest_bonus").FirstOrDefault(b => BaseData.Int(b, "qid") == qid);
		if (row.ValueKind != JsonValueKind.Object)
		{
			return chests;
		}
		int count = BaseData.Int(row, "rank_none") != 0 ? BaseData.Int(row, "rank_none") : rank < 1 ? 0 : BaseData.Int(row, new string[] { "rank_c", "rank_b", "rank_a", "rank_s" }[rank - 1]);
		List<JsonElement> lineup = row.GetProperty("lineup").EnumerateArray().ToList();
		double total = lineup.Sum(l => l.GetProperty("rate").GetDouble());
		for (int n = 0; n < count && total > 0; n++)
		{
			double roll = Random.Shared.NextDouble() * total;
			int pick = 0;
			while (pick < lineup.Count - 1 && (roll -= lineup[pick].GetProperty("rate").GetDouble()) >= 0)
			{
				pick++;
			}
			JsonElement prize = lineup[pick];
			int type = BaseData.Int(prize, "p_type"), id = BaseData.Int(prize, "p_id"), num = BaseData.Int(prize, "p_num");
			int isNew = IsNewUnit(player, type, id);
			Give(player, type, id, num);
			chests.Add(new Dictionary<string, object> { { "type", type }, { "id", id }, { "num", num }, { "box_type", BaseData.Int(prize, "box_type") }, { "is_new_u", isNew }, { "is_new_ps", 0 } });
		}
		return chests;
	}

	// Whether the battle met the goal n of a quest_rank row by what it sent: qrtype 2 a time (ms)
	// the battle's time (time, seconds) is within, 3 the enemies to defeat (uc, the enemies the
	// battle defeated); the battle sends no turns (1) or overloads left (4).
	private static int Met(JsonElement row, int n, Dictionary<string, string> form)
	{
		int type = BaseData.Int(row, "qrtype" + n), value = BaseData.Int(row, "c_val" + n);
		return (type == 2 && GameCalls.Number(form, "time") * 1000 <= value) || (type == 3 && GameCalls.Number(form, "uc") >= value) ? 1 : 0;
	}

	// 1 for a unit card prize of a unit the player has no card of (its reveal), else 0.
	private static int IsNewUnit(Player player, int type, int id)
	{
		return type == Items.PrizeUnit && !player.cards.Any(c => c.type == Units.CardTypeUnit && c.bid == id) ? 1 : 0;
	}

	// A prize (1 unit card, 3 support card, 6 item, 7 cp) into the saved player.
	internal static void Give(Player player, int type, int id, int num)
	{
		if (type == Items.PrizeUnit || type == Units.PrizeSupport)
		{
			for (int n = 0; n < num; n++)
			{
				player.cards.Add(new OwnedCard { uniq_id = player.next_uid++, type = type == Items.PrizeUnit ? Units.CardTypeUnit : Units.CardTypeSupport, bid = id });
			}
		}
		else if (type == Items.PrizeItem)
		{
			Items.AddItem(player, id, num);
		}
		else if (type == Items.PrizeCp)
		{
			player.cp_free += num;
		}
	}

	// What a lost battle's continue costs (ContinueSelectWin shows one used).
	public const int ContinueCp = 1;

	// GameUserContinueResponse: a lost battle's continue (type 0 cp; 1 a revive item, which the
	// stand-in's items have none of) takes its cp from the saved player, free cp first, and answers
	// the cp left (cnt); a player without the cp is refused.
	private static Dictionary<string, object> Continue(Player player, int type, Players players)
	{
		if (type != 0)
		{
			return GameCalls.Refusal("no revive item");
		}
		if (!Items.SpendCp(player, ContinueCp))
		{
			return GameCalls.Refusal("not enough cp");
		}
		players.Save();
		Dictionary<string, object> reply = GameCalls.Ok();
		reply["cnt"] = player.cp_free + player.cp_buy;
		return reply;
	}
}
