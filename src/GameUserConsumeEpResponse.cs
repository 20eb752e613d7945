/*
 * Sets only __type and declares no fields. ParseResponse runs the helper's enumerator step by
 * step, so a parse error ends enumeration through SetException instead of propagating.
 */
using System;

public class GameUserConsumeEpResponse : ServerWebResponse
{
	public GameUserConsumeEpResponse()
	{
		__type = "GameUserConsumeEp";
	}

	public override System.Collections.IEnumerator ParseResponse(System.Collections.Generic.Dictionary<string, object> dictionary)
	{
		System.Collections.IEnumerator e = ServerResponseParseHelper.ParseClass_GameUserConsumeEpResponse(dictionary, this);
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
