/*
 * Holds a reply with server_tm and a helper_list array, and parses it by advancing the helper's
 * enumerator once per outer step.
 */
using System;
using System.Collections;
using System.Collections.Generic;

public class GameUserHelpRaidCallMemberResponse : ServerWebResponse
{
	public GameUserHelpRaidCallMemberResponse()
	{
		this.server_tm = 0L;
		this.helper_list = null;
		this.__type = "GameUserHelpRaidCallMember";
	}

	public override IEnumerator ParseResponse(Dictionary<string, object> dictionary)
	{
		IEnumerator enumerator = ServerResponseParseHelper.ParseClass_GameUserHelpRaidCallMemberResponse(dictionary, this);
		for (;;)
		{
			try
			{
				// If this throws, the exception goes to SetException and nothing more is yielded.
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

	public SSvFriendList[] helper_list;
}
