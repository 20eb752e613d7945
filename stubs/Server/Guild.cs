// The game server's stand-in: the GUILD group's calls (guild intro, create, search, join requests,
// the guild menu and its profile). The guilds are kept beside the players (Players.Guilds, saved in
// the same file); a player's guild is its guild_id (0: none).
using System;
using System.Collections.Generic;
using System.Linq;

// One guild: its profile, its members (user id -> authority, GuildDef: 1 master, 2 sub master,
// 3 member), the players who asked to join and those who follow it.
public class Guild
{
	public int id { get; set; }
	public string name { get; set; }
	public int title { get; set; }
	public int condition { get; set; }
	public int policy { get; set; }
	public int approve { get; set; }
	public int c_limit { get; set; }
	public string comment { get; set; }
	public int point { get; set; }
	public int total_point { get; set; }
	public long create_ts { get; set; }
	public Dictionary<int, int> members { get; set; } = new Dictionary<int, int>();
	public Dictionary<int, long> join_ts { get; set; } = new Dictionary<int, long>();
	public Dictionary<int, long> requests { get; set; } = new Dictionary<int, long>();
	public List<int> followers { get; set; } = new List<int>();
	// the grade each member last saw on its guild's top (Guild.do)
	public Dictionary<int, int> seen_grade { get; set; } = new Dictionary<int, int>();
}

public static class Guilds
{
	public const int Master = 1;
	public const int SubMaster = 2;
	public const int Member = 3;
	// the guild battle's defense party kind (SectionArena.Corps.EDIT_DEFENSE)
	public const int GuildDefenseParty = 4;
	// the rank conditions a guild may set (GuildDef.GUILD_PROFILE_RANK_CONDITION_*)
	private static readonly int[] Conditions = { 0, 30, 60, 90, 120 };

	public static Dictionary<string, object> Call(string call, Player player, Dictionary<string, string> form, Players players)
	{
		switch (call)
		{
		case "game/GuildGet.do":
			return Get(player, players);
		case "game/GuildSearch.do":
			return ConditionList(GameCalls.Ok());
		case "game/GuildCreate.do":
			return Create(player, form, players);
		case "game/Guild.do":
			return Top(player, GameCalls.Number(form, "guild_id"), players);
		case "game/GuildSearchResult.do":
			return SearchResult(player, form, players);
		case "game/GuildJoinRequest.do":
			return JoinRequest(player, GameCalls.Number(form, "guild_id"), players);
		case "game/GuildGetJoinRequestList.do":
			return RequestList(player, players);
		case "game/GuildJoinRequestAccept.do":
			return Answer(player, GameCalls.Number(form, "user_id"), true, players);
		case "game/GuildJoinRequestReject.do":
			return Answer(player, GameCalls.Number(form, "user_id"), false, players);
		case "game/GuildGetMemberProfileList.do":
			return MemberList(player, players);
		case "game/GuildSetProfile.do":
			return SetProfile(player, form, players);
		case "game/GuildLeave.do":
			return Leave(player, players);
		case "game/GuildArenaMatchList.do":
			return ArenaMatchList(player, GameCalls.Number(form, "guild_id"), players);
		case "game/GuildArenaLog.do":
			return ArenaLog(player, players);
		case "game/GuildFollow.do":
			return Follow(player, GameCalls.Number(form, "guild_id"), true, players);
		case "game/GuildUnfollow.do":
			return Follow(player, GameCalls.Number(form, "guild_id"), false, players);
		case "game/GuildChangeAuthority.do":
			return ChangeAuthority(player, players.ByUserId(GameCalls.Number(form, "user_id")), GameCalls.Number(form, "authority"), players);
		case "game/GuildFired.do":
			return Fire(player, players.ByUserId(GameCalls.Number(form, "user_id")), players);
		case "game/GuildArenaPartyList.do":
			return ArenaPartyList(player, GameCalls.Number(form, "type"), players.ByUserId(GameCalls.Number(form, "user_id")));
		case "game/GuildArenaMatchPlay.do":
			return ArenaMatchPlay(player, GameCalls.Number(form, "pt"), players.ByUserId(GameCalls.Number(form, "user_id")), players);
		case "game/GuildFollowList.do":
			return FollowList(player, players);
		case "game/GuildArenaMatchResult.do":
			return ArenaMatchResult(player, form, players.ByUserId(GameCalls.Number(form, "user_id")), players);
		case "game/GuildArenaDetailLog.do":
		{
			long logId = PvP.Id(form, "log_id");
			return PvP.DetailReply(player, player.guild_log.FirstOrDefault(l => l.logid == logId), players);
		}
		}
		return null;
	}

