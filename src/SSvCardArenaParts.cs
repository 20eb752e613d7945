/// <summary>ユニットに装備した闘技場パーツ.</summary>
public class SSvCardArenaParts
{
	/// <summary>
	/// uid is a long and can exceed the int range that id has.
	/// </summary>
	public long uid;
	public int id;
	public int lv;
	public string name;
	public int equip;
	public int rarity;
	public int attr;
	public int a_num;
	public int a_type;
	public float a_val;
}
