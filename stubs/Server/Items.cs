// The game server's stand-in: the items group. What the player owns of items (money is the gold
// item, medals the arena medal item, ids of the game's ItemDef; the item table of basedata.json
// names them), the contents the player's rank has released (ContentsReleaseDef ids), and the calls
// of the items and presents jobs.
using System;
using System.Collections.Generic;

public static class Items
{
	// ItemDef ids the stand-in's figures use
	public const int Gold = 10;
	public const int ArenaMedal = 5;

	// The rank a new player starts at: a player past the tutorial, at the highest of the game's own
	// rank gates (Tutorial.TutorialSealedManager: daily mission, multi and challenge quests 5, trader
	// 8, reinforcement 10, arena 11, seiha 12), so that every launcher menu is open.
	public const int StartRank = 12;

	// ContentsReleaseDef -> the rank that releases it (the same gates).
	private static readonly Dictionary<int, int> ReleaseRank = new Dictionary<int, int>
	{
		{ 1, 5 },  // DAILY_MISSION
		{ 2, 5 },  // MULTI
		{ 3, 5 },  // CHALLENGE_QUEST
		{ 4, 8 },  // M_TRADER
		{ 5, 10 }, // REMODEL
		{ 6, 11 }, // ARENA
		{ 7, 12 }, // SEIHA
	};

	// SSvUserRankBaseData.cont_rel: the contents released on reaching this rank.
	public static int[] ReleasedAt(int rank)
	{
		List<int> released = new List<int>();
		foreach (KeyValuePair<int, int> entry in ReleaseRank)
		{
			if (entry.Value == rank)
			{
				released.Add(entry.Key);
			}
		}
		return released.ToArray();
	}

	// The contents released up to this rank.
	public static List<int> ReleasedUpTo(int rank)
	{
		List<int> released = new List<int>();
		foreach (KeyValuePair<int, int> entry in ReleaseRank)
		{
			if (entry.Value <= rank)
			{
				released.Add(entry.Key);
			}
		}
		return released;
	}

	// SSvInventory rows (user.i_list): the player's items with a count.
	public static object[] Inventory(Player player)
	{
		List<object> list = new List<object>();
		if (player.items != null)
		{
			foreach (KeyValuePair<int, int> item in player.items)
			{
				if (item.Value > 0)
				{
					list.Add(new Dictionary<string, object> { { "id", item.Key }, { "num", item.Value }, { "term_fg", 0 } });
				}
			}
		}
		return list.ToArray();
	}

	public static Dictionary<string, object> Call(string call, Player player, Dictionary<string, string> form, Players players)
	{
		switch (call)
		{
		case "game/ContentsReleaseList.do":
			return ContentsReleaseList(player);
		case "game/ContentsReleaseView.do":
			return ContentsReleaseView(player, form, players);
		case "game/ContentsStatus.do":
			return ContentsStatus(player);
		}
		return null;
	}

	// GameContentsReleaseListResponse: the contents the player's rank has released that it has not
	// yet seen the release notice of.
	private static Dictionary<string, object> ContentsReleaseList(Player player)
	{
		List<int> unseen = ReleasedUpTo(player.rank);
		if (player.cont_rel_seen != null)
		{
			unseen.RemoveAll(player.cont_rel_seen.Contains);
		}
		Dictionary<string, object> reply = GameCalls.Ok();
		reply["cont_rel"] = unseen.ToArray();
		return reply;
	}

	// GameContentsReleaseViewResponse: the notice of one released content (id) was seen.
	private static Dictionary<string, object> ContentsReleaseView(Player player, Dictionary<string, string> form, Players players)
	{
		int id;
		if (!int.TryParse(GameCalls.Field(form, "id"), out id) || !ReleasedUpTo(player.rank).Contains(id))
		{
			return GameCalls.Error("content not released");
		}
		if (player.cont_rel_seen == null)
		{
			player.cont_rel_seen = new List<int>();
		}
		if (!player.cont_rel_seen.Contains(id))
		{
			player.cont_rel_seen.Add(id);
			players.Save();
		}
		return GameCalls.Ok();
	}

	// GameContentsStatusResponse: arena, seiha and multi are open once the player's rank released them.
	private static Dictionary<string, object> ContentsStatus(Player player)
	{
		List<int> released = ReleasedUpTo(player.rank);
		Dictionary<string, object> reply = GameCalls.Ok();
		reply["is_open_arena"] = released.Contains(6) ? 1 : 0;
		reply["is_open_seiha"] = released.Contains(7) ? 1 : 0;
		reply["is_open_multi"] = released.Contains(2) ? 1 : 0;
		return reply;
	}
}
