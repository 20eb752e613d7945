/// <summary>
/// Kind of one hit's damage.
/// </summary>
public enum eDamageType
{
	Normal,
	Critical,
	Guard,
	Avoid,
	Skill,
	Force,
	BarrierSkill,
	BarrierAbility,
	ShadowCloning,
}
