/*
 * Reply tagged "GameMultiBattleRewardRecv" with three long point values and a reward list, filled
 * by a stepped helper parser that records exceptions rather than throwing.
 */
using System.Collections;
using System.Collections.Generic;

public class GameMultiBattleRewardRecvResponse : ServerWebResponse
{
	public long pt_before = 0L;

	public long pt_after = 0L;

	public long pt_this = 0L;

	/// <summary>
	/// Stays null until the helper assigns it, so callers must check before iterating.
	/// </summary>
	public SSvBoxRewardPrize[] reward_list = null;

	public GameMultiBattleRewardRecvResponse()
	{
		base.__type = "GameMultiBattleRewardRecv";
	}

	public override IEnumerator ParseResponse(Dictionary<string, object> dictionary)
	{
		IEnumerator e = ServerResponseParseHelper.ParseClass_GameMultiBattleRewardRecvResponse(dictionary, this);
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
				SetException(exception);
				break;
			}
			yield return e;
		}
	}
}
