namespace Battle.UI
{
	/// <summary>
	/// Kind of battle cut-in (CutinManager.IsPlaying / IsStopping).
	/// </summary>
	public enum CutinType
	{
		Skill,
		Mind,
		Captain,
		ManaCharge,
		ShipDamage,
	}
}
