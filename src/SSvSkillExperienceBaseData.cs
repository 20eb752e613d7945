/// <summary>
/// Element of skill_exp: a lv, then f_1 to f_3 for each of ssr, sr, r, uc and c, then mind_a to
/// mind_e and finish_1 to finish_3, all ints.
/// </summary>
public class SSvSkillExperienceBaseData
{
	public int lv;

	public int f_1_ssr;

	public int f_2_ssr;

	public int f_3_ssr;

	public int f_1_sr;

	public int f_2_sr;

	public int f_3_sr;

	public int f_1_r;

	public int f_2_r;

	public int f_3_r;

	public int f_1_uc;

	public int f_2_uc;

	public int f_3_uc;

	public int f_1_c;

	public int f_2_c;

	public int f_3_c;

	public int mind_a;

	public int mind_b;

	public int mind_c;

	public int mind_d;

	public int mind_e;

	public int finish_1;

	public int finish_2;

	public int finish_3;
}
