/*
 * Reply tagged "GameQuestArenaSeihaClearTeam" with one team_list array, filled by a helper parser
 * stepped inside a try so errors are stored, not thrown.
 */
using System.Collections;
using System.Collections.Generic;

public class GameQuestArenaSeihaClearTeamResponse : ServerWebResponse
{
	/// <summary>
	/// Null until the helper assigns it; check before iterating.
	/// </summary>
	public SSvArenaSeihaClearTeam[] team_list = null;

	public GameQuestArenaSeihaClearTeamResponse()
	{
		base.__type = "GameQuestArenaSeihaClearTeam";
	}

	public override IEnumerator ParseResponse(Dictionary<string, object> dictionary)
	{
		IEnumerator e = ServerResponseParseHelper.ParseClass_GameQuestArenaSeihaClearTeamResponse(dictionary, this);
		while (true)
		{
			try
			{
				if (!e.MoveNext())
				{
					break;
				}
			}
			catch (System.Exception exception)
			{
				SetException(exception);
				break;
			}
			yield return e;
		}
	}
}
