/*
 * Holds a reply with one SSvFriendList array, null until assigned, and parses it by stepping the
 * helper's enumerator and reporting failures through SetException.
 */
using System;
using System.Collections;
using System.Collections.Generic;

public class GameFriendOfferAcceptResponse : ServerWebResponse
{
	public GameFriendOfferAcceptResponse()
	{
		this.list = null;
		this.__type = "GameFriendOfferAccept";
	}

	public override IEnumerator ParseResponse(Dictionary<string, object> dictionary)
	{
		IEnumerator enumerator = ServerResponseParseHelper.ParseClass_GameFriendOfferAcceptResponse(dictionary, this);
		for (;;)
		{
			// The try covers only MoveNext, as C# allows no yield return inside a try with a
			// catch.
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
			yield return enumerator;
		}
		yield break;
	}

	public SSvFriendList[] list;
}
