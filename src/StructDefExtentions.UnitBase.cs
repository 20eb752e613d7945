/// <summary>
/// Unit base data helpers: the finisher and mind skill a unit uses when none is chosen.
/// </summary>
public static partial class StructDefExtentions
{
	/// <summary>
	/// The first finisher slot (skl_f1); 0 when the unit has none.
	/// </summary>
	public static int GetDefaultFinishID(this SSvUnitBaseData data)
	{
		return data.skl_f1;
	}

	/// <summary>
	/// The first mind skill slot (skl_m1); 0 when the unit has none.
	/// </summary>
	public static int GetDefaultMindID(this SSvUnitBaseData data)
	{
		return data.skl_m1;
	}
}
