/*
 * Reply tagged "GameUserMissionVarious" with no fields; parsing drives the helper to its end, and
 * a thrown exception is stored via SetException and stops the loop.
 */
using System.Collections;
using System.Collections.Generic;

public class GameUserMissionVariousResponse : ServerWebResponse
{
	public GameUserMissionVariousResponse()
	{
		base.__type = "GameUserMissionVarious";
	}

	public override IEnumerator ParseResponse(Dictionary<string, object> dictionary)
	{
		IEnumerator e = ServerResponseParseHelper.ParseClass_GameUserMissionVariousResponse(dictionary, this);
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
