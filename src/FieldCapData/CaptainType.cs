namespace FieldCapData
{
	/// <summary>
	/// Side of a captain token on the field map: the player (SELF, the player's own token, is the same
	/// side: the field's selection reads it under that name), an ally or an enemy.
	/// </summary>
	public enum CaptainType
	{
		PLAYER,
		SELF = PLAYER,
		ALLY,
		ENEMY
	}
}
