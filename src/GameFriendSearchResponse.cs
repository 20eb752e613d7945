/*
 * Holds a reply with server_tm, my_code, a single friend entry and is_friend, and parses it by
 * advancing the helper's enumerator step by step.
 */
using System;
using System.Collections;
using System.Collections.Generic;

public class GameFriendSearchResponse : ServerWebResponse
{
	public GameFriendSearchResponse()
	{
		this.server_tm = 0L;
		this.my_code = 0;
		// friend starts as a fresh SSvFriendList rather than null, so it can be read before
		// assignment.
		this.friend = new SSvFriendList();
		this.is_friend = 0;
		this.__type = "GameFriendSearch";
	}

	public override IEnumerator ParseResponse(Dictionary<string, object> dictionary)
	{
		IEnumerator enumerator = ServerResponseParseHelper.ParseClass_GameFriendSearchResponse(dictionary, this);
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
			yield return enumerator;
		}
		yield break;
	}

	public long server_tm;

	public int my_code;

	public SSvFriendList friend;

	public int is_friend;
}
