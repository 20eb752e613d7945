namespace SMS.Define
{
	/// <summary>
	/// Attribute of an arena part (SSvArenaPartsBaseData.attr); NONE (0) is a part without one.
	/// </summary>
	public static class ARENA_PARTS_ATTR
	{
		public const int NONE = 0;
	}
}
