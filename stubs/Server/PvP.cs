// The game server's stand-in: the arena (PvP) calls, between the players this stand-in knows. Each
// player has its arena points (arena_pt), wins, the battle log of the matches it played or that were
// played against it, and its attack and defense parties (arena_parties; none saved: the main party).
// An opponent is another player; its party is its saved defense party. A rival (the menu's rival tab)
// is another player too, fought with its defense party; a match played against the player may be
// avenged once from its log (a revenge). The arena stamina (ep) comes back with time (EpSeconds a point).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

// One match of the arena log: when (unix seconds), the other player, who attacked, the result for
// the log's owner (1 win, 2 loss), the points and medals it brought.
public class ArenaLog
{
	public long logid { get; set; }
	public long tm { get; set; }
	public int user_id { get; set; }
	public int attacked { get; set; }
	public int rslt { get; set; }
	public int pt { get; set; }
	public int medal { get; set; }
	// the log owner's and the other's unit cards (party order) and the record of each one's
	// defeat as the result call posts it (JSON, "" where the unit was not defeated)
	public long[] own { get; set; }
	public long[] tgt { get; set; }
	public string[] own_defeat { get; set; }
	public string[] tgt_defeat { get; set; }
	// the record of the two parties as they fought (PartyReply's: the leader and the units as the
	// formation sends them), the log owner's and the other's, kept from the match's end whatever
	// becomes of the cards; none in a log saved before it was kept
	public System.Text.Json.JsonElement? own_party { get; set; }
	public System.Text.Json.JsonElement? tgt_party { get; set; }
	// a match played against the log's owner: 1 once the owner took its revenge (ArenaRevengeResult)
	public int revenged { get; set; }
}

// An arena party as the formation saves it (game/ArenaPartySet.do): its kind (1 attack, 2 defense),
// number (0 to 9), the guardian card, the unit cards u1..u5 at their slots p1..p5, the slot of the
// leader, and the captain card.
public class ArenaParty
{
	public int type { get; set; }
	public int pt_no { get; set; }
	public long g1 { get; set; }
	public long[] u { get; set; }
	public int[] p { get; set; }
	public int l_pos { get; set; }
	public long cap { get; set; }
}

public static class PvP
{
	// the arena stamina (ep): its ceiling, one point a match
	public const int EpMax = 5;
	// points a rank of the arena spans (rank 1 from 0 points)
	public const int RankPoints = 100;
	// the arena party numbers the game posts (PvpDefine: attack, defense)
	public const int AttackParty = 1;
	public const int DefenseParty = 2;
	// the opponents the match list shows, and the cp of a paid reload (ArenaTop's list_cp)
	public const int MatchCount = 3;
	public const int ReloadCp = 5;

	public static Dictionary<string, object> Call(string call, Player player, Dictionary<string, string> form, Players players)
	{
		switch (call)
		{
		case "game/ArenaTop.do":
			return Top(player, players);
		case "game/ArenaMatchList.do":
			return MatchList(player, GameCalls.Number(form, "re") == 1, GameCalls.Number(form, "re_cp") == 1, players);
		case "game/ArenaMatchListRival.do":
			return RivalList(player, players);
		case "game/ArenaLog.do":
			return Log(player, players);
		case "game/ArenaPartyList.do":
			return PartyList(player, GameCalls.Number(form, "type"), players.ByUserId(GameCalls.Number(form, "user_id")));
		case "game/ArenaPartySet.do":
			return PartySet(player, form, players);
		case "game/ArenaMatchPlay.do":
			return MatchPlay(player, GameCalls.Number(form, "pt"), players.ByUserId(GameCalls.Number(form, "user_id")), players);
		case "game/UserConsumeEp.do":
			// the match's arena stamina was spent by its start (ArenaMatchPlay, ArenaRivalPlay, ArenaRevengePlay)
			return player.arena_match != 0 || player.arena_rival != 0 ? GameCalls.Ok() : GameCalls.Error("no match started");
		case "game/ArenaMatchResult.do":
			return MatchResult(player, form, players.ByUserId(GameCalls.Number(form, "user_id")), players);
		case "game/ArenaDetailLog.do":
			return DetailLog(player, Id(form, "log_id"), players);
		case "game/ArenaRankingList.do":
			return RankingList(player, players, GameCalls.Number(form, "st"), GameCalls.Number(form, "ed"));
		case "game/ArenaRankingRewardInfo.do":
			Dictionary<string, object> rewards = GameCalls.Ok();
			rewards["list"] = Rewards(1, 5);
			rewards["end_tm"] = DateTimeOffset.FromUnixTimeSeconds(WeekEnd()).UtcDateTime.ToString("yyyy/MM/dd HH:mm");
			return rewards;
		case "game/ArenaPartyListRival.do":
			return RivalPartyList(player, players.ByUserId(GameCalls.Number(form, "team_id")));
		case "game/ArenaRivalPlay.do":
			return RivalPlay(player, GameCalls.Number(form, "pt"), players.ByUserId(GameCalls.Number(form, "team_id")), players);
		case "game/ArenaRivalResult.do":
			return RivalResult(player, form, players);
		case "game/ArenaRevengePlay.do":
			return RevengePlay(player, GameCalls.Number(form, "pt"), Id(form, "id"), players);
		case "game/ArenaRevengeResult.do":
			return RevengeResult(player, form, players);
		case "game/UserRecoverEp.do":
			return RecoverEpBy(player, GameCalls.Number(form, "type"), GameCalls.Number(form, "id"), players);
		case "game/ArenaRookieRewardInfo.do":
			return RookieRewardInfo(player);
		}
		return null;
	}

