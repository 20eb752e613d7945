/*
 * Holds an integer flag and a bonus int array from a remodel reply, which start as zero and null.
 * ParseResponse steps the helper's parser and turns any exception into a SetException call.
 */
using System;

public class GameUnitRemodelExecResponse : ServerWebResponse
{
	public int flg;
	public int[] bonus;

	public GameUnitRemodelExecResponse()
	{
		flg = 0;
		bonus = null;
		__type = "GameUnitRemodelExec";
	}

	public override System.Collections.IEnumerator ParseResponse(System.Collections.Generic.Dictionary<string, object> dictionary)
	{
		System.Collections.IEnumerator e = ServerResponseParseHelper.ParseClass_GameUnitRemodelExecResponse(dictionary, this);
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
