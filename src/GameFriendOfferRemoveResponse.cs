using System;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Holds no payload fields; parsing runs the matching helper's enumerator step by step and hands
/// any exception to SetException instead of throwing it.
/// </summary>
public class GameFriendOfferRemoveResponse : ServerWebResponse
{
	public GameFriendOfferRemoveResponse()
	{
		this.__type = "GameFriendOfferRemove";
	}

	public override IEnumerator ParseResponse(Dictionary<string, object> dictionary)
	{
		IEnumerator enumerator = ServerResponseParseHelper.ParseClass_GameFriendOfferRemoveResponse(dictionary, this);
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
			// The yielded value is the inner enumerator, so a caller sees each of its steps.
			yield return enumerator;
		}
		yield break;
	}
}
