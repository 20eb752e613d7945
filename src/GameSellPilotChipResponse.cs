/*
 * Holds three gold amounts from a pilot-chip sale reply, all zero until parsed. ParseResponse
 * drives the helper's enumerator and stops at its end or at its first exception.
 */
using System;

public class GameSellPilotChipResponse : ServerWebResponse
{
	public int get_gold;
	public int before_gold;
	public int after_gold;

	public GameSellPilotChipResponse()
	{
		get_gold = 0;
		before_gold = 0;
		after_gold = 0;
		__type = "GameSellPilotChip";
	}

	public override System.Collections.IEnumerator ParseResponse(System.Collections.Generic.Dictionary<string, object> dictionary)
	{
		System.Collections.IEnumerator e = ServerResponseParseHelper.ParseClass_GameSellPilotChipResponse(dictionary, this);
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
				// After SetException the loop breaks, so the caller sees the enumeration end
				// normally instead of seeing a throw.
				base.SetException(innerException);
				break;
			}
			yield return e;
		}
		yield break;
	}
}
