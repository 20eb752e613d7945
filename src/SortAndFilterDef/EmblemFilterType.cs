namespace SortAndFilterDef
{
	/// <summary>
	/// Emblem categories to filter by; each value other than NONE equals the emblem's category
	/// number (the selector compares (int)filter with EmblemInfo.category).
	/// </summary>
	public enum EmblemFilterType
	{
		NONE = 0,
		ACHIVEMENT = 1,
		EVENT = 2,
		ENTRY = 3,
		OTHER = 4
	}
}
