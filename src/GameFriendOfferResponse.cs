using System;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Carries only the __type tag; ParseResponse forwards the dictionary to the helper and advances
/// its enumerator, one outer step per inner step.
/// </summary>
public class GameFriendOfferResponse : ServerWebResponse
{
	public GameFriendOfferResponse()
	{
		this.__type = "GameFriendOffer";
	}

	public override IEnumerator ParseResponse(Dictionary<string, object> dictionary)
	{
		IEnumerator enumerator = ServerResponseParseHelper.ParseClass_GameFriendOfferResponse(dictionary, this);
		for (;;)
		{
			try
			{
				// A false MoveNext ends parsing with no further yield.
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
