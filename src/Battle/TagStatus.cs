namespace Battle
{
	/// <summary>
	/// Status tag of a character search (SearchMoveNode keeps one list per tag).
	/// </summary>
	public enum TagStatus
	{
		All,
		Alive,
		Active,
		AliveActive,
	}
}
