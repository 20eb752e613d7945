/*
 * Reply tagged "GameUserMissionList" with a mission list, several long time values, three b_num
 * counts and a limit, filled by a stepped helper parser that records exceptions.
 */
using System.Collections;
using System.Collections.Generic;

public class GameUserMissionListResponse : ServerWebResponse
{
	public SSvMissionList[] list = null;

	/// <summary>
	/// The long fields start at 0L and keep that if the helper stops before them.
	/// </summary>
	public long rtime = 0L;

	public long edate = 0L;

	public long pdate = 0L;

	public int d_b_num = 0;

	public int n_b_num = 0;

	public int e_b_num = 0;

	public long prtime = 0L;

	public int limit = 0;

	public GameUserMissionListResponse()
	{
		base.__type = "GameUserMissionList";
	}

	public override IEnumerator ParseResponse(Dictionary<string, object> dictionary)
	{
		IEnumerator e = ServerResponseParseHelper.ParseClass_GameUserMissionListResponse(dictionary, this);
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
