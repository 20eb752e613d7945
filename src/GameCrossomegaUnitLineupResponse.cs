/*
 * Holds a reply with now, a card_list of SSvCrossomegaUnitList entries, gold_num and is_new, and
 * parses it through the helper's enumerator, advancing it once per step of this one.
 */
using System;
using System.Collections;
using System.Collections.Generic;

public class GameCrossomegaUnitLineupResponse : ServerWebResponse
{
	public GameCrossomegaUnitLineupResponse()
	{
		this.now = 0L;
		this.card_list = null;
		this.gold_num = 0;
		this.is_new = 0;
		this.__type = "GameCrossomegaUnitLineup";
	}

	public override IEnumerator ParseResponse(Dictionary<string, object> dictionary)
	{
		IEnumerator enumerator = ServerResponseParseHelper.ParseClass_GameCrossomegaUnitLineupResponse(dictionary, this);
		for (;;)
		{
			// If the third MoveNext throws, only two steps were yielded before parsing ends.
			try
			{
				if (!enumerator.MoveNext())
				{
					break;
				}
			}
			catch (Exception exception)
			{
				base.SetException(exception);
				break;
			}
			yield return enumerator;
		}
		yield break;
	}

	public long now;

	public SSvCrossomegaUnitList[] card_list;

	public int gold_num;

	public int is_new;
}
