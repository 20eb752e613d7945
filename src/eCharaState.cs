/// <summary>
/// Motion state of a battle unit.
/// </summary>
public enum eCharaState
{
	None,
	Wait,
	Walk,
	Attack,
	Shot,
	SpAttack,
	SpShot,
	Skill,
	Combi,
	Extra,
	Guard,
	Avoid,
	DamageS,
	DamageL,
	Stun,
	Dead,
	Win,
	BattleStart,
}
