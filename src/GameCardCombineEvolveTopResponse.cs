/*
 * Keeps the GameCardCombineEvolveTop reply, a card array that starts null; ParseResponse walks the
 * helper and, unlike a plain foreach over it, keeps a thrown exception from escaping the
 * coroutine.
 */
using System.Collections;
using System.Collections.Generic;

public class GameCardCombineEvolveTopResponse : ServerWebResponse
{
	public SSvCard[] list;

	public GameCardCombineEvolveTopResponse()
	{
		list = null;
		__type = "GameCardCombineEvolveTop";
	}

	public override IEnumerator ParseResponse(Dictionary<string, object> dictionary)
	{
		IEnumerator e = ServerResponseParseHelper.ParseClass_GameCardCombineEvolveTopResponse(dictionary, this);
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
