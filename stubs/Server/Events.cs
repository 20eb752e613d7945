// The game server's stand-in: the EVENTS group's calls. One running event of each kind (the touha
// event and the raid event), with made-up rows here: the pickup unit (a unit row's id), the event's web
// page and the point rewards; the player's points and chips of each are kept with the player.
// The running domination (seiha) event: its areas are the quest_seiha rows of basedata.json, in order,
// each open once the one before it is cleared (the player's cleared_quests). The raid event's bosses:
// one the player found that the player and a rival defeated (its rewards not yet received), and one a
// rival found that is still alive; and those the player finds by winning quests (RaidAppear).
// The domination's VS mode: its areas are the quest_arena_seiha rows, fought against the other players'
// arena defense parties (one enemy wave each).
// The running defeat (gekitai) event: its enemies are the gekitai_detail rows of basedata.json (their
// gauge worn down by the rivals' made-up damage and the players' battles), with the bonus titles, point
// rewards, result ranks and skill bonuses of the gekitai_* tables; its battle is fought here (Gekitai).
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

	// The touha (point) event's quests: the quest rows of type TouhaType, open in turn (as the story's)
	// to a player who has cleared TouhaOpenQuest (Highway Entrance, the first story quest past the
	// tutorial's), so a new player's event tab stays closed. A won one adds a hundred points a quest
	// level to the saved touha_pt; each point reward (TouhaRewards) the points pass goes to the present box.
	public const int TouhaType = 6, TouhaOpenQuest = 15100006;

	public static bool TouhaOpen(Player player)
	{
		return player.cleared_quests.Contains(TouhaOpenQuest);
	}

	// the event's fields of GameQuestListResponse (every tab: the event's period, the player's points,
	// place and next reward, the open event quests' counts); the event tab (4) lists its quests
	public static void TouhaList(Player player, int tab, Dictionary<string, object> reply)
	{
		long now = GameCalls.Now();
		List<int> open = Quests.OpenQuests(player, TouhaType);
		int[] next = TouhaRewards.FirstOrDefault(r => r[0] > player.touha_pt);
		reply["touha_st"] = now - 86400;
		reply["touha_en"] = now + 86400 * 6;
		reply["touha_pt"] = player.touha_pt;
		reply["touha_pt_next"] = next == null ? 0 : next[0];
		reply["touha_reward_type"] = next == null ? 0 : next[1];
		reply["touha_reward_id"] = next == null ? 0 : next[2];
		reply["touha_rank"] = Rivals.Count(r => r.pt > player.touha_pt) + 1;
		reply["touha_g_cnt"] = Reached(TouhaRewards, player.touha_pt);
		reply["touha_chip_cnt"] = player.touha_chip;
		reply["touha_chip_open"] = 1;
		reply["touha_name"] = "Point Rally";
		reply["e_num"] = open.Count;
		reply["e_cnt"] = open.Count(q => !player.cleared_quests.Contains(q) && !player.played_quests.Contains(q));
		if (tab == 4)
		{
			reply["list"] = open.Select(q => new Dictionary<string, object>
			{
				{ "qid", q }, { "type", TouhaType }, { "rank", 0 }, { "status", player.cleared_quests.Contains(q) ? 1 : player.played_quests.Contains(q) ? 0 : -1 },
				{ "t1", 0 }, { "t2", 0 }, { "t3", 0 }, { "t4", 0 }, { "r_cnt", 0 }, { "skip", 0 }, { "sp", 0 },
			}).ToList();
		}
	}

	// the event's fields of GameQuestResultResponse: a won event quest's points added to the saved
	// touha_pt, the point rewards they passed (touha_pt_reward) put in the present box; no fever
	public static void TouhaResult(Player player, JsonElement quest, bool won, Dictionary<string, object> reply, Players players)
	{
		List<object> rewards = new List<object>();
		if (won && BaseData.Int(quest, "type") == TouhaType)
		{
			int before = player.touha_pt;
			player.touha_pt += BaseData.Int(quest, "lv") * 100;
			if (player.presents == null)
			{
				player.presents = new List<Present>();
			}
			foreach (int[] r in TouhaRewards.Where(r => r[0] > before && r[0] <= player.touha_pt))
			{
				player.presents.Add(new Present { uid = player.presents.Select(p => p.uid).DefaultIfEmpty(0).Max() + 1, type = r[1], pid = r[2], num = r[3], text = "Point Rally: " + r[0] + " points", time = GameCalls.Now() });
				rewards.Add(new Dictionary<string, object> { { "pt", r[0] }, { "prize_type", r[1] }, { "prize_id", r[2] }, { "prize_num", r[3] }, { "vparts_name", string.Empty }, { "vparts_rarity", 0 }, { "vparts_equip", 0 } });
			}
			players.Save();
		}
		reply["touha_pt_reward"] = rewards;
		reply["touha_fever_now"] = 0;
		reply["touha_fever"] = 0;
		reply["touha_fever_rate"] = 0f;
	}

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
		case "game/RaidPlay.do":
			return RaidPlay(player, Long(GameCalls.Field(form, "bid")), GameCalls.Number(form, "use"), players);
		case "game/UserConsumeBp.do":
			// the attack's BP was taken by its sortie (RaidPlay); the battle may only start on the boss sortied
			return player.raid_playing != 0 && Long(GameCalls.Field(form, "bid")) == player.raid_playing ? GameCalls.Ok() : GameCalls.Error("raid boss not sortied");
		case "game/RaidLose.do":
			return RaidLose(player, Long(GameCalls.Field(form, "bid")), GameCalls.Number(form, "damage"), players);
		case "game/UserHelpRaidCallEveryone.do":
		{
			// the players and the event's rivals who may be asked for help (friend_list: the friends among them)
			Dictionary<string, object> reply = GameCalls.Ok();
			reply["helper_list"] = HelpRows(player, players, false);
			reply["friend_list"] = HelpRows(player, players, true);
			return reply;
		}
		case "game/UserHelpRaidCallFriend.do":
		{
			Dictionary<string, object> reply = GameCalls.Ok();
			reply["friend_list"] = HelpRows(player, players, true);
			return reply;
		}
		case "game/UserHelpRaidCallMember.do":
		{
			Dictionary<string, object> reply = GameCalls.Ok();
			reply["helper_list"] = players.Others(player).Where(o => player.guild_id > 0 && o.guild_id == player.guild_id).Select(o => HelpRow(o.user_id, o.name, o.rank, o.captain_bid, player)).ToList();
			return reply;
		}
		case "game/RaidCall.do":
			return RaidCall(player, form, players);
		case "game/UserRecoverBp.do":
			return UserRecoverBp(player, GameCalls.Number(form, "type"), GameCalls.Number(form, "id"), players);
		case "game/QuestSeihaList.do":
			return SeihaList(player);
		case "game/QuestSeihaClearTeam.do":
			return SeihaClearTeams(GameCalls.Number(form, "qid"), players);
		case "game/QuestSeihaPlay.do":
			return SeihaPlay(player, GameCalls.Number(form, "qid"), players);
		case "game/QuestArenaSeihaList.do":
			return SeihaVsList(player);
		case "game/QuestArenaSeihaClearTeam.do":
			return SeihaVsClearTeams(GameCalls.Number(form, "qid"), players);
		case "game/ArenaPartyListArenaSeiha.do":
			return SeihaVsParties(player, GameCalls.Number(form, "quest_id"), players);
		case "game/UnitPartyVsSet.do":
			// the VS party saved as the arena attack party of its number (c1 the captain card)
			form["type"] = PvP.AttackParty.ToString();
			form["cap"] = GameCalls.Field(form, "c1");
			return PvP.Call("game/ArenaPartySet.do", player, form, players);
		case "game/QuestArenaSeihaResult.do":
			return SeihaVsResult(player, GameCalls.Number(form, "qid"), GameCalls.Number(form, "rslt") == 1, GameCalls.Number(form, "pt"), players);
		case "game/QuestArenaSeihaPlay.do":
			return SeihaVsPlay(player, GameCalls.Number(form, "qid"), GameCalls.Number(form, "pt"), players);
		case "game/QuestSeihaResult.do":
			return SeihaResult(player, GameCalls.Number(form, "qid"), GameCalls.Number(form, "rslt") == 1, GameCalls.Number(form, "pt"), players);
		case "game/RaidResult.do":
			return RaidResult(player, Long(GameCalls.Field(form, "bid")), GameCalls.Number(form, "damage"), GameCalls.Number(form, "rslt") == 1, GameCalls.Field(form, "prize"), players);
		case "game/EventRankingRewardInfo.do":
			return RankingRewards(GameCalls.Number(form, "event_type"));
		}
		return Gekitai.Call(call, player, form, players);
	}

	// the raid bosses: boss id, smashed, who found it (0: the player, else a rival's index), the damage
	// of the player and of the rivals, hp max, the boss's unit row
	private static readonly (long id, int smashed, int finder, int mine, int[] rivals, int hp, int unit)[] RaidBosses =
	{
		(7000001, 1, 0, 3000, new[] { 5000, 0, 0 }, 8000, 10000006),
		(7000002, 0, 2, 0, new[] { 0, 1200, 300 }, 8000, RaidPickupUnit),
	};

	private static long Long(string text)
	{
		long value;
		return long.TryParse(text, out value) ? value : 0;
	}

	// SSvRaidAttackInfo rows: the raid's attacks (0 the first attack on a helped boss, 1 the normal, 2
	// the full attack): the BP each uses, its time and its attack and hp coefficients
	private static readonly Dictionary<string, object>[] RaidAttacks =
	{
		new Dictionary<string, object> { { "type", 0 }, { "bp", 0 }, { "time", 0 }, { "atk", 1f }, { "hp", 1f } },
		new Dictionary<string, object> { { "type", 1 }, { "bp", 1 }, { "time", 0 }, { "atk", 1f }, { "hp", 1f } },
		new Dictionary<string, object> { { "type", 2 }, { "bp", 2 }, { "time", 0 }, { "atk", 3f }, { "hp", 1f } },
	};

	// SSvRaidInfo: the raid event's period and the player's standing in it
	public static Dictionary<string, object> RaidInfo(Player player)
	{
		long now = GameCalls.Now();
		return new Dictionary<string, object>
		{
			{ "raid_st", now - 86400 }, { "raid_en", now + 86400 * 6 }, { "raid_pt", player.raid_pt }, { "raid_defeate_cnt", player.raid_received.Count },
			{ "raid_rank", Rivals.Count(r => r.pt > player.raid_pt) + 1 },
			{ "raid_g_cnt", Reached(RaidRewards, player.raid_pt) }, { "raid_chip_cnt", player.raid_chip }, { "raid_chip_open", 1 },
			{ "raid_name", "Raid Titan" }, { "atk_info", RaidAttacks },
		};
	}

	// SSvRaidBossInfo rows: the raid bosses whose rewards the player has not received yet
	public static List<Dictionary<string, object>> RaidList(Player player)
	{
		long now = GameCalls.Now();
		return Bosses(player).Select(b => new Dictionary<string, object>
		{
			{ "boss_id", b.id }, { "raid_id", 1 }, { "quest_id", RaidQuest }, { "smashed", b.smashed }, { "own", b.finder == 0 ? 1 : 0 },
			{ "discoverer", b.finder == 0 ? player.user_id : Rivals[b.finder - 1].uid }, { "discoverer_name", b.finder == 0 ? player.name : Rivals[b.finder - 1].name },
			{ "attacker", new[] { (uid: player.user_id, name: player.name, damage: b.mine) }.Concat(Rivals.Select((r, i) => (uid: r.uid, name: r.name, damage: b.rivals[i])))
				.Where(a => a.damage > 0).Select(a => new Dictionary<string, object> { { "uid", a.uid }, { "name", a.name }, { "damage", a.damage } }).ToList() },
			{ "boss_param", new Dictionary<string, object> { { "lv", RaidBossLevel }, { "hp", b.hp - b.mine - b.rivals.Sum() }, { "hp_max", b.hp }, { "boss_eneid", b.unit } } },
			{ "validtime", now + 3600 }, { "is_friend", 0 }, { "is_member", 0 }, { "retry_help_time", 0 }, { "help_count", player.raid_help_count.TryGetValue(b.id, out int asked) ? asked : 0 }, { "type", 0 }, { "mov", string.Empty }, { "sp", 0 },
		}).ToList();
	}

	// the raid bosses whose rewards the player has not received, with the damage of its lost raid battles
	private static IEnumerable<(long id, int smashed, int finder, int mine, int[] rivals, int hp, int unit)> Bosses(Player player)
	{
		return Found(player).Concat(RaidBosses).Where(b => !player.raid_received.Contains(b.id))
			.Select(b => (b.id, b.smashed, b.finder, b.mine + (player.raid_damage.TryGetValue(b.id, out int dealt) ? dealt : 0), b.rivals, b.hp, b.unit));
	}

	// the raid boss's quest (a quest row of type 9, QUEST_TYPE_RAID_BOSS): its stage; its enemy is the boss
	public const int RaidQuest = 15900001;
	// the raid battle's time (seconds) and the boss's strength
	private const int RaidTime = 120, RaidBossAtk = 100, RaidBossDef = 200;

	// the drops of the raid quest's quest_drop row (drop id, box, prize type, id, number), all carried by the boss
	private static IEnumerable<(int id, int box, int type, int pid, int num)> RaidDrops()
	{
		JsonElement row = BaseData.Table("quest_drop").FirstOrDefault(d => d.GetProperty("i")[0].GetInt32() == RaidQuest);
		int[] i = row.ValueKind == JsonValueKind.Object ? row.GetProperty("i").EnumerateArray().Select(v => v.GetInt32()).ToArray() : new int[17];
		return Enumerable.Range(0, 4).Select(slot => (slot + 1, i[1 + slot * 4], i[2 + slot * 4], i[3 + slot * 4], i[4 + slot * 4])).Where(d => d.Item3 != 0);
	}

	// GameRaidPlayResponse: a raid attack (use: its BP) on a living boss of the list: the BP taken, the
	// battle's one wave with the boss (enemy_type 4, RaidBoss, its hp left in raid_hp), the attack's
	// coefficients (the atk_info row of that BP) on the player's side, and the raid quest's story
	private static Dictionary<string, object> RaidPlay(Player player, long bid, int use, Players players)
	{
		var boss = Bosses(player).FirstOrDefault(b => b.id == bid);
		Dictionary<string, object> attack = RaidAttacks.FirstOrDefault(a => (int)a["bp"] == use);
		int left = boss.hp - boss.mine - (boss.rivals == null ? 0 : boss.rivals.Sum());
		if (boss.id == 0 || boss.smashed != 0 || left <= 0 || attack == null)
		{
			return GameCalls.Refusal("no such raid attack");
		}
		RecoverBp(player);
		if (player.bp < use)
		{
			return GameCalls.Refusal("not enough bp");
		}
		if (player.bp >= BpMax)
		{
			player.bp_at = GameCalls.Now();
		}
		player.bp -= use;
		player.raid_playing = bid;
		players.Save();
		Dictionary<string, object> enemy = new Dictionary<string, object>
		{
			{ "enemy_type", 4 }, { "enemy_id", boss.unit }, { "hp", boss.hp }, { "raid_hp", left }, { "atk", RaidBossAtk }, { "def", RaidBossDef }, { "agi", 10 },
			{ "px", 5 }, { "py", 2 }, { "mana", 1 }, { "move_type", 2 }, { "seiryoku", 0 },
		};
		Dictionary<string, object> reply = GameCalls.Ok();
		reply["limit_time"] = RaidTime;
		reply["event_id"] = 1;
		reply["core_rate"] = 1f;
		reply["enemy_wave"] = new[] { new Dictionary<string, object> { { "wave_id", 1 }, { "wave_cnt", 1 }, { "win_cond", 0 }, { "time", 0 }, { "stage_id", 3001 }, { "mapset_id", 4001 }, { "bgm", string.Empty }, { "bgm_title", string.Empty }, { "enemy", new[] { enemy } } } };
		reply["drop_list"] = RaidDrops().Select(d => new Dictionary<string, object>
		{
			{ "id", d.id }, { "rate", 1.0 }, { "enemy", boss.unit }, { "box_type", d.box }, { "prize_type", d.type }, { "prize_id", d.pid }, { "prize_num", d.num },
		}).ToList();
		reply["drama"] = Quests.BattleDrama(RaidQuest);
		reply["enemy_rate"] = new Dictionary<string, object> { { "atk", 1f }, { "hp", 1f }, { "def", 1f }, { "agi", 1f } };
		reply["player_rate"] = new Dictionary<string, object> { { "atk", attack["atk"] }, { "hp", attack["hp"] }, { "def", 1f }, { "agi", 1f } };
		reply["help_count"] = 0;
		reply["bgm_change"] = 0;
		return reply;
	}

	// SSvFriendList rows of those who may be asked for help on a raid boss: the other players and the
	// event's rivals (only the friends, when asked for)
	private static List<Dictionary<string, object>> HelpRows(Player player, Players players, bool friends)
	{
		return players.Others(player).Select(o => HelpRow(o.user_id, o.name, o.rank, o.captain_bid, player))
			.Concat(Rivals.Select(r => HelpRow(r.uid, r.name, 1 + r.pt / 100, r.bid, player)))
			.Where(row => !friends || (int)row["is_friend"] == 1).ToList();
	}

	private static Dictionary<string, object> HelpRow(int uid, string name, int rank, int bid, Player player)
	{
		return new Dictionary<string, object> { { "user_id", uid }, { "name", name }, { "rank", rank }, { "lasttime", GameCalls.Now() }, { "l_bid", bid }, { "l_lv", 1 }, { "is_friend", player.friends.Contains(uid) ? 1 : 0 } };
	}

	// GameRaidCallResponse: the help asked on the boss of the player's last raid battle (its own, living):
	// the users asked (fid) saved on it with the request's count (cnt)
	private static Dictionary<string, object> RaidCall(Player player, Dictionary<string, string> form, Players players)
	{
		var boss = Bosses(player).FirstOrDefault(b => b.id == player.raid_playing);
		if (boss.id == 0 || boss.finder != 0)
		{
			return GameCalls.Refusal("no raid boss of yours to ask help on");
		}
		List<int> asked = player.raid_help.TryGetValue(boss.id, out List<int> before) ? before : new List<int>();
		asked.AddRange(GameCalls.Field(form, "fid").Split(',', StringSplitOptions.RemoveEmptyEntries).Select(f => int.TryParse(f, out int uid) ? uid : 0).Where(uid => uid != 0 && !asked.Contains(uid)));
		player.raid_help[boss.id] = asked;
		player.raid_help_count[boss.id] = GameCalls.Number(form, "cnt");
		players.Save();
		return GameCalls.Ok();
	}

	// GameRaidLoseResponse: a lost raid battle on the boss started: its damage saved as the player's on
	// the boss; the boss as the list now shows it (for the help request)
	private static Dictionary<string, object> RaidLose(Player player, long bid, int damage, Players players)
	{
		if (bid == 0 || player.raid_playing != bid || damage < 0 || !Bosses(player).Any(b => b.id == bid))
		{
			return GameCalls.Refusal("no raid battle on this boss");
		}
		player.raid_damage[bid] = (player.raid_damage.TryGetValue(bid, out int dealt) ? dealt : 0) + damage;
		players.Save();
		Dictionary<string, object> reply = GameCalls.Ok();
		reply["raid_list"] = RaidList(player).Where(b => (long)b["boss_id"] == bid).ToList();
		reply["is_guild"] = player.guild_id > 0 ? 1 : 0;
		return reply;
	}

	// The event's rule for a raid boss to appear: a won quest finds one (the raid event's boss, its
	// pickup unit, level RaidBossLevel) while the player has no living boss of its own; it is saved as
	// the player's (raid_found, ids from FoundBase) and the raid list shows it. Gives the boss's unit
	// and level for the result's raid_unit_id and raid_lv, or zeros when none appeared.
	public const long FoundBase = 7100000;
	public const int RaidBossLevel = 20;
	public static int[] RaidAppear(Player player, Players players)
	{
		if (Found(player).Any(b => !player.raid_received.Contains(b.id)))
		{
			return new int[2];
		}
		player.raid_found.Add(FoundBase + player.raid_found.Count + 1);
		players.Save();
		return new[] { RaidPickupUnit, RaidBossLevel };
	}

	// the bosses the player found, alive at full hp, in the raid bosses' form
	private static IEnumerable<(long id, int smashed, int finder, int mine, int[] rivals, int hp, int unit)> Found(Player player)
	{
		return player.raid_found.Select(id => (id, 0, 0, 0, new[] { 0, 0, 0 }, 8000, RaidPickupUnit));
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

	// the raid's BP ceiling, recovered one point every BpSeconds; a BP drink (ItemDef POT_POWER) fills
	// it, a BP recovery (POT_POWER_1) gives one
	public const int BpMax = 3;
	public const int BpSeconds = 3600;

	// Brings the player's BP up to now (the points recovered since bp_at), as the stamina.
	private static void RecoverBp(Player player)
	{
		long now = GameCalls.Now();
		if (player.bp >= BpMax || player.bp_at == 0)
		{
			player.bp_at = now;
		}
		long gained = (now - player.bp_at) / BpSeconds;
		player.bp = (int)Math.Min(BpMax, player.bp + gained);
		player.bp_at = player.bp >= BpMax ? now : player.bp_at + gained * BpSeconds;
	}

	// Seconds to the next point of BP (bp_time), and to the ceiling (bp_time_max); 0 when full.
	public static int BpTime(Player player)
	{
		RecoverBp(player);
		return player.bp >= BpMax ? 0 : BpSeconds - (int)(GameCalls.Now() - player.bp_at);
	}

	public static int BpTimeMax(Player player)
	{
		int next = BpTime(player);
		return next == 0 ? 0 : next + BpSeconds * (BpMax - player.bp - 1);
	}

	// GameUserRecoverBpResponse: uses one BP recovery item (type 1, id the item): its count goes down
	// and the player's BP up; cnt is the count left
	private static Dictionary<string, object> UserRecoverBp(Player player, int type, int id, Players players)
	{
		int gives = id == 2 ? BpMax : id == 400 ? 1 : 0, have = Items.Count(player, id);
		if (type != 1 || gives == 0)
		{
			return GameCalls.Error("no such recovery");
		}
		if (have <= 0)
		{
			return GameCalls.Error("no item left");
		}
		RecoverBp(player);
		player.items[id] = have - 1;
		player.bp = Math.Min(BpMax, player.bp + gives);
		players.Save();
		Dictionary<string, object> reply = GameCalls.Ok();
		reply["cnt"] = have - 1;
		reply["stamina"] = new Dictionary<string, object> { { "st", player.st }, { "st_max", player.st_max }, { "bp", player.bp }, { "bp_max", BpMax }, { "bp_time", BpTime(player) }, { "bp_time_max", BpTimeMax(player) } };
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

	// An area's sortie takes its stamina from the saved player (recovered first; a full bar starts its
	// recovery clock) and counts the area as played; false when the player has too little
	private static bool TakeStamina(Player player, int cost, int qid)
	{
		Quests.RecoverStamina(player);
		if (player.st < cost)
		{
			return false;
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
		return true;
	}

	// GameQuestSeihaPlayResponse: an open area's battle starts: its stamina is taken from the saved player,
	// the area counts as played, and the reply carries the enemy waves of its enemy set (quest_wave rows)
	// and its story before the battle where it has a script (Quests.BattleDrama)
	private static Dictionary<string, object> SeihaPlay(Player player, int qid, Players players)
	{
		var open = (List<Dictionary<string, object>>)SeihaList(player)["list"];
		JsonElement area = BaseData.Table("quest_seiha").FirstOrDefault(r => BaseData.Int(r, "id") == qid);
		if (!open.Any(q => (int)q["qid"] == qid && (int)q["status"] >= 0))
		{
			return GameCalls.Refusal("area not open");
		}
		if (!TakeStamina(player, BaseData.Int(area, "stamina"), qid))
		{
			return GameCalls.Refusal("not enough stamina");
		}
		players.Save();
		Dictionary<string, object> reply = GameCalls.Ok();
		reply["enemy_wave"] = BaseData.Table("quest_wave").Where(w => BaseData.Int(w, "enemy_set") == BaseData.Int(area, "enemy_id"))
			.Select(w => w.EnumerateObject().Where(f => f.Name != "enemy_set").ToDictionary(f => f.Name, f => (object)f.Value)).ToList();
		reply["drama"] = Quests.BattleDrama(qid);
		return reply;
	}

	// The domination's VS mode: its areas are the quest_arena_seiha rows of basedata.json, in order, each
	// open once the one before it is cleared and the player's rank reaches its rank_border; an area's
	// enemy waves are the other players' arena defense parties (as the arena's opponents), up to its
	// wave_max, and its party cost is the arena's
	private const int SeihaVsCost = 999;

	// GameQuestArenaSeihaListResponse: the areas with their status (as the normal list's) and the period
	private static Dictionary<string, object> SeihaVsList(Player player)
	{
		var list = new List<Dictionary<string, object>>();
		bool open = true;
		foreach (var row in BaseData.Table("quest_arena_seiha"))
		{
			int qid = BaseData.Int(row, "id");
			bool cleared = player.cleared_quests.Contains(qid);
			list.Add(new Dictionary<string, object> { { "qid", qid }, { "status", cleared ? 1 : open && player.rank >= BaseData.Int(row, "rank_border") ? 0 : -2 }, { "cost", SeihaVsCost } });
			open = open && cleared;
		}
		Dictionary<string, object> reply = GameCalls.Ok();
		long now = GameCalls.Now();
		reply["user"] = GameCalls.User(player);
		reply["list"] = list;
		reply["c_list"] = new object[0];
		reply["ap_list"] = new object[0];
		reply["term_st"] = now - 86400;
		reply["term_en"] = now + 86400 * (SeihaDays - 1);
		reply["gacha_num"] = 0;
		reply["view_flg"] = 0;
		reply["offer"] = new object[0];
		return reply;
	}

	// SSvArenaSeihaEnemyTeam rows: one wave for each other player (up to the area's wave_max), its
	// arena defense party with the leader by its slot
	private static List<Dictionary<string, object>> SeihaVsWaves(Player player, JsonElement area, Players players)
	{
		var others = players.Others(player).Take(BaseData.Int(area, "wave_max")).ToList();
		return others.Select((o, i) =>
		{
			ArenaParty party = PvP.Party(o, PvP.DefenseParty);
			Dictionary<string, object> team = PvP.PartyReply(o, party);
			var wave = new Dictionary<string, object>
			{
				{ "wave_id", i + 1 }, { "wave_cnt", i + 1 }, { "wave_max", others.Count }, { "win_cond", 0 },
				{ "leader", party.l_pos }, { "posi", 0 }, { "unit_list", team["unit"] }, { "captain", team["captain"] },
				{ "team_name", o.name }, { "img", 0 }, { "bgm1", "" }, { "bgm2", "" },
			};
			if (team.ContainsKey("gunit"))
			{
				wave["gunit"] = team["gunit"];
			}
			return wave;
		}).ToList();
	}

	private static JsonElement? SeihaVsArea(Player player, int qid)
	{
		var open = (List<Dictionary<string, object>>)SeihaVsList(player)["list"];
		if (!open.Any(q => (int)q["qid"] == qid && (int)q["status"] >= 0))
		{
			return null;
		}
		return BaseData.Table("quest_arena_seiha").First(r => BaseData.Int(r, "id") == qid);
	}

	// GameArenaPartyListArenaSeihaResponse: the player's attack parties and the open area's enemy waves
	private static Dictionary<string, object> SeihaVsParties(Player player, int qid, Players players)
	{
		JsonElement? area = SeihaVsArea(player, qid);
		if (area == null)
		{
			return GameCalls.Refusal("area not open");
		}
		Dictionary<string, object> reply = GameCalls.Ok();
		reply["party_own"] = PvP.Parties(player, PvP.AttackParty).Select(p => (object)PvP.PartyReply(player, p)).ToArray();
		reply["enemy_wave"] = SeihaVsWaves(player, area.Value, players);
		return reply;
	}

	// GameQuestArenaSeihaPlayResponse: an open area's battle starts with the attack party `pt`: its
	// stamina is taken from the saved player, the area counts as played
	private static Dictionary<string, object> SeihaVsPlay(Player player, int qid, int pt, Players players)
	{
		JsonElement? area = SeihaVsArea(player, qid);
		if (area == null)
		{
			return GameCalls.Refusal("area not open");
		}
		if (!TakeStamina(player, BaseData.Int(area.Value, "stamina"), qid))
		{
			return GameCalls.Refusal("not enough stamina");
		}
		players.Save();
		ArenaParty party = PvP.Parties(player, PvP.AttackParty).FirstOrDefault(p => p.pt_no == pt) ?? PvP.Party(player, PvP.AttackParty);
		Dictionary<string, object> reply = GameCalls.Ok();
		reply["party_own"] = new object[] { PvP.PartyReply(player, party) };
		reply["enemy_wave"] = SeihaVsWaves(player, area.Value, players);
		reply["drama"] = new object[0];
		return reply;
	}

	// GameQuestArenaSeihaResultResponse: the end of a sortied area (rslt 1 won, 0 lost). A win gives the
	// area's exp (ten a stamina point) and money (a hundred a level), and the units of the arena attack
	// party pt its card exp (Quests.CardExp, card_exp); its first clear the area's prize, the area
	// counts as cleared and the next one opens (next_id)
	private static Dictionary<string, object> SeihaVsResult(Player player, int qid, bool won, int pt, Players players)
	{
		return AreaResult("quest_arena_seiha", player, qid, won, Quests.PartyUnits(player, true, pt), players);
	}

	// The result of a sortied area of the table's rows (quest_arena_seiha, quest_seiha), as above, the
	// card exp to the units of the party that sortied
	private static Dictionary<string, object> AreaResult(string table, Player player, int qid, bool won, List<long> party, Players players)
	{
		List<int> areas = BaseData.Table(table).Select(r => BaseData.Int(r, "id")).ToList();
		if (!areas.Contains(qid) || !(player.played_quests.Contains(qid) || player.cleared_quests.Contains(qid)))
		{
			return GameCalls.Error("area not sortied");
		}
		JsonElement area = BaseData.Table(table).First(r => BaseData.Int(r, "id") == qid);
		int beforeExp = player.exp, beforeGold = Items.Count(player, Items.Gold), exp = 0, gold = 0, next = 0, cardExp = 0;
		List<object> clear = new List<object>();
		List<int> open = QuestBattle.UnitQuests(player);
		List<object> unitQuests = new List<object>();
		if (won)
		{
			exp = BaseData.Int(area, "stamina") * 10;
			gold = BaseData.Int(area, "lv") * 100;
			Players.AddExp(player, exp);
			Items.AddItem(player, Items.Gold, gold);
			cardExp = Quests.CardExp(area);
			Quests.GiveCardExp(player, party, cardExp);
			if (!player.cleared_quests.Contains(qid))
			{
				player.cleared_quests.Add(qid);
				player.played_quests.Remove(qid);
				QuestBattle.Give(player, BaseData.Int(area, "prize_type"), BaseData.Int(area, "prize_id"), BaseData.Int(area, "prize_num"));
				clear.Add(new Dictionary<string, object> { { "type", BaseData.Int(area, "prize_type") }, { "id", BaseData.Int(area, "prize_id") }, { "num", BaseData.Int(area, "prize_num") } });
				next = areas.IndexOf(qid) + 1 < areas.Count ? areas[areas.IndexOf(qid) + 1] : 0;
			}
			unitQuests = QuestBattle.OpenUnitQuests(player, open);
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
		reply["next_id"] = next;
		reply["open_id_list"] = next != 0 ? new[] { next } : new int[0];
		reply["card"] = new object[0];
		reply["clear"] = clear;
		reply["offer"] = new object[0];
		reply["quest_unit"] = unitQuests;
		return reply;
	}

	// GameQuestArenaSeihaClearTeamResponse: the attack parties of the players who cleared the area
	private static Dictionary<string, object> SeihaVsClearTeams(int qid, Players players)
	{
		Dictionary<string, object> reply = GameCalls.Ok();
		reply["team_list"] = players.All.Where(p => p.cleared_quests.Contains(qid)).Select(p =>
		{
			ArenaParty party = PvP.Party(p, PvP.AttackParty);
			var units = party.u.Select((uid, i) => new { card = p.cards.FirstOrDefault(c => c.uniq_id == uid), posi = party.p[i] }).Where(e => e.card != null);
			return new Dictionary<string, object>
			{
				{ "name", p.name }, { "rank", p.rank }, { "c_id", p.captain_bid }, { "c_lv", Traders.ShipLevel(p, p.captain_bid) }, { "time", p.last_play },
				{ "unit_list", units.Select(e => Units.PartyUnit(p, e.card, e.posi + 1)).ToList() },
			};
		}).ToList();
		return reply;
	}

	// GameQuestSeihaClearTeamResponse: the teams (main parties) of the players who cleared the area, and
	// of the event's rivals who got that far (the i-th rival cleared all but the first i areas' last ones)
	private static Dictionary<string, object> SeihaClearTeams(int qid, Players players)
	{
		int area = BaseData.Table("quest_seiha").Select(r => BaseData.Int(r, "id")).ToList().IndexOf(qid);
		int areas = BaseData.Table("quest_seiha").Count();
		var teams = players.All.Where(p => p.cleared_quests.Contains(qid)).Select(p => Team(p.name, p.rank, p.captain_bid, Traders.ShipLevel(p, p.captain_bid), p.last_play,
			p.parties[p.main_party].units.Where(uid => uid != 0).Select((uid, i) => Units.PartyUnit(p, p.cards.First(c => c.uniq_id == uid), i + 1))))
			.Concat(Rivals.Where((r, i) => area >= 0 && area < areas - i).Select((r, i) => Team(r.name, 30 + i, BaseData.StartCaptainId, 1, GameCalls.Now() - 3600 * (i + 1),
				new[] { new Dictionary<string, object> { { "posi", 1 }, { "bid", r.bid }, { "lv", 1 }, { "limit", 0 }, { "p_chip_bid", 0 }, { "bonus", 0 } } })));
		Dictionary<string, object> reply = GameCalls.Ok();
		reply["team"] = teams.ToList();
		return reply;
	}

	// SSvSeihaClearTeam: a team's ship at its level and its units (a player's cards as PartyUnit sends them)
	private static Dictionary<string, object> Team(string name, int rank, int captain, int captainLv, long time, IEnumerable<Dictionary<string, object>> units)
	{
		return new Dictionary<string, object>
		{
			{ "name", name }, { "rank", rank }, { "c_id", captain }, { "c_lv", captainLv }, { "time", time },
			{ "seiha_unit", units.ToList() },
		};
	}

	// the event's made-up rivals in the rankings: user id, name, points (the same in each event), leader unit row
	internal static readonly (int uid, string name, int pt, int bid)[] Rivals =
	{
		(900001, "Rival Ace", 5400, 10000004),
		(900002, "Rival Lancer", 2600, 10000002),
		(900003, "Rival Rookie", 300, 10000001),
	};

	// st..ed (from 1) of the ranking (rk: the place, rank: the player's rank), or with st 0 the ten places around the player's own;
	// a player's row with the leader of its main party (the card at its first position)
	internal static Dictionary<string, object> Ranking(Player player, Dictionary<string, string> form, Players players, Func<Player, int> points)
	{
		var entries = players.All.Select(p => (p, leader: p.cards.FirstOrDefault(c => c.uniq_id == p.parties[p.main_party].units[0])))
			.Select(e => (uid: e.p.user_id, name: e.p.name, rk: e.p.rank, pt: points(e.p), bid: e.leader?.bid ?? 0, cuid: e.leader?.uniq_id ?? 0L,
				lb: e.leader?.limit ?? 0, pc: Units.ChipBid(e.p, e.leader)))
			.Concat(Rivals.Select((r, i) => (uid: r.uid, name: r.name, rk: 30 + i, pt: r.pt, bid: r.bid, cuid: 0L, lb: 0, pc: 0)))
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
			{ "l_lv", 1 }, { "lb", x.e.lb }, { "rk", x.rank }, { "pt", x.e.pt }, { "pc_bid", x.e.pc }, { "pc_personalize_id", 0 }, { "fcb", 0 },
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

	// GameQuestSeihaResultResponse: the end of a sortied domination area, as a VS area's (AreaResult),
	// the card exp to the party window's team pt, with no raid boss found
	private static Dictionary<string, object> SeihaResult(Player player, int qid, bool won, int pt, Players players)
	{
		Dictionary<string, object> reply = AreaResult("quest_seiha", player, qid, won, Quests.PartyUnits(player, false, pt), players);
		if ((int)reply["res"] == 0)
		{
			reply["raid_unit_id"] = 0;
			reply["raid_lv"] = 0;
		}
		return reply;
	}

	// GameRaidResultResponse: the end of a raid battle that asks no help (a boss another found, won or
	// given up): its damage saved as the player's on the boss (up to the hp it had left), and
	// the boss as the list now shows it; a won battle (rslt 1) gives the drops it picked up (prize: the
	// drop ids of RaidPlay's drop_list)
	private static Dictionary<string, object> RaidResult(Player player, long bid, int damage, bool won, string prize, Players players)
	{
		var boss = Bosses(player).FirstOrDefault(b => b.id == bid);
		if (bid == 0 || player.raid_playing != bid || damage < 0 || boss.id == 0)
		{
			return GameCalls.Refusal("no raid battle on this boss");
		}
		int left = boss.hp - boss.mine - boss.rivals.Sum();
		player.raid_damage[bid] = (player.raid_damage.TryGetValue(bid, out int dealt) ? dealt : 0) + Math.Min(damage, Math.Max(0, left));
		List<object> drops = new List<object>();
		string[] picked = won ? prize.Split(',', StringSplitOptions.RemoveEmptyEntries) : new string[0];
		foreach (var d in RaidDrops().Where(d => picked.Contains(d.id.ToString())))
		{
			QuestBattle.Give(player, d.type, d.pid, d.num);
			drops.Add(new Dictionary<string, object> { { "drop_id", d.id }, { "type", d.type }, { "id", d.pid }, { "num", d.num }, { "box_type", d.box }, { "is_new_u", 0 }, { "is_new_ps", 0 } });
		}
		players.Save();
		Dictionary<string, object> reply = GameCalls.Ok();
		reply["next_id_list"] = new int[0];
		reply["drop"] = drops;
		reply["raid_list"] = RaidList(player).Where(b => (long)b["boss_id"] == bid).ToList();
		reply["offer"] = new object[0];
		reply["gg_id"] = 0;
		reply["raid_unit_id"] = 0;
		reply["raid_lv"] = 0;
		return reply;
	}

	// the ranking rewards of an event (SSvGameEventRewardBaseData.Type: 1 raid, 2 touha): places from, to
	// -> prize (prize_type 6: an item row, 1: a unit row), more for a higher place
	private static readonly int[][] TouhaRankingRewards =
	{
		new[] { 1, 1, 1, 10000003, 1 },
		new[] { 2, 3, 6, 7, 3 },
		new[] { 4, 10, 6, 1, 5 },
	};
	private static readonly int[][] RaidRankingRewards =
	{
		new[] { 1, 1, 1, 10000005, 1 },
		new[] { 2, 5, 6, 9, 3 },
		new[] { 6, 20, 6, 2, 2 },
	};

	// GameEventRankingRewardInfoResponse: the event's ranking rewards by places (the ranking window's reward tab)
	private static Dictionary<string, object> RankingRewards(int eventType)
	{
		int[][] rewards = eventType == 1 ? RaidRankingRewards : eventType == 2 ? TouhaRankingRewards : null;
		if (rewards == null)
		{
			return GameCalls.Error("no such event");
		}
		Dictionary<string, object> reply = GameCalls.Ok();
		reply["reward_list"] = rewards.Select(r => new Dictionary<string, object>
		{
			{ "rank_upper", r[0] }, { "rank_lower", r[1] },
			{ "prize_list", new List<object> { new Dictionary<string, object> { { "prize_type", r[2] }, { "prize_id", r[3] }, { "prize_num", r[4] }, { "vparts_name", string.Empty }, { "vparts_rarity", 0 }, { "vparts_equip", 0 } } } },
		}).ToList();
		return reply;
	}
}

// The defeat (gekitai) event: one running event (GekitaiId) whose enemies are the gekitai_detail rows.
// An enemy's gauge is its gauge_max less the rivals' made-up damage (rival_damage) and the players'
// damage; the player enters the first enemy it fights, and the units lost in a battle come back after the
// enemy's restart_time. The battle (GekitaiPlay) is fought here, turn by turn:
//   - the team's units attack with their atk (one and a half for a unit of the enemy's bonus titles),
//     the enemy answers with its atk times the turn, on the team's hp (the units' hp summed);
//   - the team's abilities (the skill_gekitai rows of the gekitai_skill_bonus keys "attack",
//     "deffence", "heal") are on when the team has as many units of their role (1, 2, 3) as the key's
//     first border: attack a fifth more, half the enemy's attack, the heal's prm1_val each turn's end;
//   - the pilots' release (skill_gekitai cond1_type 1) once the team's hp is under half: half again
//     of the attack from the next turn;
//   - the points are a tenth of the damage, a thousand more for the blow that defeats the enemy; the
//     result rank is the gekitai_result_rank row of the damage, whose prize (and the point rewards the
//     enemy's points reach) go to the player's items; as many units are lost (the last of the team) as
//     the team's hp lost is of its whole, rounded down.
public static class Gekitai
{
	public const int GekitaiId = 1;

	public static Dictionary<string, object> Call(string call, Player player, Dictionary<string, string> form, Players players)
	{
		switch (call)
		{
		case "game/GekitaiEvent.do":
		{
			// GameGekitaiEventResponse: the event and its enemies with the player's standing on each
			Dictionary<string, object> reply = GameCalls.Ok();
			reply["event_data"] = Event();
			reply["detail_list"] = BaseData.Table("gekitai_detail").Select(d => Detail(d, player, players)).ToList();
			return reply;
		}
		case "game/UserGekitaiCardList.do":
		{
			// GameUserGekitaiCardListResponse: the player's unit cards with their finishers and which
			// unit skills (u1..u4) the unit has
			Dictionary<string, object> reply = GameCalls.Ok();
			reply["list"] = player.cards.Where(c => c.type == Units.CardTypeUnit).Select(c =>
			{
				Dictionary<string, object> card = Units.Card(player, c);
				JsonElement unit = Unit(c.bid);
				card["btl_finish"] = BaseData.Int(unit, "skl_f1");
				for (int i = 1; i <= 4; i++)
				{
					card["u" + i + "_flg"] = BaseData.Int(unit, "skl_u" + i) > 0 ? 1 : 0;
				}
				card["image"] = string.Empty;
				card["live2d"] = string.Empty;
				return card;
			}).ToList();
			return reply;
		}
		case "game/GekitaiSkillBonus.do":
		{
			// GameGekitaiSkillBonusResponse: the skill bonuses by key, each with its borders
			Dictionary<string, object> reply = GameCalls.Ok();
			reply["skill_list"] = BaseData.Table("gekitai_skill_bonus").GroupBy(r => r.GetProperty("key_skill").GetString()).Select((g, i) => new Dictionary<string, object>
			{
				{ "group_id", i + 1 }, { "key_skill", g.Key },
				{ "detail_list", g.Select(r => { JsonElement skill = Skill(BaseData.Int(r, "skill_id")); return new Dictionary<string, object>
					{ { "skill_id", BaseData.Int(r, "skill_id") }, { "border", BaseData.Int(r, "border") }, { "name", skill.GetProperty("name").GetString() },
					  { "image", string.Empty }, { "icon", skill.GetProperty("icon").GetString() }, { "detail", skill.GetProperty("detail").GetString() } }; }).ToList() },
			}).ToList();
			return reply;
		}
		}
		if (!call.StartsWith("game/Gekitai", StringComparison.Ordinal))
		{
			return null;
		}
		JsonElement detail = BaseData.Table("gekitai_detail").FirstOrDefault(d => BaseData.Int(d, "detail_id") == GameCalls.Number(form, "detail_id"));
		if (call != "game/GekitaiMissionList.do" && detail.ValueKind != JsonValueKind.Object || GameCalls.Number(form, "gekitai_id") != GekitaiId)
		{
			return GameCalls.Refusal("no such enemy of the defeat event");
		}
		switch (call)
		{
		case "game/GekitaiEventDetail.do":
		{
			Dictionary<string, object> reply = GameCalls.Ok();
			reply["detail_data"] = Detail(detail, player, players);
			return reply;
		}
		case "game/GekitaiEntryBonus.do":
		{
			// GameGekitaiEntryBonusResponse: the enemy's bonus titles with their units
			Dictionary<string, object> reply = GameCalls.Ok();
			reply["title_list"] = BonusTitles(detail).Select(t => new Dictionary<string, object>
			{
				{ "title_id", t },
				{ "title_name", BaseData.Table("msg_title_base").Where(r => BaseData.Int(r, "id") == t).Select(r => r.GetProperty("title").GetString()).FirstOrDefault() ?? string.Empty },
				{ "unit_list", BaseData.Table("unit").Where(u => BaseData.Int(u, "title") == t).Select(u => new Dictionary<string, object>
					{ { "bonus_id", BaseData.Int(u, "id") }, { "rarity", BaseData.Int(u, "rarity") }, { "m_name", u.GetProperty("m_name").GetString() }, { "m_code", u.GetProperty("m_code").GetString() },
					  { "p_name", u.GetProperty("p_name").GetString() }, { "p_code1", string.Empty } }).ToList() },
			}).ToList();
			return reply;
		}
		case "game/GekitaiPartySelect.do":
		{
			Dictionary<string, object> reply = GameCalls.Ok();
			reply["unit_info_list"] = Lost(player);
			return reply;
		}
		case "game/GekitaiAutoPartySelect.do":
		{
			// GameGekitaiAutoPartySelectResponse: the strongest units that may go (level within the
			// enemy's limits, not lost), the enemy's bonus titles first, at most unit_max
			List<int> titles = BonusTitles(detail);
			Dictionary<string, object> reply = GameCalls.Ok();
			reply["unit_list"] = Usable(player, detail).OrderByDescending(c => titles.Contains(BaseData.Int(Unit(c.bid), "title")))
				.ThenByDescending(c => (int)Units.Card(player, c)["total"]).Take(BaseData.Int(detail, "unit_max")).Select(c => c.uniq_id).ToList();
			return reply;
		}
		case "game/GekitaiBattleResultRewardInfo.do":
		{
			// GameGekitaiBattleResultRewardInfoResponse: the result ranks by damage and their prizes
			Dictionary<string, object> reply = GameCalls.Ok();
			reply["reward_list"] = BaseData.Table("gekitai_result_rank").Select(r => new Dictionary<string, object>
			{
				{ "result_rank", BaseData.Int(r, "result_rank") }, { "border_lower", BaseData.Int(r, "border_lower") }, { "border_upper", BaseData.Int(r, "border_upper") },
				{ "reward_num", 1 }, { "box_type", BaseData.Int(r, "box_type") }, { "reward_detail_list", new[] { Prize(r) } },
			}).ToList();
			return reply;
		}
		case "game/GekitaiPointRankingRewardInfo.do":
		{
			Dictionary<string, object> reply = GameCalls.Ok();
			reply["pt_total"] = (int)Get(player.gekitai_pt, BaseData.Int(detail, "detail_id"));
			reply["reward_list"] = BaseData.Table("gekitai_point_reward").Select(r => { var p = Prize(r); p["pt"] = BaseData.Int(r, "pt"); p.Remove("box_type"); return p; }).ToList();
			return reply;
		}
		case "game/GekitaiPointRankingList.do":
		{
			// GameGekitaiPointRankingListResponse: the players and the event's rivals by their points on the enemy
			int id = BaseData.Int(detail, "detail_id");
			var ranking = Events.Ranking(player, new Dictionary<string, string> { { "st", GameCalls.Field(form, "start") }, { "ed", GameCalls.Field(form, "end") } }, players, p => (int)Get(p.gekitai_pt, id));
			ranking["ranking_list"] = ranking["list"];
			ranking.Remove("list");
			return ranking;
		}
		case "game/GekitaiMissionList.do":
		{
			// GameGekitaiMissionListResponse: the point rewards over the event's whole points as missions
			long total = player.gekitai_pt.Values.Sum();
			Dictionary<string, object> reply = GameCalls.Ok();
			reply["pt_total"] = total;
			reply["pt_border"] = BaseData.Table("gekitai_point_reward").Select(r => BaseData.Int(r, "pt")).Where(pt => pt > total).DefaultIfEmpty(0).Min();
			reply["mission_list"] = BaseData.Table("gekitai_point_reward").Select((r, i) => new Dictionary<string, object>
			{
				{ "m_id", i + 1 }, { "cnt", (int)Math.Min(total, BaseData.Int(r, "pt")) }, { "status", total >= BaseData.Int(r, "pt") ? 1 : 0 },
				{ "topic", "Points " + BaseData.Int(r, "pt") }, { "hint", "Defeat" }, { "attr", 1 },
				{ "pp", new[] { new Dictionary<string, object> { { "prize_type", BaseData.Int(r, "prize_type") }, { "prize_id", BaseData.Int(r, "prize_id") }, { "prize_num", BaseData.Int(r, "prize_num") } } } },
			}).ToList();
			return reply;
		}
		case "game/GekitaiPlay.do":
			return Play(player, detail, GameCalls.Field(form, "unit_list"), players);
		}
		return null;
	}

	// SSvGekitaiEvent: the event's week around now
	private static Dictionary<string, object> Event()
	{
		long now = GameCalls.Now();
		return new Dictionary<string, object>
		{
			{ "gekitai_id", GekitaiId }, { "pickup_unit_id", Events.TouhaPickupUnit }, { "prologue_id", 0 }, { "web_url", "http://api.example/event/gekitai/" },
			{ "term_st", now - 86400 }, { "term_en", now + 86400 * 6 },
		};
	}

	// Home's gekitai_event_flg: the running event's id
	public static int EventFlag()
	{
		return GekitaiId;
	}

	private static long Get<T>(Dictionary<int, T> values, int id) where T : struct
	{
		T value;
		return values.TryGetValue(id, out value) ? Convert.ToInt64(value) : 0;
	}

	private static JsonElement Unit(int bid)
	{
		return BaseData.Table("unit").First(u => BaseData.Int(u, "id") == bid);
	}

	private static JsonElement Skill(int id)
	{
		return BaseData.Table("skill_gekitai").First(s => BaseData.Int(s, "id") == id);
	}

	private static List<int> BonusTitles(JsonElement detail)
	{
		return BaseData.Table("gekitai_bonus_title").Where(r => BaseData.Int(r, "detail_id") == BaseData.Int(detail, "detail_id")).Select(r => BaseData.Int(r, "title_id")).ToList();
	}

	private static Dictionary<string, object> Prize(JsonElement row)
	{
		return new Dictionary<string, object>
		{
			{ "box_type", BaseData.Int(row, "box_type") }, { "prize_type", BaseData.Int(row, "prize_type") }, { "prize_id", BaseData.Int(row, "prize_id") },
			{ "prize_num", BaseData.Int(row, "prize_num") }, { "vparts_name", string.Empty }, { "vparts_rarity", 0 }, { "vparts_equip", 0 },
		};
	}

	// the enemy's gauge left: its gauge_max less the rivals' and every player's damage
	private static long GaugeNow(JsonElement detail, Players players)
	{
		int id = BaseData.Int(detail, "detail_id");
		return Math.Max(0, BaseData.Int(detail, "gauge_max") - BaseData.Int(detail, "rival_damage") - players.All.Sum(p => Get(p.gekitai_damage, id)));
	}

	// SSvGekitaiEventDetail: the enemy's row and the player's standing on it
	private static Dictionary<string, object> Detail(JsonElement detail, Player player, Players players)
	{
		int id = BaseData.Int(detail, "detail_id");
		long pt = Get(player.gekitai_pt, id);
		List<int> titles = BonusTitles(detail);
		var points = players.All.Select(p => Get(p.gekitai_pt, id)).Concat(Events.Rivals.Select(r => (long)r.pt));
		var next = BaseData.Table("gekitai_point_reward").Where(r => BaseData.Int(r, "pt") > pt).Take(1)
			.Select(r => { var p = Prize(r); p["pt"] = BaseData.Int(r, "pt"); p.Remove("box_type"); return p; }).ToList();
		string[] basics = { "pos_id", "seiryoku_id", "story_id", "restart_time", "death_border", "death_max", "unit_min", "unit_max", "unit_lv_lower", "unit_lv_upper", "gauge_max" };
		Dictionary<string, object> b = basics.ToDictionary(k => k, k => (object)BaseData.Int(detail, k));
		b["detail_id"] = id;
		b["seiryoku_name"] = detail.GetProperty("seiryoku_name").GetString();
		b["image"] = detail.GetProperty("image").GetString();
		b["term_st"] = Event()["term_st"];
		b["term_en"] = Event()["term_en"];
		return new Dictionary<string, object>
		{
			{ "detail_base", b },
			{ "detail_user", new Dictionary<string, object>
			{
				{ "detail_id", id }, { "entry_num", BaseData.Int(detail, "rival_entries") + players.All.Count(p => p.gekitai_entry == id) },
				{ "gauge_now", GaugeNow(detail, players) }, { "is_entry", player.gekitai_entry == id ? 1 : 0 }, { "try_count", (int)Get(player.gekitai_tries, id) },
				{ "pt_total", pt }, { "pt_one_max", (int)Get(player.gekitai_pt_max, id) },
				{ "bonus_unit_num", player.cards.Count(c => c.type == Units.CardTypeUnit && titles.Contains(BaseData.Int(Unit(c.bid), "title"))) },
				{ "rank", pt > 0 ? points.Count(x => x > pt) + 1 : 0 }, { "next_reward", next },
			} },
		};
	}

	// SSvGekitaiUnitInfo rows: the player's units lost in a battle and not yet back
	private static List<Dictionary<string, object>> Lost(Player player)
	{
		long now = GameCalls.Now();
		return player.gekitai_lost.Where(l => l.Value.back > now).Select(l => new Dictionary<string, object>
			{ { "uid", l.Key }, { "last_time", l.Value.at }, { "restart_time", (int)(l.Value.back - l.Value.at) } }).ToList();
	}

	// the player's units that may go against the enemy: within its levels and not lost
	private static IEnumerable<OwnedCard> Usable(Player player, JsonElement detail)
	{
		long now = GameCalls.Now();
		int lower = BaseData.Int(detail, "unit_lv_lower"), upper = BaseData.Int(detail, "unit_lv_upper");
		return player.cards.Where(c => c.type == Units.CardTypeUnit && (lower <= 0 || Units.Level(c) >= lower) && (upper <= 0 || Units.Level(c) <= upper)
			&& !(player.gekitai_lost.ContainsKey(c.uniq_id) && player.gekitai_lost[c.uniq_id].back > now));
	}

	// info rows of the battle's course (SSvGekitaiResultInfo): the text ids the game reads (10003 a turn
	// begins, 10004 the enemy's attack, 10005 the end, 20006 the team's damage, 20007 the enemy's; info
	// type 2 a helper's blow, 20001 with 50003 its damage; info type 3 an ability of skill_gekitai)
	private static Dictionary<string, object> Info(int type, int text1, int text2, int baseId, string p1, string p2)
	{
		return new Dictionary<string, object> { { "info_type", type }, { "text1_id", text1 }, { "text2_id", text2 }, { "base_id", baseId }, { "uniq_id", 0L }, { "param1_str", p1 }, { "param2_str", p2 } };
	}

	// GameGekitaiPlayResponse: the battle against the enemy (see the rules above), saved into the player
	private static Dictionary<string, object> Play(Player player, JsonElement detail, string unitList, Players players)
	{
		int id = BaseData.Int(detail, "detail_id");
		long now = GameCalls.Now();
		List<long> uids = unitList.Split(',', StringSplitOptions.RemoveEmptyEntries).Select(u => { long v; return long.TryParse(u, out v) ? v : 0; }).Distinct().ToList();
		List<OwnedCard> usable = Usable(player, detail).ToList();
		List<OwnedCard> team = uids.Select(u => usable.FirstOrDefault(c => c.uniq_id == u)).ToList();
		long gauge = GaugeNow(detail, players);
		if (team.Any(c => c == null) || team.Count < Math.Max(1, BaseData.Int(detail, "unit_min")) || team.Count > BaseData.Int(detail, "unit_max"))
		{
			return GameCalls.Refusal("these units cannot go against this enemy");
		}
		if (gauge <= 0 || player.gekitai_entry != 0 && player.gekitai_entry != id)
		{
			return GameCalls.Refusal("this enemy cannot be fought");
		}
		List<int> titles = BonusTitles(detail);
		var cards = team.Select(c => (card: c, figures: Units.Card(player, c), role: BaseData.Int(Unit(c.bid), "role"), bonus: titles.Contains(BaseData.Int(Unit(c.bid), "title")))).ToList();
		// the abilities on: key -> its first skill row, when the team has as many units of its role as the border
		var abilities = new[] { ("attack", 1), ("deffence", 2), ("heal", 3) }.Select(k => (key: k.Item1, row: BaseData.Table("gekitai_skill_bonus").FirstOrDefault(r => r.GetProperty("key_skill").GetString() == k.Item1), count: cards.Count(c => c.role == k.Item2)))
			.Where(a => a.row.ValueKind == JsonValueKind.Object && a.count >= BaseData.Int(a.row, "border")).ToDictionary(a => a.key, a => (skill: Skill(BaseData.Int(a.row, "skill_id")), a.count));
		JsonElement release = BaseData.Table("skill_gekitai").FirstOrDefault(s => BaseData.Int(s, "cond1_type") == 1);
		long hpMax = cards.Sum(c => Convert.ToInt64(c.figures["hp"])), hp = hpMax;
		long attack = cards.Sum(c => (long)(Convert.ToInt64(c.figures["atk"]) * (c.bonus ? 1.5 : 1)));
		if (abilities.ContainsKey("attack"))
		{
			attack = attack * 6 / 5;
		}
		var info = new List<Dictionary<string, object>>();
		foreach (var a in abilities.Where(a => a.Key != "heal"))
		{
			info.Add(Info(3, 30001, 0, BaseData.Int(a.Value.skill, "id"), string.Empty, "×" + a.Value.count));
		}
		long damage = 0;
		// the helpers: up to three other players (friends first, as the helper list of quests), each the
		// leader of its main party, whose one blow (its atk, one and a half for the enemy's bonus titles)
		// comes before the first turn (info type 2, its user id in uniq_id)
		var helpers = players.Others(player).OrderBy(o => player.friends.Contains(o.user_id) ? 0 : 1)
			.Select(o => (other: o, party: o.parties == null ? null : o.parties.FirstOrDefault(p => p.id == o.main_party)))
			.Select(h => (h.other, leader: h.party == null || h.party.units.Length == 0 ? null : h.other.cards.FirstOrDefault(c => c.uniq_id == h.party.units[0])))
			.Where(h => h.leader != null).Take(3).ToList();
		var helpUnits = new List<Dictionary<string, object>>();
		foreach (var h in helpers)
		{
			bool bonus = titles.Contains(BaseData.Int(Unit(h.leader.bid), "title"));
			long hit = Math.Min(gauge - damage, (long)(Convert.ToInt64(Units.Card(h.other, h.leader)["atk"]) * (bonus ? 1.5 : 1)));
			damage += hit;
			helpUnits.Add(new Dictionary<string, object> { { "user_id", h.other.user_id }, { "bid", h.leader.bid }, { "lv", Units.Level(h.leader) }, { "limit", h.leader.limit }, { "bonus", bonus ? 1 : 0 }, { "p_chip_bid", Units.ChipBid(h.other, h.leader) }, { "sup_bid", 0 } });
			Dictionary<string, object> row = Info(2, 20001, 50003, h.leader.bid, h.other.name, hit.ToString());
			row["uniq_id"] = (long)h.other.user_id;
			info.Add(row);
		}
		bool released = false;
		for (int turn = 1; turn <= 3 && damage < gauge; turn++)
		{
			info.Add(Info(1, 10003, 0, 0, turn.ToString(), string.Empty));
			long hit = Math.Min(gauge - damage, attack * (released ? 3 : 2) / 2);
			damage += hit;
			info.Add(Info(1, 20006, 0, 0, turn.ToString(), hit.ToString()));
			if (damage >= gauge)
			{
				break;
			}
			info.Add(Info(1, 10004, 0, 0, turn.ToString(), string.Empty));
			long taken = Math.Min(hp, (long)BaseData.Int(detail, "atk") * turn / (abilities.ContainsKey("deffence") ? 2 : 1));
			hp -= taken;
			info.Add(Info(1, 20007, 0, 0, turn.ToString(), taken.ToString()));
			if (!released && hp * 2 < hpMax && release.ValueKind == JsonValueKind.Object)
			{
				released = true;
				info.Add(Info(3, 30001, 0, BaseData.Int(release, "id"), string.Empty, string.Empty));
			}
			if (abilities.ContainsKey("heal") && hp > 0)
			{
				info.Add(Info(3, 30001, 0, BaseData.Int(abilities["heal"].skill, "id"), string.Empty, "×" + abilities["heal"].count));
				hp = Math.Min(hpMax, hp + (long)abilities["heal"].skill.GetProperty("prm1_val").GetDouble());
			}
		}
		info.Add(Info(1, 10005, 0, 0, string.Empty, string.Empty));
		bool defeated = damage >= gauge;
		int pt = (int)(damage / 10) + (defeated ? 1000 : 0);
		long before = Get(player.gekitai_pt, id);
		player.gekitai_entry = id;
		player.gekitai_damage[id] = Get(player.gekitai_damage, id) + damage;
		player.gekitai_tries[id] = (int)Get(player.gekitai_tries, id) + 1;
		player.gekitai_pt[id] = before + pt;
		player.gekitai_pt_max[id] = Math.Max((int)Get(player.gekitai_pt_max, id), pt);
		// the units lost: the team's last ones, as many as the share of its hp lost
		int lost = hpMax > 0 ? (int)((hpMax - hp) * team.Count / hpMax) : 0;
		foreach (OwnedCard c in team.Skip(team.Count - lost))
		{
			player.gekitai_lost[c.uniq_id] = new GekitaiLost { at = now, back = now + BaseData.Int(detail, "restart_time") };
		}
		JsonElement rank = BaseData.Table("gekitai_result_rank").FirstOrDefault(r => damage >= BaseData.Int(r, "border_lower") && (BaseData.Int(r, "border_upper") <= 0 || damage < BaseData.Int(r, "border_upper")));
		var battleRewards = rank.ValueKind == JsonValueKind.Object ? new[] { rank } : new JsonElement[0];
		var pointRewards = BaseData.Table("gekitai_point_reward").Where(r => BaseData.Int(r, "pt") > before && BaseData.Int(r, "pt") <= before + pt).ToList();
		foreach (JsonElement r in battleRewards.Concat(pointRewards).Where(r => BaseData.Int(r, "prize_type") == Items.PrizeItem))
		{
			Items.AddItem(player, BaseData.Int(r, "prize_id"), BaseData.Int(r, "prize_num"));
		}
		players.Save();
		Dictionary<string, object> reply = GameCalls.Ok();
		reply["state"] = defeated ? 1 : 0;
		reply["pt_this"] = pt;
		reply["damege_this"] = damage;
		reply["result_rank"] = rank.ValueKind == JsonValueKind.Object ? BaseData.Int(rank, "result_rank") : 0;
		reply["detail_user"] = Detail(detail, player, players)["detail_user"];
		reply["pt_reward_list"] = pointRewards.Select(r => { var p = Prize(r); p["pt"] = BaseData.Int(r, "pt"); p.Remove("box_type"); return p; }).ToList();
		reply["bt_reward_list"] = battleRewards.Select(Prize).ToList();
		reply["unit_info_list"] = Lost(player);
		reply["drama"] = new object[0];
		reply["result_info_base"] = new Dictionary<string, object> { { "user_hp_max", hpMax }, { "enemy_hp", gauge } };
		reply["result_info_list"] = info;
		int boss = BaseData.Int(detail, "boss");
		int[] escorts = detail.GetProperty("escorts").EnumerateArray().Select(e => e.GetInt32()).ToArray();
		reply["enemy_data"] = new Dictionary<string, object>
		{
			{ "base_id_boss", boss }, { "base_id_list", escorts },
			{ "detail_list", new[] { new Dictionary<string, object> { { "pos_id", 0 }, { "type_id", 1 }, { "base_id", boss } } }
				.Concat(escorts.Select((e, i) => new Dictionary<string, object> { { "pos_id", i + 1 }, { "type_id", 0 }, { "base_id", e } })).ToList() },
		};
		reply["help_unit_list"] = helpUnits;
		return reply;
	}
}

// a unit lost in a defeat battle: when, and when it is back
public class GekitaiLost
{
	public long at { get; set; }
	public long back { get; set; }
}
