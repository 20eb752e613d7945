/*
 * Declares no fields of its own; the constructor assigns only __type. ParseResponse iterates the
 * helper's parse enumerator and stops once it is exhausted or after the first exception goes to
 * SetException.
 */
using System;

public class GameUserConsumeMpResponse : ServerWebResponse
{
	public GameUserConsumeMpResponse()
	{
		__type = "GameUserConsumeMp";
	}

	public override System.Collections.IEnumerator ParseResponse(System.Collections.Generic.Dictionary<string, object> dictionary)
	{
		System.Collections.IEnumerator e = ServerResponseParseHelper.ParseClass_GameUserConsumeMpResponse(dictionary, this);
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
