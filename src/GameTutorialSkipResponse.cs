/*
 * Keeps the GameTutorialSkip reply, a single step value starting at zero; ParseResponse steps the
 * helper and records any exception with SetException instead of rethrowing it.
 */
using System.Collections;
using System.Collections.Generic;

public class GameTutorialSkipResponse : ServerWebResponse
{
	public int step;

	public GameTutorialSkipResponse()
	{
		step = 0;
		__type = "GameTutorialSkip";
	}

	public override IEnumerator ParseResponse(Dictionary<string, object> dictionary)
	{
		IEnumerator e = ServerResponseParseHelper.ParseClass_GameTutorialSkipResponse(dictionary, this);
		while (true)
		{
			try
			{
				if (!e.MoveNext())
				{
					break;
				}
			}
			catch (System.Exception ex)
			{
				SetException(ex);
				break;
			}
			yield return e;
		}
	}
}