	private static Dictionary<string, object> ConditionList(Dictionary<string, object> reply)
	{
		reply["condition_list"] = Conditions;
		return reply;
	}

	public static Guild Of(Player player, Players players)
	{
		return player.guild_id == 0 ? null : players.Guilds.FirstOrDefault(g => g.id == player.guild_id);
	}

	// The guild's grade: the highest row of the guild_grade table whose points the guild has reached.
	private static int Grade(Guild guild)
	{
		int grade = 1;
		foreach (System.Text.Json.JsonElement row in BaseData.Table("guild_grade"))
		{
			if (guild.total_point >= row.GetProperty("rankup_point").GetInt32())
			{
				grade = Math.Max(grade, row.GetProperty("rank").GetInt32());
			}
		}
		return grade;
	}

	private static int MaxMembers(Guild guild)
	{
		int grade = Grade(guild);
		System.Text.Json.JsonElement row = BaseData.Table("guild_grade").FirstOrDefault(r => r.GetProperty("rank").GetInt32() == grade);
		return row.ValueKind == System.Text.Json.JsonValueKind.Object ? row.GetProperty("max_member_num").GetInt32() : 10;
	}

	private static Dictionary<string, object> Get(Player player, Players players)
	{
		Guild guild = Of(player, players);
		Dictionary<string, object> reply = ConditionList(GameCalls.Ok());
		reply["guild_id"] = guild == null ? 0 : guild.id;
		return reply;
	}

	private static Dictionary<string, object> Create(Player player, Dictionary<string, string> form, Players players)
	{
		string name = GameCalls.Field(form, "name") ?? string.Empty;
		if (name.Trim().Length == 0)
		{
			return GameCalls.Refusal("Enter the guild's name.");
		}
		if (player.guild_id != 0)
		{
			return GameCalls.Refusal("You are already in a guild.");
		}
		if (players.Guilds.Any(g => string.Equals(g.name, name, StringComparison.OrdinalIgnoreCase)))
		{
			return GameCalls.Refusal("A guild of that name already exists.");
		}
		Guild guild = new Guild
		{
			id = players.Guilds.Count == 0 ? 1 : players.Guilds.Max(g => g.id) + 1,
			name = name,
			title = GameCalls.Number(form, "title"),
			condition = GameCalls.Number(form, "condition"),
			policy = GameCalls.Number(form, "policy"),
			approve = GameCalls.Number(form, "approve"),
			c_limit = GameCalls.Number(form, "chat_limit"),
			comment = GameCalls.Field(form, "comment") ?? string.Empty,
			create_ts = GameCalls.Now(),
		};
		guild.members[player.user_id] = Master;
		guild.join_ts[player.user_id] = guild.create_ts;
		players.Guilds.Add(guild);
		player.guild_id = guild.id;
		players.Save();
		return GameCalls.Ok();
	}

	// SSvGuildMemberProfileList: a member with its rank, authority and the leader unit of its main
	// party; what the viewer may do to it (en_leave 1: leave itself, 2: expel it; change its
	// authority as the master or a sub master).
	private static Dictionary<string, object> MemberRow(Player member, Guild guild, Player viewer)
	{
		int authority = guild.members[member.user_id];
		int mine;
		guild.members.TryGetValue(viewer.user_id, out mine);
		Dictionary<string, object> row = new Dictionary<string, object>
		{
			{ "user_id", member.user_id },
			{ "name", member.name },
			{ "rank", member.rank },
			{ "authority", authority },
			{ "lasttime", member.last_play },
			{ "join_ts", guild.join_ts.ContainsKey(member.user_id) ? guild.join_ts[member.user_id] : guild.create_ts },
			{ "comment", string.Empty },
			{ "en_leave", member.user_id == viewer.user_id ? (authority != Master ? 1 : 0) : (Outranks(mine, authority) ? 2 : 0) },
			{ "en_auth", member.user_id != viewer.user_id && (mine == Master || mine == SubMaster) && authority != Master ? 1 : 0 },
			{ "en_prf_edit", member.user_id == viewer.user_id ? 1 : 0 },
		};
		Leader(member, row);
		return row;
	}

