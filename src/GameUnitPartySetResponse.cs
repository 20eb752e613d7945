/*
 * Declares no data fields of its own and sets only __type. ParseResponse still runs the helper's
 * parse enumerator to its end, or until its first exception, which goes to SetException.
 */
using System;

public class GameUnitPartySetResponse : ServerWebResponse
{
	public GameUnitPartySetResponse()
	{
		__type = "GameUnitPartySet";
	}

	public override System.Collections.IEnumerator ParseResponse(System.Collections.Generic.Dictionary<string, object> dictionary)
	{
		System.Collections.IEnumerator e = ServerResponseParseHelper.ParseClass_GameUnitPartySetResponse(dictionary, this);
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
