/// <summary>
/// Data of a PvP battle: the win conditions of a wave (PVPWaveManager.CurrentWaveWinCond, the
/// vs data's waveRule).
/// </summary>
public class PVPDataManager
{
	public static class VictoryType
	{
		// Won when no unit of the other side is left alive (wave rule 0, PVPWaveManager.WaveClear
		// checks EnemyAllDead); rule 2 is won by defeating the bosses.
		public const int LIVING = 0;
	}
}
