/*
 * Holds no payload fields; ParseResponse still runs the matching helper step by step so its
 * exceptions reach SetException.
 */
using System;
using System.Collections;
using System.Collections.Generic;

public class GameFriendAcceptResponse : ServerWebResponse
{
	public GameFriendAcceptResponse()
	{
		this.__type = "GameFriendAccept";
	}

	public override IEnumerator ParseResponse(Dictionary<string, object> dictionary)
	{
		IEnumerator enumerator = ServerResponseParseHelper.ParseClass_GameFriendAcceptResponse(dictionary, this);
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
				// Catching here ends the outer enumerator normally, so the caller sees completion
				// rather than an exception.
				base.SetException(exception);
				break;
			}
			yield return enumerator;
		}
		yield break;
	}
}
