/// <summary>
/// Holds eleven skill tables under the GameGetBaseDataSkill tag. ParseResponse delegates to
/// ParseClass_GameGetBaseDataSkillResponse and reports any exception through SetException instead
/// of throwing.
/// </summary>
public class GameGetBaseDataSkillResponse : ServerWebResponse
{
	public SSvSkillUnitBaseData[] skill_unit;

	public SSvSkillMindBaseData[] skill_mind;

	public SSvSkillLeaderBaseData[] skill_leader;

	/// <summary>
	/// skill_finisher, skill_finisher_omega and skill_finisher_crossomega all use
	/// SSvSkillFinisherBaseData, so a change to it reaches all three tables.
	/// </summary>
	public SSvSkillFinisherBaseData[] skill_finisher;

	public SSvSkillCaptainBaseData[] skill_captain;

	public SSvSkillSupportBaseData[] skill_support;

	public SSvSkillExperienceBaseData[] skill_exp;

	public SSvSkillGekitaiBonusBaseData[] skill_gekitai;

	public SSvSkillFinisherBaseData[] skill_finisher_omega;

	public SSvSkillFinisherCaptainBaseData[] skill_finisher_captain;

	public SSvSkillFinisherBaseData[] skill_finisher_crossomega;

	public GameGetBaseDataSkillResponse()
	{
		skill_unit = null;
		skill_mind = null;
		skill_leader = null;
		skill_finisher = null;
		skill_captain = null;
		skill_support = null;
		skill_exp = null;
		skill_gekitai = null;
		skill_finisher_omega = null;
		skill_finisher_captain = null;
		skill_finisher_crossomega = null;
		__type = "GameGetBaseDataSkill";
	}

	public override System.Collections.IEnumerator ParseResponse(System.Collections.Generic.Dictionary<string, object> dictionary)
	{
		System.Collections.IEnumerator en = ServerResponseParseHelper.ParseClass_GameGetBaseDataSkillResponse(dictionary, this);
		while (true)
		{
			try
			{
				// MoveNext stays alone in the try because C# forbids yield return in a try block
				// with a catch.
				if (!en.MoveNext())
				{
					break;
				}
			}
			catch (System.Exception exception)
			{
				SetException(exception);
				break;
			}
			// Yields en itself, not en.Current.
			yield return en;
		}
	}
}