	public static int Rank(Player player)
	{
		return 1 + player.arena_pt / RankPoints;
	}

	// the player's place among all players by points
	public static int Ranking(Player player, Players players)
	{
		return 1 + players.All.Count(other => other.arena_pt > player.arena_pt);
	}

	// the end of the arena's week: the next Monday 0:00 UTC
	private static long WeekEnd()
	{
		DateTime today = DateTime.UtcNow.Date;
		int days = ((int)DayOfWeek.Monday - (int)today.DayOfWeek + 7) % 7;
		return new DateTimeOffset(today.AddDays(days == 0 ? 7 : days)).ToUnixTimeSeconds();
	}

	private static Dictionary<string, object> Top(Player player, Players players)
	{
		Dictionary<string, object> reply = GameCalls.Ok();
		reply["is_last_reward"] = WeekOver(player, players) ? 1 : 0;
		reply["last_rank"] = player.arena_last_rank;
		reply["last_ranking"] = player.arena_last_ranking;
		reply["last_win_pt"] = player.arena_last_pt;
		int rank = Rank(player);
		// the rank-up effect when the rank has risen since the last top the player saw
		reply["is_rankup"] = player.arena_seen_rank != 0 && rank > player.arena_seen_rank ? 1 : 0;
		if (player.arena_seen_rank != rank)
		{
			player.arena_seen_rank = rank;
			players.Save();
		}
		reply["log"] = player.arena_log.Count(log => log.attacked == 0);
		reply["ep"] = EpNow(player);
		reply["ep_max"] = EpMax;
		reply["ep_time"] = EpTime(player);
		reply["ep_time_max"] = EpTimeMax(player);
		reply["rank"] = rank;
		reply["ranking"] = Ranking(player, players);
		reply["win_pt"] = player.arena_pt;
		reply["wins"] = player.arena_wins;
		reply["wins_max"] = player.arena_wins_max;
		// the win streak's bonus time (seconds left): StreakSeconds from the last win while the streak
		// reaches the first arena_bonus row
		int streakFrom = BaseData.Table("arena_bonus").Select(row => BaseData.Int(row, "st")).DefaultIfEmpty(int.MaxValue).Min();
		reply["bonus"] = player.arena_wins >= streakFrom ? Math.Max(0, player.arena_win_at + StreakSeconds - GameCalls.Now()) : 0;
		reply["medal"] = Items.Count(player, Items.ArenaMedal);
		reply["next_rank"] = rank + 1;
		reply["next_win_pt"] = rank * RankPoints;
		reply["best_rank"] = Math.Max(rank, player.arena_best_rank);
		reply["best_win_pt"] = Math.Max(player.arena_pt, player.arena_best_pt);
		reply["end_tm"] = WeekEnd();
		reply["is_week"] = 1;
		reply["is_rival"] = 1;
		reply["cost_limit"] = 999;
		reply["list_cp"] = ReloadCp;
		// the week's rewards from the next rank up: medals, more for a higher rank
		reply["reward"] = Rewards(rank + 1, 3);
		RookieTop(player, reply, players);
		return reply;
	}

	// The week's end: at the first arena top after the end of the week the saved points count for, that
	// week's rank, place and points are kept as the last week's, its rank's medals (RankMedals) given
	// and the new week's points start from 0. True when it ended now.
	private static bool WeekOver(Player player, Players players)
	{
		if (player.arena_week != 0 && player.arena_week > GameCalls.Now())
		{
			return false;
		}
		bool over = player.arena_week != 0;
		if (over)
		{
			player.arena_last_rank = Rank(player);
			player.arena_last_ranking = Ranking(player, players);
			player.arena_last_pt = player.arena_pt;
			Items.AddItem(player, Items.ArenaMedal, RankMedals(player.arena_last_rank));
			player.arena_pt = 0;
		}
		player.arena_week = WeekEnd();
		players.Save();
		return over;
	}

	// SSvArenaRewardList: the rewards of `count` arena ranks from `first` on
	private static object[] Rewards(int first, int count)
	{
		return Enumerable.Range(first, count).Select(r => (object)new Dictionary<string, object>
		{
			{ "arena_rank", r },
			{ "win_pt", (r - 1) * RankPoints },
			{ "pp_list", new object[] { new Dictionary<string, object> { { "prize_type", Items.PrizeItem }, { "prize_id", Items.ArenaMedal }, { "prize_num", RankMedals(r) } } } },
		}).ToArray();
	}

