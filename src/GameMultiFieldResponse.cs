/*
 * Reply tagged "GameMultiField" carrying a large field snapshot: layout numbers, position, several
 * object arrays, mp counters, point totals, result objects and server_tm. The helper parser fills
 * it in steps; a thrown exception is recorded through SetException and stops parsing, leaving any
 * unset field at its default.
 */
using System.Collections;
using System.Collections.Generic;

public class GameMultiFieldResponse : ServerWebResponse
{
	public int interval = 0;

	public int bg = 0;

	public float x_cut1 = 0f;

	public float y_cut1 = 0f;

	public float x_cut2 = 0f;

	public float y_cut2 = 0f;

	public int x_size = 0;

	public int y_size = 0;

	public int cap = 0;

	public int x = 0;

	public int y = 0;

	public int icon_id = 0;

	/// <summary>
	/// Each array here starts null, while point_result and assist_result start as empty instances,
	/// so only the arrays need a null check.
	/// </summary>
	public SSvMultiOtherField[] other = null;

	public SSvMultiFacility[] facility = null;

	public SSvMultiEventPoint[] event_point = null;

	public SSvMultiEnemy[] enemy = null;

	public SSvMultiBossPoint[] boss_point = null;

	public SSvMultiBoss[] boss = null;

	public int mp = 0;

	public int mp_max = 0;

	public int mp_time = 0;

	public int mp_time_max = 0;

	public int mp_search = 0;

	public long pt_total_my = 0L;

	public long pt_total_room = 0L;

	public SSvMultiBossResult[] boss_result = null;

	public SSvMultiPointResult point_result = new SSvMultiPointResult();

	public SSvMultiAssistResult assist_result = new SSvMultiAssistResult();

	public SSvMultiBehaviorRecord[] behavior_record = null;

	public long server_tm = 0L;

	public int mp_pod_flg = 0;

	public GameMultiFieldResponse()
	{
		base.__type = "GameMultiField";
	}

	public override IEnumerator ParseResponse(Dictionary<string, object> dictionary)
	{
		IEnumerator e = ServerResponseParseHelper.ParseClass_GameMultiFieldResponse(dictionary, this);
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
			// Hands the caller the helper enumerator after each successful step.
			yield return e;
		}
	}
}
