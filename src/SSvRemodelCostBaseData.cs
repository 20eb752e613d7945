/// <summary>
/// Element of remodel_cost: an int type and an int array val.
/// </summary>
public class SSvRemodelCostBaseData
{
	public int type;

	public int[] val;
}
