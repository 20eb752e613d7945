/// <summary>
/// Element of guild_grade: an int rank, two strings and four ints.
/// </summary>
public class SSvGuildGradeBaseData
{
	public int rank;

	public string name;

	public string info;

	public int rankup_point;

	public int max_member_num;

	public int bonus_num;

	public int dock_num;
}
