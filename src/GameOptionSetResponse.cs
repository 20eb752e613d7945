/*
 * Reply tagged "GameOptionSet" with no fields; parsing only runs the helper to its end and records
 * an exception through SetException if one is raised.
 */
using System.Collections;
using System.Collections.Generic;

public class GameOptionSetResponse : ServerWebResponse
{
	public GameOptionSetResponse()
	{
		base.__type = "GameOptionSet";
	}

	public override IEnumerator ParseResponse(Dictionary<string, object> dictionary)
	{
		IEnumerator e = ServerResponseParseHelper.ParseClass_GameOptionSetResponse(dictionary, this);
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
