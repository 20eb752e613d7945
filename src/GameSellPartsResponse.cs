/*
 * Holds four integer amounts from a parts-sale reply, zeroed by the constructor. ParseResponse
 * wraps the helper's parse enumerator so that parse errors end iteration instead of escaping.
 */
using System;

public class GameSellPartsResponse : ServerWebResponse
{
	public int get_ring;
	public int get_gold;
	public int before_gold;
	public int after_gold;

	public GameSellPartsResponse()
	{
		get_ring = 0;
		get_gold = 0;
		before_gold = 0;
		after_gold = 0;
		__type = "GameSellParts";
	}

	public override System.Collections.IEnumerator ParseResponse(System.Collections.Generic.Dictionary<string, object> dictionary)
	{
		System.Collections.IEnumerator e = ServerResponseParseHelper.ParseClass_GameSellPartsResponse(dictionary, this);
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
			// MoveNext sits inside the try and this yield sits outside it because C# forbids yield
			// return inside a try block that has a catch.
			yield return e;
		}
		yield break;
	}
}
