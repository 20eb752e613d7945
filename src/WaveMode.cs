/// <summary>
/// Phase of EnemyManager's wave state machine in a non-PvP battle (the PvP battle has its own
/// PVPWaveManager.WaveMode).
/// </summary>
public enum WaveMode
{
	Standby,
	WaitEpisode,
	WaitBossInfo,
	WaitWaveInfo,
	Battle,
	WaveScrollWait,
	WaveScroll,
	ResultEpisode,
	End,
	TutorialWait,
	TutorialPlay,
}
