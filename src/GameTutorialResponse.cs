/*
 * Carries the GameTutorial reply: step and offer_ids, a long array that starts null; ParseResponse
 * runs the helper one MoveNext per yield until it finishes or throws.
 */
using System.Collections;
using System.Collections.Generic;

public class GameTutorialResponse : ServerWebResponse
{
	public int step;
	public long[] offer_ids;

	public GameTutorialResponse()
	{
		step = 0;
		offer_ids = null;
		__type = "GameTutorial";
	}

	public override IEnumerator ParseResponse(Dictionary<string, object> dictionary)
	{
		IEnumerator e = ServerResponseParseHelper.ParseClass_GameTutorialResponse(dictionary, this);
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
