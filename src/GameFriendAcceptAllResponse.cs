/*
 * Holds a reply with req_cnt, new_friend_cnt and an ignore_ids int array, and parses by stepping
 * the helper's enumerator, passing any exception to SetException.
 */
using System;
using System.Collections;
using System.Collections.Generic;

public class GameFriendAcceptAllResponse : ServerWebResponse
{
	public GameFriendAcceptAllResponse()
	{
		this.req_cnt = 0;
		this.new_friend_cnt = 0;
		// ignore_ids stays null, not empty, until assigned, so readers must check for null.
		this.ignore_ids = null;
		this.__type = "GameFriendAcceptAll";
	}

	public override IEnumerator ParseResponse(Dictionary<string, object> dictionary)
	{
		IEnumerator enumerator = ServerResponseParseHelper.ParseClass_GameFriendAcceptAllResponse(dictionary, this);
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

	public int req_cnt;

	public int new_friend_cnt;

	public int[] ignore_ids;
}
