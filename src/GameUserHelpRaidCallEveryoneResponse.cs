/*
 * Holds a reply with server_tm and two SSvFriendList arrays, friend_list and helper_list, and
 * parses it by stepping the helper's enumerator until it ends or throws.
 */
using System;
using System.Collections;
using System.Collections.Generic;

public class GameUserHelpRaidCallEveryoneResponse : ServerWebResponse
{
	public GameUserHelpRaidCallEveryoneResponse()
	{
		this.server_tm = 0L;
		// Both lists start null and separate, so a reader must handle null in each.
		this.friend_list = null;
		this.helper_list = null;
		this.__type = "GameUserHelpRaidCallEveryone";
	}

	public override IEnumerator ParseResponse(Dictionary<string, object> dictionary)
	{
		IEnumerator enumerator = ServerResponseParseHelper.ParseClass_GameUserHelpRaidCallEveryoneResponse(dictionary, this);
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

	public SSvFriendList[] helper_list;
}
