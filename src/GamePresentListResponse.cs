/*
 * Reply tagged "GamePresentList" with a single list array filled by a helper parser, which is
 * stepped inside a try so exceptions are recorded.
 */
using System.Collections;
using System.Collections.Generic;

public class GamePresentListResponse : ServerWebResponse
{
	/// <summary>
	/// Null until the helper sets it.
	/// </summary>
	public SSvPresentList[] list = null;

	public GamePresentListResponse()
	{
		base.__type = "GamePresentList";
	}

	public override IEnumerator ParseResponse(Dictionary<string, object> dictionary)
	{
		IEnumerator e = ServerResponseParseHelper.ParseClass_GamePresentListResponse(dictionary, this);
		while (true)
		{
			try
			{
				if (!e.MoveNext())
				{
					break;
				}
			}
			catch (System.Exception exception)
			{
				SetException(exception);
				break;
			}
			yield return e;
		}
	}
}
