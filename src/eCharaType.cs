/// <summary>
/// Side of a battle unit. PLAYER, CHARACTER and MY all name the player's side; NORMAL is a target
/// type that names neither side.
/// </summary>
public enum eCharaType
{
	PLAYER = 0,
	ENEMY = 1,
	NORMAL = 2,
	CHARACTER = PLAYER,
	MY = PLAYER,
}
