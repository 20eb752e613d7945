namespace BattleData
{
	/// <summary>
	/// Sortie position of a unit in a quest party (posi, counted from 1: the captain's unit is 1, as
	/// PlayerManager finds it). The helper unit and its supports are put at the second position,
	/// under the first sortie unit.
	/// </summary>
	public enum UnitPosi
	{
		SECOND_POSI = 2,
	}
}
