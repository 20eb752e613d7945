/*
 * Holds a reply with server_tm and a friend_list array, and parses it through the helper's
 * enumerator, routing any exception to SetException.
 */
using System;
using System.Collections;
using System.Collections.Generic;

public class GameUserHelpRaidCallFriendResponse : ServerWebResponse
{
	public GameUserHelpRaidCallFriendResponse()
	{
		// server_tm starts at 0 and friend_list at null until assigned.
		this.server_tm = 0L;
		this.friend_list = null;
		this.__type = "GameUserHelpRaidCallFriend";
	}

	public override IEnumerator ParseResponse(Dictionary<string, object> dictionary)
	{
		IEnumerator enumerator = ServerResponseParseHelper.ParseClass_GameUserHelpRaidCallFriendResponse(dictionary, this);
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

	public SSvFriendList[] friend_list;
}
