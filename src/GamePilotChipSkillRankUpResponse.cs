/*
 * Reply tagged "GamePilotChipSkillRankUp" with no fields of its own; the parse runs the helper
 * step by step and a thrown exception is stored, ending the loop.
 */
using System.Collections;
using System.Collections.Generic;

public class GamePilotChipSkillRankUpResponse : ServerWebResponse
{
	public GamePilotChipSkillRankUpResponse()
	{
		base.__type = "GamePilotChipSkillRankUp";
	}

	public override IEnumerator ParseResponse(Dictionary<string, object> dictionary)
	{
		IEnumerator e = ServerResponseParseHelper.ParseClass_GamePilotChipSkillRankUpResponse(dictionary, this);
		while (true)
		{
			try
			{
				if (!e.MoveNext())
				{
					break;
				}
			}
			catch (System.Exception exception)
			{
				SetException(exception);
				break;
			}
			yield return e;
		}
	}
}
