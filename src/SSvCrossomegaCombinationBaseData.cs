/// <summary>
/// Element of crossomega_combi, pairing one skill_id with two unit ids.
/// </summary>
public class SSvCrossomegaCombinationBaseData
{
	public int skill_id;

	public int unit1_id;

	public int unit2_id;
}
