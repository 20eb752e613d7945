/// <summary>
/// Holds nine arena skill tables, each null until ParseResponse runs the shared helper over the
/// dictionary. A failure goes to SetException and ends the enumeration.
/// </summary>
public class GameGetBaseDataSkillArenaResponse : ServerWebResponse
{
	/// <summary>
	/// Uses SSvSkillUnitBaseData, the same row type as skill_unit in GameGetBaseDataSkillResponse,
	/// so changing that type changes both responses.
	/// </summary>
	public SSvSkillUnitBaseData[] skill_unit_arena;

	public SSvSkillMindArenaBaseData[] skill_mind_arena;

	/// <summary>
	/// skill_leader_arena and skill_support_arena also reuse the non-arena row types.
	/// </summary>
	public SSvSkillLeaderBaseData[] skill_leader_arena;

	public SSvSkillFinisherArenaBaseData[] skill_finisher_arena;

	public SSvSkillCaptainArenaBaseData[] skill_captain_arena;

	public SSvSkillSupportBaseData[] skill_support_arena;

	/// <summary>
	/// Same row type as skill_finisher_arena and skill_finisher_crossomega_arena, so three tables
	/// share SSvSkillFinisherArenaBaseData.
	/// </summary>
	public SSvSkillFinisherArenaBaseData[] skill_finisher_omega_arena;

	public SSvSkillFinisherCaptainArenaBaseData[] skill_finisher_captain_arena;

	public SSvSkillFinisherArenaBaseData[] skill_finisher_crossomega_arena;

	public GameGetBaseDataSkillArenaResponse()
	{
		skill_unit_arena = null;
		skill_mind_arena = null;
		skill_leader_arena = null;
		skill_finisher_arena = null;
		skill_captain_arena = null;
		skill_support_arena = null;
		skill_finisher_omega_arena = null;
		skill_finisher_captain_arena = null;
		skill_finisher_crossomega_arena = null;
		__type = "GameGetBaseDataSkillArena";
	}

	public override System.Collections.IEnumerator ParseResponse(System.Collections.Generic.Dictionary<string, object> dictionary)
	{
		System.Collections.IEnumerator en = ServerResponseParseHelper.ParseClass_GameGetBaseDataSkillArenaResponse(dictionary, this);
		while (true)
		{
			try
			{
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
			yield return en;
		}
	}
}
