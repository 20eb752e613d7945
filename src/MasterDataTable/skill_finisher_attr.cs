namespace MasterDataTable
{
	/// <summary>
	/// 必殺技の攻撃属性 (SSvSkillFinisherBaseData.attr)
	/// </summary>
	public enum skill_finisher_attr
	{
		NONE,
		ATTACK,
		BEAM,
		SONIC,
	}
}
