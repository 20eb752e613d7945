/*
 * Holds two integer fields and a comment string from a profile reply. ParseResponse steps the
 * helper's parse enumerator and routes any exception to SetException.
 */
using System;

public class GameUserProfileResponse : ServerWebResponse
{
	public int i_bid;

	public int i_type;

	public string comment;

	public GameUserProfileResponse()
	{
		i_bid = 0;
		i_type = 0;
		// The comment starts as an empty string rather than null, so reading it is valid even
		// before parsing.
		comment = string.Empty;
		__type = "GameUserProfile";
	}

	public override System.Collections.IEnumerator ParseResponse(System.Collections.Generic.Dictionary<string, object> dictionary)
	{
		System.Collections.IEnumerator e = ServerResponseParseHelper.ParseClass_GameUserProfileResponse(dictionary, this);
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
