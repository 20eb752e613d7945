/// <summary>
/// Element of sort_filter, made of six int fields.
/// </summary>
public class SSvSortFilterBaseData
{
	public int id;

	public int type;

	public int number;

	public int skl_id;

	public int category;

	public int m_effect_id;
}
