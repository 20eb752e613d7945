/// <summary>
/// Holds four pilot-chip tables, each null until ParseResponse drives the shared helper over the
/// server dictionary with this object as its target.
/// </summary>
public class GameGetBaseDataPilotChipResponse : ServerWebResponse
{
	public SSvSkillUnitArenaPilotBaseData[] skill_unit_arena_pilot;

	public SSvPilotChipGrowthBaseData[] pilot_chip_growth;

	public SSvPilotChipRankGrowthBaseData[] pilot_chip_rank_growth;

	public SSvPilotChipSkillBaseData[] pilot_chip_skill;

	public GameGetBaseDataPilotChipResponse()
	{
		skill_unit_arena_pilot = null;
		pilot_chip_growth = null;
		pilot_chip_rank_growth = null;
		pilot_chip_skill = null;
		__type = "GameGetBaseDataPilotChip";
	}

	public override System.Collections.IEnumerator ParseResponse(System.Collections.Generic.Dictionary<string, object> dictionary)
	{
		System.Collections.IEnumerator en = ServerResponseParseHelper.ParseClass_GameGetBaseDataPilotChipResponse(dictionary, this);
		while (true)
		{
			try
			{
				// Only MoveNext is guarded, since C# rejects yield return inside a try block that
				// has a catch clause.
				if (!en.MoveNext())
				{
					break;
				}
			}
			catch (System.Exception exception)
			{
				// An error ends the loop without rethrowing.
				SetException(exception);
				break;
			}
			yield return en;
		}
	}
}
