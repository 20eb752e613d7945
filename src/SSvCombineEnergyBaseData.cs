/// <summary>
/// Element of combine_energy, with a gold value and one m_type/m_num pair.
/// </summary>
public class SSvCombineEnergyBaseData
{
	public int id;

	public int g_type;

	public int gold;

	public int m_type;

	public int m_num;
}
