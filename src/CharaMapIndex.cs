/// <summary>
/// Cells of a PvP skill range bit mask, by bit number, around the unit's detection cell: itself,
/// one and two columns on, the row above and the row below (see PVPCharaMotionEvent.BigBossInSkillArea).
/// </summary>
public enum CharaMapIndex
{
	ME = 0,
	X1,
	X2,
	Y1,
	X1_Y1,
	X2_Y1,
	Y2,
	X1_Y2,
	X2_Y2,
	MAX,
}
