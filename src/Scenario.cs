/// <summary>
/// The scenario (story) screen: the pages it shows.
/// </summary>
public static class Scenario
{
	public enum DispType
	{
		TOP,
		STORY_CHAPTER,
		STORY_EPISODE,
		STORY_QUEST,
		EVENT_CHAPTER,
		EVENT_QUEST,
		SHOW_DRAMA
	}
}
