/// <summary>
/// エネミー種類 (enemy_type). マルチの中ボスは 5 (MultiSortieCommand がボス戦として 5 と 6 を扱う)
/// </summary>
public enum DefineEnemyType
{
	MULTI_MIDDLE_BOSS = 5,
}
