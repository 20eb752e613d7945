// The game server's stand-in: the debug group's calls that go out without a session (the drama
// debug scene's list and drama, sessionExist false), each answering what the matching Response class
// of the game parses, from the dramas the stand-in holds: a drama-only quest's script
// dramas/<quest id>.txt and the unit quests' script dramas/unit_quest.txt (chara_quest rows), titled
// with the quest's name. Null for any other call.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;

public static class DebugCalls
{
	public static Dictionary<string, object> Call(string call, Dictionary<string, string> form)
	{
		switch (call)
		{
		case "game/DramaList.do":
			// GameDramaListResponse: drama_list of SSvDramaCheck (id, title)
			Dictionary<string, object> list = GameCalls.Ok();
			list["drama_list"] = Dramas().Select(id => (object)new Dictionary<string, object> { { "id", id }, { "title", Title(id) } }).ToArray();
			return list;
		case "game/DramaBase.do":
			// GameDramaBaseResponse: the drama's id, title and script
			int qid = GameCalls.Number(form, "id");
			if (!Dramas().Contains(qid))
			{
				return GameCalls.Error("no such drama");
			}
			Dictionary<string, object> drama = GameCalls.Ok();
			drama["id"] = qid;
			drama["title"] = Title(qid);
			drama["story"] = File.ReadAllText(Script(qid));
			return drama;
		}
		return null;
	}

	private static List<int> Dramas()
	{
		return BaseData.Table("quest").Select(q => BaseData.Int(q, "id")).Where(id => File.Exists(Script(id))).OrderBy(id => id).ToList();
	}

	private static string Script(int qid)
	{
		bool unitQuest = BaseData.Table("chara_quest").Any(r => BaseData.Int(r, "q_id") == qid);
		return Path.Combine(AppContext.BaseDirectory, "dramas", unitQuest ? "unit_quest.txt" : qid + ".txt");
	}

	private static string Title(int qid)
	{
		JsonElement? quest = Quests.Quest(qid);
		return quest.HasValue ? quest.Value.GetProperty("name").GetString() : string.Empty;
	}
}
