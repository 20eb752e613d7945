// MULTI group: the multi lobby's rooms (seniki) and the ships (captains) a player takes in one.
// The stand-in holds two open rooms from the start (a boss out in the second); a player's automatic entry makes a new room.
// A room's members are the players whose saved multi_seniki is that room.
// The room's field (MultiField): the player's ship, the other members', the base, the enemies found; a search (MultiSearch)
// moves the ship, spends move points, finds treasure (gold and points) and enemies; points reaching a point reward add its item.
// The bosses out in room 2 are on its field (multi_boss_appear rows of basedata.json: a big one and a middle one): the damage
// of the members' battles with one lowers its hp, and its defeat ends it.
using System.Collections.Generic;
using System.Linq;
using System.Text.Json;

public static class Multi
{
	// the members a room takes (the lobby refuses a typed room at 20)
	public const int RoomLimit = 20;
	// the rooms the stand-in holds (rooms players have entered are added from the saved players)
	private static readonly SortedSet<long> Rooms = new SortedSet<long> { 1, 2 };
	// the rooms with a boss out (room 2): the lobby marks them and warns before entering one until the boss is defeated
	private static readonly HashSet<long> BossOut = new HashSet<long> { 2 };

	public static Dictionary<string, object> Call(string call, Player player, Dictionary<string, string> form, Players players)
	{
		switch (call)
		{
		case "game/MultiTop.do":
			{
				Dictionary<string, object> reply = GameCalls.Ok();
				reply["seniki"] = player.multi_seniki != 0 ? 1 : 0;
				reply["guild"] = player.guild_id != 0 ? 1 : 0;
				return reply;
			}
		case "game/MultiSenikiEntry.do":
			{
				Dictionary<string, object> reply = GameCalls.Ok();
				reply["seniki"] = AllRooms(players).Select(id => (object)Room(id, player, players)).ToList();
				return reply;
			}
		case "game/MultiSenikiGuildEntry.do":
			{
				// the rooms a member of the player's guild is in
				Dictionary<string, object> reply = GameCalls.Ok();
				reply["seniki"] = AllRooms(players)
					.Where(id => player.guild_id != 0 && Members(id, players).Any(p => p.guild_id == player.guild_id))
					.Select(id => (object)Room(id, player, players)).ToList();
				return reply;
			}
		case "game/MultiSenikiCaptain.do":
			{
				long id;
				long.TryParse(GameCalls.Field(form, "id"), out id);
				if (id == -1)
				{
					// automatic entry: a new room
					id = AllRooms(players).Max() + 1;
					Rooms.Add(id);
				}
				if (!AllRooms(players).Contains(id))
				{
					// a typed number that is no room: no room in the reply
					return GameCalls.Ok();
				}
				Dictionary<string, object> reply = GameCalls.Ok();
				reply["seniki"] = Room(id, player, players);
				reply["captain"] = Captains(player);
				return reply;
			}
		case "game/MultiMemberInfo.do":
			{
				// the room's members, as a friend list row shows a player
				long room;
				long.TryParse(GameCalls.Field(form, "id"), out room);
				Dictionary<string, object> reply = GameCalls.Ok();
				reply["m_num"] = RoomLimit;
				reply["list"] = Members(room, players).Select(p =>
				{
					Dictionary<string, object> row = Friends.Row(p, player);
					row["is_g_member"] = player.guild_id != 0 && p.guild_id == player.guild_id ? 1 : 0;
					return (object)row;
				}).ToList();
				return reply;
			}
		case "game/MultiSenikiEntryResult.do":
			{
				long room;
				int captain;
				long.TryParse(GameCalls.Field(form, "s_id"), out room);
				int.TryParse(GameCalls.Field(form, "c_id"), out captain);
				if (!AllRooms(players).Contains(room) || Members(room, players).Count() >= RoomLimit)
				{
					return GameCalls.Error("the room is full");
				}
				if (Traders.ShipLevel(player, captain) == 0)
				{
					return GameCalls.Error("no such ship");
				}
				player.multi_seniki = room;
				player.multi_captain = captain;
				// the ship starts at the room's base with full move points
				player.multi_x = Base[0];
				player.multi_y = Base[1];
				player.multi_mp = MpMax;
				player.multi_mp_at = GameCalls.Now();
				player.multi_pt = 0;
				player.multi_treasure.Clear();
				player.multi_enemies.Clear();
				player.multi_boss_attacks.Clear();
				player.multi_boss_assists.Clear();
				player.multi_boss_seen.Clear();
				player.multi_boss_done.Clear();
				// a boss the room has already defeated is not shown to a player entering after
				player.multi_boss_done.AddRange(Bosses.Where(b => BossOut.Contains(room) && BossHp(room, b, players) <= 0).Select(b => b[0]));
				players.Save();
				return GameCalls.Ok();
			}
		case "game/MultiField.do":
			{
				if (player.multi_seniki == 0)
				{
					return GameCalls.Refusal("not in a room");
				}
				Dictionary<string, object> reply = GameCalls.Ok();
				reply["interval"] = 10;
				reply["bg"] = 1;
				reply["x_cut1"] = 0f;
				reply["y_cut1"] = 0f;
				reply["x_cut2"] = 1f;
				reply["y_cut2"] = 1f;
				reply["x_size"] = SizeX;
				reply["y_size"] = SizeY;
				reply["cap"] = player.multi_captain;
				reply["x"] = player.multi_x;
				reply["y"] = player.multi_y;
				reply["icon_id"] = 0;
				reply["other"] = Members(player.multi_seniki, players).Where(p => p != player).Select(p => (object)new Dictionary<string, object>
				{
					{ "uid", p.user_id }, { "cap", p.multi_captain }, { "x", p.multi_x }, { "y", p.multi_y }, { "uname", p.name },
				}).ToList();
				reply["facility"] = new object[] { new Dictionary<string, object> { { "id", 1 }, { "x", Facility[0] }, { "y", Facility[1] }, { "img", 1 } } };
				// the field's event points: a glitter on each chip whose search finds something the player
				// has not found yet (type 1 treasure, 2 an enemy), which the find there takes away
				reply["event_point"] = Enumerable.Range(0, Treasure.Length).Where(i => !player.multi_treasure.Contains(i))
					.Select(i => (object)new Dictionary<string, object> { { "x", Treasure[i][0] }, { "y", Treasure[i][1] }, { "type", 1 } })
					.Concat(Enemies.Where(e => !player.multi_enemies.Contains(e[0]) && !player.multi_defeated.Contains(e[0]))
						.Select(e => (object)new Dictionary<string, object> { { "x", e[1] }, { "y", e[2] }, { "type", 2 } })).ToList();
				reply["enemy"] = Enemies.Where(e => player.multi_enemies.Contains(e[0])).Select(Enemy).ToList();
				reply["boss_point"] = new object[0];
				// the battles of the room's members that the player's unit helped, once
				if (player.multi_assisted_by.Count > 0)
				{
					reply["assist_result"] = new Dictionary<string, object>
					{
						{ "assist_user_list", player.multi_assisted_by.ToArray() }, { "assist_num", player.multi_assisted_by.Count },
						{ "assist_point", AssistPoints * player.multi_assisted_by.Count },
					};
					player.multi_assisted_by.Clear();
					players.Save();
				}
				// the room's bosses: each appearing (2) in the player's first field with it, then on the
				// field (3); defeated (4) once, with the player's part in it (boss_result) and its gold
				// given, then gone
				List<object> bosses = new List<object>();
				List<object> ends = new List<object>();
				foreach (long[] b in Bosses)
				{
					Dictionary<string, object> boss = Boss(player, b, players);
					if (boss == null)
					{
						continue;
					}
					bosses.Add(boss);
					if ((int)boss["status"] == 4)
					{
						ends.Add(BossResult(player, b));
						Items.AddItem(player, Items.Gold, (int)b[7]);
						player.multi_boss_done.Add(b[0]);
					}
					else if ((int)boss["status"] == 2)
					{
						player.multi_boss_seen.Add(b[0]);
					}
				}
				reply["boss"] = bosses;
				reply["boss_result"] = ends;
				if (bosses.Any(boss => (int)((Dictionary<string, object>)boss)["status"] != 3))
				{
					players.Save();
				}
				AddMp(reply, player);
				reply["mp_search"] = MpSearch;
				// too few move points open the recovery window (cp or mp potions, UserRecoverMp)
				reply["mp_pod_flg"] = 1;
				reply["pt_total_my"] = player.multi_pt;
				reply["pt_total_room"] = Members(player.multi_seniki, players).Sum(p => p.multi_pt);
				return reply;
			}
		case "game/MultiSearch.do":
			{
				// the ship moves to the chip and searches around it (the ship's search range): treasure
				// not found before brings points and its prize, enemies there are found
				int x = GameCalls.Number(form, "x");
				int y = GameCalls.Number(form, "y");
				if (player.multi_seniki == 0 || x < 0 || y < 0 || x >= SizeX || y >= SizeY)
				{
					return GameCalls.Refusal("no such chip");
				}
				int mp = Mp(player);
				if (mp < MpSearch)
				{
					return GameCalls.Refusal("not enough move points");
				}
				JsonElement ship = BaseData.Table("captain").First(r => r.GetProperty("id").GetInt32() == player.multi_captain);
				int range = ship.GetProperty("search_range").GetInt32();
				player.multi_mp = mp - MpSearch;
				player.multi_mp_at = GameCalls.Now();
				player.multi_x = x;
				player.multi_y = y;
				List<object> treasure = new List<object>();
				long pt = SearchPoints;
				for (int i = 0; i < Treasure.Length; i++)
				{
					if (Near(Treasure[i][0], Treasure[i][1], x, y, range) && !player.multi_treasure.Contains(i))
					{
						player.multi_treasure.Add(i);
						Items.AddItem(player, Items.Gold, Treasure[i][2]);
						pt += TreasurePoints;
						treasure.Add(new Dictionary<string, object>
						{
							{ "x", Treasure[i][0] }, { "y", Treasure[i][1] },
							{ "prize_list", new object[] { new Dictionary<string, object> { { "box_type", 1 }, { "plate_type", Items.PrizeItem }, { "prize", Prize(Items.Gold, Treasure[i][2]) } } } },
						});
					}
				}
				List<object> found = new List<object>();
				foreach (long[] e in Enemies)
				{
					if (Near((int)e[1], (int)e[2], x, y, range) && !player.multi_enemies.Contains(e[0]) && !player.multi_defeated.Contains(e[0]))
					{
						player.multi_enemies.Add(e[0]);
						found.Add(Enemy(e));
					}
				}
				Dictionary<string, object> reply = GameCalls.Ok();
				reply["enemy"] = found;
				reply["tresure"] = treasure;
				reply["point_result"] = AddPoints(player, pt, players);
				AddMp(reply, player);
				players.Save();
				return reply;
			}
		case "game/MultiBattleInfo.do":
		case "game/MultiBattlePartyList.do":
		case "game/MultiBattlePlay.do":
			{
				// a battle with an enemy the player has found: its situation (SSvMultiBattleSituation),
				// with the player's multi parties and the enemy's team for the formation, and at the
				// sortie (the move points for it there, spent by the battle's UserConsumeMp) the chosen party;
				// the launcher's formation asks the list with no enemy (uniq_id -1): the parties alone
				if (call == "game/MultiBattlePartyList.do" && GameCalls.Field(form, "uniq_id") == "-1")
				{
					Dictionary<string, object> own = GameCalls.Ok();
					own["party_own"] = PvP.Parties(player, MultiParty).Select(party => (object)Party(player, party)).ToArray();
					return own;
				}
				// a boss of the room (enemy_type 6 big, 5 middle, its id) is fought while it is out
				long[] e = Enemies.FirstOrDefault(r => r[0] == GameCalls.Number(form, "uniq_id") && player.multi_enemies.Contains(r[0]));
				long[] b = BossOf(form);
				Dictionary<string, object> boss = b != null ? Boss(player, b, players) : null;
				if (e == null && (boss == null || (int)boss["status"] == 4))
				{
					return GameCalls.Refusal("no such enemy");
				}
				Dictionary<string, object> reply = GameCalls.Ok();
				reply["situation"] = e != null ? Situation(e) : BossSituation(b, boss);
				if (call == "game/MultiBattleInfo.do")
				{
					return reply;
				}
				reply["enemy_wave"] = new object[] { e != null ? EnemyTeam(e) : BossTeam(b) };
				List<ArenaParty> parties = PvP.Parties(player, MultiParty);
				if (call == "game/MultiBattlePartyList.do")
				{
					reply["party_own"] = parties.Select(party => (object)Party(player, party)).ToArray();
					return reply;
				}
				if (Mp(player) < MpBattle)
				{
					return GameCalls.Refusal("not enough move points");
				}
				ArenaParty chosen = parties.FirstOrDefault(party => party.pt_no == GameCalls.Number(form, "party_id")) ?? parties[0];
				reply["party_own"] = new object[] { Party(player, chosen) };
				reply["assist"] = Assist(player, players);
				reply["drama"] = new object[0];
				return reply;
			}
		case "game/UserConsumeMp.do":
			{
				// the battle's start spends the move points of a battle with an enemy the player has found
				int mp = Mp(player);
				long[] b = BossOf(form);
				Dictionary<string, object> boss = b != null ? Boss(player, b, players) : null;
				if (!(Enemies.Any(r => r[0] == GameCalls.Number(form, "uniq_id") && player.multi_enemies.Contains(r[0])) || (boss != null && (int)boss["status"] != 4)) || mp < MpBattle)
				{
					return GameCalls.Refusal("no battle to spend move points on");
				}
				player.multi_mp = mp - MpBattle;
				player.multi_mp_at = GameCalls.Now();
				players.Save();
				return GameCalls.Ok();
			}
		case "game/MultiBattleResult.do":
			{
				// the end of a battle with a found enemy (rslt 1 won): a win defeats it (gone from the
				// field), brings points (BattlePoints a step of its image) and its prize (gold), added
				// to the player's with the point rewards they reach; a loss leaves it on the field
				if (BossOf(form) != null)
				{
					return BossBattleResult(player, BossOf(form), form, players);
				}
				long[] e = Enemies.FirstOrDefault(r => r[0] == GameCalls.Number(form, "uniq_id") && player.multi_enemies.Contains(r[0]));
				if (e == null)
				{
					return GameCalls.Refusal("no such enemy");
				}
				Assisted(player, form, players);
				bool won = GameCalls.Number(form, "rslt") == 1;
				Dictionary<string, object> reply = GameCalls.Ok();
				reply["enemy_type"] = GameCalls.Number(form, "enemy_type");
				reply["uniq_id"] = e[0];
				reply["is_destroy"] = won ? 1 : 0;
				reply["is_show_result"] = won ? 1 : 0;
				List<object> rewards = new List<object>();
				long pt = 0;
				if (won)
				{
					player.multi_enemies.Remove(e[0]);
					player.multi_defeated.Add(e[0]);
					pt = BattlePoints * e[3];
					Items.AddItem(player, Items.Gold, BattleGold * (int)e[3]);
					rewards.Add(new Dictionary<string, object> { { "box_type", 1 }, { "plate_type", Items.PrizeItem }, { "prize", Prize(Items.Gold, BattleGold * (int)e[3]) } });
				}
				reply["reward_list"] = rewards;
				reply["point_result"] = AddPoints(player, pt, players);
				players.Save();
				return reply;
			}
		case "game/MultiBattlePartySet.do":
			{
				// the formation's party: its units (u1..u5 at the places p1..p5, the leader's place
				// l_pos), guardian g1 and captain c1, over the multi party of that number
				long[] u = Enumerable.Range(1, 5).Select(i => Id(form, "u" + i)).ToArray();
				if (u.All(uid => uid == 0) || u.Any(uid => uid != 0 && !player.cards.Any(c => c.uniq_id == uid)))
				{
					return GameCalls.Error("no such unit");
				}
				int ptNo = GameCalls.Number(form, "pt_no");
				if (player.arena_parties.All(party => party.type != MultiParty))
				{
					player.arena_parties.AddRange(PvP.Parties(player, MultiParty));
				}
				player.arena_parties.RemoveAll(party => party.type == MultiParty && party.pt_no == ptNo);
				player.arena_parties.Add(new ArenaParty
				{
					type = MultiParty, pt_no = ptNo, g1 = Id(form, "g1"), u = u, l_pos = GameCalls.Number(form, "l_pos"), cap = Id(form, "c1"),
					p = Enumerable.Range(1, 5).Select(i => GameCalls.Number(form, "p" + i)).ToArray(),
				});
				players.Save();
				return GameCalls.Ok();
			}
		case "game/MultiPointRewardInfo.do":
			{
				Dictionary<string, object> reply = GameCalls.Ok();
				reply["pt_total"] = player.multi_pt;
				reply["reward_list"] = PointRewards.Select(r => (object)new Dictionary<string, object> { { "pt", r[0] }, { "prize", Prize(r[1], r[2]) } }).ToList();
				return reply;
			}
		case "game/MultiMember.do":
			{
				// the field's member list (id -1: every member of the player's room) or one member
				// whose ship was tapped (its user id), with that member's multi party
				int id = GameCalls.Number(form, "id");
				if (player.multi_seniki == 0)
				{
					return GameCalls.Refusal("not in a room");
				}
				List<Player> members = Members(player.multi_seniki, players).Where(p => id == -1 || p.user_id == id).OrderBy(p => p.user_id).ToList();
				Dictionary<string, object> reply = GameCalls.Ok();
				reply["m_num"] = RoomLimit;
				reply["list"] = members.Select(p =>
				{
					Dictionary<string, object> row = Friends.Row(p, player);
					row["is_g_member"] = player.guild_id != 0 && p.guild_id == player.guild_id ? 1 : 0;
					return (object)row;
				}).ToList();
				reply["party_list"] = id == -1 ? new List<object>() : members.Select(p => (object)SimpleParty(p)).ToList();
				return reply;
			}
		case "game/MultiSenikiInfo.do":
			{
				// the room option window: the player's room, the room's end (the day's end) and, as
				// r_cnt, the escapes from a room left to the player today
				if (player.multi_seniki == 0)
				{
					return GameCalls.Refusal("not in a room");
				}
				Dictionary<string, object> reply = GameCalls.Ok();
				Dictionary<string, object> room = Room(player.multi_seniki, player, players);
				room["r_cnt"] = EscapesLeft(player);
				reply["seniki"] = room;
				reply["end_tm"] = new System.DateTimeOffset(System.DateTime.UtcNow.Date.AddDays(1)).ToUnixTimeSeconds();
				return reply;
			}
		case "game/MultiSenikiEscape.do":
			{
				// leaving the room: the ship, its points and finds are given up, one of the day's escapes is used
				if (player.multi_seniki == 0 || EscapesLeft(player) <= 0)
				{
					return GameCalls.Refusal("no escape left");
				}
				int today = int.Parse(System.DateTime.Now.ToString("yyyyMMdd"));
				player.multi_escapes = player.multi_escape_day == today ? player.multi_escapes + 1 : 1;
				player.multi_escape_day = today;
				player.multi_seniki = 0;
				player.multi_captain = 0;
				player.multi_pt = 0;
				player.multi_treasure.Clear();
				player.multi_enemies.Clear();
				player.multi_boss_attacks.Clear();
				players.Save();
				return GameCalls.Ok();
			}
		case "game/UserRecoverMp.do":
			{
				// the field's move points raised by a max's worth, for one cp (type 0) or one of the
				// player's mp potions (type 1, the item id posted; the big one adds 1000)
				int type = GameCalls.Number(form, "type");
				int item = GameCalls.Number(form, "id");
				int mp = Mp(player);
				int count = 0;
				if (player.multi_seniki == 0)
				{
					return GameCalls.Refusal("not in a room");
				}
				if (type == 0)
				{
					if (player.cp_free + player.cp_buy < 1)
					{
						return GameCalls.Refusal("not enough cp");
					}
					if (player.cp_free > 0) player.cp_free--; else player.cp_buy--;
					mp += MpMax;
				}
				else
				{
					if ((item != PotMp && item != PotMp1000) || Items.Count(player, item) < 1)
					{
						return GameCalls.Refusal("no such potion");
					}
					Items.AddItem(player, item, -1);
					count = Items.Count(player, item);
					mp += item == PotMp1000 ? 1000 : MpMax;
				}
				player.multi_mp = mp;
				player.multi_mp_at = GameCalls.Now();
				players.Save();
				Dictionary<string, object> reply = GameCalls.Ok();
				reply["cnt"] = count;
				// SSvUserStamina: the player's stamina figures with the move points
				Dictionary<string, object> stamina = GameCalls.User(player);
				AddMp(stamina, player);
				reply["stamina"] = stamina;
				return reply;
			}
		}
		return null;
	}