	// the ranking: every player by points, the places st to ed (from 1)
	private static Dictionary<string, object> RankingList(Player player, Players players, int st, int ed)
	{
		List<Player> ranked = players.All.OrderByDescending(p => p.arena_pt).ThenBy(p => p.user_id).ToList();
		Dictionary<string, object> reply = GameCalls.Ok();
		reply["rank"] = Ranking(player, players);
		reply["ranking_cnt"] = ranked.Count;
		reply["end_tm"] = DateTimeOffset.FromUnixTimeSeconds(WeekEnd()).UtcDateTime.ToString("yyyy/MM/dd HH:mm");
		reply["list"] = ranked.Select((p, i) => new { p, rk = i + 1 }).Where(e => e.rk >= Math.Max(1, st) && (ed <= 0 || e.rk <= ed)).Select(e =>
		{
			OwnedCard leader = Leader(e.p, Party(e.p, DefenseParty));
			return (object)new Dictionary<string, object>
			{
				{ "uid", e.p.user_id },
				{ "name", e.p.name },
				{ "rank", Rank(e.p) },
				{ "l_bid", leader?.bid ?? 0 },
				{ "l_uid", leader?.uniq_id ?? 0 },
				{ "pt", e.p.arena_pt },
				{ "rk", Ranking(e.p, players) },
				{ "pc_bid", Units.ChipBid(e.p, leader) },
				{ "lb", leader?.limit ?? 0 },
				{ "emblem", Options.Worn(e.p) },
			};
		}).ToArray();
		return reply;
	}

	// how long a win streak's bonus lasts after the last win (seconds)
	private const int StreakSeconds = 3600;

	// the medals a week's end at arena rank r brings
	public static int RankMedals(int r)
	{
		return 50 * r;
	}

	// the unit card the party leads with (at its leader's slot)
	public static OwnedCard Leader(Player player, ArenaParty party)
	{
		int at = Array.IndexOf(party.p, party.l_pos);
		long uid = at >= 0 && party.u[at] != 0 ? party.u[at] : party.u.FirstOrDefault(u => u != 0);
		return player.cards.FirstOrDefault(card => card.uniq_id == uid);
	}

	// the arena parties of a kind (1 attack, 2 defense) the player saved; none saved: party 0 is the
	// main party's units, the first leading, with the player's captain
	public static List<ArenaParty> Parties(Player player, int type)
	{
		List<ArenaParty> saved = player.arena_parties.Where(p => p.type == type).OrderBy(p => p.pt_no).ToList();
		if (saved.Count > 0)
		{
			return saved;
		}
		long[] units = player.parties[player.main_party].units.Where(u => u != 0).Take(5).ToArray();
		return new List<ArenaParty>
		{
			new ArenaParty { type = type, pt_no = 0, u = units, p = Enumerable.Range(0, units.Length).ToArray(), l_pos = 0, cap = player.captain_uid },
		};
	}

	// the party a player defends with: its first defense party
	public static ArenaParty Party(Player player, int type)
	{
		return Parties(player, type)[0];
	}

	// the two parties of a match's start, kept for its log: the player's attack party `pt` (none such:
	// its first) and the other's party of the kind `type` (its defense, or its guild defense)
	public static ArenaParty[] MatchParties(Player player, int pt, Player other, int type)
	{
		return new ArenaParty[] { Parties(player, AttackParty).FirstOrDefault(p => p.pt_no == pt) ?? Party(player, AttackParty), Party(other, type) };
	}

	// SSvArenaParty
	public static Dictionary<string, object> PartyReply(Player player, ArenaParty party)
	{
		OwnedCard leader = Leader(player, party);
		Dictionary<string, object> reply = new Dictionary<string, object>
		{
			{ "pt_no", party.pt_no },
			{ "leader", leader?.uniq_id ?? 0 },
			{ "unit", party.u.Select((uid, i) => new { card = player.cards.FirstOrDefault(c => c.uniq_id == uid), posi = party.p[i] })
				.Where(e => e.card != null).Select(e => (object)Units.PartyUnit(player, e.card, e.posi)).ToArray() },
			{ "captain", Units.Captain(player) },
		};
		OwnedCard guardian = player.cards.FirstOrDefault(c => c.uniq_id == party.g1 && party.g1 != 0);
		if (guardian != null)
		{
			reply["gunit"] = Units.PartyUnit(player, guardian, 5);
		}
		return reply;
	}

	// the player's parties of the kind, and (an attack on another player) the other's defense party
	private static Dictionary<string, object> PartyList(Player player, int type, Player other)
	{
		Dictionary<string, object> reply = GameCalls.Ok();
		reply["party_own"] = Parties(player, type == DefenseParty ? DefenseParty : AttackParty).Select(p => (object)PartyReply(player, p)).ToArray();
		if (other != null && other.user_id != player.user_id)
		{
			reply["party_tgt"] = new object[] { PartyReply(other, Party(other, DefenseParty)) };
		}
		reply["cost_limit"] = 999;
		return reply;
	}

	// saves the posted party over the one of its kind and number
	private static Dictionary<string, object> PartySet(Player player, Dictionary<string, string> form, Players players)
	{
		int type = GameCalls.Number(form, "type");
		int ptNo = GameCalls.Number(form, "pt_no");
		long[] u = Enumerable.Range(1, 5).Select(i => Id(form, "u" + i)).ToArray();
		if (u.Any(uid => uid != 0 && !player.cards.Any(c => c.uniq_id == uid)))
		{
			return GameCalls.Error("no such unit");
		}
		ArenaParty party = new ArenaParty
		{
			type = type,
			pt_no = ptNo,
			g1 = Id(form, "g1"),
			u = u,
			p = Enumerable.Range(1, 5).Select(i => GameCalls.Number(form, "p" + i)).ToArray(),
			l_pos = GameCalls.Number(form, "l_pos"),
			cap = Id(form, "cap"),
		};
		if (player.arena_parties.All(p => p.type != type))
		{
			// the first save of a kind keeps the default party 0 beside it
			player.arena_parties.AddRange(Parties(player, type));
		}
		player.arena_parties.RemoveAll(p => p.type == type && p.pt_no == ptNo);
		player.arena_parties.Add(party);
		players.Save();
		return GameCalls.Ok();
	}

