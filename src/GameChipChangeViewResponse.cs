/*
 * Carries no fields of its own beyond the __type tag; parsing advances the helper's enumerator,
 * routes any exception it throws to SetException, then stops.
 */
using System;
using System.Collections;
using System.Collections.Generic;

public class GameChipChangeViewResponse : ServerWebResponse
{
	public GameChipChangeViewResponse()
	{
		this.__type = "GameChipChangeView";
	}

	public override IEnumerator ParseResponse(Dictionary<string, object> dictionary)
	{
		IEnumerator enumerator = ServerResponseParseHelper.ParseClass_GameChipChangeViewResponse(dictionary, this);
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
