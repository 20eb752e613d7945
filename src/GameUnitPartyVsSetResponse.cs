/*
 * Has no payload fields; the constructor only sets __type. ParseResponse drives the helper's
 * enumerator one step per yield, and an exception thrown by any step ends iteration through
 * SetException.
 */
using System;

public class GameUnitPartyVsSetResponse : ServerWebResponse
{
	public GameUnitPartyVsSetResponse()
	{
		__type = "GameUnitPartyVsSet";
	}

	public override System.Collections.IEnumerator ParseResponse(System.Collections.Generic.Dictionary<string, object> dictionary)
	{
		System.Collections.IEnumerator e = ServerResponseParseHelper.ParseClass_GameUnitPartyVsSetResponse(dictionary, this);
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
