/*
 * Holds a reply with a list of SSvFriendList entries, my_code and e_new_cnt, and parses by
 * advancing the helper's enumerator once per yielded step.
 */
using System;
using System.Collections;
using System.Collections.Generic;

public class GameFriendListResponse : ServerWebResponse
{
	public GameFriendListResponse()
	{
		this.list = null;
		this.my_code = 0;
		this.e_new_cnt = 0;
		this.__type = "GameFriendList";
	}

	public override IEnumerator ParseResponse(Dictionary<string, object> dictionary)
	{
		IEnumerator enumerator = ServerResponseParseHelper.ParseClass_GameFriendListResponse(dictionary, this);
		for (;;)
		{
			try
			{
				// When MoveNext returns false the loop breaks and the outer enumerator finishes.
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

	public SSvFriendList[] list;

	public int my_code;

	public int e_new_cnt;
}