	// the leader unit of a player's main party (the card at its first position)
	private static void Leader(Player member, Dictionary<string, object> row)
	{
		OwnedParty party = member.parties == null ? null : member.parties.FirstOrDefault(p => p.id == member.main_party);
		OwnedCard leader = party == null || party.units.Length == 0 ? null : member.cards.FirstOrDefault(c => c.uniq_id == party.units[0]);
		if (leader != null)
		{
			Dictionary<string, object> card = Units.Card(member, leader);
			row["m_bid"] = card["bid"];
			row["m_uid"] = card["uniq_id"];
			row["m_lv"] = card["lv"];
			row["m_total"] = card["total"];
			row["m_lb"] = card["limit"];
			row["p_chip_bid"] = card["p_chip_bid"];
			row["i_bid"] = card["bid"];
		}
	}

	private static object[] Members(Guild guild, Player viewer, Players players)
	{
		return guild.members.OrderBy(m => m.Value).ThenBy(m => m.Key)
			.Select(m => players.ByUserId(m.Key)).Where(p => p != null)
			.Select(p => (object)MemberRow(p, guild, viewer)).ToArray();
	}

	// SSvGuildJoinRequstList: the players who asked to join, for the master and sub masters.
	private static object[] Requests(Guild guild, Player viewer, Players players)
	{
		int mine;
		guild.members.TryGetValue(viewer.user_id, out mine);
		bool may = mine == Master || mine == SubMaster;
		return guild.requests.OrderBy(r => r.Value).Select(r => players.ByUserId(r.Key)).Where(p => p != null).Select(p =>
		{
			Dictionary<string, object> row = new Dictionary<string, object>
			{
				{ "user_id", p.user_id },
				{ "name", p.name },
				{ "rank", p.rank },
				{ "lasttime", guild.requests[p.user_id] },
				{ "comment", string.Empty },
				{ "en_accept", may ? 1 : 0 },
				{ "en_reject", may ? 1 : 0 },
			};
			Leader(p, row);
			return (object)row;
		}).ToArray();
	}

	private static object[] GradeList()
	{
		return BaseData.Table("guild_grade").Select(r => (object)new Dictionary<string, object>
		{
			{ "rank", r.GetProperty("rank").GetInt32() },
			{ "open_point", r.GetProperty("rankup_point").GetInt32() },
		}).ToArray();
	}

	// game/Guild.do: the guild of the id asked (0: the player's own).
	private static Dictionary<string, object> Top(Player player, int guildId, Players players)
	{
		Guild guild = guildId == 0 ? Of(player, players) : players.Guilds.FirstOrDefault(g => g.id == guildId);
		if (guild == null)
		{
			return GameCalls.Refusal("The guild does not exist.");
		}
		int mine;
		bool member = guild.members.TryGetValue(player.user_id, out mine);
		Player master = players.ByUserId(guild.members.First(m => m.Value == Master).Key);
		Dictionary<string, object> reply = GameCalls.Ok();
		reply["is_myguild"] = member ? 1 : 0;
		reply["guild_id"] = guild.id;
		reply["name"] = guild.name;
		reply["master_name"] = master == null ? string.Empty : master.name;
		reply["mem_num"] = guild.members.Count;
		reply["max_mem_num"] = MaxMembers(guild);
		reply["grade"] = Grade(guild);
		// the grade-up window when the guild's grade has risen since the member last saw it
		int seen;
		reply["is_grade_lvup"] = member && guild.seen_grade.TryGetValue(player.user_id, out seen) && Grade(guild) > seen ? 1 : 0;
		if (member && (!guild.seen_grade.TryGetValue(player.user_id, out seen) || seen != Grade(guild)))
		{
			guild.seen_grade[player.user_id] = Grade(guild);
			players.Save();
		}
		reply["title"] = guild.title;
		reply["condition"] = guild.condition;
		reply["policy"] = guild.policy;
		reply["approve"] = guild.approve;
		reply["c_limit"] = guild.c_limit;
		reply["authority"] = member ? mine : 0;
		reply["comment"] = guild.comment;
		reply["mem_list"] = Members(guild, player, players);
		reply["req_list"] = member ? Requests(guild, player, players) : new object[0];
		reply["is_flw"] = guild.followers.Contains(player.user_id) ? 1 : 0;
		reply["flwr_num"] = guild.followers.Count;
		reply["en_join_req"] = !member && player.guild_id == 0 && !guild.requests.ContainsKey(player.user_id) ? 1 : 0;
		reply["en_flw"] = member ? 0 : guild.followers.Contains(player.user_id) ? 2 : 1;
		reply["en_sch"] = member ? 1 : 0;
		reply["en_prf_edit"] = mine == Master || mine == SubMaster ? 1 : 0;
		reply["en_mem_list"] = 1;
		reply["en_req_list"] = mine == Master || mine == SubMaster ? 1 : 0;
		reply["en_cam_list"] = member ? 1 : 0;
		reply["flw_gid_list"] = players.Guilds.Where(g => g.followers.Contains(player.user_id)).Select(g => g.id).ToArray();
		reply["point"] = guild.point;
		reply["total_point"] = guild.total_point;
		reply["grade_list"] = GradeList();
		reply["create_ts"] = guild.create_ts;
		reply["en_guild_arena"] = member ? 1 : 0;
		return reply;
	}

