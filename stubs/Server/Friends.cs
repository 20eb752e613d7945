// The game server's stand-in: the calls of the friend screen (friend_list) and of the chat, between
// the players this stand-in knows. A player finds another by the other's friend code and asks to be
// friends (the asker keeps the request in offers_sent, the one asked gets it in offers_new until the
// list of received requests is read); accepting makes both friends of each other, refusing drops
// the request, releasing ends the friendship on both sides.
using System;
using System.Collections.Generic;
using System.Linq;

public static class Friends
{
	// The most friends a player may have: the fri of the user_rank rows (BaseData.UserRanks).
	public const int FriendMax = 20;

	public static Dictionary<string, object> Call(string call, Player player, Dictionary<string, string> form, Players players)
	{
		switch (call)
		{
		case "game/FriendList.do":
			return FriendList(player, players);
		case "game/FriendOffered.do":
			return Offered(player, players);
		case "game/FriendOfferedCnt.do":
			Dictionary<string, object> count = GameCalls.Ok();
			count["cnt"] = Received(player, players).Count();
			return count;
		case "game/FriendSearch.do":
			return Search(player, GameCalls.Number(form, "code"), players);
		case "game/FriendOffer.do":
			return Offer(player, players.ByUserId(GameCalls.Number(form, "user_id")), players);
		case "game/FriendAccept.do":
			return Accept(player, new Player[] { players.ByUserId(GameCalls.Number(form, "user_id")) }, players);
		case "game/FriendAcceptAll.do":
			return Accept(player, Received(player, players).ToArray(), players);
		case "game/FriendRemoveOffer.do":
			return Refuse(player, Received(player, players).Where(p => p.user_id == GameCalls.Number(form, "user_id")).ToArray(), players);
		case "game/FriendRemoveAllOffer.do":
			return Refuse(player, Received(player, players).ToArray(), players);
		case "game/FriendRelease.do":
			return Release(player, players.ByUserId(GameCalls.Number(form, "user_id")), players);
		case "game/FriendInfo.do":
			return Info(player, players.ByUserId(GameCalls.Number(form, "uid")));
		case "chat/ChatEntry.do":
			// ChatChatEntryResponse: the key the chat server's start takes; the chat starts on my
			// page after each login, so this marks when the player was last seen in the game (a
			// friend row's last play time)
			player.last_play = DateTimeOffset.UtcNow.ToUnixTimeSeconds();
			players.Save();
			Dictionary<string, object> entry = GameCalls.Ok();
			entry["key"] = ChatKey(player);
			return entry;
		case "chat/ChatStart.do":
			return ChatStart(player, GameCalls.Field(form, "key"));
		case "chat/ChatGroupRoomList.do":
			Dictionary<string, object> rooms = GameCalls.Ok();
			rooms["list"] = BaseData.Table("chat_room").Select(room => (object)Room(room, players)).ToArray();
			return rooms;
		case "chat/ChatGroupRoomJoin.do":
			return RoomJoin(player, GameCalls.Number(form, "channel"), players);
		case "chat/Chat.do":
			return Chat(player, GameCalls.Field(form, "category"), GameCalls.Field(form, "message"), players);
		case "chat/ChatUnfairReport.do":
			return UnfairReport(player, GameCalls.Number(form, "uniq_id"), players);
		}
		return null;
	}

	// The players who asked this player to be friends.
	private static IEnumerable<Player> Received(Player player, Players players)
	{
		return players.All.Where(p => p.offers_sent.Contains(player.user_id));
	}

	// SSvFriendList: a player as another sees it (a guild member when both are in the same guild), with
	// the leader unit of its main party (the card at its first position, as the units' card list gives it).
	public static Dictionary<string, object> Row(Player other, Player viewer)
	{
		Dictionary<string, object> row = new Dictionary<string, object>
		{
			{ "user_id", other.user_id },
			{ "name", other.name },
			{ "rank", other.rank },
			{ "lasttime", other.last_play },
			{ "comment", string.Empty },
			{ "is_g_member", viewer.guild_id != 0 && other.guild_id == viewer.guild_id ? 1 : 0 },
			{ "is_friend", viewer.friends.Contains(other.user_id) ? 1 : 0 },
		};
		OwnedParty party = other.parties == null ? null : other.parties.FirstOrDefault(p => p.id == other.main_party);
		OwnedCard leader = party == null || party.units.Length == 0 ? null : other.cards.FirstOrDefault(c => c.uniq_id == party.units[0]);
		if (leader != null)
		{
			Dictionary<string, object> card = Units.Card(other, leader);
			foreach (string key in new string[] { "uid", "bid", "lv", "hp", "atk", "def", "agi", "mov", "total" })
			{
				row["l_" + key] = card[key == "uid" ? "uniq_id" : key];
			}
			row["lb"] = card["limit"];
			row["p_chip_bid"] = card["p_chip_bid"];
		}
		return row;
	}

