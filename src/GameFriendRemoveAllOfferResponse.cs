/*
 * Carries only the __type tag; parsing steps the matching helper's enumerator and records any
 * exception it throws instead of letting it escape.
 */
using System;
using System.Collections;
using System.Collections.Generic;

public class GameFriendRemoveAllOfferResponse : ServerWebResponse
{
	public GameFriendRemoveAllOfferResponse()
	{
		this.__type = "GameFriendRemoveAllOffer";
	}

	public override IEnumerator ParseResponse(Dictionary<string, object> dictionary)
	{
		IEnumerator enumerator = ServerResponseParseHelper.ParseClass_GameFriendRemoveAllOfferResponse(dictionary, this);
		for (;;)
		{
			try
			{
				// MoveNext is guarded alone since C# bars yield return inside a try with a catch.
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
}
