// MULTI group: the multi lobby's rooms (seniki) and the ships (captains) a player takes in one.
// The stand-in holds two open rooms from the start (a boss out in the second); a player's automatic entry makes a new room.
// A room's members are the players whose saved multi_seniki is that room.
using System.Collections.Generic;
using System.Linq;

public static class Multi
{
	// the members a room takes (the lobby refuses a typed room at 20)
	public const int RoomLimit = 20;
	// the rooms the stand-in holds (rooms players have entered are added from the saved players)
	private static readonly SortedSet<long> Rooms = new SortedSet<long> { 1, 2 };
	// the rooms with a boss out (room 2): the lobby warns before entering one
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
				if (!BaseData.Table("captain").Any(r => r.GetProperty("id").GetInt32() == captain))
				{
					return GameCalls.Error("no such ship");
				}
				player.multi_seniki = room;
				player.multi_captain = captain;
				players.Save();
				return GameCalls.Ok();
			}
		}
		return null;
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
			{ "boss", BossOut.Contains(id) ? 1 : 0 },
			{ "is_warn", BossOut.Contains(id) ? 1 : 0 },
			{ "g_name", string.Empty },
			{ "g_time", 0 },
			{ "r_cnt", members.Count },
		};
	}

	// SSvMultiCaptain: the ships (captains of the captain table) a player may take, with its move points
	private static List<object> Captains(Player player)
	{
		return BaseData.Table("captain").Select(r => (object)new Dictionary<string, object>
		{
			{ "uid", player.captain_uid },
			{ "id", r.GetProperty("id").GetInt32() },
			{ "lv", 1 },
			{ "mp", 10 },
			{ "move", r.GetProperty("move_range").GetInt32() },
			{ "search", r.GetProperty("search_range").GetInt32() },
		}).ToList();
	}
}