	private static object[] Rows(IEnumerable<Player> others, Player viewer)
	{
		return others.Select(p => (object)Row(p, viewer)).ToArray();
	}

	// GameFriendListResponse: the friends, the player's own friend code, and its emblems not yet
	// listed (the profile tab's badge).
	private static Dictionary<string, object> FriendList(Player player, Players players)
	{
		Dictionary<string, object> reply = GameCalls.Ok();
		reply["list"] = Rows(player.friends.Select(players.ByUserId).Where(p => p != null), player);
		reply["my_code"] = player.friend_code;
		reply["e_new_cnt"] = Options.NewEmblems(player);
		return reply;
	}

	// GameFriendOfferedResponse: the requests received, and which of them are new; reading them
	// makes them seen.
	private static Dictionary<string, object> Offered(Player player, Players players)
	{
		Dictionary<string, object> reply = GameCalls.Ok();
		reply["list"] = Rows(Received(player, players), player);
		reply["new_friends"] = player.offers_new.ToArray();
		player.offers_new.Clear();
		players.Save();
		return reply;
	}

	// GameFriendSearchResponse: the player with that friend code.
	private static Dictionary<string, object> Search(Player player, int code, Players players)
	{
		Player found = players.All.FirstOrDefault(p => p.friend_code == code);
		if (found == null)
		{
			return GameCalls.Refusal("No player has the friend ID " + code + ".");
		}
		Dictionary<string, object> reply = GameCalls.Ok();
		reply["my_code"] = player.friend_code;
		reply["friend"] = Row(found, player);
		reply["is_friend"] = player.friends.Contains(found.user_id) ? 1 : 0;
		return reply;
	}

	// GameFriendOfferResponse: a request to another player.
	private static Dictionary<string, object> Offer(Player player, Player other, Players players)
	{
		if (other == null || other == player)
		{
			return GameCalls.Refusal("There is no such player.");
		}
		if (player.friends.Contains(other.user_id))
		{
			return GameCalls.Refusal(other.name + " is already your friend.");
		}
		if (player.offers_sent.Contains(other.user_id))
		{
			return GameCalls.Refusal("You have already asked " + other.name + ".");
		}
		if (player.friends.Count >= FriendMax)
		{
			return GameCalls.Refusal("Your friend list is full.");
		}
		player.offers_sent.Add(other.user_id);
		other.offers_new.Add(player.user_id);
		players.Save();
		return GameCalls.Ok();
	}

	// GameFriendAcceptResponse / GameFriendAcceptAllResponse: the askers become friends while
	// there is room on both lists; the others stay asking (ignore_ids).
	private static Dictionary<string, object> Accept(Player player, Player[] askers, Players players)
	{
		List<int> ignored = new List<int>();
		int accepted = 0;
		foreach (Player asker in askers)
		{
			if (asker == null || !asker.offers_sent.Contains(player.user_id))
			{
				continue;
			}
			if (player.friends.Count >= FriendMax || asker.friends.Count >= FriendMax)
			{
				ignored.Add(asker.user_id);
				continue;
			}
			asker.offers_sent.Remove(player.user_id);
			player.offers_new.Remove(asker.user_id);
			asker.friends.Add(player.user_id);
			player.friends.Add(asker.user_id);
			accepted++;
		}
		if (askers.Length == 1 && accepted == 0)
		{
			return GameCalls.Refusal(ignored.Count > 0 ? "Your friend list is full." : "There is no such request.");
		}
		players.Save();
		Dictionary<string, object> reply = GameCalls.Ok();
		reply["req_cnt"] = askers.Length;
		reply["new_friend_cnt"] = accepted;
		reply["ignore_ids"] = ignored.ToArray();
		return reply;
	}

	// GameFriendRemoveOfferResponse / GameFriendRemoveAllOfferResponse: the requests refused.
	private static Dictionary<string, object> Refuse(Player player, Player[] askers, Players players)
	{
		foreach (Player asker in askers)
		{
			asker.offers_sent.Remove(player.user_id);
			player.offers_new.Remove(asker.user_id);
		}
		players.Save();
		return GameCalls.Ok();
	}

	// GameFriendReleaseResponse: no longer friends, on both sides.
	private static Dictionary<string, object> Release(Player player, Player other, Players players)
	{
		if (other == null || !player.friends.Contains(other.user_id))
		{
			return GameCalls.Refusal("That player is not your friend.");
		}
		player.friends.Remove(other.user_id);
		other.friends.Remove(player.user_id);
		players.Save();
		return GameCalls.Ok();
	}

