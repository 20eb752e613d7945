/// <summary>
/// On/off values of the mission flags (UsedSpeedMode, UsedAutoPlay), kept as ints.
/// </summary>
public partial class MissionDataManager
{
	public static class OnOffInt
	{
		public const int ON = 1;
	}
}
