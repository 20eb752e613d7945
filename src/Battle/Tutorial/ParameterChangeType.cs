namespace Battle.Tutorial
{
	/// <summary>
	/// Parameter change a tutorial step applies.
	/// </summary>
	public enum ParameterChangeType
	{
		AddManaForAll,
		AddManaForSkill,
		AddManaForSkillFast,
		AddManaForOmegaCross,
		ChargeMind,
		DecreaseHPForHeal,
		PositioningForOmegaCross,
	}
}