	// a match against another player starts: one point of arena stamina spent, the battle's log id,
	// the player's attack party `pt` and the other's defense party (kept for the match's log)
	private static Dictionary<string, object> MatchPlay(Player player, int pt, Player other, Players players)
	{
		if (other == null || other.user_id == player.user_id)
		{
			return GameCalls.Error("no such opponent");
		}
		if (EpNow(player) <= 0)
		{
			return GameCalls.Error("no arena stamina");
		}
		player.arena_ep--;
		player.arena_match = GameCalls.Now() * 1000 + player.user_id;
		player.arena_match_parties = MatchParties(player, pt, other, DefenseParty);
		players.Save();
		Dictionary<string, object> reply = GameCalls.Ok();
		reply["log_id"] = player.arena_match;
		reply["party_own"] = new object[] { PartyReply(player, player.arena_match_parties[0]) };
		reply["party_tgt"] = new object[] { PartyReply(other, player.arena_match_parties[1]) };
		return reply;
	}

	public static long Id(Dictionary<string, string> form, string key)
	{
		long id;
		return long.TryParse(GameCalls.Field(form, key), out id) ? id : 0;
	}

	// the points a win over `other` brings (more for a stronger opponent)
	public static int WinPoints(Player player, Player other)
	{
		return Math.Max(5, 20 + (other.arena_pt - player.arena_pt) / 10);
	}

	// the opponents: MatchCount of the other players (by user id, from the player's arena_draw on,
	// round); a reload (re 1) draws the next ones and ends the win streak, a paid one (re_cp 1, the
	// streak bonus's reload) keeping it and taking ReloadCp, free cp first (refused without it)
	private static Dictionary<string, object> MatchList(Player player, bool reload, bool paid, Players players)
	{
		if (reload && paid)
		{
			if (!Items.SpendCp(player, ReloadCp))
			{
				return GameCalls.Refusal("not enough cp");
			}
		}
		List<Player> others = players.Others(player).OrderBy(other => other.user_id).ToList();
		if (reload)
		{
			player.arena_draw = others.Count == 0 ? 0 : (player.arena_draw + MatchCount) % others.Count;
			player.arena_wins = paid ? player.arena_wins : 0;
			players.Save();
		}
		Dictionary<string, object> reply = GameCalls.Ok();
		reply["list"] = Enumerable.Range(0, Math.Min(MatchCount, others.Count)).Select(i => others[(player.arena_draw + i) % others.Count]).Select(other =>
		{
			OwnedCard leader = Leader(other, Party(other, DefenseParty));
			return (object)new Dictionary<string, object>
			{
				{ "user_id", other.user_id },
				{ "enemy_type", 0 },
				{ "name", other.name },
				{ "leader_bid", leader?.bid ?? 0 },
				{ "pc_bid", Units.ChipBid(other, leader) },
				{ "lb", leader?.limit ?? 0 },
				{ "rank", Rank(other) },
				{ "win_pt", other.arena_pt },
				{ "pt", Rookie(player) ? 0 : WinPoints(player, other) },
				{ "emblem", Options.Worn(other) },
			};
		}).ToArray();
		return reply;
	}

	// rivals: the players whose points are nearest the player's, the nearest first
	private static Dictionary<string, object> RivalList(Player player, Players players)
	{
		Dictionary<string, object> reply = GameCalls.Ok();
		reply["list"] = players.Others(player).OrderBy(other => Math.Abs(other.arena_pt - player.arena_pt)).Select((other, i) => (object)new Dictionary<string, object>
		{
			{ "team_id", other.user_id },
			{ "priority", i + 1 },
			{ "name", other.name },
			{ "leader_bid", Leader(other, Party(other, DefenseParty))?.bid ?? 0 },
			{ "rank", Rank(other) },
			{ "pt", WinPoints(player, other) * 2 },
			{ "fr", player.friends.Contains(other.user_id) ? 1 : 0 },
		}).ToArray();
		return reply;
	}

	private static Dictionary<string, object> Log(Player player, Players players)
	{
		Dictionary<string, object> reply = GameCalls.Ok();
		reply["list"] = LogRows(player.arena_log, players);
		return reply;
	}

