namespace Sm
{
	/// <summary>
	/// Skill ids of the status-up skills (PVPContext.isStatusUpSkill tests membership only). bhSkill
	/// runs 14, 19, 20 and 21 as status-up skills; which name is which is not shown, and the fifth
	/// id is not known (22 is a free id).
	/// </summary>
	public enum eSkillType
	{
		S_CHAR_UNI_AURA = 14,
		M_CHAR_ENH_STATUS = 19,
		M_CHAR_ENH_ATTACK = 20,
		H_CHAR_VAL_DEFENCE = 21,
		S_CHAR_ENH_SPEED = 22,
	}
}
