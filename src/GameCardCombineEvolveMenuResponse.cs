/*
 * Keeps the GameCardCombineEvolveMenu reply as an SSvCombineEvolveList array, null until the parse
 * helper sets it.
 */
using System.Collections;
using System.Collections.Generic;

public class GameCardCombineEvolveMenuResponse : ServerWebResponse
{
	public SSvCombineEvolveList[] list;

	public GameCardCombineEvolveMenuResponse()
	{
		list = null;
		__type = "GameCardCombineEvolveMenu";
	}

	public override IEnumerator ParseResponse(Dictionary<string, object> dictionary)
	{
		IEnumerator e = ServerResponseParseHelper.ParseClass_GameCardCombineEvolveMenuResponse(dictionary, this);
		while (true)
		{
			// Only MoveNext sits inside the try because C# forbids yield return inside a try block
			// that has a catch clause.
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
