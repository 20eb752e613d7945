/// <summary>
/// Plain record of public integer fields for one enemy entry, with no constructor or methods. Every
/// field stays zero until other code assigns it, and field names are used exactly as they appear in
/// received data.
/// </summary>
public class SSvEnemy
{
	public int enemy_type;

	public int enemy_id;

	public int hp;

	public int atk;

	public int def;

	public int agi;

	public int recover;

	public int appear;

	public int wait_time;

	public int px;

	public int py;

	public int mana;

	public int move_type;

	public int skill_id;

	public int skill_wait;

	public int skill_time;

	public int skill_notice;

	public int seiryoku;

	public int repeat;

	public int skl_u1;

	public int skl_u2;

	public int skl_u3;

	public int skl_u4;

	public int skl_sp1;

	public int skl_sp2;

	public int skl_sp3;

	public int skl_sp4;

	public int attr1;

	public int attr2;

	public int attr3;

	public int attr4;

	public int attr5;

	public int skl_omega;

	public int skl_xomega;

	public int raid_hp;

	public int raid_hp_max;
}