	// the escapes from a room a player has a day, and the mp potions (item ids, small and big)
	private const int EscapeMax = 3;
	private const int PotMp = 200;
	private const int PotMp1000 = 201;

	private static int EscapesLeft(Player player)
	{
		return player.multi_escape_day == int.Parse(System.DateTime.Now.ToString("yyyyMMdd")) ? EscapeMax - player.multi_escapes : EscapeMax;
	}

	// SSvMultiSimpleParty: a member's first multi party, its captain then its units
	private static Dictionary<string, object> SimpleParty(Player member)
	{
		ArenaParty party = PvP.Parties(member, MultiParty)[0];
		List<object> units = new List<object>();
		foreach (long uid in party.u.Where(uid => uid != 0))
		{
			OwnedCard card = member.cards.FirstOrDefault(c => c.uniq_id == uid);
			if (card != null)
			{
				units.Add(new Dictionary<string, object> { { "uid", uid }, { "bid", card.bid }, { "lv", Units.Level(card) }, { "posi", units.Count + 1 }, { "limit", card.limit } });
			}
		}
		return new Dictionary<string, object> { { "user_id", member.user_id }, { "pt_no", party.pt_no + 1 }, { "leader", party.cap }, { "unit", units } };
	}

	// the room's field: its size, the base where ships start, the treasure chips (x, y, gold in them)
	// and the enemies (id, x, y, image)
	private const int SizeX = 12;
	private const int SizeY = 10;
	private static readonly int[] Base = { 1, 1 };
	// the room's facility, on a chip of its own beside the base (a tap on the base selects the ship)
	private static readonly int[] Facility = { 0, 2 };
	private static readonly int[][] Treasure = { new[] { 3, 2, 500 }, new[] { 5, 6, 800 }, new[] { 8, 3, 1000 }, new[] { 10, 8, 1500 } };
	private static readonly long[][] Enemies = { new long[] { 1001, 4, 3, 1 }, new long[] { 1002, 9, 5, 2 }, new long[] { 1003, 6, 8, 1 } };
	// the reward boxes a won battle opens: MultiBattleResult's and BossResult's reward_list each hold one
	private const int WinBoxes = 1;
	// move points: the most, the cost of a search, seconds a point takes to come back
	private const int MpMax = 10;
	private const int MpSearch = 2;
	private const int MpTime = 60;
	// points of a search and of a treasure found; the point rewards (points reached, item, number)
	private const long SearchPoints = 10;
	private const long TreasurePoints = 100;
	private static readonly int[][] PointRewards = { new[] { 100, 1, 1 }, new[] { 300, Items.Gold, 3000 }, new[] { 600, 101, 5 } };

