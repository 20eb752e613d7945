namespace Battle.UI
{
	public static class ShipGaugeTypeExtensions
	{
		/// <summary>
		/// HP bar sprite of a ship gauge, after the battleship_hp_bar_* sprites of StatusGaugeBase:
		/// green for the own battleship, red for the enemy's (the code names no sprite for either).
		/// </summary>
		public static string ToSpriteName(this ShipGaugeType self)
		{
			return self == ShipGaugeType.Battleship ? "battleship_hp_bar_green" : "battleship_hp_bar_red";
		}
	}
}
