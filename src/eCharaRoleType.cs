/// <summary>
/// Role of a unit as the role balance data keys it (SSvUnitRoleBalanceBaseData.role); the numbers are those
/// BattleData.BattleDataUtil.GetJobType maps to JOB_TYPE.
/// </summary>
public enum eCharaRoleType
{
	Fighter = 0,
	Shooter = 1,
	Tanker = 2,
	Brave = 3,
	Cannon = 4,
	AllFighter = 6,
	AllShooter = 7,
}
