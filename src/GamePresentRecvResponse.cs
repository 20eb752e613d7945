/*
 * Reply tagged "GamePresentRecv" holding id arrays, gg_id, a vparts array and two error ints err
 * and err_vparts, filled by a stepped helper parser that records exceptions.
 */
using System.Collections;
using System.Collections.Generic;

public class GamePresentRecvResponse : ServerWebResponse
{
	public long[] ids = null;

	public int[] new_ids = null;

	public int[] is_new_p = null;

	public int[] new_ps_ids = null;

	public int gg_id = 0;

	public SSvPresentArenaParts[] vparts = null;

	/// <summary>
	/// Both start at 0; unlike the mission reply, no constants are declared for them.
	/// </summary>
	public int err = 0;

	public int err_vparts = 0;

	public GamePresentRecvResponse()
	{
		base.__type = "GamePresentRecv";
	}

	public override IEnumerator ParseResponse(Dictionary<string, object> dictionary)
	{
		IEnumerator e = ServerResponseParseHelper.ParseClass_GamePresentRecvResponse(dictionary, this);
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
