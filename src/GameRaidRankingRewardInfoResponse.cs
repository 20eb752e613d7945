/*
 * Holds a reply with an int pt and a list of SSvRaidRewardList entries, and parses by stepping the
 * helper's enumerator until it ends or throws.
 */
using System;
using System.Collections;
using System.Collections.Generic;

public class GameRaidRankingRewardInfoResponse : ServerWebResponse
{
	public GameRaidRankingRewardInfoResponse()
	{
		this.pt = 0;
		this.list = null;
		this.__type = "GameRaidRankingRewardInfo";
	}

	public override IEnumerator ParseResponse(Dictionary<string, object> dictionary)
	{
		IEnumerator enumerator = ServerResponseParseHelper.ParseClass_GameRaidRankingRewardInfoResponse(dictionary, this);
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
			// Yields the inner enumerator itself for each inner step.
			yield return enumerator;
		}
		yield break;
	}

	public int pt;

	public SSvRaidRewardList[] list;
}
