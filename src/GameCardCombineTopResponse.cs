/*
 * Holds the reply to GameCardCombineTop: gold, cost and a card list, starting at zero and null.
 * ParseResponse yields once per helper step and turns a thrown exception into a SetException call
 * instead of rethrowing it.
 */
using System.Collections;
using System.Collections.Generic;

public class GameCardCombineTopResponse : ServerWebResponse
{
	public int gold;
	public int cost;
	public SSvCard[] list;

	public GameCardCombineTopResponse()
	{
		gold = 0;
		cost = 0;
		list = null;
		__type = "GameCardCombineTop";
	}

	public override IEnumerator ParseResponse(Dictionary<string, object> dictionary)
	{
		IEnumerator e = ServerResponseParseHelper.ParseClass_GameCardCombineTopResponse(dictionary, this);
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
