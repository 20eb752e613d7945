// The game server's stand-in: the EVENTS group's calls. One running event of each kind (the touha
// event and the raid event), with made-up rows here: the pickup unit (a unit row's id), the event's web
// page and the point rewards; the player's points and chips of each are kept with the player.
// The running domination (seiha) event: its areas are the quest_seiha rows of basedata.json, in order,
// each open once the one before it is cleared (the player's cleared_quests). The raid event's bosses:
// one the player found that the player and a rival defeated (its rewards not yet received), and one a
// rival found that is still alive.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json;

public static class Events
{
	public const int StartPoints = 1200;
	public const int StartChips = 15;
	public const int TouhaPickupUnit = 10000003;
	public const int RaidPickupUnit = 10000005;

	// the point rewards of an event: points reached -> prize (prize_type 6: an item row, 1: a unit row)
	private static readonly int[][] TouhaRewards =
	{
		new[] { 500, 6, 1, 3 },
		new[] { 1000, 6, 2, 2 },
		new[] { 3000, 6, 7, 1 },
		new[] { 10000, 1, 10000003, 1 },
	};
	private static readonly int[][] RaidRewards =
	{
		new[] { 800, 6, 1, 2 },
		new[] { 2000, 6, 9, 5 },
		new[] { 5000, 1, 10000005, 1 },
	};

	public static Dictionary<string, object> Call(string call, Player player, Dictionary<string, string> form, Players players)
	{
		switch (call)
		{
		case "game/TouhaEvent.do":
		{
			// GameTouhaEventResponse: the event's page, its pickup unit and the player's badges and chips
			Dictionary<string, object> reply = GameCalls.Ok();
			reply["url_touha"] = "http://api.example/event/touha/";
			reply["pickup_unit_id"] = TouhaPickupUnit;
			reply["touha_g_cnt"] = Reached(TouhaRewards, player.touha_pt);
			reply["touha_chip_cnt"] = player.touha_chip;
			return reply;
		}
		case "game/RaidEvent.do":
		{
			Dictionary<string, object> reply = GameCalls.Ok();
			reply["url_raid"] = "http://api.example/event/raid/";
			reply["pickup_unit_id"] = RaidPickupUnit;
			reply["raid_g_cnt"] = Reached(RaidRewards, player.raid_pt);
			reply["raid_chip_cnt"] = player.raid_chip;
			return reply;
		}
		case "game/TouhaRankingList.do":
			// GameTouhaRankingListResponse: the players and the event's rivals by points
			return Ranking(player, form, players, p => p.touha_pt);
		case "game/RaidRankingList.do":
			return Ranking(player, form, players, p => p.raid_pt);
		case "game/TouhaRankingRewardInfo.do":
			// GameTouhaRankingRewardInfoResponse: the player's points and the point rewards
			return Rewards(player.touha_pt, TouhaRewards);
		case "game/RaidRankingRewardInfo.do":
			return Rewards(player.raid_pt, RaidRewards);
		case "game/RaidRecord.do":
			return RaidRecord(player, Long(GameCalls.Field(form, "bid")), players);
		case "game/QuestSeihaList.do":
			return SeihaList(player);
		case "game/QuestSeihaClearTeam.do":
			return SeihaClearTeams(GameCalls.Number(form, "qid"), players);
		case "game/QuestSeihaPlay.do":
			return SeihaPlay(player, GameCalls.Number(form, "qid"), players);
		}
		return null;
	}

	// the raid bosses: boss id, smashed, who found it (0: the player, else a rival's index), the damage
	// of the player and of the rivals, hp max, the boss's unit row
	private static readonly (long id, int smashed, int finder, int mine, int[] rivals, int hp, int unit)[] RaidBosses =
	{
		(7000001, 1, 0, 3000, new[] { 5000, 0, 0 }, 8000, 10000006),
		(7000002, 0, 2, 0, new[] { 0, 1200, 0 }, 8000, RaidPickupUnit),
	};

	private static long Long(string text)
	{
		long value;
		return long.TryParse(text, out value) ? value : 0;
	}

