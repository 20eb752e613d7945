/*
 * Holds a count, a stamina object and two integer fields from a recovery reply. ParseResponse runs
 * the helper's parse enumerator one step per yield and stops after passing any exception to
 * SetException.
 */
using System;

public class GameUserRecoverApResponse : ServerWebResponse
{
	public int cnt;

	public SSvUserStamina stamina;

	public int cp_buy;

	public int cp_free;

	public GameUserRecoverApResponse()
	{
		cnt = 0;
		// The stamina object is created here, so the field is non-null even when parsing fails.
		stamina = new SSvUserStamina();
		cp_buy = 0;
		cp_free = 0;
		__type = "GameUserRecoverAp";
	}

	public override System.Collections.IEnumerator ParseResponse(System.Collections.Generic.Dictionary<string, object> dictionary)
	{
		System.Collections.IEnumerator e = ServerResponseParseHelper.ParseClass_GameUserRecoverApResponse(dictionary, this);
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
