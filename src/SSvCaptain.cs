/// <summary>
/// Public-field data record with no methods; every field starts at zero.
/// </summary>
public class SSvCaptain
{
	public long uid ;
	public int bid ;
	public byte is_lock ;
	public int lv ;
	public byte limit ;
	public int exp ;
	public int skl_lv ;
	public int kill ;
}
