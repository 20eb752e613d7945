/// <summary>
/// Integer codes 1 to 4 for time-recovered resources.
/// </summary>
public class TimeRecoverDef {
	public const int STAMINA	= 1;
	public const int POWER		= 2;

	public const int EP		= 3;
	public const int MP		= 4;
}
