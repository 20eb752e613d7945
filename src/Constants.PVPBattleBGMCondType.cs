/// <summary>
/// Shared constants of the game.
/// </summary>
public partial class Constants
{
	/// <summary>
	/// When the PvP battle switches to its second music (VsDataManager.BgmData.condType, checked by
	/// PVPBgmDataManager): once the enemies left fall to condVal, or once the big boss's HP falls to
	/// condVal percent. The code fixes no numbers; they are numbered in the order first seen.
	/// </summary>
	public enum PVPBattleBGMCondType
	{
		PLAYER_ALL_DEAD = 0,
		BOSS_HP_PERCENT = 1,
	}
}
