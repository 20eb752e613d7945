/*
 * Holds a reply with one SSvFriendList array, null at construction, and parses by stepping the
 * helper's enumerator with exceptions sent to SetException.
 */
using System;
using System.Collections;
using System.Collections.Generic;

public class GameFriendRemoveResponse : ServerWebResponse
{
	public GameFriendRemoveResponse()
	{
		this.list = null;
		this.__type = "GameFriendRemove";
	}

	public override IEnumerator ParseResponse(Dictionary<string, object> dictionary)
	{
		IEnumerator enumerator = ServerResponseParseHelper.ParseClass_GameFriendRemoveResponse(dictionary, this);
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
				base.SetException(exception);
				break;
			}
			// Yields the inner enumerator object, not the value it produced.
			yield return enumerator;
		}
		yield break;
	}

	public SSvFriendList[] list;
}