	// SSvGuildList: a guild as the search shows it.
	private static Dictionary<string, object> ListRow(Guild guild, Player viewer, Players players)
	{
		long last = guild.members.Keys.Select(id => players.ByUserId(id)).Where(p => p != null).Select(p => p.last_play).DefaultIfEmpty(guild.create_ts).Max();
		return new Dictionary<string, object>
		{
			{ "guild_id", guild.id },
			{ "name", guild.name },
			{ "mem_num", guild.members.Count },
			{ "max_mem_num", MaxMembers(guild) },
			{ "grade", Grade(guild) },
			{ "point", guild.point },
			{ "title", guild.title },
			{ "condition", guild.condition },
			{ "policy", guild.policy },
			{ "approve", guild.approve },
			{ "c_limit", guild.c_limit },
			{ "lasttime", last },
			{ "comment", guild.comment },
			{ "flwr_num", guild.followers.Count },
			{ "en_join_req", viewer.guild_id == 0 && !guild.requests.ContainsKey(viewer.user_id) && guild.members.Count < MaxMembers(guild) ? 1 : 0 },
			{ "en_flw", guild.members.ContainsKey(viewer.user_id) ? 0 : guild.followers.Contains(viewer.user_id) ? 2 : 1 },
			{ "is_active", 1 },
			{ "create_ts", guild.create_ts },
		};
	}

	// The search by the game's conditions: a part of the name, the title (0 any), the rank condition,
	// policy, approval and chat limit (-1 any); rec_sch 1 gives the guilds the player's rank may join.
	private static Dictionary<string, object> SearchResult(Player player, Dictionary<string, string> form, Players players)
	{
		string name = GameCalls.Field(form, "name") ?? string.Empty;
		int title = GameCalls.Number(form, "title");
		int condition = GameCalls.Number(form, "condition");
		int policy = GameCalls.Number(form, "policy");
		int approve = GameCalls.Number(form, "approve");
		int chatLimit = GameCalls.Number(form, "chat_limit");
		int start = GameCalls.Number(form, "start");
		int end = GameCalls.Number(form, "end");
		bool recommended = GameCalls.Number(form, "rec_sch") == 1;
		IEnumerable<Guild> found = players.Guilds.Where(g => !g.members.ContainsKey(player.user_id));
		if (recommended)
		{
			found = found.Where(g => g.condition <= player.rank);
		}
		else
		{
			found = found.Where(g => (name.Length == 0 || g.name.IndexOf(name, StringComparison.OrdinalIgnoreCase) >= 0)
				&& (title <= 0 || g.title == title)
				&& (condition <= 0 || g.condition == condition)
				&& (policy < 0 || g.policy == policy)
				&& (approve < 0 || g.approve == approve)
				&& (chatLimit < 0 || g.c_limit == chatLimit));
		}
		Dictionary<string, object> reply = GameCalls.Ok();
		reply["guild_list"] = found.OrderBy(g => g.id).Skip(Math.Max(start, 0)).Take(end > start ? end - start : 50)
			.Select(g => (object)ListRow(g, player, players)).ToArray();
		return reply;
	}

