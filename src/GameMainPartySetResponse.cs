/*
 * Reply to GameMainPartySet with no fields of its own; only __type is set, and ParseResponse still
 * steps the helper so that parse errors reach SetException.
 */
using System.Collections;
using System.Collections.Generic;

public class GameMainPartySetResponse : ServerWebResponse
{
	public GameMainPartySetResponse()
	{
		__type = "GameMainPartySet";
	}

	public override IEnumerator ParseResponse(Dictionary<string, object> dictionary)
	{
		IEnumerator e = ServerResponseParseHelper.ParseClass_GameMainPartySetResponse(dictionary, this);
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
