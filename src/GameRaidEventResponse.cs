/*
 * Holds a reply with url_raid, pickup_unit_id, raid_g_cnt and raid_chip_cnt, and parses it by
 * stepping the helper's enumerator one outer step per inner step.
 */
using System;
using System.Collections;
using System.Collections.Generic;

public class GameRaidEventResponse : ServerWebResponse
{
	public GameRaidEventResponse()
	{
		// url_raid starts as the empty string, not null, so string operations on it work before
		// assignment.
		this.url_raid = string.Empty;
		this.pickup_unit_id = 0;
		this.raid_g_cnt = 0;
		this.raid_chip_cnt = 0;
		this.__type = "GameRaidEvent";
	}

	public override IEnumerator ParseResponse(Dictionary<string, object> dictionary)
	{
		IEnumerator enumerator = ServerResponseParseHelper.ParseClass_GameRaidEventResponse(dictionary, this);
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

	public string url_raid;

	public int pickup_unit_id;

	public int raid_g_cnt;

	public int raid_chip_cnt;
}
