/// <summary>
/// Prize entry from a quest result; is_new_u and is_new_ps count as set only when they equal 1.
/// </summary>
public class SSvQuestResultPrize
{
	public int	drop_id;
	public int	type;
	public int	id;
	public int	num;
	public int	is_new;
	public int	is_new_u;
    public int  is_new_ps;
	public int	box_type;
}
