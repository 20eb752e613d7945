/// <summary>
/// Element of multi_boss_appear, where type is a short and range an int.
/// </summary>
public class SSvMultiBossAppearBaseData
{
	public int id;

	public string name;

	public short type;

	public int range;
}
