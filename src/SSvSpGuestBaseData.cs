/// <summary>
/// Element of sp_guest: a unit_id plus stat-like ints and flags.
/// </summary>
public class SSvSpGuestBaseData
{
	public int id;

	public int unit_id;

	public int hp;

	public int atk;

	public int df;

	public int agi;

	public int f_no;

	public int m_no;

	public int fo_flg;
}
