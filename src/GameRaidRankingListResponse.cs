/*
 * Holds a reply with rank, ranking_cnt and a list array, and parses it by advancing the helper's
 * enumerator, recording any exception with SetException.
 */
using System;
using System.Collections;
using System.Collections.Generic;

public class GameRaidRankingListResponse : ServerWebResponse
{
	public GameRaidRankingListResponse()
	{
		this.rank = 0;
		this.ranking_cnt = 0;
		this.list = null;
		this.__type = "GameRaidRankingList";
	}

	public override IEnumerator ParseResponse(Dictionary<string, object> dictionary)
	{
		IEnumerator enumerator = ServerResponseParseHelper.ParseClass_GameRaidRankingListResponse(dictionary, this);
		for (;;)
		{
			try
			{
				// MoveNext returning false ends the loop and the outer enumerator.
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

	public int rank;

	public int ranking_cnt;

	public SSvRaidRankingList[] list;
}