	// SSvArenaLogList: the matches of a log, the latest first
	public static object[] LogRows(List<ArenaLog> logs, Players players)
	{
		return logs.OrderByDescending(log => log.tm).Select(log =>
		{
			Player other = players.ByUserId(log.user_id);
			// the other's leader as the match's record has it (a log without the record: the other's card now)
			System.Text.Json.JsonElement? party = log.tgt_party ?? (other != null ? Record(other, log.tgt != null ? LogParty(log.tgt) : Party(other, DefenseParty)) : null);
			System.Text.Json.JsonElement[] leader = party?.GetProperty("unit").EnumerateArray().Where(u => u.GetProperty("uid").GetInt64() == party.Value.GetProperty("leader").GetInt64()).ToArray() ?? new System.Text.Json.JsonElement[0];
			return (object)new Dictionary<string, object>
			{
				{ "logid", log.logid },
				{ "user_id", log.user_id },
				{ "name", other?.name ?? string.Empty },
				{ "uid", leader.Select(u => BaseData.Int(u, "bid")).FirstOrDefault() },
				{ "pc_bid", leader.Select(u => BaseData.Int(u, "p_chip_bid")).FirstOrDefault() },
				{ "lb", leader.Select(u => BaseData.Int(u, "limit")).FirstOrDefault() },
				{ "rank", other != null ? Rank(other) : 1 },
				{ "win_pt", log.pt },
				{ "rslt", log.rslt },
				// 0 a match against the player that it may avenge, 1 avenged, -1 its own attack
				{ "reve", log.attacked == 0 ? -1 : log.revenged },
				{ "medal", log.medal },
				{ "ts", DateTimeOffset.FromUnixTimeSeconds(log.tm).UtcDateTime.ToString("yyyy/MM/dd HH:mm:ss") },
				{ "emblem", other != null ? Options.Worn(other) : new object[0] },
			};
		}).ToArray();
	}

	// the medals a match brings: a win 20 and the bonus of the player's arena rank, a loss 5
	public const int WinMedals = 20;
	public const int LoseMedals = 5;

	// the end of the match the player started (rslt 1 win, 2 loss): a win brings the points of
	// the opponent (WinPoints) and one more win in a row, a loss ends the row; the medals; a log
	// of the match for each side, with the two parties and their defeats
	private static Dictionary<string, object> MatchResult(Player player, Dictionary<string, string> form, Player other, Players players)
	{
		long logId = Id(form, "log_id");
		int rslt = GameCalls.Number(form, "rslt");
		if (other == null || player.arena_match == 0 || logId != player.arena_match || (rslt != 1 && rslt != 2))
		{
			return GameCalls.Error("no such match");
		}
		bool win = rslt == 1;
		bool rookie = Rookie(player);
		int before = player.arena_pt;
		int pt = win && !rookie ? WinPoints(player, other) : 0;
		int bonus = win ? Rank(player) : 0;
		int medals = (win ? WinMedals : LoseMedals) + bonus;
		player.arena_pt += pt;
		player.arena_wins = win ? player.arena_wins + 1 : 0;
		player.arena_win_at = win ? GameCalls.Now() : player.arena_win_at;
		player.arena_wins_max = Math.Max(player.arena_wins_max, player.arena_wins);
		player.arena_best_pt = Math.Max(player.arena_best_pt, player.arena_pt);
		player.arena_best_rank = Math.Max(player.arena_best_rank, Rank(player));
		player.arena_match = 0;
		Items.AddItem(player, Items.ArenaMedal, medals);
		AddLogs(player.arena_log, other.arena_log, player, other, player.arena_match_parties, form, logId, rslt, pt, medals);
		player.arena_match_parties = null;
		object[] rookieReward = rookie && win ? RookieWin(player) : new object[0];
		players.Save();
		Dictionary<string, object> reply = GameCalls.Ok();
		reply["is_rookie"] = rookie ? 1 : 0;
		reply["before_pt"] = before;
		reply["after_pt"] = player.arena_pt;
		reply["medal"] = medals;
		reply["add_medal"] = bonus;
		reply["rookie_reward"] = rookieReward;
		return reply;
	}

	// a match's log for each side (the attacker's `mine`, the other's `theirs`), with the two parties
	// as the match's start sent them (`sent`: the player's, the other's; none kept: the result call's
	// a1.., d1..) and their defeats (adi1.., ddi1..) as the result call posts them
	public static void AddLogs(List<ArenaLog> mine, List<ArenaLog> theirs, Player player, Player other, ArenaParty[] sent, Dictionary<string, string> form, long logId, int rslt, int pt, int medals)
	{
		long[] own = Enumerable.Range(1, 5).Select(i => Id(form, "a" + i)).ToArray();
		long[] tgt = Enumerable.Range(1, 5).Select(i => Id(form, "d" + i)).ToArray();
		string[] ownDefeat = Enumerable.Range(1, 5).Select(i => GameCalls.Field(form, "adi" + i)).ToArray();
		string[] tgtDefeat = Enumerable.Range(1, 5).Select(i => GameCalls.Field(form, "ddi" + i)).ToArray();
		System.Text.Json.JsonElement ownParty = Record(player, sent?[0] ?? LogParty(own));
		System.Text.Json.JsonElement tgtParty = Record(other, sent?[1] ?? LogParty(tgt));
		long tm = GameCalls.Now();
		mine.Add(new ArenaLog { logid = logId, tm = tm, user_id = other.user_id, attacked = 0, rslt = rslt, pt = pt, medal = medals, own = own, tgt = tgt, own_defeat = ownDefeat, tgt_defeat = tgtDefeat, own_party = ownParty, tgt_party = tgtParty });
		theirs.Add(new ArenaLog { logid = logId, tm = tm, user_id = player.user_id, attacked = 1, rslt = rslt == 1 ? 2 : 1, pt = 0, medal = 0, own = tgt, tgt = own, own_defeat = tgtDefeat, tgt_defeat = ownDefeat, own_party = tgtParty, tgt_party = ownParty });
	}

