/// <summary>
/// Data of the multi battle mini map.
/// </summary>
public class MultiMiniMapData
{
	/// <summary>
	/// Kind of icon on the mini map (MultiMiniMap names the sprite of each).
	/// </summary>
	public enum IconType
	{
		PLAYER,
		BIG_BOSS,
		MIDDLE_BOSS,
		FACILITY,
	}
}
