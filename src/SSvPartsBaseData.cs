/// <summary>パーツデータ.</summary>
public class SSvPartsBaseData
{
	public int id;
	public string name;
	public int slot;
	/// <summary>
	/// Five numbered pairs run p1 through p5, each int type matched with the float value of the
	/// same number.
	/// </summary>
	public int p1_type;
	public float p1_val;
	public int p2_type;
	public float p2_val;
	public int p3_type;
	public float p3_val;
	public int p4_type;
	public float p4_val;
	public int p5_type;
	public float p5_val;
	public int type;
	public int sell_ring;
	public int sell_gold;
	public int ma;
	public int mb;
	public int mc;
	public int md;
	public string detail;
	public int open_qid;
}
