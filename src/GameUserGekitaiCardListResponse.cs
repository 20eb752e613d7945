/*
 * Holds a reply with one SSvGekitaiCard array, null until assigned, and parses by stepping the
 * helper's enumerator, passing exceptions to SetException.
 */
using System;
using System.Collections;
using System.Collections.Generic;

public class GameUserGekitaiCardListResponse : ServerWebResponse
{
	public GameUserGekitaiCardListResponse()
	{
		this.list = null;
		this.__type = "GameUserGekitaiCardList";
	}

	public override IEnumerator ParseResponse(Dictionary<string, object> dictionary)
	{
		IEnumerator enumerator = ServerResponseParseHelper.ParseClass_GameUserGekitaiCardListResponse(dictionary, this);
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
			// One outer step is yielded per successful inner step.
			yield return enumerator;
		}
		yield break;
	}

	public SSvGekitaiCard[] list;
}
