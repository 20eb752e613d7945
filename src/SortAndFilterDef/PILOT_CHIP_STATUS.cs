namespace SortAndFilterDef
{
	/// <summary>
	/// Pilot chip state of a unit, for the PILOT_CHIP_STATUS filter: no chip, a chip set, or the
	/// unit's own designated chip set.
	/// </summary>
	public enum PILOT_CHIP_STATUS
	{
		NONE,
		SET,
		SET_DESIGNATED
	}
}
