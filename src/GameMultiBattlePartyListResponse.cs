/*
 * Reply tagged "GameMultiBattlePartyList" carrying own parties, a situation and enemy waves,
 * filled step by step by a helper parser whose exceptions are recorded, not thrown.
 */
using System.Collections;
using System.Collections.Generic;

public class GameMultiBattlePartyListResponse : ServerWebResponse
{
	/// <summary>
	/// The arrays start null while situation starts as an empty object, so array readers must
	/// null-check if parsing stopped early.
	/// </summary>
	public SSvMultiBattleParty[] party_own = null;

	public SSvMultiBattleSituation situation = new SSvMultiBattleSituation();

	public SSvMultiBattleEnemyTeam[] enemy_wave = null;

	public GameMultiBattlePartyListResponse()
	{
		base.__type = "GameMultiBattlePartyList";
	}

	public override IEnumerator ParseResponse(Dictionary<string, object> dictionary)
	{
		IEnumerator e = ServerResponseParseHelper.ParseClass_GameMultiBattlePartyListResponse(dictionary, this);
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