	// Asking to join: a guild that approves by itself takes the player at once (is_join 1); the
	// other kind keeps the request for its master.
	private static Dictionary<string, object> JoinRequest(Player player, int guildId, Players players)
	{
		Guild guild = players.Guilds.FirstOrDefault(g => g.id == guildId);
		if (guild == null)
		{
			return GameCalls.Refusal("The guild does not exist.");
		}
		if (player.guild_id != 0)
		{
			return GameCalls.Refusal("You are already in a guild.");
		}
		if (player.rank < guild.condition)
		{
			return GameCalls.Refusal("Your rank does not meet the guild's condition.");
		}
		if (guild.members.Count >= MaxMembers(guild))
		{
			return GameCalls.Refusal("The guild is full.");
		}
		Dictionary<string, object> reply = GameCalls.Ok();
		if (guild.approve == 1)
		{
			Join(player, guild, players);
			reply["is_join"] = 1;
		}
		else
		{
			guild.requests[player.user_id] = GameCalls.Now();
			reply["is_join"] = 0;
		}
		players.Save();
		return reply;
	}

	private static void Join(Player player, Guild guild, Players players)
	{
		guild.members[player.user_id] = Member;
		guild.join_ts[player.user_id] = GameCalls.Now();
		player.guild_id = guild.id;
		foreach (Guild other in players.Guilds)
		{
			other.requests.Remove(player.user_id);
		}
	}

	private static Dictionary<string, object> RequestList(Player player, Players players)
	{
		Guild guild = Of(player, players);
		Dictionary<string, object> reply = GameCalls.Ok();
		reply["req_list"] = guild == null ? new object[0] : Requests(guild, player, players);
		return reply;
	}

	// The master (or a sub master) accepts or refuses a request; the reply gives the lists after it.
	private static Dictionary<string, object> Answer(Player player, int userId, bool accept, Players players)
	{
		Guild guild = Of(player, players);
		int mine = 0;
		if (guild == null || !guild.members.TryGetValue(player.user_id, out mine) || (mine != Master && mine != SubMaster))
		{
			return GameCalls.Refusal("Only the guild's master can answer requests.");
		}
		Player asker = players.ByUserId(userId);
		if (asker == null || !guild.requests.ContainsKey(userId))
		{
			return GameCalls.Refusal("The request is no longer there.");
		}
		guild.requests.Remove(userId);
		if (accept)
		{
			if (asker.guild_id != 0)
			{
				players.Save();
				return GameCalls.Refusal("The player has joined another guild.");
			}
			if (guild.members.Count >= MaxMembers(guild))
			{
				return GameCalls.Refusal("The guild is full.");
			}
			Join(asker, guild, players);
		}
		players.Save();
		Dictionary<string, object> reply = GameCalls.Ok();
		reply["mem_list"] = Members(guild, player, players);
		reply["req_list"] = Requests(guild, player, players);
		return reply;
	}

	private static Dictionary<string, object> MemberList(Player player, Players players)
	{
		Guild guild = Of(player, players);
		Dictionary<string, object> reply = GameCalls.Ok();
		reply["mem_list"] = guild == null ? new object[0] : Members(guild, player, players);
		return reply;
	}

	// The profile edit (the name stays; the game sends it empty).
	private static Dictionary<string, object> SetProfile(Player player, Dictionary<string, string> form, Players players)
	{
		Guild guild = Of(player, players);
		int mine = 0;
		if (guild == null || !guild.members.TryGetValue(player.user_id, out mine) || (mine != Master && mine != SubMaster))
		{
			return GameCalls.Refusal("Only the guild's master can edit its profile.");
		}
		string name = GameCalls.Field(form, "name") ?? string.Empty;
		if (name.Length > 0)
		{
			guild.name = name;
		}
		guild.title = GameCalls.Number(form, "title");
		guild.condition = GameCalls.Number(form, "condition");
		guild.policy = GameCalls.Number(form, "policy");
		guild.approve = GameCalls.Number(form, "approve");
		guild.c_limit = GameCalls.Number(form, "chat_limit");
		guild.comment = GameCalls.Field(form, "comment") ?? string.Empty;
		players.Save();
		return GameCalls.Ok();
	}

