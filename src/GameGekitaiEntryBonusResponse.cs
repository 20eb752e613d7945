/*
 * Holds a reply with a title_list array, null until assigned, and parses it through the helper's
 * enumerator, stopping at its end or first exception.
 */
using System;
using System.Collections;
using System.Collections.Generic;

public class GameGekitaiEntryBonusResponse : ServerWebResponse
{
	public GameGekitaiEntryBonusResponse()
	{
		this.title_list = null;
		this.__type = "GameGekitaiEntryBonus";
	}

	public override IEnumerator ParseResponse(Dictionary<string, object> dictionary)
	{
		IEnumerator enumerator = ServerResponseParseHelper.ParseClass_GameGekitaiEntryBonusResponse(dictionary, this);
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
			// Each successful inner step produces one outer step.
			yield return enumerator;
		}
		yield break;
	}

	public SSvGekitaiEntryBonusTitle[] title_list;
}