	// a party's record for a log: PartyReply's as it is now
	private static System.Text.Json.JsonElement Record(Player player, ArenaParty party)
	{
		return System.Text.Json.JsonSerializer.SerializeToElement(PartyReply(player, party));
	}

	// a party of the log: the unit cards in their order, the first leading
	private static ArenaParty LogParty(long[] units)
	{
		return new ArenaParty { u = units ?? new long[0], p = Enumerable.Range(0, units?.Length ?? 0).ToArray(), l_pos = 0 };
	}

	// the detail of a match of the player's log: both players, both parties, and each side's
	// defeats (own_info_list: the player's units defeated, tgt_info_list: the other's)
	private static Dictionary<string, object> DetailLog(Player player, long logId, Players players)
	{
		return DetailReply(player, player.arena_log.FirstOrDefault(l => l.logid == logId), players);
	}

	// the detail of a match of a log (GameArenaDetailLogResponse, GameGuildArenaDetailLogResponse)
	public static Dictionary<string, object> DetailReply(Player player, ArenaLog log, Players players)
	{
		Player other = log != null ? players.ByUserId(log.user_id) : null;
		if (other == null)
		{
			return GameCalls.Error("no such log");
		}
		Dictionary<string, object> reply = GameCalls.Ok();
		reply["log_id"] = log.logid;
		reply["type"] = log.attacked == 0 ? AttackParty : DefenseParty;
		reply["rslt"] = log.rslt;
		reply["user_info_list"] = new object[] { player, other }.Select(o =>
		{
			Player p = (Player)o;
			return (object)new Dictionary<string, object> { { "user_id", p.user_id }, { "name", p.name }, { "rank", Rank(p) }, { "win_pt", p.arena_pt }, { "win_pt_add", p == player ? log.pt : 0 } };
		}).ToArray();
		reply["party_own"] = new object[] { log.own_party ?? Record(player, LogParty(log.own)) };
		reply["party_tgt"] = new object[] { log.tgt_party ?? Record(other, LogParty(log.tgt)) };
		reply["info_state"] = 1;
		reply["own_info_list"] = Defeats(log.own_defeat);
		reply["tgt_info_list"] = Defeats(log.tgt_defeat);
		return reply;
	}

	private static object[] Defeats(string[] defeats)
	{
		return (defeats ?? new string[0]).Where(d => !string.IsNullOrEmpty(d)).Select(d => (object)System.Text.Json.JsonSerializer.Deserialize<System.Text.Json.JsonElement>(d)).ToArray();
	}

	// The arena stamina recovers one point every this many seconds up to EpMax (as the quests' stamina).
	public const int EpSeconds = 1200;

	// Brings the player's arena stamina up to now (the points recovered since arena_ep_at) and gives it.
	public static int EpNow(Player player)
	{
		long now = GameCalls.Now();
		if (player.arena_ep >= EpMax)
		{
			player.arena_ep_at = now;
			return player.arena_ep;
		}
		long gained = (now - player.arena_ep_at) / EpSeconds;
		player.arena_ep = (int)Math.Min(EpMax, player.arena_ep + gained);
		player.arena_ep_at = player.arena_ep >= EpMax ? now : player.arena_ep_at + gained * EpSeconds;
		return player.arena_ep;
	}

	// Seconds to the next point of arena stamina (ep_time), and to a full ceiling (ep_time_max); 0 when full.
	public static int EpTime(Player player)
	{
		return EpNow(player) >= EpMax ? 0 : EpSeconds - (int)(GameCalls.Now() - player.arena_ep_at);
	}

	public static int EpTimeMax(Player player)
	{
		int next = EpTime(player);
		return next == 0 ? 0 : next + EpSeconds * (EpMax - player.arena_ep - 1);
	}

	// SSvUserStamina's arena part, with the quests' stamina
	public static Dictionary<string, object> Stamina(Player player)
	{
		return new Dictionary<string, object>
		{
			{ "st", player.st }, { "st_max", player.st_max }, { "st_time", Quests.StaminaTime(player) }, { "st_time_max", Quests.StaminaTimeMax(player) },
			{ "ep", EpNow(player) }, { "ep_max", EpMax }, { "ep_time", EpTime(player) }, { "ep_time_max", EpTimeMax(player) },
		};
	}

	// the items that give arena stamina back (GlobalDefine.ItemType: PotEp all of it, EpRecover5 five points)
	public const int PotEp = 4;
	public const int EpRecover5 = 401;

	// The arena stamina given back when none is left for a match (the formation's recovery window):
	// type 0 for one cp (the free cp first), type 1 for one of the item `id`; cnt is what is left of it.
	private static Dictionary<string, object> RecoverEpBy(Player player, int type, int id, Players players)
	{
		int gives = type == 0 || id == PotEp ? EpMax : id == EpRecover5 ? 5 : 0;
		if ((type != 0 && type != 1) || gives == 0)
		{
			return GameCalls.Error("no such recovery");
		}
		int left;
		if (type == 0)
		{
			if (player.cp_free + player.cp_buy <= 0)
			{
				return GameCalls.Error("no cp left");
			}
			if (player.cp_free > 0)
			{
				player.cp_free--;
			}
			else
			{
				player.cp_buy--;
			}
			left = player.cp_free + player.cp_buy;
		}
		else
		{
			left = Items.Count(player, id);
			if (left <= 0)
			{
				return GameCalls.Error("no item left");
			}
			player.items[id] = --left;
		}
		player.arena_ep = Math.Min(EpMax, EpNow(player) + gives);
		players.Save();
		Dictionary<string, object> reply = GameCalls.Ok();
		reply["cnt"] = left;
		reply["stamina"] = Stamina(player);
		return reply;
	}

