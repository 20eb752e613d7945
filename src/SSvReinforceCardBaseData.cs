/// <summary>
/// Base data for a reinforce card; its id, name and rarity feed the card obtain panel's label, icon
/// and rarity effect.
/// </summary>
public class SSvReinforceCardBaseData
{
	public int    id;
	public byte   rarity;
	public string name;
	public string img;
	public int    role;
	public int	exp_u;
	public int	exp_f;
	public int	ring;
	public int	gold;			// Gold
	public string detail;		// Detail
	public int limit_flg;
    public byte type;
	
	public SSvReinforceCardBaseData() 
	{
	}
}
