/*
 * Reply tagged "GameMultiBattlePlay" bundling parties, situation, enemy waves, drama and assist
 * lists; the helper fills them in steps and any exception ends parsing through SetException.
 */
using System.Collections;
using System.Collections.Generic;

public class GameMultiBattlePlayResponse : ServerWebResponse
{
	public SSvMultiBattleParty[] party_own = null;

	public SSvMultiBattleSituation situation = new SSvMultiBattleSituation();

	public SSvMultiBattleEnemyTeam[] enemy_wave = null;

	public SSvDramaBaseData[] drama = null;

	public SSvMultiBattleAssist[] assist = null;

	public GameMultiBattlePlayResponse()
	{
		base.__type = "GameMultiBattlePlay";
	}

	public override IEnumerator ParseResponse(Dictionary<string, object> dictionary)
	{
		IEnumerator e = ServerResponseParseHelper.ParseClass_GameMultiBattlePlayResponse(dictionary, this);
		// Worked case: if the helper throws on its third MoveNext, two steps were yielded, the
		// exception is recorded and the loop breaks without rethrowing.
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
