/*
 * Holds two long ids, both 0L until the helper fills them. ParseResponse wraps the helper's
 * enumerator so that each step is yielded and the first exception stops parsing through
 * SetException.
 */
using System;

public class GameUnitSetMainResponse : ServerWebResponse
{
	public long b_uniq_id;
	public long s_uniq_id;

	public GameUnitSetMainResponse()
	{
		// Zero is the value left in place when parsing fails before the helper assigns these ids.
		b_uniq_id = 0L;
		s_uniq_id = 0L;
		__type = "GameUnitSetMain";
	}

	public override System.Collections.IEnumerator ParseResponse(System.Collections.Generic.Dictionary<string, object> dictionary)
	{
		System.Collections.IEnumerator e = ServerResponseParseHelper.ParseClass_GameUnitSetMainResponse(dictionary, this);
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
