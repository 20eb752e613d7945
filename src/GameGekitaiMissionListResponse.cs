/*
 * Holds a reply with pt_total as a long, pt_border as an int and a mission_list array, and parses
 * it by stepping the helper's enumerator.
 */
using System;
using System.Collections;
using System.Collections.Generic;

public class GameGekitaiMissionListResponse : ServerWebResponse
{
	public GameGekitaiMissionListResponse()
	{
		this.pt_total = 0L;
		this.pt_border = 0;
		this.mission_list = null;
		this.__type = "GameGekitaiMissionList";
	}

	public override IEnumerator ParseResponse(Dictionary<string, object> dictionary)
	{
		IEnumerator enumerator = ServerResponseParseHelper.ParseClass_GameGekitaiMissionListResponse(dictionary, this);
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
				// The exception is stored and the loop stops without rethrowing.
				base.SetException(exception);
				break;
			}
			yield return enumerator;
		}
		yield break;
	}

	public long pt_total;

	public int pt_border;

	public SSvGekitaiMission[] mission_list;
}
