/*
 * Holds a reply with url_touha, pickup_unit_id, touha_g_cnt and touha_chip_cnt, and parses by
 * stepping the helper's enumerator, sending any exception to SetException.
 */
using System;
using System.Collections;
using System.Collections.Generic;

public class GameTouhaEventResponse : ServerWebResponse
{
	public GameTouhaEventResponse()
	{
		// url_touha starts as the empty string rather than null, and the counts start at zero.
		this.url_touha = string.Empty;
		this.pickup_unit_id = 0;
		this.touha_g_cnt = 0;
		this.touha_chip_cnt = 0;
		this.__type = "GameTouhaEvent";
	}

	public override IEnumerator ParseResponse(Dictionary<string, object> dictionary)
	{
		IEnumerator enumerator = ServerResponseParseHelper.ParseClass_GameTouhaEventResponse(dictionary, this);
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

	public string url_touha;

	public int pickup_unit_id;

	public int touha_g_cnt;

	public int touha_chip_cnt;
}
