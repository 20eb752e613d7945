namespace FieldCapData
{
	/// <summary>
	/// Side of a captain token on the field map: the player, the player's own token, an ally or an
	/// enemy.
	/// </summary>
	public enum CaptainType
	{
		PLAYER,
		SELF,
		ALLY,
		ENEMY
	}
}
