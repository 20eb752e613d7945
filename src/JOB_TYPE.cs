/// <summary>
/// Job of a unit. The values follow the server's role numbers that BattleDataUtil.GetJobType maps
/// (role 0 to 4, 6 and 7); NONE takes the free 5.
/// </summary>
public enum JOB_TYPE
{
	FIGHTER = 0,
	SHOOTER = 1,
	TANK = 2,
	BRAVE = 3,
	CANNON = 4,
	NONE = 5,
	ALL_FIGHTER = 6,
	ALL_SHOOTER = 7,
}
