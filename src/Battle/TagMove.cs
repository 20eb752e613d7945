namespace Battle
{
	/// <summary>
	/// Move tag of a character search: units, ships, map chips or all.
	/// </summary>
	public enum TagMove
	{
		All,
		Chara,
		Ship,
		MapChip,
	}
}
