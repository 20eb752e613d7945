/*
 * Holds no payload fields; parsing advances the helper's enumerator once per outer step and stops
 * at the end or at the first exception.
 */
using System;
using System.Collections;
using System.Collections.Generic;

public class GameFriendRemoveOfferResponse : ServerWebResponse
{
	public GameFriendRemoveOfferResponse()
	{
		this.__type = "GameFriendRemoveOffer";
	}

	public override IEnumerator ParseResponse(Dictionary<string, object> dictionary)
	{
		// The helper receives this instance along with the dictionary.
		IEnumerator enumerator = ServerResponseParseHelper.ParseClass_GameFriendRemoveOfferResponse(dictionary, this);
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
			yield return enumerator;
		}
		yield break;
	}
}
