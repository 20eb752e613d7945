namespace Battle.UI
{
	/// <summary>
	/// Which side's battleship a ship gauge shows.
	/// </summary>
	public enum ShipGaugeType
	{
		Battleship,
		EnemyBattleship,
	}
}