	// SSvRaidInfo: the raid event's period and the player's standing in it
	public static Dictionary<string, object> RaidInfo(Player player)
	{
		long now = GameCalls.Now();
		return new Dictionary<string, object>
		{
			{ "raid_st", now - 86400 }, { "raid_en", now + 86400 * 6 }, { "raid_pt", player.raid_pt }, { "raid_defeate_cnt", player.raid_received.Count },
			{ "raid_rank", Rivals.Count(r => r.pt > player.raid_pt) + 1 },
			{ "raid_g_cnt", Reached(RaidRewards, player.raid_pt) }, { "raid_chip_cnt", player.raid_chip }, { "raid_chip_open", 1 },
			{ "raid_name", "Raid Titan" }, { "atk_info", new object[0] },
		};
	}

	// SSvRaidBossInfo rows: the raid bosses whose rewards the player has not received yet
	public static List<Dictionary<string, object>> RaidList(Player player)
	{
		long now = GameCalls.Now();
		return RaidBosses.Where(b => !player.raid_received.Contains(b.id)).Select(b => new Dictionary<string, object>
		{
			{ "boss_id", b.id }, { "raid_id", 1 }, { "quest_id", 0 }, { "smashed", b.smashed }, { "own", b.finder == 0 ? 1 : 0 },
			{ "discoverer", b.finder == 0 ? player.user_id : Rivals[b.finder - 1].uid }, { "discoverer_name", b.finder == 0 ? player.name : Rivals[b.finder - 1].name },
			{ "attacker", new[] { (uid: player.user_id, name: player.name, damage: b.mine) }.Concat(Rivals.Select((r, i) => (uid: r.uid, name: r.name, damage: b.rivals[i])))
				.Where(a => a.damage > 0).Select(a => new Dictionary<string, object> { { "uid", a.uid }, { "name", a.name }, { "damage", a.damage } }).ToList() },
			{ "boss_param", new Dictionary<string, object> { { "lv", 20 }, { "hp", b.hp - b.mine - b.rivals.Sum() }, { "hp_max", b.hp }, { "boss_eneid", b.unit } } },
			{ "validtime", now + 3600 }, { "is_friend", 0 }, { "is_member", 0 }, { "retry_help_time", 0 }, { "help_count", 0 }, { "type", 0 }, { "mov", string.Empty }, { "sp", 0 },
		}).ToList();
	}

	// GameRaidRecordResponse: a defeated boss's rewards, received into the saved player once: raid chips
	// for the attack (one per 1000 damage), for finding it and for the most damage (mvp), the points (a
	// tenth of the damage) and the first raid reward's prize; the helpers who are not friends
	private static Dictionary<string, object> RaidRecord(Player player, long bid, Players players)
	{
		var boss = RaidBosses.FirstOrDefault(b => b.id == bid);
		if (boss.id == 0 || boss.smashed == 0 || boss.mine == 0 || player.raid_received.Contains(bid))
		{
			return GameCalls.Refusal("no reward for this raid boss");
		}
		int attack = boss.mine / 1000, discover = boss.finder == 0 ? 2 : 0, mvp = boss.mine > boss.rivals.Max() ? 3 : 0, pt = boss.mine / 10;
		player.raid_chip += attack + discover + mvp;
		player.raid_pt += pt;
		player.raid_received.Add(bid);
		Items.AddItem(player, RaidRewards[0][2], RaidRewards[0][3]);
		players.Save();
		Dictionary<string, object> reply = GameCalls.Ok();
		reply["boss_id"] = bid;
		reply["raid_rank"] = Rivals.Count(r => r.pt > player.raid_pt) + 1;
		reply["reward"] = new[] { new Dictionary<string, object> { { "pt", RaidRewards[0][0] }, { "prize_type", RaidRewards[0][1] }, { "prize_id", RaidRewards[0][2] }, { "prize_num", RaidRewards[0][3] }, { "vparts_name", string.Empty }, { "vparts_rarity", 0 }, { "vparts_equip", 0 } } };
		reply["coin"] = new Dictionary<string, object> { { "attack", attack }, { "discover", discover }, { "mvp", mvp }, { "usr_total", attack + discover + mvp } };
		reply["pt"] = new Dictionary<string, object> { { "attack", pt }, { "discover", 0 }, { "mvp", 0 }, { "usr_total", player.raid_pt } };
		reply["not_friend"] = Rivals.Where((r, i) => boss.rivals[i] > 0).Select((r, i) => new Dictionary<string, object> { { "uid", r.uid }, { "rank", r.pt > player.raid_pt ? 1 : 2 }, { "name", r.name } }).ToList();
		reply["raid_info"] = RaidInfo(player);
		return reply;
	}

