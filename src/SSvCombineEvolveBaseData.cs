/// <summary>
/// Element of combine_evolve: three int fields and no behaviour.
/// </summary>
public class SSvCombineEvolveBaseData
{
	public int id;

	public int e_id;

	public int e_type;
}
