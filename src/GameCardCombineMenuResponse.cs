/*
 * Keeps the GameCardCombineMenu reply as an SSvUnit array, unit_list, which is null after
 * construction; ParseResponse advances the helper and stops at its end or on its first exception.
 */
using System.Collections;
using System.Collections.Generic;

public class GameCardCombineMenuResponse : ServerWebResponse
{
	public SSvUnit[] unit_list;

	public GameCardCombineMenuResponse()
	{
		unit_list = null;
		__type = "GameCardCombineMenu";
	}

	public override IEnumerator ParseResponse(Dictionary<string, object> dictionary)
	{
		IEnumerator e = ServerResponseParseHelper.ParseClass_GameCardCombineMenuResponse(dictionary, this);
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
