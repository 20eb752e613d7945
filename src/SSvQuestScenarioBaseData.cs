/// <summary>
/// Element of quest_scenario, where seq is a short.
/// </summary>
public class SSvQuestScenarioBaseData
{
	public int id;

	public int group;

	public short seq;

	public string product;
}
