/*
 * Reply tagged "GamePilotChipSkillList" holding one chip object plus skill and disp arrays, filled
 * by a stepped helper parser that records exceptions rather than throwing.
 */
using System.Collections;
using System.Collections.Generic;

public class GamePilotChipSkillListResponse : ServerWebResponse
{
	/// <summary>
	/// Starts non-null, unlike the skill and disp arrays below.
	/// </summary>
	public SSvInventoryPilotChip chip = new SSvInventoryPilotChip();

	public SSvUserPilotChipSkill[] skill = null;

	public SSvPilotChipDisp2[] disp = null;

	public GamePilotChipSkillListResponse()
	{
		base.__type = "GamePilotChipSkillList";
	}

	public override IEnumerator ParseResponse(Dictionary<string, object> dictionary)
	{
		IEnumerator e = ServerResponseParseHelper.ParseClass_GamePilotChipSkillListResponse(dictionary, this);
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
