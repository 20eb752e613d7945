/*
 * Holds no payload fields; ParseResponse runs the helper's enumerator to its end or to its first
 * exception, which goes to SetException.
 */
using System;
using System.Collections;
using System.Collections.Generic;

public class GameFriendReleaseResponse : ServerWebResponse
{
	public GameFriendReleaseResponse()
	{
		this.__type = "GameFriendRelease";
	}

	public override IEnumerator ParseResponse(Dictionary<string, object> dictionary)
	{
		IEnumerator enumerator = ServerResponseParseHelper.ParseClass_GameFriendReleaseResponse(dictionary, this);
		for (;;)
		{
			try
			{
				if (!enumerator.MoveNext())
				{
					break;
				}
			}
			catch (Exception exception)
			{
				// After this the outer loop ends, so no later inner step runs.
				base.SetException(exception);
				break;
			}
			yield return enumerator;
		}
		yield break;
	}
}
