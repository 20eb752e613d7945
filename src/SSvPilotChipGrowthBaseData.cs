/// <summary>
/// Element of pilot_chip_growth: three item slots, each an id, num and ppack_num, and two cp
/// values, each with a _ppack twin.
/// </summary>
public class SSvPilotChipGrowthBaseData
{
	public int id;

	public int item_id1;

	public int item_num1;

	public int item_ppack_num1;

	public int item_id2;

	public int item_num2;

	public int item_ppack_num2;

	public int item_id3;

	public int item_num3;

	public int item_ppack_num3;

	public int cp_free;

	public int cp_free_ppack;

	public int cp_buy;

	public int cp_buy_ppack;
}
