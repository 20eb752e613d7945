/*
 * Holds a reply with two card arrays, both null until assigned, and parses it by stepping the
 * enumerator that ServerResponseParseHelper builds from the dictionary and this instance.
 */
using System;
using System.Collections;
using System.Collections.Generic;

public class GameChipChangeSpecialUnitExecResponse : ServerWebResponse
{
	public GameChipChangeSpecialUnitExecResponse()
	{
		this.get_cards = null;
		this.pb_cards = null;
		this.__type = "GameChipChangeSpecialUnitExec";
	}

	public override IEnumerator ParseResponse(Dictionary<string, object> dictionary)
	{
		IEnumerator enumerator = ServerResponseParseHelper.ParseClass_GameChipChangeSpecialUnitExecResponse(dictionary, this);
		for (;;)
		{
			// MoveNext is alone in the try because C# forbids yield return inside a try that has a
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

	public SSvGetCard[] get_cards;

	public SSvPresentCard[] pb_cards;
}
