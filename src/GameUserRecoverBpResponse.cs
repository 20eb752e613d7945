/*
 * Holds a count and a stamina object from a recovery reply. ParseResponse advances the helper's
 * enumerator step by step, yielding between steps and routing exceptions to SetException.
 */
using System;

public class GameUserRecoverBpResponse : ServerWebResponse
{
	public int cnt;

	public SSvUserStamina stamina;

	public GameUserRecoverBpResponse()
	{
		cnt = 0;
		// Created eagerly, so the field is never null before the helper runs.
		stamina = new SSvUserStamina();
		__type = "GameUserRecoverBp";
	}

	public override System.Collections.IEnumerator ParseResponse(System.Collections.Generic.Dictionary<string, object> dictionary)
	{
		System.Collections.IEnumerator e = ServerResponseParseHelper.ParseClass_GameUserRecoverBpResponse(dictionary, this);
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
