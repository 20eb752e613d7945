/// <summary>
/// Thinking type of a unit; the server's move_type indexes these names from 0.
/// </summary>
public enum MOVE_TYPE
{
	NONE = 0,
	ATK_SHIP,
	ATK_NEAR,
	ATK_WEAK,
	DEF_SHIP,
	SCARE_CROW,
	ATK_RUNNER,
	BOMB_NEAR,
	STOP_SHOOTER,
	MIDDLE_SHOOTER_SHIP,
	MIDDLE_SHOOTER,
	SHORT_SHOOTER_SHIP,
	SHORT_SHOOTER,
	RANDOM_SHOOTER,
	DEBUG_ENEMY,
	BIG_BOSS,
	STOP_BIG_BOSS,
	SHIP,
	MAP_CHIP,
}
