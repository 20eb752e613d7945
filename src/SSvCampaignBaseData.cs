/// <summary>
/// Element of campaign, where param is a float and the other numbers are ints.
/// </summary>
public class SSvCampaignBaseData
{
	public int id;

	public string name;

	public int ctype;

	public int qtype;

	public int sid;

	public float param;
}
