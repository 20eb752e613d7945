// The game server's stand-in: the story group's calls (the unit quests' album and a unit's quest
// episodes), each answering what the matching Response class of the game parses, computed from the
// chara_quest rows of basedata.json and the saved player.
using System;
using System.Collections.Generic;
using System.IO;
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
		case "game/QuestPlayBattleNone.do":
			return QuestPlayBattleNone(player, GameCalls.Number(form, "quest_id"), players);
		case "game/QuestUnitList.do":
			return QuestUnitList(player, GameCalls.Number(form, "uid"), players);
		case "game/MenuAlbumSenarioPlay.do":
			return AlbumPlay(player, GameCalls.Number(form, "qid"));
		}
		return null;
	}

	// GameQuestUnitAlbumResponse: one SSvQuestUnitAlbum a unit of the player's cards that has unit
	// quests (chara_quest rows): its unit id and how many of its quests the player has cleared.
	private static Dictionary<string, object> QuestUnitAlbum(Player player)
	{
		List<JsonElement> rows = BaseData.Table("chara_quest").ToList();
		List<object> list = new List<object>();
		foreach (int uid in player.cards.Where(c => c.type == Units.CardTypeUnit).Select(c => c.bid).Distinct().OrderBy(id => id))
		{
			List<JsonElement> quests = rows.FindAll(r => BaseData.Int(r, "u_id") == uid);
			if (quests.Count == 0)
			{
				continue;
			}
			int cleared = quests.Count(r => player.cleared_quests.Contains(BaseData.Int(r, "q_id")));
			list.Add(new Dictionary<string, object> { { "uid", uid }, { "cnt", cleared } });
		}
		Dictionary<string, object> reply = GameCalls.Ok();
		reply["list"] = list;
		return reply;
	}

	// GameQuestUnitListResponse: the unit's quests in chara_quest order (seq 1 to 3): c<seq> 1 once
	// cleared, d<seq> the episode's drama (the script of dramas/unit_quest.txt). The episode played
	// now is the first one not yet cleared: the stand-in records its clear.
	private static Dictionary<string, object> QuestUnitList(Player player, int uid, Players players)
	{
		List<JsonElement> quests = BaseData.Table("chara_quest").Where(r => BaseData.Int(r, "u_id") == uid).OrderBy(r => BaseData.Int(r, "seq")).ToList();
		if (quests.Count == 0 || !player.cards.Any(c => c.type == Units.CardTypeUnit && c.bid == uid))
		{
			return GameCalls.Error("No unit quest for this unit.");
		}
		JsonElement? next = quests.Cast<JsonElement?>().FirstOrDefault(r => !player.cleared_quests.Contains(BaseData.Int(r.Value, "q_id")));
		string script = File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "dramas", "unit_quest.txt"));
		Dictionary<string, object> reply = GameCalls.Ok();
		foreach (JsonElement row in quests)
		{
			int seq = BaseData.Int(row, "seq");
			int qid = BaseData.Int(row, "q_id");
			bool playing = next.HasValue && BaseData.Int(next.Value, "q_id") == qid;
			reply["c" + seq] = player.cleared_quests.Contains(qid) ? 1 : 0;
			reply["d" + seq] = playing ? new object[] { new Dictionary<string, object> { { "id", qid }, { "timing", 0 }, { "story", script } } } : new object[0];
		}
		if (next.HasValue)
		{
			player.cleared_quests.Add(BaseData.Int(next.Value, "q_id"));
			players.Save();
		}
		return reply;
	}

	// GameQuestPlayBattleNoneResponse: a quest without enemies (enemy_id 0) is its drama only: the
	// drama (the script dramas/<quest id>.txt, played at the start), the quest cleared on the saved
	// player with its prize on the first clear (the window the game shows), and the next quest of
	// its kind that this clear opens.
	private static Dictionary<string, object> QuestPlayBattleNone(Player player, int qid, Players players)
	{
		JsonElement? quest = Quests.Quest(qid);
		string file = Path.Combine(AppContext.BaseDirectory, "dramas", qid + ".txt");
		if (!quest.HasValue || BaseData.Int(quest.Value, "enemy_id") != 0 || !File.Exists(file))
		{
			return GameCalls.Error("This quest has no drama.");
		}
		int type = BaseData.Int(quest.Value, "type");
		int next = BaseData.Table("quest").Where(q => BaseData.Int(q, "type") == type && BaseData.Int(q, "id") > qid).Select(q => BaseData.Int(q, "id")).OrderBy(id => id).FirstOrDefault();
		bool opens = next != 0 && !player.cleared_quests.Contains(qid) && !player.cleared_quests.Contains(next);
		List<object> clear = new List<object>();
		if (!player.cleared_quests.Contains(qid))
		{
			player.cleared_quests.Add(qid);
			QuestBattle.Give(player, BaseData.Int(quest.Value, "prize_type"), BaseData.Int(quest.Value, "prize_id"), BaseData.Int(quest.Value, "prize_num"));
			clear.Add(new Dictionary<string, object> { { "type", BaseData.Int(quest.Value, "prize_type") }, { "id", BaseData.Int(quest.Value, "prize_id") }, { "num", BaseData.Int(quest.Value, "prize_num") } });
		}
		players.Save();
		Dictionary<string, object> reply = GameCalls.Ok();
		reply["next_id_list"] = opens ? new int[] { next } : new int[0];
		reply["clear"] = clear;
		reply["is_new_p"] = 0;
		reply["touha_pt_reward"] = new object[0];
		reply["drama"] = new object[] { new Dictionary<string, object> { { "id", qid }, { "timing", 0 }, { "story", File.ReadAllText(file) } } };
		return reply;
	}

	// GameMenuAlbumSenarioPlayResponse: the drama of a story quest in the player's album (the
	// tutorial's quests and the story quests cleared, as game/MenuAlbumSenario.do lists them): its
	// own script (dramas/<quest id>.txt) where it has one, else a narration of the quest's name and
	// its episode's story, on the episode's background (its quest_story row).
	// An event scenario of the album (a quest_scenario row's id) plays its script,
	// dramas/scenario_<group>_<seq>.txt.
	private static Dictionary<string, object> AlbumPlay(Player player, int qid)
	{
		JsonElement scenario = BaseData.Table("quest_scenario").FirstOrDefault(r => BaseData.Int(r, "id") == qid);
		if (scenario.ValueKind == JsonValueKind.Object)
		{
			return Drama(qid, File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "dramas", "scenario_" + BaseData.Int(scenario, "group") + "_" + BaseData.Int(scenario, "seq") + ".txt")));
		}
		JsonElement? quest = Quests.Quest(qid);
		if (!quest.HasValue || BaseData.Int(quest.Value, "type") != 1 || !(Quests.TutorialQuests.Contains(qid) || player.cleared_quests.Contains(qid)))
		{
			return GameCalls.Error("This quest is not in the album.");
		}
		string file = Path.Combine(AppContext.BaseDirectory, "dramas", qid + ".txt");
		string script;
		if (File.Exists(file))
		{
			script = File.ReadAllText(file);
		}
		else
		{
			JsonElement story = BaseData.Table("quest_story").First(r => BaseData.Int(r, "id") == BaseData.Int(quest.Value, "story_id"));
			script = "<CharacterData>\n<StoryChapterData=A1>\nbg,0," + BaseData.Int(story, "bg") + ",C,0\nnull,0," + quest.Value.GetProperty("name").GetString() + ",C,0\nnull,0," + story.GetProperty("story").GetString() + ",C,0\n<END>\n";
		}
		return Drama(qid, script);
	}

	// a reply of one drama, played at the start (timing 0)
	private static Dictionary<string, object> Drama(int id, string script)
	{
		Dictionary<string, object> reply = GameCalls.Ok();
		reply["drama"] = new object[] { new Dictionary<string, object> { { "id", id }, { "timing", 0 }, { "story", script } } };
		return reply;
	}
}
