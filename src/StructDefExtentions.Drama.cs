/// <summary>
/// Drama records: a quest's drama (SSvDramaBaseData) as the drama unit the episode player plays.
/// </summary>
public static partial class StructDefExtentions
{
	public static SSvDramaUnitBaseData ToSSvQuestStoryBaseData(this SSvDramaBaseData drama)
	{
		SSvDramaUnitBaseData unit = new SSvDramaUnitBaseData();
		unit.id = drama.id;
		unit.timing = drama.timing;
		unit.story = drama.story;
		return unit;
	}
}
