/*
 * Reply tagged "GamePresentRecvArenaParts" holding one vparts object, unlike the receive reply's
 * vparts array; a stepped helper parser fills it and records exceptions.
 */
using System.Collections;
using System.Collections.Generic;

public class GamePresentRecvArenaPartsResponse : ServerWebResponse
{
	/// <summary>
	/// Starts as an empty instance, so it is non-null before parsing.
	/// </summary>
	public SSvPresentArenaParts vparts = new SSvPresentArenaParts();

	public GamePresentRecvArenaPartsResponse()
	{
		base.__type = "GamePresentRecvArenaParts";
	}

	public override IEnumerator ParseResponse(Dictionary<string, object> dictionary)
	{
		IEnumerator e = ServerResponseParseHelper.ParseClass_GamePresentRecvArenaPartsResponse(dictionary, this);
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
