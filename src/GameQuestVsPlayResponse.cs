/*
 * Holds the GameQuestVsPlay reply: own party, a help unit, enemy teams, ranks, drama and event_id.
 * Only help_unit starts as a new object, an SSvUnit, so it is non-null before parsing while the
 * four arrays start null. ParseResponse steps the helper to completion.
 */
using System.Collections;
using System.Collections.Generic;

public class GameQuestVsPlayResponse : ServerWebResponse
{
	public SSvArenaParty[] party_own;
	public SSvUnit help_unit;
	public SSvArenaSeihaEnemyTeam[] enemy_wave;
	public SSvEnemyRank[] rank_list;
	public SSvDramaBaseData[] drama;
	public int event_id;

	public GameQuestVsPlayResponse()
	{
		party_own = null;
		help_unit = new SSvUnit();
		enemy_wave = null;
		rank_list = null;
		drama = null;
		event_id = 0;
		__type = "GameQuestVsPlay";
	}

	public override IEnumerator ParseResponse(Dictionary<string, object> dictionary)
	{
		IEnumerator e = ServerResponseParseHelper.ParseClass_GameQuestVsPlayResponse(dictionary, this);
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
