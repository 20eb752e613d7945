/*
 * Holds an integer flag, a bonus int array and a reset cost from a remodel-detail reply,
 * defaulting to zero, null and zero. ParseResponse advances the helper's parse enumerator one step
 * per yield and stops at the first error.
 */
using System;

public class GameUserCardDetailRemodelResponse : ServerWebResponse
{
	public int flg;
	public int[] bonus;
	public int bonus_reset_cost;

	public GameUserCardDetailRemodelResponse()
	{
		flg = 0;
		bonus = null;
		bonus_reset_cost = 0;
		__type = "GameUserCardDetailRemodel";
	}

	public override System.Collections.IEnumerator ParseResponse(System.Collections.Generic.Dictionary<string, object> dictionary)
	{
		System.Collections.IEnumerator e = ServerResponseParseHelper.ParseClass_GameUserCardDetailRemodelResponse(dictionary, this);
		while (true)
		{
			try
			{
				if (!e.MoveNext())
				{
					break;
				}
			}
			catch (System.Exception innerException)
			{
				base.SetException(innerException);
				break;
			}
			yield return e;
		}
		yield break;
	}
}
