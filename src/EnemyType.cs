/// <summary>
/// Enemy kinds as the server's enemy_type numbers them. Only the raid boss is named by the code:
/// type 4, whose hp comes from raid_hp (see EnemyInfo).
/// </summary>
public enum EnemyType
{
	RaidBoss = 4,
}
