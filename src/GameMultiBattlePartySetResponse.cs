/*
 * Reply tagged "GameMultiBattlePartySet" with no fields of its own, so parsing only runs the
 * helper to its end and records any exception it raises.
 */
using System.Collections;
using System.Collections.Generic;

public class GameMultiBattlePartySetResponse : ServerWebResponse
{
	public GameMultiBattlePartySetResponse()
	{
		base.__type = "GameMultiBattlePartySet";
	}

	public override IEnumerator ParseResponse(Dictionary<string, object> dictionary)
	{
		IEnumerator e = ServerResponseParseHelper.ParseClass_GameMultiBattlePartySetResponse(dictionary, this);
		while (true)
		{
			try
			{
				if (!e.MoveNext())
				{
					break;
				}
			}
			catch (System.Exception exception)
			{
				SetException(exception);
				break;
			}
			yield return e;
		}
	}
}
