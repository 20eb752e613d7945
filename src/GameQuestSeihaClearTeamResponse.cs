/*
 * Keeps the GameQuestSeihaClearTeam reply as a team array, null until the helper sets it;
 * ParseResponse yields after every helper step and ends quietly after passing an exception to
 * SetException.
 */
using System.Collections;
using System.Collections.Generic;

public class GameQuestSeihaClearTeamResponse : ServerWebResponse
{
	public SSvSeihaClearTeam[] team;

	public GameQuestSeihaClearTeamResponse()
	{
		team = null;
		__type = "GameQuestSeihaClearTeam";
	}

	public override IEnumerator ParseResponse(Dictionary<string, object> dictionary)
	{
		IEnumerator e = ServerResponseParseHelper.ParseClass_GameQuestSeihaClearTeamResponse(dictionary, this);
		while (true)
		{
			try
			{
				if (!e.MoveNext())
				{
					break;
				}
			}
			catch (System.Exception ex)
			{
				SetException(ex);
				break;
			}
			yield return e;
		}
	}
}
