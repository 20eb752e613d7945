/// <summary>
/// Sound categories that the player's volume and mute settings address; CriAtomWrapper maps each
/// one onto its internal CRI categories.
/// </summary>
public enum SoundCategory
{
	Bgm,
	SeCommon,
	SeBattleAttack,
	SeBattleSkill,
	SeBattleCommon,
	Voice
}
