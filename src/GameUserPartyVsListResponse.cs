/*
 * Holds the own-party array, an enemy-wave array and two integer selectors, which start null or
 * zero. ParseResponse iterates the helper's parse enumerator and hands any step's exception to
 * SetException before stopping.
 */
using System;

public class GameUserPartyVsListResponse : ServerWebResponse
{
	public SSvArenaParty[] party_own;

	public SSvArenaSeihaEnemyTeam[] enemy_wave;

	public int main_pt;

	public int disp_party_no;

	public GameUserPartyVsListResponse()
	{
		// Both arrays remain null unless the helper assigns them.
		party_own = null;
		enemy_wave = null;
		main_pt = 0;
		disp_party_no = 0;
		__type = "GameUserPartyVsList";
	}

	public override System.Collections.IEnumerator ParseResponse(System.Collections.Generic.Dictionary<string, object> dictionary)
	{
		System.Collections.IEnumerator e = ServerResponseParseHelper.ParseClass_GameUserPartyVsListResponse(dictionary, this);
		while (true)
		{
			try
			{
				if (!e.MoveNext())
				{
					break;
				}
			}
			catch (System.Exception innerException)
			{
				base.SetException(innerException);
				break;
			}
			yield return e;
		}
		yield break;
	}
}
