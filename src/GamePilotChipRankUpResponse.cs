/*
 * Reply tagged "GamePilotChipRankUp" that adds no fields; its parse only drives the helper
 * enumerator and stores an exception through SetException if one occurs.
 */
using System.Collections;
using System.Collections.Generic;

public class GamePilotChipRankUpResponse : ServerWebResponse
{
	public GamePilotChipRankUpResponse()
	{
		base.__type = "GamePilotChipRankUp";
	}

	public override IEnumerator ParseResponse(Dictionary<string, object> dictionary)
	{
		IEnumerator e = ServerResponseParseHelper.ParseClass_GamePilotChipRankUpResponse(dictionary, this);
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
