/*
 * Reply tagged "GameOptionGet" with a param_array and an int auth_flg, filled through a stepped
 * helper parser with exceptions caught.
 */
using System.Collections;
using System.Collections.Generic;

public class GameOptionGetResponse : ServerWebResponse
{
	/// <summary>
	/// Null before parsing; auth_flg likewise stays 0 if parsing stops before reaching it.
	/// </summary>
	public SSvOptionList[] param_array = null;

	public int auth_flg = 0;

	public GameOptionGetResponse()
	{
		base.__type = "GameOptionGet";
	}

	public override IEnumerator ParseResponse(Dictionary<string, object> dictionary)
	{
		IEnumerator e = ServerResponseParseHelper.ParseClass_GameOptionGetResponse(dictionary, this);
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