	// The domination's period: the week around now
	private const long SeihaDays = 7;

	// GameQuestSeihaListResponse: the areas with their status (1 cleared, 0 the next open one, -2 not open yet) and the period
	private static Dictionary<string, object> SeihaList(Player player)
	{
		var list = new List<Dictionary<string, object>>();
		bool open = true;
		foreach (var row in BaseData.Table("quest_seiha"))
		{
			int qid = BaseData.Int(row, "id");
			bool cleared = player.cleared_quests.Contains(qid);
			list.Add(new Dictionary<string, object> { { "qid", qid }, { "status", cleared ? 1 : open ? 0 : -2 } });
			open = open && cleared;
		}
		Dictionary<string, object> reply = GameCalls.Ok();
		long now = GameCalls.Now();
		reply["user"] = GameCalls.User(player);
		reply["list"] = list;
		reply["c_list"] = new object[0];
		reply["ap_list"] = new object[0];
		reply["seiha_st"] = now - 86400;
		reply["seiha_en"] = now + 86400 * (SeihaDays - 1);
		reply["gacha_num"] = 0;
		reply["view_flg"] = 0;
		reply["offer"] = new object[0];
		return reply;
	}

	// GameQuestSeihaPlayResponse: an open area's battle starts: its stamina is taken from the saved player,
	// the area counts as played, and the reply carries the enemy waves of its enemy set (quest_wave rows)
	private static Dictionary<string, object> SeihaPlay(Player player, int qid, Players players)
	{
		var open = (List<Dictionary<string, object>>)SeihaList(player)["list"];
		JsonElement area = BaseData.Table("quest_seiha").FirstOrDefault(r => BaseData.Int(r, "id") == qid);
		if (!open.Any(q => (int)q["qid"] == qid && (int)q["status"] >= 0))
		{
			return GameCalls.Refusal("area not open");
		}
		int cost = BaseData.Int(area, "stamina");
		Quests.RecoverStamina(player);
		if (player.st < cost)
		{
			return GameCalls.Refusal("not enough stamina");
		}
		if (player.st >= player.st_max)
		{
			player.st_at = GameCalls.Now();
		}
		player.st -= cost;
		if (!player.played_quests.Contains(qid))
		{
			player.played_quests.Add(qid);
		}
		players.Save();
		Dictionary<string, object> reply = GameCalls.Ok();
		reply["enemy_wave"] = BaseData.Table("quest_wave").Where(w => BaseData.Int(w, "enemy_set") == BaseData.Int(area, "enemy_id"))
			.Select(w => w.EnumerateObject().Where(f => f.Name != "enemy_set").ToDictionary(f => f.Name, f => (object)f.Value)).ToList();
		reply["drama"] = new object[0];
		return reply;
	}

	// GameQuestSeihaClearTeamResponse: the teams (main parties) of the players who cleared the area, and
	// of the event's rivals who got that far (the i-th rival cleared all but the first i areas' last ones)
	private static Dictionary<string, object> SeihaClearTeams(int qid, Players players)
	{
		int area = BaseData.Table("quest_seiha").Select(r => BaseData.Int(r, "id")).ToList().IndexOf(qid);
		int areas = BaseData.Table("quest_seiha").Count();
		var teams = players.All.Where(p => p.cleared_quests.Contains(qid)).Select(p => Team(p.name, p.rank, p.captain_bid, p.last_play,
			p.parties[p.main_party].units.Where(uid => uid != 0).Select(uid => p.cards.First(c => c.uniq_id == uid).bid)))
			.Concat(Rivals.Where((r, i) => area >= 0 && area < areas - i).Select((r, i) => Team(r.name, 30 + i, BaseData.StartCaptainId, GameCalls.Now() - 3600 * (i + 1), new[] { r.bid })));
		Dictionary<string, object> reply = GameCalls.Ok();
		reply["team"] = teams.ToList();
		return reply;
	}

