/// <summary>
/// Element of combine_evolve_cost: a gold value plus four m*_type/m*_num field pairs.
/// </summary>
public class SSvCombineEvolveCostBaseData
{
	public int e_type;

	public int gold;

	public int m1_type;

	public int m1_num;

	public int m2_type;

	public int m2_num;

	public int m3_type;

	public int m3_num;

	public int m4_type;

	public int m4_num;
}
