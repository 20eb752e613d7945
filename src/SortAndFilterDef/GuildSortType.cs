namespace SortAndFilterDef
{
	/// <summary>
	/// Guild list sort orders, in low/high pairs; the value is saved as an int in the local
	/// settings, and LAST_STAGE_HIGH is the default when nothing is saved.
	/// </summary>
	public enum GuildSortType
	{
		SERIES_ID_LOW,
		SERIES_ID_HIGH,
		NAME_LOW,
		NAME_HIGH,
		GRADE_LOW,
		GRADE_HIGH,
		MEMBER_NUM_LOW,
		MEMBER_NUM_HIGH,
		FOLLWER_NUM_LOW,
		FOLLWER_NUM_HIGH,
		LAST_STAGE_HIGH
	}
}