	private static Dictionary<string, object> Team(string name, int rank, int captain, long time, IEnumerable<int> units)
	{
		return new Dictionary<string, object>
		{
			{ "name", name }, { "rank", rank }, { "c_id", captain }, { "c_lv", 1 }, { "time", time },
			{ "seiha_unit", units.Select((bid, i) => new Dictionary<string, object> { { "posi", i + 1 }, { "bid", bid }, { "lv", 1 }, { "limit", 0 }, { "p_chip_bid", 0 }, { "bonus", 0 } }).ToList() },
		};
	}

	// the event's made-up rivals in the rankings: user id, name, points (the same in each event), leader unit row
	private static readonly (int uid, string name, int pt, int bid)[] Rivals =
	{
		(900001, "Rival Ace", 5400, 10000004),
		(900002, "Rival Lancer", 2600, 10000002),
		(900003, "Rival Rookie", 300, 10000001),
	};

	// st..ed (from 1) of the ranking (rk: the place, rank: the player's rank), or with st 0 the ten places around the player's own
	private static Dictionary<string, object> Ranking(Player player, Dictionary<string, string> form, Players players, Func<Player, int> points)
	{
		var entries = players.All.Select(p => (uid: p.user_id, name: p.name, rk: p.rank, pt: points(p),
				bid: p.cards != null && p.cards.Count > 0 ? p.cards[0].bid : 0, cuid: p.cards != null && p.cards.Count > 0 ? p.cards[0].uniq_id : 0L))
			.Concat(Rivals.Select((r, i) => (uid: r.uid, name: r.name, rk: 30 + i, pt: r.pt, bid: r.bid, cuid: 0L)))
			.OrderByDescending(e => e.pt).ToList();
		int mine = entries.FindIndex(e => e.uid == player.user_id) + 1;
		int st, ed;
		int.TryParse(GameCalls.Field(form, "st"), out st);
		int.TryParse(GameCalls.Field(form, "ed"), out ed);
		if (st <= 0)
		{
			st = Math.Max(1, mine - 5);
			ed = mine + 5;
		}
		Dictionary<string, object> reply = GameCalls.Ok();
		reply["rank"] = mine;
		reply["ranking_cnt"] = entries.Count;
		reply["list"] = entries.Select((e, i) => (e, rank: i + 1)).Where(x => x.rank >= st && x.rank <= ed).Select(x => new Dictionary<string, object>
		{
			{ "uid", x.e.uid }, { "name", x.e.name }, { "rank", x.e.rk }, { "time", 0L }, { "l_bid", x.e.bid }, { "l_uid", x.e.cuid },
			{ "l_lv", 1 }, { "lb", 0 }, { "rk", x.rank }, { "pt", x.e.pt }, { "pc_bid", 0 }, { "pc_personalize_id", 0 }, { "fcb", 0 },
			{ "skl_omega", 0 }, { "skl_xomega", 0 },
		}).ToList();
		return reply;
	}

	// how many of the rewards the points have reached
	private static int Reached(int[][] rewards, int pt)
	{
		return rewards.Count(r => r[0] <= pt);
	}

	private static Dictionary<string, object> Rewards(int pt, int[][] rewards)
	{
		Dictionary<string, object> reply = GameCalls.Ok();
		reply["pt"] = pt;
		reply["list"] = rewards.Select(r => new Dictionary<string, object>
		{
			{ "pt", r[0] }, { "prize_type", r[1] }, { "prize_id", r[2] }, { "prize_num", r[3] },
			{ "vparts_name", string.Empty }, { "vparts_rarity", 0 }, { "vparts_equip", 0 },
		}).ToList();
		return reply;
	}
}