	// the multi parties are kept with the arena's parties, under a kind of their own; a battle's
	// move points
	private const int MultiParty = 3;
	private const int MpBattle = 3;
	// a won battle's points and gold, a step of the enemy's image
	private const long BattlePoints = 200;
	private const int BattleGold = 1000;

	// SSvMultiBattleParty: an arena party reply as the player's (type 1)
	private static Dictionary<string, object> Party(Player player, ArenaParty party)
	{
		Dictionary<string, object> reply = PvP.PartyReply(player, party);
		reply["type"] = 1;
		return reply;
	}

	// the enemy's situation: the enemy's image is its strength (its level and units); box_num the
	// reward boxes its defeat opens (MultiBattleResult's one box of gold), one icon each on its sortie
	// command; attacks and defeats drop cores (core_drop_atk, core_drop_death: 0 would seal them), as in the arena
	private static Dictionary<string, object> Situation(long[] e)
	{
		return new Dictionary<string, object>
		{
			{ "enemy_type", 0 }, { "situation_id", e[0] }, { "name", "Enemy fleet " + e[0] }, { "stamina", MpBattle }, { "lv", e[3] },
			{ "enemy_id", e[0] }, { "wave_max", 1 }, { "stage_id", 3001 }, { "map", 1 }, { "time_limit_base", 6 }, { "time_limit_param", 0 },
			{ "core_drop_atk", 1 }, { "core_drop_death", 1 }, { "box_num", WinBoxes },
		};
	}

