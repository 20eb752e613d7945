/*
 * Keeps the GameQuestSpecialAbilityList reply as an SSvSpecialAbility array, null until parsed;
 * ParseResponse steps the helper, yielding the helper enumerator itself each time, and stops on
 * completion or exception.
 */
using System.Collections;
using System.Collections.Generic;

public class GameQuestSpecialAbilityListResponse : ServerWebResponse
{
	public SSvSpecialAbility[] list;

	public GameQuestSpecialAbilityListResponse()
	{
		list = null;
		__type = "GameQuestSpecialAbilityList";
	}

	public override IEnumerator ParseResponse(Dictionary<string, object> dictionary)
	{
		IEnumerator e = ServerResponseParseHelper.ParseClass_GameQuestSpecialAbilityListResponse(dictionary, this);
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
