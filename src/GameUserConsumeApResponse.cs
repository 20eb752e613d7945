/*
 * Declares no reply fields and sets only __type. ParseResponse drives the helper's parse
 * enumerator until it finishes or throws, and a throw goes to SetException instead of the caller.
 */
using System;

public class GameUserConsumeApResponse : ServerWebResponse
{
	public GameUserConsumeApResponse()
	{
		__type = "GameUserConsumeAp";
	}

	public override System.Collections.IEnumerator ParseResponse(System.Collections.Generic.Dictionary<string, object> dictionary)
	{
		System.Collections.IEnumerator e = ServerResponseParseHelper.ParseClass_GameUserConsumeApResponse(dictionary, this);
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
