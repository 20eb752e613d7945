/// <summary>クエストストーリーデータ.</summary>
public class SSvQuestStoryBaseData
{
	/// <summary>
	/// No initializers: id and bg start at 0, strings at null.
	/// </summary>
	public int id;
	public string title;
	public string name;
	public int bg;
	public string story;
}
