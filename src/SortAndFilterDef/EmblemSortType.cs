namespace SortAndFilterDef
{
	/// <summary>
	/// Emblem list sort orders: newest update first, or highest rarity first.
	/// </summary>
	public enum EmblemSortType
	{
		NONE,
		UPDATE,
		RARITY
	}
}
