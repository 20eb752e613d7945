/*
 * Holds a count and a stamina object, with the count at zero and the stamina freshly constructed.
 * ParseResponse iterates the helper's parse enumerator until it ends or until a step throws.
 */
using System;

public class GameUserRecoverEpResponse : ServerWebResponse
{
	public int cnt;

	public SSvUserStamina stamina;

	public GameUserRecoverEpResponse()
	{
		cnt = 0;
		stamina = new SSvUserStamina();
		__type = "GameUserRecoverEp";
	}

	public override System.Collections.IEnumerator ParseResponse(System.Collections.Generic.Dictionary<string, object> dictionary)
	{
		System.Collections.IEnumerator e = ServerResponseParseHelper.ParseClass_GameUserRecoverEpResponse(dictionary, this);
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
				// A thrown step is recorded through the base class and ends the loop, so the
				// fields keep whatever values the helper had set by then.
				base.SetException(innerException);
				break;
			}
			yield return e;
		}
		yield break;
	}
}
