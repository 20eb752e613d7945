/// <summary>キャプテンスキル_闘技場データ.</summary>
public class SSvSkillCaptainArenaBaseData
{
	public int id;
	public int skill_id;
	public string name;
	public int formation;
	/// <summary>
	/// One condition slot only: an int type with a float value.
	/// </summary>
	public int cond1_type;
	public float cond1_val;
	/// <summary>
	/// Five prm slots, each an int type paired with a float value.
	/// </summary>
	public int prm1_type;
	public float prm1_val;
	public int prm2_type;
	public float prm2_val;
	public int prm3_type;
	public float prm3_val;
	public int prm4_type;
	public float prm4_val;
	public int prm5_type;
	public float prm5_val;
	public string detail;
}
