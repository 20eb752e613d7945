/// <summary>
/// One enemy of a wave, as the wave data gives it.
/// </summary>
public partial class EnemyInfo
{
	/// <summary>
	/// Kind of an enemy (its type, the data's enemy_type): 1 a boss and 4 a raid boss
	/// (Constants.IsBossType), 2 the battleship (the third kind whose death flashes,
	/// Constants.IsExecBossDeadFlash), 3 a target to destroy. The code fixes 1 and 4; 2 and 3 are
	/// inferred from those checks.
	/// </summary>
	public enum TYPE
	{
		BOSS = 1,
		BATTLESHIP = 2,
		TARGET = 3,
		RAID = 4,
	}
}
