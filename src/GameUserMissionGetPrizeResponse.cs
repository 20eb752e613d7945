/*
 * Reply tagged "GameUserMissionGetPrize" with three error ints, id, pid and psid arrays, gg_id and
 * a pp list, filled by a helper parser stepped with exceptions recorded.
 */
using System.Collections;
using System.Collections.Generic;

public class GameUserMissionGetPrizeResponse : ServerWebResponse
{
	/// <summary>
	/// No constants are declared in this class for err, e_err or p_err; the AllGetPrize reply
	/// declares ERR and E_ERR.
	/// </summary>
	public int err = 0;

	public int e_err = 0;

	public int p_err = 0;

	public int[] id = null;

	public int gg_id = 0;

	public int[] pid = null;

	public int[] psid = null;

	public SSvPremiumList[] pp = null;

	public GameUserMissionGetPrizeResponse()
	{
		base.__type = "GameUserMissionGetPrize";
	}

	public override IEnumerator ParseResponse(Dictionary<string, object> dictionary)
	{
		IEnumerator e = ServerResponseParseHelper.ParseClass_GameUserMissionGetPrizeResponse(dictionary, this);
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
