/// <summary>
/// start and end are long, while wk_start and wk_end are int.
/// </summary>
public class SSvBannerBaseData
{
	public int id;

	public int disp_type;

	public string image;

	public int action_type;

	public string action_param;

	public int wk_start;

	public int wk_end;

	public long start;

	public long end;
}