	// SSvArenaRivalParty: a rival's party as the rival tab's attack and battle show it (its defense party)
	private static Dictionary<string, object> RivalParty(Player rival)
	{
		ArenaParty party = Party(rival, DefenseParty);
		Dictionary<string, object> reply = PartyReply(rival, party);
		reply["leader"] = (int)(Leader(rival, party)?.uniq_id ?? 0);
		reply["posi"] = 0;
		reply["img"] = rival.captain_bid;
		reply.Remove("pt_no");
		return reply;
	}

	// a rival of the rival tab (ArenaMatchListRival): another player
	private static bool IsRival(Player player, Player rival)
	{
		return rival != null && rival.user_id != player.user_id;
	}

	// the rival tab's attack formation: the player's attack parties and the rival's party
	private static Dictionary<string, object> RivalPartyList(Player player, Player rival)
	{
		if (!IsRival(player, rival))
		{
			return GameCalls.Error("no such rival");
		}
		Dictionary<string, object> reply = GameCalls.Ok();
		reply["party_own"] = Parties(player, AttackParty).Select(p => (object)PartyReply(player, p)).ToArray();
		reply["party_rival"] = new object[] { RivalParty(rival) };
		return reply;
	}

	// a rival's battle starts: one point of arena stamina spent, the player's attack party `pt` and the
	// rival's party, and the rival's lines
	private static Dictionary<string, object> RivalPlay(Player player, int pt, Player rival, Players players)
	{
		if (!IsRival(player, rival))
		{
			return GameCalls.Error("no such rival");
		}
		if (EpNow(player) <= 0)
		{
			return GameCalls.Error("no arena stamina");
		}
		player.arena_ep--;
		player.arena_rival = rival.user_id;
		players.Save();
		Dictionary<string, object> reply = GameCalls.Ok();
		reply["party_own"] = new object[] { PartyReply(player, Parties(player, AttackParty).FirstOrDefault(p => p.pt_no == pt) ?? Party(player, AttackParty)) };
		reply["party_rival"] = new object[] { RivalParty(rival) };
		reply["drama"] = RivalDrama(rival);
		return reply;
	}

