namespace Battle.Tutorial
{
	/// <summary>
	/// Where a tutorial step asks a unit to be moved.
	/// </summary>
	public enum MoveTargetType
	{
		Grid,
		Battleship,
	}
}
