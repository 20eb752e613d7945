/*
 * Carries the GameSellArenaParts reply: get_gold, before_gold and after_gold, each zero after
 * construction; ParseResponse runs the helper step by step and stops at the first exception, which
 * it stores with SetException.
 */
using System.Collections;
using System.Collections.Generic;

public class GameSellArenaPartsResponse : ServerWebResponse
{
	public int get_gold;
	public int before_gold;
	public int after_gold;

	public GameSellArenaPartsResponse()
	{
		get_gold = 0;
		before_gold = 0;
		after_gold = 0;
		__type = "GameSellArenaParts";
	}

	public override IEnumerator ParseResponse(Dictionary<string, object> dictionary)
	{
		IEnumerator e = ServerResponseParseHelper.ParseClass_GameSellArenaPartsResponse(dictionary, this);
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