	// the rival's lines (SSvArenaDramaBaseData rows, by the rival's id): the script dramas/rival.txt,
	// which PVPStoryManager plays before the battle (timing 0) until the player has beaten that rival
	private static object[] RivalDrama(Player rival)
	{
		string story = File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "dramas", "rival.txt"));
		return new object[] { new Dictionary<string, object> { { "id", rival.user_id }, { "timing", 0 }, { "story", story } } };
	}

	// the medals and crystal fragments a rival's battle brings: a win more, a loss the loss's medals
	public const int RivalWinMedals = 30;
	public const int CrystalFragment = 36;

	// the end of the rival's battle started (rslt 1 win, 2 loss): medals, and a crystal fragment for a win
	private static Dictionary<string, object> RivalResult(Player player, Dictionary<string, string> form, Players players)
	{
		int rslt = GameCalls.Number(form, "rslt");
		if (player.arena_rival == 0 || GameCalls.Number(form, "team_id") != player.arena_rival || (rslt != 1 && rslt != 2))
		{
			return GameCalls.Error("no such rival battle");
		}
		int medals = rslt == 1 ? RivalWinMedals : LoseMedals;
		int fragments = rslt == 1 ? 1 : 0;
		player.arena_rival = 0;
		Items.AddItem(player, Items.ArenaMedal, medals);
		Items.AddItem(player, CrystalFragment, fragments);
		players.Save();
		Dictionary<string, object> reply = GameCalls.Ok();
		reply["medal"] = medals;
		reply["fragment"] = fragments;
		return reply;
	}

	// a match of the log played against the player that it has not avenged yet
	private static ArenaLog Avengeable(Player player, long logId)
	{
		return player.arena_log.FirstOrDefault(log => log.logid == logId && log.attacked == 1 && log.revenged == 0);
	}

	// a revenge starts on a match of the log (`id`): one point of arena stamina spent, the player's
	// attack party `pt` and the attacker's defense party (kept for the revenge's log); the battle's log
	// id is the avenged match's
	private static Dictionary<string, object> RevengePlay(Player player, int pt, long logId, Players players)
	{
		ArenaLog log = Avengeable(player, logId);
		Player other = log != null ? players.ByUserId(log.user_id) : null;
		if (other == null)
		{
			return GameCalls.Error("no such match to avenge");
		}
		if (EpNow(player) <= 0)
		{
			return GameCalls.Error("no arena stamina");
		}
		player.arena_ep--;
		player.arena_match = log.logid;
		player.arena_match_parties = MatchParties(player, pt, other, DefenseParty);
		players.Save();
		Dictionary<string, object> reply = GameCalls.Ok();
		reply["log_id"] = log.logid;
		reply["party_own"] = new object[] { PartyReply(player, player.arena_match_parties[0]) };
		reply["party_tgt"] = new object[] { PartyReply(other, player.arena_match_parties[1]) };
		return reply;
	}

	// the end of a revenge: as a match's end (MatchResult, a new match in both logs), and the avenged
	// match is marked so
	private static Dictionary<string, object> RevengeResult(Player player, Dictionary<string, string> form, Players players)
	{
		ArenaLog log = player.arena_match != 0 && Id(form, "log_id") == player.arena_match ? Avengeable(player, player.arena_match) : null;
		Player other = log != null ? players.ByUserId(log.user_id) : null;
		int rslt = GameCalls.Number(form, "rslt");
		if (other == null || GameCalls.Number(form, "user_id") != other.user_id || (rslt != 1 && rslt != 2))
		{
			return GameCalls.Error("no such revenge");
		}
		log.revenged = 1;
		player.arena_match = GameCalls.Now() * 1000 + player.user_id;
		form["log_id"] = player.arena_match.ToString();
		Dictionary<string, object> reply = MatchResult(player, form, other, players);
		reply.Remove("is_rookie");
		reply.Remove("rookie_reward");
		return reply;
	}

	// The rookie tournament (basedata.json: the arena_rookie row's number of wins and term in days, the
	// arena_rookie_reward rows reached at their win_border wins): a player is a rookie from its first
	// arena visit (arena_rookie_at) until it has won the tournament's number of matches or its term is
	// over, whichever comes first. A rookie's win brings no points; the arena top tells the end once.
	private static int RookieWins()
	{
		return BaseData.Table("arena_rookie").Select(row => BaseData.Int(row, "wins")).FirstOrDefault();
	}

	private static long RookieEndTime(Player player)
	{
		return player.arena_rookie_at + BaseData.Table("arena_rookie").Select(row => BaseData.Int(row, "days")).FirstOrDefault() * 86400L;
	}

	// how the player's tournament ended (ArenaDef.ROOKIE_END_STATE_*): 0 not (or not started), 1 its
	// wins reached, 2 its term over
	private static int RookieEnd(Player player)
	{
		if (player.arena_rookie_at == 0)
		{
			return 0;
		}
		return player.arena_rookie_wins >= RookieWins() ? 1 : GameCalls.Now() >= RookieEndTime(player) ? 2 : 0;
	}

	public static bool Rookie(Player player)
	{
		return player.arena_rookie_at != 0 && RookieEnd(player) == 0;
	}

	// SSvArenaRookieRewardList: a reward row with the player's wins
	private static Dictionary<string, object> RookieReward(Player player, System.Text.Json.JsonElement row)
	{
		return new Dictionary<string, object>
		{
			{ "win_border", BaseData.Int(row, "win_border") },
			{ "win_num", player.arena_rookie_wins },
			{ "msg", row.GetProperty("msg").GetString() },
			{ "pp_list", row.GetProperty("pp_list") },
		};
	}

	// the top's rookie part: the first visit starts the tournament; a rookie gets the wins and the
	// seconds left and its next reward; once it is over, its end (rookie_end) is told on one visit
	private static void RookieTop(Player player, Dictionary<string, object> reply, Players players)
	{
		if (player.arena_rookie_at == 0)
		{
			player.arena_rookie_at = GameCalls.Now();
			players.Save();
		}
		int end = RookieEnd(player);
		reply["is_rookie"] = end == 0 ? 1 : 0;
		if (end == 0)
		{
			reply["rookie_end_win"] = RookieWins() - player.arena_rookie_wins;
			reply["rookie_end_tm"] = RookieEndTime(player) - GameCalls.Now();
			reply["rookie_reward"] = BaseData.Table("arena_rookie_reward").Where(row => BaseData.Int(row, "win_border") > player.arena_rookie_wins).Take(1).Select(row => (object)RookieReward(player, row)).ToArray();
		}
		else if (player.arena_rookie_told == 0)
		{
			reply["rookie_end"] = end;
			player.arena_rookie_told = 1;
			players.Save();
		}
	}

	// a rookie's won match: one more win, and the rewards of the rows that win reaches, given
	private static object[] RookieWin(Player player)
	{
		player.arena_rookie_wins++;
		List<System.Text.Json.JsonElement> reached = BaseData.Table("arena_rookie_reward").Where(row => BaseData.Int(row, "win_border") == player.arena_rookie_wins).ToList();
		foreach (System.Text.Json.JsonElement prize in reached.SelectMany(row => row.GetProperty("pp_list").EnumerateArray()))
		{
			QuestBattle.Give(player, BaseData.Int(prize, "prize_type"), BaseData.Int(prize, "prize_id"), BaseData.Int(prize, "prize_num"));
		}
		return reached.Select(row => (object)RookieReward(player, row)).ToArray();
	}

	// the ranking window's rookie rewards (GameArenaRookieRewardInfoResponse): every reward row
	private static Dictionary<string, object> RookieRewardInfo(Player player)
	{
		Dictionary<string, object> reply = GameCalls.Ok();
		reply["list"] = BaseData.Table("arena_rookie_reward").Select(row => (object)RookieReward(player, row)).ToArray();
		return reply;
	}
}
