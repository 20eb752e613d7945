/// <summary>
/// Holds one unit skill record as public fields: an id and name, one condition type/value pair, ten
/// parameter type/value pairs from prm1 to prm10, and image, icon and detail strings.
/// </summary>
public class SSvSkillUnitBaseData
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
	public int prm6_type;
	public float prm6_val;
	public int prm7_type;
	public float prm7_val;
	public int prm8_type;
	public float prm8_val;
	public int prm9_type;
	public float prm9_val;
	public int prm10_type;
	public float prm10_val;
	public string image;
	public string icon;
	public string detail;
}
