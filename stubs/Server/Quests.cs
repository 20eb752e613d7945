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
			return QuestList(player, Int(GameCalls.Field(form, "tab")));
		case "game/InventoryConsumeList.do":
			// GameInventoryConsumeListResponse: the consumable items that mission selection reads
			// before it builds (stamina recovery and the like); the stand-in's player holds none
			Dictionary<string, object> consume = GameCalls.Ok();
			consume["list"] = new object[0];
			consume["tac_fg"] = 0;
			return consume;
		}
		return null;
	}

	private static int Int(string text)
	{
		int value;
		return int.TryParse(text, out value) ? value : 0;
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

	// SSvUserStatus: the player's figures that the quest screens show.
	public static Dictionary<string, object> User(Player player)
	{
		return new Dictionary<string, object>
		{
			{ "name", player.name },
			{ "rank", player.rank },
			{ "exp", player.exp },
			{ "exp_next", player.rank * 100 },
			{ "st", player.st },
			{ "st_max", player.st_max },
			{ "st_time", 0 },
			{ "st_time_max", 0 },
			{ "cost_max", 50 + player.rank },
			{ "cp_buy", 0 },
			{ "cp_free", player.cp_free },
			{ "i_list", new object[0] },
		};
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
		reply["user"] = User(player);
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
}
