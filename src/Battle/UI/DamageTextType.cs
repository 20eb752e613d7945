namespace Battle.UI
{
	/// <summary>
	/// How a damage or heal figure is shown over a unit.
	/// </summary>
	public enum DamageTextType
	{
		Normal,
		Critical,
		Weak,
		Protect,
		Skill,
		Heal,
	}
}