	// SSvMultiBattleEnemyTeam: one wave of units of the unit table, one more a step of the image
	private static Dictionary<string, object> EnemyTeam(long[] e)
	{
		return new Dictionary<string, object>
		{
			{ "wave_id", 1 }, { "wave_cnt", 1 }, { "wave_max", 1 }, { "win_cond", 0 }, { "leader", 0 }, { "posi", 0 }, { "team_name", "Enemy fleet " + e[0] }, { "img", e[3] },
			{ "unit_list", BaseData.Table("unit").Take((int)e[3] + 1).Select((u, i) => (object)new Dictionary<string, object>
				{
					{ "posi", i }, { "uid", 0 }, { "bid", u.GetProperty("id").GetInt32() }, { "lv", e[3] }, { "limit", 0 }, { "f1_lv", 1 }, { "m1_lv", 1 },
				}).ToArray() },
		};
	}

	private static long Id(Dictionary<string, string> form, string key)
	{
		long id;
		return long.TryParse(GameCalls.Field(form, key), out id) ? id : 0;
	}

	private static bool Near(int x, int y, int cx, int cy, int range)
	{
		return System.Math.Abs(x - cx) <= range && System.Math.Abs(y - cy) <= range;
	}

	private static object Enemy(long[] e)
	{
		return new Dictionary<string, object> { { "id", e[0] }, { "x", e[1] }, { "y", e[2] }, { "img", e[3] } };
	}

