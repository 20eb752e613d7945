/// <summary>
/// Element of quest_cat, with an int id and a name.
/// </summary>
public class SSvQuestCat1BaseData
{
	public int id;

	public string name;
}
