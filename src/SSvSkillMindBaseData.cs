/// <summary>心スキルデータ.</summary>
public class SSvSkillMindBaseData
{
	public int id;
	public string name;
	public int type;
	public string range;
	public int color;
	public int exp_type;
	public int trg_type;
	/// <summary>
	/// p1t to p5t are int types, each paired with the float value of the same number.
	/// </summary>
	public int p1t;
	public float p1v;
	public int p2t;
	public float p2v;
	public int p3t;
	public float p3v;
	public int p4t;
	public float p4v;
	public int p5t;
	public float p5v;
	/// <summary>
	/// image, data and detail are strings and start null.
	/// </summary>
	public string image;
	public string data;
	public string detail;
}
