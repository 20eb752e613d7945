/*
 * Holds a reply with now, card_list, chip_num and is_new, which start at zero or null, and parses
 * it by advancing the helper's enumerator one step per outer step.
 */
using System;
using System.Collections;
using System.Collections.Generic;

public class GameChipChangeSpecialUnitLineupResponse : ServerWebResponse
{
	public GameChipChangeSpecialUnitLineupResponse()
	{
		this.now = 0L;
		this.card_list = null;
		this.chip_num = 0;
		this.is_new = 0;
		this.__type = "GameChipChangeSpecialUnitLineup";
	}

	public override IEnumerator ParseResponse(Dictionary<string, object> dictionary)
	{
		IEnumerator enumerator = ServerResponseParseHelper.ParseClass_GameChipChangeSpecialUnitLineupResponse(dictionary, this);
		for (;;)
		{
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
			// Each step yields the inner enumerator itself, not its Current value.
			yield return enumerator;
		}
		yield break;
	}

	public long now;

	public SSvChipUnitList[] card_list;

	public int chip_num;

	public int is_new;
}
