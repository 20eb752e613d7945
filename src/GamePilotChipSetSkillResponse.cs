/*
 * Reply tagged "GamePilotChipSetSkill" with no fields; parsing steps the helper until it ends or
 * throws, and a throw is recorded through SetException.
 */
using System.Collections;
using System.Collections.Generic;

public class GamePilotChipSetSkillResponse : ServerWebResponse
{
	public GamePilotChipSetSkillResponse()
	{
		base.__type = "GamePilotChipSetSkill";
	}

	public override IEnumerator ParseResponse(Dictionary<string, object> dictionary)
	{
		IEnumerator e = ServerResponseParseHelper.ParseClass_GamePilotChipSetSkillResponse(dictionary, this);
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
