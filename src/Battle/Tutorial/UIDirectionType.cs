namespace Battle.Tutorial
{
	/// <summary>
	/// Battle UI direction a tutorial step waits for.
	/// </summary>
	public enum UIDirectionType
	{
		WaveScroll,
		WaveScrollWithPositioning1,
		WaveScrollWithPositioning2,
		BossWarning,
		CaptainCutin,
		ManaChargeCutin,
	}
}
