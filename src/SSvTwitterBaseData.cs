/// <summary>
/// Element of twitter, where disp_type is a byte and start and end are longs.
/// </summary>
public class SSvTwitterBaseData
{
	public int id;

	public byte disp_type;

	public int m_id;

	public long start;

	public long end;

	public string message;
}
