/*
 * Has no payload fields; only __type is set. ParseResponse steps the helper's parse routine,
 * yielding between steps and ending quietly after passing any exception to SetException.
 */
using System;

public class GameUserConsumeBpResponse : ServerWebResponse
{
	public GameUserConsumeBpResponse()
	{
		__type = "GameUserConsumeBp";
	}

	public override System.Collections.IEnumerator ParseResponse(System.Collections.Generic.Dictionary<string, object> dictionary)
	{
		System.Collections.IEnumerator e = ServerResponseParseHelper.ParseClass_GameUserConsumeBpResponse(dictionary, this);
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
