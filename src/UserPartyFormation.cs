/// <summary>
/// One team of the party window: whether it holds data, its ship, and its unit and support cards by
/// slot (null for an empty slot).
/// </summary>
public class UserPartyFormation
{
	public bool is_data_exist;

	public SSvCard ship;

	public SSvCard[] unit;

	public SSvCard[] support;
}