	// GameFriendInfoResponse: another player's profile, as the chat's user window shows it.
	private static Dictionary<string, object> Info(Player player, Player other)
	{
		if (other == null)
		{
			return GameCalls.Refusal("There is no such player.");
		}
		Dictionary<string, object> reply = GameCalls.Ok();
		foreach (KeyValuePair<string, object> entry in Row(other, player))
		{
			reply[entry.Key] = entry.Value;
		}
		reply["friend"] = player.friends.Contains(other.user_id) ? 1 : 0;
		reply["fcd"] = other.friend_code;
		reply["emblem"] = Options.Worn(other);
		return reply;
	}

	// The chat: rooms of the chat_room rows (channel, title); a player is in the room it last
	// joined. Each line is kept with the player who wrote it (uid numbers the lines of every player
	// in order); Chat.do posts the player's line, if any, and answers the room's lines, without
	// those of the players it reported (its blacklist).
	public const int ChatLines = 100;

	private static string ChatKey(Player player)
	{
		return "chat" + player.account_id;
	}

	// ChatChatStartResponse: the session id and the blacklist.
	private static Dictionary<string, object> ChatStart(Player player, string key)
	{
		if (key != ChatKey(player))
		{
			return GameCalls.Refusal("The chat key is not valid.");
		}
		Dictionary<string, object> reply = GameCalls.Ok();
		reply["sid"] = player.user_id;
		reply["black_list"] = player.chat_blacklist.Select(id => (object)new Dictionary<string, object> { { "user_id", id } }).ToArray();
		return reply;
	}

	// SSvChatRoomList: a room and the players in it.
	private static Dictionary<string, object> Room(System.Text.Json.JsonElement room, Players players)
	{
		int chan = room.GetProperty("chan").GetInt32();
		return new Dictionary<string, object>
		{
			{ "chan", chan },
			{ "title", room.GetProperty("title").GetString() },
			{ "user_num", players.All.Count(p => p.chat_room == chan) },
		};
	}

	// ChatChatGroupRoomJoinResponse: the player moves to the room of that channel.
	private static Dictionary<string, object> RoomJoin(Player player, int channel, Players players)
	{
		System.Text.Json.JsonElement room = BaseData.Table("chat_room").FirstOrDefault(r => r.GetProperty("chan").GetInt32() == channel);
		if (room.ValueKind == System.Text.Json.JsonValueKind.Undefined)
		{
			return GameCalls.Refusal("There is no such room.");
		}
		player.chat_room = channel;
		players.Save();
		Dictionary<string, object> reply = GameCalls.Ok();
		reply["room_name"] = room.GetProperty("title").GetString();
		return reply;
	}

	// ChatChatResponse: the line posted (if any) and the room's lines, oldest first.
	private static Dictionary<string, object> Chat(Player player, string category, string message, Players players)
	{
		if (player.chat_room < 0)
		{
			return GameCalls.Refusal("Join a room first.");
		}
		if (!string.IsNullOrEmpty(message))
		{
			long uid = players.All.SelectMany(p => p.chat_lines).Select(l => l.uid).DefaultIfEmpty(0).Max() + 1;
			player.chat_lines.Add(new ChatLine { uid = uid, chan = player.chat_room, cat = category, msg = message, msg_ts = DateTimeOffset.UtcNow.ToUnixTimeSeconds() });
			players.Save();
		}
		Dictionary<string, object> reply = GameCalls.Ok();
		reply["chat"] = players.All
			.Where(p => !player.chat_blacklist.Contains(p.user_id))
			.SelectMany(p => p.chat_lines.Where(l => l.chan == player.chat_room).Select(l => new { p, l }))
			.OrderBy(e => e.l.uid)
			.Select(e => (object)new Dictionary<string, object>
			{
				{ "uid", e.l.uid },
				{ "cat", e.l.cat },
				{ "user_id", e.p.user_id },
				{ "user", e.p.name },
				{ "msg", e.l.msg },
				{ "msg_ts", e.l.msg_ts },
				{ "msg_type", 0 },
			})
			.TakeLast(ChatLines)
			.ToArray();
		reply["interval"] = 0;
		return reply;
	}

	// ChatChatUnfairReportResponse: the line's writer goes on the player's blacklist.
	private static Dictionary<string, object> UnfairReport(Player player, long uid, Players players)
	{
		Player writer = players.All.FirstOrDefault(p => p.chat_lines.Any(l => l.uid == uid));
		if (writer == null)
		{
			return GameCalls.Refusal("There is no such line.");
		}
		if (!player.chat_blacklist.Contains(writer.user_id))
		{
			player.chat_blacklist.Add(writer.user_id);
			players.Save();
		}
		return GameCalls.Ok();
	}
}

// A line of the chat, kept with the player who wrote it.
public class ChatLine
{
	public long uid { get; set; }
	public int chan { get; set; }
	public string cat { get; set; }
	public string msg { get; set; }
	public long msg_ts { get; set; }
}
