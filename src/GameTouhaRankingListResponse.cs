/*
 * Holds a reply with rank, ranking_cnt and a list of SSvTouhaRankingList entries, and parses it by
 * advancing the helper's enumerator once per outer step.
 */
using System;
using System.Collections;
using System.Collections.Generic;

public class GameTouhaRankingListResponse : ServerWebResponse
{
	public GameTouhaRankingListResponse()
	{
		this.rank = 0;
		this.ranking_cnt = 0;
		this.list = null;
		this.__type = "GameTouhaRankingList";
	}

	public override IEnumerator ParseResponse(Dictionary<string, object> dictionary)
	{
		IEnumerator enumerator = ServerResponseParseHelper.ParseClass_GameTouhaRankingListResponse(dictionary, this);
		for (;;)
		{
			try
			{
				// Guarded alone because C# bars yield return inside a try with a catch.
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

	public SSvTouhaRankingList[] list;
}
