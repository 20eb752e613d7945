/*
 * Carries no fields of its own; __type is the only value the constructor sets. ParseResponse steps
 * the helper's parser and ends iteration on exhaustion or on its first exception.
 */
using System;

public class GameUnitSetSkillMindResponse : ServerWebResponse
{
	public GameUnitSetSkillMindResponse()
	{
		__type = "GameUnitSetSkillMind";
	}

	public override System.Collections.IEnumerator ParseResponse(System.Collections.Generic.Dictionary<string, object> dictionary)
	{
		System.Collections.IEnumerator e = ServerResponseParseHelper.ParseClass_GameUnitSetSkillMindResponse(dictionary, this);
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
