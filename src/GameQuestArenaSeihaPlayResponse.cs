/*
 * Reply tagged "GameQuestArenaSeihaPlay" with own parties, enemy waves and drama arrays, filled by
 * a helper parser whose exceptions end parsing through SetException.
 */
using System.Collections;
using System.Collections.Generic;

public class GameQuestArenaSeihaPlayResponse : ServerWebResponse
{
	/// <summary>
	/// All three arrays start null; there is no pre-built object here like the multi-battle play
	/// reply's situation.
	/// </summary>
	public SSvArenaParty[] party_own = null;

	public SSvArenaSeihaEnemyTeam[] enemy_wave = null;

	public SSvDramaBaseData[] drama = null;

	public GameQuestArenaSeihaPlayResponse()
	{
		base.__type = "GameQuestArenaSeihaPlay";
	}

	public override IEnumerator ParseResponse(Dictionary<string, object> dictionary)
	{
		IEnumerator e = ServerResponseParseHelper.ParseClass_GameQuestArenaSeihaPlayResponse(dictionary, this);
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
