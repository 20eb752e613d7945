//=============================================================================
///	プレイヤー情報
//=============================================================================
public class PlayerContext
{
	/// <summary>
	/// The signed-in player's own user id, as the login reply gives it (GameLoginResponse.user_id).
	/// Screens compare it with the uid of ranking rows, attackers, chat messages and friends to
	/// find the player's own entry.
	/// </summary>
	public static int userID;
}
