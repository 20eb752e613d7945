namespace CommonTrader
{
	/// <summary>
	/// Kinds of trader, each named after the resource it takes in payment.
	/// </summary>
	public enum TraderType
	{
		SChip,
		RaidChip,
		TouhaChip,
		KourinChip,
		SpecialChip,
		SSChip,
		PilotParts,
		awakeningUnit,
		crossOmegaUnit,
		Medal
	}
}
