/*
 * Holds a reply with an int pt and a list of SSvTouhaRewardList entries, and parses through the
 * helper's enumerator until it ends or throws.
 */
using System;
using System.Collections;
using System.Collections.Generic;

public class GameTouhaRankingRewardInfoResponse : ServerWebResponse
{
	public GameTouhaRankingRewardInfoResponse()
	{
		this.pt = 0;
		this.list = null;
		this.__type = "GameTouhaRankingRewardInfo";
	}

	public override IEnumerator ParseResponse(Dictionary<string, object> dictionary)
	{
		IEnumerator enumerator = ServerResponseParseHelper.ParseClass_GameTouhaRankingRewardInfoResponse(dictionary, this);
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
				// Passed to SetException rather than rethrown, and the loop stops.
				base.SetException(exception);
				break;
			}
			yield return enumerator;
		}
		yield break;
	}

	public int pt;

	public SSvTouhaRewardList[] list;
}