	private static Dictionary<string, object> Prize(int item, int num)
	{
		return new Dictionary<string, object> { { "prize_type", Items.PrizeItem }, { "prize_id", item }, { "prize_num", num } };
	}

	// the move points now: the saved ones and one more for each MpTime seconds since, up to the most
	// (more than the most only from a recovery, UserRecoverMp, until spent)
	private static int Mp(Player player)
	{
		if (player.multi_mp >= MpMax)
		{
			return player.multi_mp;
		}
		return (int)System.Math.Min(MpMax, player.multi_mp + (GameCalls.Now() - player.multi_mp_at) / MpTime);
	}

	private static void AddMp(Dictionary<string, object> reply, Player player)
	{
		int mp = Mp(player);
		reply["mp"] = mp;
		reply["mp_max"] = MpMax;
		reply["mp_time"] = MpTime;
		reply["mp_time_max"] = System.Math.Max(0, MpMax - mp) * MpTime;
	}

	// SSvMultiBattleAssist: the help of a battle, the first unit of the multi party of the room's other
	// member who entered first (none when the player is alone in the room)
	private static object[] Assist(Player player, Players players)
	{
		foreach (Player p in Members(player.multi_seniki, players).Where(p => p != player).OrderBy(p => p.user_id))
		{
			ArenaParty party = PvP.Parties(p, MultiParty)[0];
			int i = System.Array.FindIndex(party.u, uid => p.cards.Any(c => c.uniq_id == uid));
			if (i >= 0)
			{
				return new object[] { new Dictionary<string, object>
				{
					{ "assist_user", Friends.Row(p, player) },
					{ "assist_unit", Units.PartyUnit(p, p.cards.First(c => c.uniq_id == party.u[i]), party.p[i]) },
					{ "assist_rate", 1f },
				} };
			}
		}
		return new object[0];
	}

