namespace Battle.UI
{
	/// <summary>
	/// Event played at the end of a battle. The server's fever type 1 plays FEVER and any other nonzero
	/// type SUPPORT, the great fever (type 2, as BattleSkipFeverHit shows it).
	/// </summary>
	public enum EventDirectionType
	{
		Fever,
		GreatFever,
		FEVER = Fever,
		SUPPORT = GreatFever,
	}
}
