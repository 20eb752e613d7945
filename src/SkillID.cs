/// <summary>
/// Skill id of the plain single attack.
/// </summary>
public enum SkillID
{
	NORMAL = 1,
}
