/// <summary>
/// Skill ids by action, as bhSkill runs them: 1 single attack, 2 front area, 3 funnel, 4 block area
/// with effect and hit stop, 5 block area, 6 shoot, 7 barrier, 8 ranbu, 10 dash, 11 shoot ranbu, 12 throw,
/// 13 throw around, 16 dash and ranbu, 17 big cannon ranbu.
/// </summary>
public enum SKILL_ID
{
	SINGLE_ATTACK = 1,
	FRONT_AREA = 2,
	FUNNEL = 3,
	BLC_AREA_EFT = 4,
	BLC_AREA_MOTION = 5,
	SHOOT = 6,
	ROBI = 7,
	NORMAL_RANBU = 8,
	DASH = 10,
	SHOOT_RANBU = 11,
	SINGLE_NAGE = 12,
	AROUND_NAGE = 13,
	DASH_RANBU = 16,
	CANNON_BIG_RANBU = 17,
}
