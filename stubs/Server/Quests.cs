// The game server's stand-in: the quests group's calls (the sortie dialog's battle menu, the quest
// list of mission selection, the party and supporters of team confirmation, the quest start, the
// status missions and the story album), each answering what the matching Response class of the game
// parses, computed from the quest rows of basedata.json and the saved player.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json;

public static class Quests
{
	// The story quests of the tutorial (TutorialManager's quest ids): a player past the tutorial has
	// cleared them and the quest list leaves them out, as the game does with its master rows.
	private static readonly int[] TutorialQuests = { 15100001, 15100002, 15100003 };

	// The ranks at which the sortie dialog's other menus open (the game's TutorialSealedManager
	// ranks in MyPage.Sally.Manager): multi 5, arena 11, conquest 12.
	private const int MultiRank = 5;
	private const int ArenaRank = 11;
	private const int ConquestRank = 12;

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
		}
		return null;
	}

	private static int Int(JsonElement row, string key)
	{
		JsonElement value;
		return row.TryGetProperty(key, out value) && value.ValueKind == JsonValueKind.Number ? value.GetInt32() : 0;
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
			if (Int(row, "id") == qid)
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

	// The quests of one type (1 story) in id order, without the tutorial's; each is open when it is
	// the first or the one before it is cleared.
	private static List<int> OpenQuests(Player player, int type)
	{
		List<int> ids = BaseData.Table("quest").Where(q => Int(q, "type") == type).Select(q => Int(q, "id")).Where(id => !TutorialQuests.Contains(id)).OrderBy(id => id).ToList();
		List<int> open = new List<int>();
		for (int i = 0; i < ids.Count; i++)
		{
			if (i == 0 || player.cleared_quests.Contains(ids[i - 1]) || player.cleared_quests.Contains(ids[i]))
			{
				open.Add(ids[i]);
			}
		}
		return open;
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

	// GameQuestListResponse: the open quests of the tab (1 story; the stand-in has no quests of the
	// other tabs) with the player's status of each, and how many are not started yet.
	private static Dictionary<string, object> QuestList(Player player, int tab)
	{
		List<object> list = new List<object>();
		int fresh = 0;
		if (tab == 1)
		{
			foreach (int qid in OpenQuests(player, 1))
			{
				int status = Status(player, qid);
				if (status == -1)
				{
					fresh++;
				}
				list.Add(new Dictionary<string, object>
				{
					{ "qid", qid }, { "type", 1 }, { "rank", 0 }, { "status", status },
					{ "t1", 0 }, { "t2", 0 }, { "t3", 0 }, { "t4", 0 }, { "r_cnt", 0 }, { "skip", 0 }, { "sp", 0 },
				});
			}
		}
		Dictionary<string, object> reply = GameCalls.Ok();
		reply["user"] = GameCalls.User(player);
		reply["list"] = list;
		reply["c_list"] = new object[0];
		reply["ap_list"] = new object[0];
		reply["s_cnt"] = fresh;
		reply["s_num"] = list.Count;
		reply["raid_info"] = new Dictionary<string, object> { { "atk_info", new object[0] } };
		reply["raid_list"] = new object[0];
		reply["close_list"] = new int[0];
		return reply;
	}

	// The other players the stand-in knows (read from its data file; the quests group changes none
	// of them).
	private static IEnumerable<Player> Others(Player player, Players players)
	{
		if (!System.IO.File.Exists(players.File))
		{
			return new Player[0];
		}
		Dictionary<string, Player> all = JsonSerializer.Deserialize<Dictionary<string, Player>>(System.IO.File.ReadAllText(players.File));
		return all.Values.Where(p => p.user_id != player.user_id).OrderBy(p => p.user_id);
	}

	// SSvFriendList: a player offered as a supporter, with the leader of its main party (the unit
	// card at its first position) and that card's figures.
	private static Dictionary<string, object> Helper(Player other)
	{
		Dictionary<string, object> row = new Dictionary<string, object>
		{
			{ "user_id", other.user_id },
			{ "name", other.name },
			{ "rank", other.rank },
			{ "lasttime", 0 },
			{ "comment", string.Empty },
			{ "is_g_member", 0 },
			{ "is_friend", 0 },
		};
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
		}
		return row;
	}

	// GameUserHelpResponse: the supporters of team confirmation, the other players of the stand-in
	// (none is a guild member or a friend of this player here).
	private static Dictionary<string, object> UserHelp(Player player, Players players)
	{
		Dictionary<string, object> reply = GameCalls.Ok();
		reply["member_list"] = new object[0];
		reply["friend_list"] = new object[0];
		reply["helper_list"] = Others(player, players).Select(p => (object)Helper(p)).ToArray();
		return reply;
	}
}
