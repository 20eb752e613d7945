using System;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Holds a reply with a single int cnt, zero at construction, and parses by stepping the helper's
/// enumerator, passing exceptions to SetException.
/// </summary>
public class GameFriendOfferedCntResponse : ServerWebResponse
{
	public GameFriendOfferedCntResponse()
	{
		this.cnt = 0;
		this.__type = "GameFriendOfferedCnt";
	}

	public override IEnumerator ParseResponse(Dictionary<string, object> dictionary)
	{
		IEnumerator enumerator = ServerResponseParseHelper.ParseClass_GameFriendOfferedCntResponse(dictionary, this);
		for (;;)
		{
			try
			{
				if (!enumerator.MoveNext())
				{
					break;
				}
			}
			catch (Exception exception)
			{
				base.SetException(exception);
				break;
			}
			// Yields once for each successful MoveNext, so three inner steps give three outer
			// steps.
			yield return enumerator;
		}
		yield break;
	}

	public int cnt;
}
