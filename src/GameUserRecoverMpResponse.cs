/*
 * Holds a count, a stamina object and a long server time from a recovery reply. ParseResponse
 * drives the helper's parse enumerator, yielding after each step and handing any exception to
 * SetException.
 */
using System;

public class GameUserRecoverMpResponse : ServerWebResponse
{
	public int cnt;

	public SSvUserStamina stamina;

	public long server_tm;

	public GameUserRecoverMpResponse()
	{
		cnt = 0;
		// Constructed here, so the field is non-null even before parsing.
		stamina = new SSvUserStamina();
		server_tm = 0L;
		__type = "GameUserRecoverMp";
	}

	public override System.Collections.IEnumerator ParseResponse(System.Collections.Generic.Dictionary<string, object> dictionary)
	{
		System.Collections.IEnumerator e = ServerResponseParseHelper.ParseClass_GameUserRecoverMpResponse(dictionary, this);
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
