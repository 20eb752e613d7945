/*
 * Reply tagged "GameMultiMember", like the member-info reply but with a party_list array too; a
 * stepped helper parser fills it and records exceptions.
 */
using System.Collections;
using System.Collections.Generic;

public class GameMultiMemberResponse : ServerWebResponse
{
	public int m_num = 0;

	public SSvFriendList[] list = null;

	/// <summary>
	/// Both arrays start null until the helper sets them.
	/// </summary>
	public SSvMultiSimpleParty[] party_list = null;

	public GameMultiMemberResponse()
	{
		base.__type = "GameMultiMember";
	}

	public override IEnumerator ParseResponse(Dictionary<string, object> dictionary)
	{
		IEnumerator e = ServerResponseParseHelper.ParseClass_GameMultiMemberResponse(dictionary, this);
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
