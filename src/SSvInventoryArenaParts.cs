/// <summary>所持している闘技場パーツ.</summary>
public class SSvInventoryArenaParts
{
	public long uniq_id;
	public int id;
	public string name;
	public int lv;
	public long unit_id;
	public int unit_bid;
	/// <summary>
	/// is_lock is a byte, not a bool.
	/// </summary>
	public byte is_lock;
	public int equip;
	public int rarity;
	public int attr;
	public int a_num;
	public int a_type;
	public float a_val;
	public int m_type;
	public float m_val;
	public int s_gold;
	public int e_gold;
	/// <summary>
	/// sub has no initializer, so it stays null until assigned; check it before looping.
	/// </summary>
	public SSvSubParts[] sub;
	public int set_lv;
}
