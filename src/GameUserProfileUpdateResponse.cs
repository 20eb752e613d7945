/*
 * Only __type is set; the class declares no reply fields. ParseResponse steps through the helper's
 * parse enumerator and stops on exhaustion or on the first exception, which goes to SetException.
 */
using System;

public class GameUserProfileUpdateResponse : ServerWebResponse
{
	public GameUserProfileUpdateResponse()
	{
		__type = "GameUserProfileUpdate";
	}

	public override System.Collections.IEnumerator ParseResponse(System.Collections.Generic.Dictionary<string, object> dictionary)
	{
		System.Collections.IEnumerator e = ServerResponseParseHelper.ParseClass_GameUserProfileUpdateResponse(dictionary, this);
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