	// Leaving: the master cannot leave while others remain; the last member's leaving ends the guild.
	private static Dictionary<string, object> Leave(Player player, Players players)
	{
		Guild guild = Of(player, players);
		if (guild == null)
		{
			return GameCalls.Refusal("You are not in a guild.");
		}
		if (guild.members[player.user_id] == Master && guild.members.Count > 1)
		{
			return GameCalls.Refusal("The master cannot leave while the guild has members.");
		}
		guild.members.Remove(player.user_id);
		guild.join_ts.Remove(player.user_id);
		player.guild_id = 0;
		if (guild.members.Count == 0)
		{
			players.Guilds.Remove(guild);
		}
		players.Save();
		return GameCalls.Ok();
	}

	// The guild battle's opponents (SSvGuildArenaMatchData): the other members of the guild asked
	// (0: the player's own), with the leader unit of the guild defense party each fights with (the
	// leader its formation sends, PvP.Leader).
	private static Dictionary<string, object> ArenaMatchList(Player player, int guildId, Players players)
	{
		Guild guild = guildId == 0 ? Of(player, players) : players.Guilds.FirstOrDefault(g => g.id == guildId);
		Dictionary<string, object> reply = GameCalls.Ok();
		reply["list"] = guild == null ? new object[0] : guild.members.Where(m => m.Key != player.user_id).OrderBy(m => m.Key)
			.Select(m => players.ByUserId(m.Key)).Where(p => p != null).Select(p =>
			{
				Dictionary<string, object> row = new Dictionary<string, object>
				{
					{ "user_id", p.user_id },
					{ "rank", p.rank },
					{ "name", p.name },
					{ "comment", string.Empty },
					{ "authority", guild.members[p.user_id] },
					{ "lasttime", p.last_play },
					{ "stamina", p.st },
				};
				OwnedCard leader = PvP.Leader(p, PvP.Party(p, GuildDefenseParty));
				row["leader_bid"] = leader?.bid ?? 0;
				row["lb"] = leader?.limit ?? 0;
				row["pc_bid"] = Units.ChipBid(p, leader);
				return (object)row;
			}).ToArray();
		return reply;
	}

	// The guild battles the player fought or that were fought against it, the latest first.
	private static Dictionary<string, object> ArenaLog(Player player, Players players)
	{
		Dictionary<string, object> reply = GameCalls.Ok();
		reply["list"] = PvP.LogRows(player.guild_log, players);
		return reply;
	}

	// The guild battle's formation (GameGuildArenaPartyListResponse): type 1 (attack) the player's
	// attack parties and the opponent's guild defense party, type 4 (EDIT_DEFENSE) the player's guild
	// defense parties; both are saved by the arena party call (ArenaPartySet.do, posted type 1 or 4).
	private static Dictionary<string, object> ArenaPartyList(Player player, int type, Player other)
	{
		Dictionary<string, object> reply = GameCalls.Ok();
		reply["party_own"] = PvP.Parties(player, type == GuildDefenseParty ? GuildDefenseParty : PvP.AttackParty).Select(p => (object)PvP.PartyReply(player, p)).ToArray();
		if (other != null && other.user_id != player.user_id)
		{
			reply["party_tgt"] = new object[] { PvP.PartyReply(other, PvP.Party(other, GuildDefenseParty)) };
		}
		return reply;
	}

	// A guild battle starts against a member of the player's guild: the battle's log id, the
	// player's attack party `pt` and the opponent's guild defense party (kept for the battle's log).
	private static Dictionary<string, object> ArenaMatchPlay(Player player, int pt, Player other, Players players)
	{
		if (other == null || other.user_id == player.user_id || player.guild_id == 0 || other.guild_id != player.guild_id)
		{
			return GameCalls.Refusal("The opponent is not a member of your guild.");
		}
		player.guild_match = GameCalls.Now() * 1000 + player.user_id;
		player.guild_match_parties = PvP.MatchParties(player, pt, other, GuildDefenseParty);
		players.Save();
		Dictionary<string, object> reply = GameCalls.Ok();
		reply["log_id"] = player.guild_match;
		reply["party_own"] = new object[] { PvP.PartyReply(player, player.guild_match_parties[0]) };
		reply["party_tgt"] = new object[] { PvP.PartyReply(other, player.guild_match_parties[1]) };
		return reply;
	}

	// whether a member of authority `mine` may expel or demote one of authority `other`: the master
	// anyone, a sub master the members
	private static bool Outranks(int mine, int other)
	{
		return (mine == Master && other != Master) || (mine == SubMaster && other == Member);
	}

