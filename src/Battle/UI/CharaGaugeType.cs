namespace Battle.UI
{
	/// <summary>
	/// Which side's unit a chara gauge belongs to.
	/// </summary>
	public enum CharaGaugeType
	{
		Player,
		Enemy,
	}
}
