/*
 * Carries five integer amounts from a card-sale reply, all zero before parsing. ParseResponse
 * advances the helper's enumerator step by step and ends early if a step throws.
 */
using System;

public class GameSellCardResponse : ServerWebResponse
{
	public int get_ring;
	public int get_gold;
	public int get_ss;
	public int before_gold;
	public int after_gold;

	public GameSellCardResponse()
	{
		get_ring = 0;
		get_gold = 0;
		get_ss = 0;
		before_gold = 0;
		after_gold = 0;
		__type = "GameSellCard";
	}

	public override System.Collections.IEnumerator ParseResponse(System.Collections.Generic.Dictionary<string, object> dictionary)
	{
		System.Collections.IEnumerator e = ServerResponseParseHelper.ParseClass_GameSellCardResponse(dictionary, this);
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
				// The exception from a failed step is handed to the base class, and no later step
				// of the helper runs.
				base.SetException(innerException);
				break;
			}
			yield return e;
		}
		yield break;
	}
}
