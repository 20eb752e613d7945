/*
 * Holds a reply with a long array unit_list, null until assigned, and parses by stepping the
 * helper's enumerator, recording any exception with SetException.
 */
using System;
using System.Collections;
using System.Collections.Generic;

public class GameGekitaiAutoPartySelectResponse : ServerWebResponse
{
	public GameGekitaiAutoPartySelectResponse()
	{
		this.unit_list = null;
		this.__type = "GameGekitaiAutoPartySelect";
	}

	public override IEnumerator ParseResponse(Dictionary<string, object> dictionary)
	{
		IEnumerator enumerator = ServerResponseParseHelper.ParseClass_GameGekitaiAutoPartySelectResponse(dictionary, this);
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
				// Recorded, not rethrown; the outer enumerator then ends normally.
				base.SetException(exception);
				break;
			}
			yield return enumerator;
		}
		yield break;
	}

	public long[] unit_list;
}
