/*
 * Reply tagged "GamePresentSell" with sold ids and int amounts including before_gold and
 * after_gold, filled by a helper parser stepped with exceptions recorded.
 */
using System.Collections;
using System.Collections.Generic;

public class GamePresentSellResponse : ServerWebResponse
{
	public long[] ids = null;

	public int get_ring = 0;

	public int get_gold = 0;

	public int get_ss = 0;

	/// <summary>
	/// No relation among get_gold, before_gold and after_gold is enforced here; each holds whatever
	/// the helper stores.
	/// </summary>
	public int before_gold = 0;

	public int after_gold = 0;

	public GamePresentSellResponse()
	{
		base.__type = "GamePresentSell";
	}

	public override IEnumerator ParseResponse(Dictionary<string, object> dictionary)
	{
		IEnumerator e = ServerResponseParseHelper.ParseClass_GamePresentSellResponse(dictionary, this);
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
