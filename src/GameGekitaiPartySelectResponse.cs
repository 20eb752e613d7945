/*
 * Holds a reply with one unit_info_list array, null until assigned, and parses by advancing the
 * helper's enumerator and routing exceptions to SetException.
 */
using System;
using System.Collections;
using System.Collections.Generic;

public class GameGekitaiPartySelectResponse : ServerWebResponse
{
	public GameGekitaiPartySelectResponse()
	{
		this.unit_info_list = null;
		this.__type = "GameGekitaiPartySelect";
	}

	public override IEnumerator ParseResponse(Dictionary<string, object> dictionary)
	{
		IEnumerator enumerator = ServerResponseParseHelper.ParseClass_GameGekitaiPartySelectResponse(dictionary, this);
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
			// Yields the inner enumerator so each of its steps becomes one outer step.
			yield return enumerator;
		}
		yield break;
	}

	public SSvGekitaiUnitInfo[] unit_info_list;
}
