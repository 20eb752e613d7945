/*
 * Reply tagged "GameMultiSearch" with enemy and tresure arrays, a point result, mp counters and
 * server_tm, filled by a helper parser whose exceptions end parsing through SetException.
 */
using System.Collections;
using System.Collections.Generic;

public class GameMultiSearchResponse : ServerWebResponse
{
	public SSvMultiEnemy[] enemy = null;

	public SSvMultiTresure[] tresure = null;

	/// <summary>
	/// Unlike the arrays, point_result is non-null before parsing starts.
	/// </summary>
	public SSvMultiPointResult point_result = new SSvMultiPointResult();

	public int mp = 0;

	public int mp_max = 0;

	public int mp_time = 0;

	public int mp_time_max = 0;

	public long server_tm = 0L;

	public GameMultiSearchResponse()
	{
		base.__type = "GameMultiSearch";
	}

	public override IEnumerator ParseResponse(Dictionary<string, object> dictionary)
	{
		IEnumerator e = ServerResponseParseHelper.ParseClass_GameMultiSearchResponse(dictionary, this);
		// Loops until the helper reports no more steps or throws.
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
