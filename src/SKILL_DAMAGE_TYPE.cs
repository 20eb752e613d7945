/// <summary>
/// Damage timing of a skill motion; the motion events pass 0 to 10.
/// </summary>
public enum SKILL_DAMAGE_TYPE
{
	FINISH = 0,
	RANBU1,
	RANBU2,
	RANBU3,
	RANBU4,
	RANBU5,
	RANBU6,
	RANBU7,
	RANBU8,
	RANBU9,
	RANBU10,
}