	// Following (or no longer following) another guild: the guild keeps its followers.
	private static Dictionary<string, object> Follow(Player player, int guildId, bool follow, Players players)
	{
		Guild guild = players.Guilds.FirstOrDefault(g => g.id == guildId);
		if (guild == null)
		{
			return GameCalls.Refusal("The guild does not exist.");
		}
		if (follow && guild.members.ContainsKey(player.user_id))
		{
			return GameCalls.Refusal("You cannot follow your own guild.");
		}
		guild.followers.Remove(player.user_id);
		if (follow)
		{
			guild.followers.Add(player.user_id);
		}
		players.Save();
		return GameCalls.Ok();
	}

	// The master or a sub master changes another member's authority; the master handing over the
	// guild takes the new master's former authority. The reply gives the members after it.
	private static Dictionary<string, object> ChangeAuthority(Player player, Player target, int authority, Players players)
	{
		Guild guild = Of(player, players);
		int mine = 0;
		int theirs = 0;
		if (guild == null || target == null || target.user_id == player.user_id || !guild.members.TryGetValue(target.user_id, out theirs)
			|| !guild.members.TryGetValue(player.user_id, out mine) || (mine != Master && mine != SubMaster) || theirs == Master)
		{
			return GameCalls.Refusal("You cannot change this member's authority.");
		}
		if (authority == Master)
		{
			if (mine != Master)
			{
				return GameCalls.Refusal("Only the master can hand over the guild.");
			}
			guild.members[player.user_id] = theirs;
		}
		else if (authority != SubMaster && authority != Member)
		{
			return GameCalls.Refusal("No such authority.");
		}
		guild.members[target.user_id] = authority;
		players.Save();
		Dictionary<string, object> reply = GameCalls.Ok();
		reply["mem_list"] = Members(guild, player, players);
		return reply;
	}

	// The master (or a sub master, a member) expels a member: it leaves the guild.
	private static Dictionary<string, object> Fire(Player player, Player target, Players players)
	{
		Guild guild = Of(player, players);
		int mine = 0;
		int theirs = 0;
		if (guild == null || target == null || target.user_id == player.user_id || !guild.members.TryGetValue(target.user_id, out theirs)
			|| !guild.members.TryGetValue(player.user_id, out mine) || !Outranks(mine, theirs))
		{
			return GameCalls.Refusal("You cannot expel this member.");
		}
		guild.members.Remove(target.user_id);
		guild.join_ts.Remove(target.user_id);
		target.guild_id = 0;
		players.Save();
		Dictionary<string, object> reply = GameCalls.Ok();
		reply["mem_list"] = Members(guild, player, players);
		return reply;
	}

	// the guilds a player may follow at most (GuildDef.GUILD_FOLLOW_MAX_INDEX)
	public const int FollowMax = 10;

	// The guilds the player follows (the friend list's guild tab), as the search shows them.
	private static Dictionary<string, object> FollowList(Player player, Players players)
	{
		List<Guild> followed = players.Guilds.Where(g => g.followers.Contains(player.user_id)).ToList();
		Dictionary<string, object> reply = GameCalls.Ok();
		reply["guild_list"] = followed.Select(g => (object)ListRow(g, player, players)).ToArray();
		reply["flw_num"] = followed.Count;
		reply["max_flw_num"] = FollowMax;
		return reply;
	}

	// The end of the guild battle the player started (rslt 1 win, 2 loss): no points or medals, a log
	// of it for both members with the two parties and their defeats (the guild battle menu's log tab).
	private static Dictionary<string, object> ArenaMatchResult(Player player, Dictionary<string, string> form, Player other, Players players)
	{
		long logId = PvP.Id(form, "log_id");
		int rslt = GameCalls.Number(form, "rslt");
		if (other == null || player.guild_match == 0 || logId != player.guild_match || (rslt != 1 && rslt != 2))
		{
			return GameCalls.Refusal("No such guild battle.");
		}
		player.guild_match = 0;
		PvP.AddLogs(player.guild_log, other.guild_log, player, other, player.guild_match_parties, form, logId, rslt, 0, 0);
		player.guild_match_parties = null;
		players.Save();
		return GameCalls.Ok();
	}
}
