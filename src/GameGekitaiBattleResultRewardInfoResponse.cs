/*
 * Holds a reply with a reward_list of SSvGekitaiBattleResultRank entries and parses it by
 * advancing the helper's enumerator once per outer step.
 */
using System;
using System.Collections;
using System.Collections.Generic;

public class GameGekitaiBattleResultRewardInfoResponse : ServerWebResponse
{
	public GameGekitaiBattleResultRewardInfoResponse()
	{
		this.reward_list = null;
		this.__type = "GameGekitaiBattleResultRewardInfo";
	}

	public override IEnumerator ParseResponse(Dictionary<string, object> dictionary)
	{
		IEnumerator enumerator = ServerResponseParseHelper.ParseClass_GameGekitaiBattleResultRewardInfoResponse(dictionary, this);
		for (;;)
		{
			try
			{
				// If the first MoveNext throws, nothing is yielded and the exception goes straight
				// to SetException.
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

	public SSvGekitaiBattleResultRank[] reward_list;
}
