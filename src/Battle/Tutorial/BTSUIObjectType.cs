namespace Battle.Tutorial
{
	/// <summary>
	/// Tutorial UI object that a step shows or hides.
	/// </summary>
	public enum BTSUIObjectType
	{
		MissionTitle,
		MissionCount,
		MissionCount2,
		MissionCount3,
		JobTypeInfo,
		NewJobTypeInfo,
		StatusGaugeInfo,
		CoreInfo,
		BattleshipGuide,
		HealEndApper,
	}
}
