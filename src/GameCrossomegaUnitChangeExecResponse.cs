/*
 * Holds a reply with one SSvGetCard and one SSvPresentCard, created empty in the constructor so
 * they are not null unless reassigned, and parses by stepping the helper's enumerator.
 */
using System;
using System.Collections;
using System.Collections.Generic;

public class GameCrossomegaUnitChangeExecResponse : ServerWebResponse
{
	public GameCrossomegaUnitChangeExecResponse()
	{
		this.get_card = new SSvGetCard();
		this.pb_card = new SSvPresentCard();
		this.__type = "GameCrossomegaUnitChangeExec";
	}

	public override IEnumerator ParseResponse(Dictionary<string, object> dictionary)
	{
		IEnumerator enumerator = ServerResponseParseHelper.ParseClass_GameCrossomegaUnitChangeExecResponse(dictionary, this);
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
				// The exception is stored, not rethrown, and the loop ends.
				base.SetException(exception);
				break;
			}
			yield return enumerator;
		}
		yield break;
	}

	public SSvGetCard get_card;

	public SSvPresentCard pb_card;
}
