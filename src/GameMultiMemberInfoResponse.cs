/*
 * Reply tagged "GameMultiMemberInfo" with m_num and a list array, filled by stepping a helper
 * parser whose exceptions are stored via SetException.
 */
using System.Collections;
using System.Collections.Generic;

public class GameMultiMemberInfoResponse : ServerWebResponse
{
	public int m_num = 0;

	/// <summary>
	/// Null until the helper sets it; nothing here ties its length to m_num.
	/// </summary>
	public SSvFriendList[] list = null;

	public GameMultiMemberInfoResponse()
	{
		base.__type = "GameMultiMemberInfo";
	}

	public override IEnumerator ParseResponse(Dictionary<string, object> dictionary)
	{
		IEnumerator e = ServerResponseParseHelper.ParseClass_GameMultiMemberInfoResponse(dictionary, this);
		while (true)
		{
			try
			{
				if (!e.MoveNext())
				{
					break;
				}
			}
			catch (System.Exception exception)
			{
				SetException(exception);
				break;
			}
			yield return e;
		}
	}
}
