/*
 * Declares no fields and sets only __type. ParseResponse forwards the work to the helper's
 * enumerator one step at a time and reports any exception through SetException instead of
 * throwing.
 */
using System;

public class GameUnitSetSkillFinisherResponse : ServerWebResponse
{
	public GameUnitSetSkillFinisherResponse()
	{
		__type = "GameUnitSetSkillFinisher";
	}

	public override System.Collections.IEnumerator ParseResponse(System.Collections.Generic.Dictionary<string, object> dictionary)
	{
		System.Collections.IEnumerator e = ServerResponseParseHelper.ParseClass_GameUnitSetSkillFinisherResponse(dictionary, this);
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
