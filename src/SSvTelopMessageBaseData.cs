/// <summary>
/// Element of telop_json, where start and end are longs and wk_start and wk_end are ints.
/// </summary>
public class SSvTelopMessageBaseData
{
	public int disp_type;

	public int pri;

	public string msg;

	public int wk_start;

	public int wk_end;

	public long start;

	public long end;
}
