/*
 * Holds a party array plus integer selectors, a cost and a long end time, all null or zero until
 * parsed. ParseResponse drives the helper's parse enumerator, yielding after each step and
 * stopping on failure.
 */
using System;

public class GameUserPartyListResponse : ServerWebResponse
{
	public SSvUnitParty[] party;

	public int main_pt;

	public int disp_party_no;

	public int cost;

	public long end_time;

	public GameUserPartyListResponse()
	{
		// Fields the helper never assigns keep these defaults, so zero and null can also mean not
		// received.
		party = null;
		main_pt = 0;
		disp_party_no = 0;
		cost = 0;
		end_time = 0L;
		__type = "GameUserPartyList";
	}

	public override System.Collections.IEnumerator ParseResponse(System.Collections.Generic.Dictionary<string, object> dictionary)
	{
		System.Collections.IEnumerator e = ServerResponseParseHelper.ParseClass_GameUserPartyListResponse(dictionary, this);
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
