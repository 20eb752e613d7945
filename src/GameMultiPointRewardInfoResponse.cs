/*
 * Reply tagged "GameMultiPointRewardInfo" holding a long point total and a reward list, filled
 * through a helper parser stepped one MoveNext at a time.
 */
using System.Collections;
using System.Collections.Generic;

public class GameMultiPointRewardInfoResponse : ServerWebResponse
{
	public long pt_total = 0L;

	public SSvPointRewardPrize[] reward_list = null;

	public GameMultiPointRewardInfoResponse()
	{
		base.__type = "GameMultiPointRewardInfo";
	}

	public override IEnumerator ParseResponse(Dictionary<string, object> dictionary)
	{
		IEnumerator e = ServerResponseParseHelper.ParseClass_GameMultiPointRewardInfoResponse(dictionary, this);
		while (true)
		{
			try
			{
				if (!e.MoveNext())
				{
					break;
				}
			}
			catch (System.Exception exception)
			{
				// Records the failure and breaks, so the exception never reaches the caller's
				// MoveNext.
				SetException(exception);
				break;
			}
			yield return e;
		}
	}
}