	// the member whose unit helped the battle (assist_uid) gets AssistPoints, and the helped player's
	// name for its next field (assist_result); its help's damage to the boss (assist_dmg) is kept for the boss's result
	private const long AssistPoints = 20;

	private static void Assisted(Player player, Dictionary<string, string> form, Players players)
	{
		Player helper = Members(player.multi_seniki, players).FirstOrDefault(p => p != player && p.user_id == GameCalls.Number(form, "assist_uid"));
		if (helper != null)
		{
			helper.multi_assisted_by.Add(player.name);
			AddPoints(helper, AssistPoints, players);
			if (BossOf(form) != null)
			{
				Hits(helper.multi_boss_assists, BossOf(form)[0], true).Add(GameCalls.Number(form, "assist_dmg"));
			}
		}
	}

	// the rooms' bosses (out in the rooms of BossOut): the event id, the multi_boss_appear row (its
	// type: 1 big, 0 middle), the chip (x, y), the hp, the unit it is (its icon, its field model and the
	// battle's enemy), its level and the gold of its defeat; the damage a point of its battles takes
	private static readonly long[][] Bosses = { new long[] { 9001, 1, 7, 4, 2000, 10000005, 5, 5000 }, new long[] { 9002, 2, 5, 4, 800, 10000002, 3, 1000 } };
	private const long BossPointsPer = 10;

