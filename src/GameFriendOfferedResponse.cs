/*
 * Holds a reply with server_tm, a friend list and a new_friends int array, and parses it by
 * advancing the helper's enumerator one step at a time.
 */
using System;
using System.Collections;
using System.Collections.Generic;

public class GameFriendOfferedResponse : ServerWebResponse
{
	public GameFriendOfferedResponse()
	{
		// Both arrays start null and server_tm starts at 0 until assigned.
		this.server_tm = 0L;
		this.list = null;
		this.new_friends = null;
		this.__type = "GameFriendOffered";
	}

	public override IEnumerator ParseResponse(Dictionary<string, object> dictionary)
	{
		IEnumerator enumerator = ServerResponseParseHelper.ParseClass_GameFriendOfferedResponse(dictionary, this);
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

	public SSvFriendList[] list;

	public int[] new_friends;
}
