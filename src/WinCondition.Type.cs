/// <summary>
/// Win conditions of a wave, numbered as the wave's win_cond and the display names of WinCondition.
/// </summary>
public partial class WinCondition
{
	public enum Type
	{
		DEFEAT_ALL = 0,
	}
}
