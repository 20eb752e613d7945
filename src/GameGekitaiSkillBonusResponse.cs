/*
 * Holds a reply with a skill_list array, null until assigned, and parses it by stepping the
 * helper's enumerator, stopping at its end or first exception.
 */
using System;
using System.Collections;
using System.Collections.Generic;

public class GameGekitaiSkillBonusResponse : ServerWebResponse
{
	public GameGekitaiSkillBonusResponse()
	{
		this.skill_list = null;
		this.__type = "GameGekitaiSkillBonus";
	}

	public override IEnumerator ParseResponse(Dictionary<string, object> dictionary)
	{
		IEnumerator enumerator = ServerResponseParseHelper.ParseClass_GameGekitaiSkillBonusResponse(dictionary, this);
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
				// The caller's loop sees a normal finish after this.
				base.SetException(exception);
				break;
			}
			yield return enumerator;
		}
		yield break;
	}

	public SSvGekitaiSkillBonus[] skill_list;
}
