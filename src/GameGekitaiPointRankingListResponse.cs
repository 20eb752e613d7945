/*
 * Holds a reply with rank, ranking_cnt and a ranking_list array, and parses it through the
 * helper's enumerator, advancing it once per outer step.
 */
using System;
using System.Collections;
using System.Collections.Generic;

public class GameGekitaiPointRankingListResponse : ServerWebResponse
{
	public GameGekitaiPointRankingListResponse()
	{
		this.rank = 0;
		this.ranking_cnt = 0;
		// ranking_list starts null, so with no assignment a reader sees null rather than an empty
		// array.
		this.ranking_list = null;
		this.__type = "GameGekitaiPointRankingList";
	}

	public override IEnumerator ParseResponse(Dictionary<string, object> dictionary)
	{
		IEnumerator enumerator = ServerResponseParseHelper.ParseClass_GameGekitaiPointRankingListResponse(dictionary, this);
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

	public int rank;

	public int ranking_cnt;

	public SSvGekitaiPointRanking[] ranking_list;
}
