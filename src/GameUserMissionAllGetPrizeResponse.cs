/*
 * Reply tagged "GameUserMissionAllGetPrize" with two error codes, err and e_err, plus id, pid and
 * psid arrays, filled by a stepped helper parser that records exceptions.
 */
using System.Collections;
using System.Collections.Generic;

public class GameUserMissionAllGetPrizeResponse : ServerWebResponse
{
	/// <summary>
	/// err の値 (通常ミッション)
	/// </summary>
	public static class ERR
	{
		public const int SUCCESS = 0;
		public const int EXPIRED = 1;	// 期限切れ
	}

	/// <summary>
	/// e_err の値 (イベントミッション)
	/// </summary>
	public static class E_ERR
	{
		public const int SUCCESS = 0;
		public const int EXPIRED = 1;	// 期限切れ
	}

	/// <summary>
	/// Default 0 equals ERR.SUCCESS, so an err the helper never sets reads as success.
	/// </summary>
	public int err = 0;

	/// <summary>
	/// Likewise starts equal to E_ERR.SUCCESS.
	/// </summary>
	public int e_err = 0;

	public int[] id = null;

	public int[] pid = null;

	public int[] psid = null;

	public GameUserMissionAllGetPrizeResponse()
	{
		base.__type = "GameUserMissionAllGetPrize";
	}

	public override IEnumerator ParseResponse(Dictionary<string, object> dictionary)
	{
		IEnumerator e = ServerResponseParseHelper.ParseClass_GameUserMissionAllGetPrizeResponse(dictionary, this);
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