	// the boss of the posted enemy_type (5 or 6) and uniq_id
	private static long[] BossOf(Dictionary<string, string> form)
	{
		int type = GameCalls.Number(form, "enemy_type");
		return type == 5 || type == 6 ? Bosses.FirstOrDefault(b => b[0] == GameCalls.Number(form, "uniq_id")) : null;
	}

	private static JsonElement BossRow(long[] b)
	{
		return BaseData.Table("multi_boss_appear").First(r => BaseData.Int(r, "id") == b[1]);
	}

	// a player's damages to a boss, by its id (kept in hits when they are to be added to)
	private static List<long> Hits(Dictionary<long, List<long>> hits, long id, bool keep = false)
	{
		List<long> list;
		if (!hits.TryGetValue(id, out list))
		{
			list = new List<long>();
			if (keep)
			{
				hits[id] = list;
			}
		}
		return list;
	}

	// the boss's hp left: its most less the damage of the room's members' battles with it
	private static long BossHp(long room, long[] b, Players players)
	{
		return System.Math.Max(0, b[4] - Members(room, players).Sum(p => Hits(p.multi_boss_attacks, b[0]).Sum()));
	}

	// SSvMultiBoss of the player's room: null where the boss is not out there or the player was sent its end
	private static Dictionary<string, object> Boss(Player player, long[] b, Players players)
	{
		if (!BossOut.Contains(player.multi_seniki) || player.multi_boss_done.Contains(b[0]))
		{
			return null;
		}
		long hp = BossHp(player.multi_seniki, b, players);
		return new Dictionary<string, object>
		{
			{ "id", b[0] }, { "boss_id", b[1] }, { "img", b[5] }, { "model", b[5] }, { "name", BossRow(b).GetProperty("name").GetString() },
			{ "status", hp <= 0 ? 4 : player.multi_boss_seen.Contains(b[0]) ? 3 : 2 },
			{ "term", new System.DateTimeOffset(System.DateTime.UtcNow.Date.AddDays(1)).ToUnixTimeSeconds() },
			{ "pt", MpBattle }, { "x", b[2] }, { "y", b[3] }, { "hp", hp }, { "hp_max", b[4] }, { "lv", b[6] },
			{ "unknown", 0 }, { "combo_cnt", 0 }, { "damage_bns", 0f }, { "combo_end_tm", 0 },
		};
	}

	// SSvMultiBossResult: the player's part in the defeated boss (its battles and its unit's help) and its reward (gold)
	private static Dictionary<string, object> BossResult(Player player, long[] b)
	{
		List<long> attacks = Hits(player.multi_boss_attacks, b[0]);
		List<long> assists = Hits(player.multi_boss_assists, b[0]);
		return new Dictionary<string, object>
		{
			{ "id", b[0] }, { "attack_count", attacks.Count }, { "damage_total", attacks.Sum() },
			{ "damage_one_max", attacks.DefaultIfEmpty(0).Max() }, { "last_attack", 0 },
			{ "assist_count", assists.Count }, { "assist_damage", assists.Sum() },
			{ "reward_list", new object[] { new Dictionary<string, object> { { "box_type", 1 }, { "plate_type", Items.PrizeItem }, { "prize", Prize(Items.Gold, (int)b[7]) } } } },
		};
	}

	// the boss's situation: enemy_type 6 a big boss, 5 a middle one, its hp; box_num its end's one box (BossResult)
	private static Dictionary<string, object> BossSituation(long[] b, Dictionary<string, object> boss)
	{
		return new Dictionary<string, object>
		{
			{ "enemy_type", BaseData.Int(BossRow(b), "type") == 1 ? 6 : 5 }, { "situation_id", b[0] }, { "name", boss["name"] }, { "stamina", MpBattle }, { "lv", b[6] }, { "leader_icon_id", b[5] },
			{ "enemy_id", b[0] }, { "wave_max", 1 }, { "stage_id", 3001 }, { "map", 1 }, { "time_limit_base", 6 }, { "time_limit_param", 0 },
			{ "core_drop_atk", 1 }, { "core_drop_death", 1 }, { "box_num", WinBoxes }, { "boss_lv", b[6] }, { "boss_hp", boss["hp"] }, { "boss_hp_max", b[4] },
		};
	}

