/// <summary>
/// Plain data record with four integer fields and no behavior.
/// </summary>
public class SSvPrize
{
	public int idx;

	public int p_type;

	public int p_id;

	public int p_num;
}
