namespace Battle.Tutorial
{
	/// <summary>
	/// Which battle tutorial runs.
	/// </summary>
	public enum BattleTutorialType
	{
		Tutorial1,
		Tutorial2,
		Tutorial3,
		BattleMove,
	}
}
