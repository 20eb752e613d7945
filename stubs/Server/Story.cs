// The game server's stand-in: the story group's calls (the unit quests' album and a unit's quest
// episodes), each answering what the matching Response class of the game parses, computed from the
// chara_quest rows of basedata.json and the saved player.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json;

public static class Story
{
	public static Dictionary<string, object> Call(string call, Player player, Dictionary<string, string> form, Players players)
	{
		switch (call)
		{
		case "game/QuestUnitAlbum.do":
			return QuestUnitAlbum(player);
		}
		return null;
	}

	private static int Int(JsonElement row, string key)
	{
		JsonElement value;
		return row.TryGetProperty(key, out value) && value.ValueKind == JsonValueKind.Number ? value.GetInt32() : 0;
	}

	// GameQuestUnitAlbumResponse: one SSvQuestUnitAlbum a unit of the player's cards that has unit
	// quests (chara_quest rows): its unit id and how many of its quests the player has cleared.
	private static Dictionary<string, object> QuestUnitAlbum(Player player)
	{
		List<JsonElement> rows = BaseData.Table("chara_quest").ToList();
		List<object> list = new List<object>();
		foreach (int uid in player.cards.Where(c => c.type == Units.CardTypeUnit).Select(c => c.bid).Distinct().OrderBy(id => id))
		{
			List<JsonElement> quests = rows.FindAll(r => Int(r, "u_id") == uid);
			if (quests.Count == 0)
			{
				continue;
			}
			int cleared = quests.Count(r => player.cleared_quests.Contains(Int(r, "q_id")));
			list.Add(new Dictionary<string, object> { { "uid", uid }, { "cnt", cleared } });
		}
		Dictionary<string, object> reply = GameCalls.Ok();
		reply["list"] = list;
		return reply;
	}
}
