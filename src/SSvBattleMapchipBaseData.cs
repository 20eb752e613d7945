/// <summary>バトルマップチップデータ.</summary>
public class SSvBattleMapchipBaseData
{
	public int id;
	public int type;
	public string model;
	public int hp;
	/// <summary>
	/// agi, dmg and rcv are floats, unlike the whole-number hp.
	/// </summary>
	public float agi;
	public float dmg;
	public float rcv;
}
