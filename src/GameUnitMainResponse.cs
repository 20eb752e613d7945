/*
 * Holds two long ids from the reply, both 0L until parsed. ParseResponse steps through the
 * helper's parse routine, yielding between steps and passing any failure to SetException.
 */
using System;

public class GameUnitMainResponse : ServerWebResponse
{
	public long b_uniq_id;
	public long s_uniq_id;

	public GameUnitMainResponse()
	{
		b_uniq_id = 0L;
		s_uniq_id = 0L;
		__type = "GameUnitMain";
	}

	public override System.Collections.IEnumerator ParseResponse(System.Collections.Generic.Dictionary<string, object> dictionary)
	{
		System.Collections.IEnumerator e = ServerResponseParseHelper.ParseClass_GameUnitMainResponse(dictionary, this);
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