	// the boss's wave: its unit, named in raid_boss_list as the wave's big boss
	private static Dictionary<string, object> BossTeam(long[] b)
	{
		return new Dictionary<string, object>
		{
			{ "wave_id", 1 }, { "wave_cnt", 1 }, { "wave_max", 1 }, { "win_cond", 0 }, { "leader", 0 }, { "posi", 0 }, { "img", b[5] },
			{ "team_name", BossRow(b).GetProperty("name").GetString() },
			{ "unit_list", new object[] { new Dictionary<string, object> { { "posi", 1 }, { "uid", 0 }, { "bid", b[5] }, { "lv", b[6] }, { "limit", 0 }, { "f1_lv", 1 }, { "m1_lv", 1 } } } },
			{ "raid_boss_list", new object[] { new Dictionary<string, object> { { "raid_boss_id", b[5] }, { "atk_skill_id", 0 }, { "atk_skill_lv", 0 } } } },
		};
	}

	// the end of a battle with the boss: its damage (boss_dmg, up to the hp left) is the player's attack
	// on it, bringing a point for each BossPointsPer of it; the boss is destroyed when its hp is spent
	private static Dictionary<string, object> BossBattleResult(Player player, long[] b, Dictionary<string, string> form, Players players)
	{
		Dictionary<string, object> boss = Boss(player, b, players);
		if (boss == null || (int)boss["status"] == 4)
		{
			return GameCalls.Refusal("no such enemy");
		}
		Assisted(player, form, players);
		long damage = System.Math.Min(System.Math.Max(0, GameCalls.Number(form, "boss_dmg")), (long)boss["hp"]);
		Hits(player.multi_boss_attacks, b[0], true).Add(damage);
		Dictionary<string, object> reply = GameCalls.Ok();
		reply["enemy_type"] = GameCalls.Number(form, "enemy_type");
		reply["uniq_id"] = b[0];
		reply["is_destroy"] = BossHp(player.multi_seniki, b, players) <= 0 ? 1 : 0;
		reply["is_show_result"] = 1;
		reply["boss_damage"] = damage;
		reply["combo_cnt"] = 0;
		reply["damage_bns"] = 0f;
		reply["reward_list"] = new object[0];
		reply["point_result"] = AddPoints(player, damage / BossPointsPer, players);
		players.Save();
		return reply;
	}

	// SSvMultiPointResult: the points added to the player's, and the point rewards they reach, added to its items
	private static Dictionary<string, object> AddPoints(Player player, long pt, Players players)
	{
		long before = player.multi_pt;
		player.multi_pt += pt;
		List<object> rewards = new List<object>();
		foreach (int[] r in PointRewards.Where(r => before < r[0] && player.multi_pt >= r[0]))
		{
			Items.AddItem(player, r[1], r[2]);
			rewards.Add(new Dictionary<string, object> { { "pt", r[0] }, { "prize", Prize(r[1], r[2]) } });
		}
		return new Dictionary<string, object>
		{
			{ "pt_this", pt }, { "pt_my_after", player.multi_pt },
			{ "pt_room_after", Members(player.multi_seniki, players).Sum(p => p.multi_pt) }, { "pt_reward_list", rewards },
		};
	}

	private static IEnumerable<long> AllRooms(Players players)
	{
		foreach (Player p in players.All)
		{
			if (p.multi_seniki != 0)
			{
				Rooms.Add(p.multi_seniki);
			}
		}
		return Rooms.ToList();
	}

	private static IEnumerable<Player> Members(long room, Players players)
	{
		return players.All.Where(p => p.multi_seniki == room);
	}

	// SSvMultiSeniki: the room, its members, the player's guild members and friends in it
	private static Dictionary<string, object> Room(long id, Player player, Players players)
	{
		List<Player> members = Members(id, players).ToList();
		return new Dictionary<string, object>
		{
			{ "id", id },
			{ "u_num", members.Count },
			{ "m_num", RoomLimit },
			{ "g_num", members.Count(p => player.guild_id != 0 && p.guild_id == player.guild_id) },
			{ "f_num", 0 },
			{ "pt", members.Count * 100 },
			{ "boss", BossOut.Contains(id) && Bosses.Any(b => BossHp(id, b, players) > 0) ? 1 : 0 },
			{ "is_warn", BossOut.Contains(id) && Bosses.Any(b => BossHp(id, b, players) > 0) ? 1 : 0 },
			{ "g_name", string.Empty },
			{ "g_time", 0 },
			{ "r_cnt", members.Count },
		};
	}

	// SSvMultiCaptain: the ships a player may take, those of the captain table it holds, at their levels
	// with their uniq ids, with its move points
	private static List<object> Captains(Player player)
	{
		return BaseData.Table("captain").Where(r => Traders.ShipLevel(player, BaseData.Int(r, "id")) > 0).Select(r => (object)new Dictionary<string, object>
		{
			{ "uid", Traders.ShipUid(player, BaseData.Int(r, "id")) },
			{ "id", r.GetProperty("id").GetInt32() },
			{ "lv", Traders.ShipLevel(player, BaseData.Int(r, "id")) },
			{ "mp", MpMax },
			{ "move", r.GetProperty("move_range").GetInt32() },
			{ "search", r.GetProperty("search_range").GetInt32() },
		}).ToList();
	}
}
