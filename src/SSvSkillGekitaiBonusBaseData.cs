/// <summary>
/// Element of skill_gekitai: one cond type/value pair and five prm type/value pairs, with int types
/// and float values, then image, icon and detail strings.
/// </summary>
public class SSvSkillGekitaiBonusBaseData
{
	public int id;

	public string name;

	public int cond1_type;

	public float cond1_val;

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

	public string image;

	public string icon;

	public string detail;
}
