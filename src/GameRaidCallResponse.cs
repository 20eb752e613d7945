/*
 * Holds no payload fields; ParseResponse advances the helper's enumerator until it finishes or
 * throws, and a thrown exception goes to SetException.
 */
using System;
using System.Collections;
using System.Collections.Generic;

public class GameRaidCallResponse : ServerWebResponse
{
	public GameRaidCallResponse()
	{
		this.__type = "GameRaidCall";
	}

	public override IEnumerator ParseResponse(Dictionary<string, object> dictionary)
	{
		IEnumerator enumerator = ServerResponseParseHelper.ParseClass_GameRaidCallResponse(dictionary, this);
		for (;;)
		{
			// The try wraps only MoveNext because yield return cannot sit in a try with a catch.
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
