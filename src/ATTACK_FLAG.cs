/// <summary>
/// Bit numbers of an attack's flag word (Constants.AddAttackFlag / GetAttackFlag).
/// </summary>
public enum ATTACK_FLAG
{
	MULTIHIT = 0,
	BARRIERVOID,
	ISBULLET,
	PARALYZED,
	POISON,
	SPARK,
	BLIND,
	SLOW,
	HEALDOWN,
	RESISTDOWN,
}
