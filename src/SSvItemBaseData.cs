/// <summary>
/// Element of item: an int id and three strings.
/// </summary>
public class SSvItemBaseData
{
	public int id;

	public string idstr;

	public string name;

	public string detail;
}
