/*
 * Holds a reply with an int pt_total and a reward_list array, and parses by stepping the helper's
 * enumerator, passing any exception to SetException.
 */
using System;
using System.Collections;
using System.Collections.Generic;

public class GameGekitaiPointRankingRewardInfoResponse : ServerWebResponse
{
	public GameGekitaiPointRankingRewardInfoResponse()
	{
		this.pt_total = 0;
		this.reward_list = null;
		this.__type = "GameGekitaiPointRankingRewardInfo";
	}

	public override IEnumerator ParseResponse(Dictionary<string, object> dictionary)
	{
		IEnumerator enumerator = ServerResponseParseHelper.ParseClass_GameGekitaiPointRankingRewardInfoResponse(dictionary, this);
		for (;;)
		{
			// If the second MoveNext throws, only the first step was yielded before parsing ends.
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

	public int pt_total;

	public SSvGekitaiPointReward[] reward_list;
}
