/*
 * Reply tagged "GamePresentRecvHistoryList" with one list array filled by a helper parser stepped
 * in a guarded loop that stores exceptions via SetException.
 */
using System.Collections;
using System.Collections.Generic;

public class GamePresentRecvHistoryListResponse : ServerWebResponse
{
	/// <summary>
	/// Remains null if the helper fails before setting it.
	/// </summary>
	public SSvPresentHistoryList[] list = null;

	public GamePresentRecvHistoryListResponse()
	{
		base.__type = "GamePresentRecvHistoryList";
	}

	public override IEnumerator ParseResponse(Dictionary<string, object> dictionary)
	{
		IEnumerator e = ServerResponseParseHelper.ParseClass_GamePresentRecvHistoryListResponse(dictionary, this);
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
