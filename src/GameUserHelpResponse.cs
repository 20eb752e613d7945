/*
 * Holds a server time and three friend-entry arrays from a helper-list reply, starting at 0L and
 * null. ParseResponse runs the helper's enumerator one step at a time and reports any exception
 * through SetException.
 */
using System;

public class GameUserHelpResponse : ServerWebResponse
{
	public long server_tm;

	public SSvFriendList[] member_list;

	public SSvFriendList[] friend_list;

	public SSvFriendList[] helper_list;

	public GameUserHelpResponse()
	{
		server_tm = 0L;
		// These three arrays are independent, and each stays null until the helper assigns it.
		member_list = null;
		friend_list = null;
		helper_list = null;
		__type = "GameUserHelp";
	}

	public override System.Collections.IEnumerator ParseResponse(System.Collections.Generic.Dictionary<string, object> dictionary)
	{
		System.Collections.IEnumerator e = ServerResponseParseHelper.ParseClass_GameUserHelpResponse(dictionary, this);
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
