/// <summary>
/// Element of skill_unit_arena_pilot in the pilot-chip response. It has an id, a rank and a name,
/// one cond pair, and ten prm pairs numbered 1 to 10, each with an int type and a float value. Then
/// come image, cost, growth_id and detail.
/// </summary>
public class SSvSkillUnitArenaPilotBaseData
{
	public int id;

	public int rank;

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

	public int cost;

	public int growth_id;

	public string detail;
}
