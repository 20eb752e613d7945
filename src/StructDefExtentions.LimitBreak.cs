/// <summary>
/// Whether a unit may limit-break: its master row gives a stat gain per break (hp_lb, atk_lb,
/// def_lb or agi_lb); a unit without any such gain has no breaks to offer.
/// </summary>
public static partial class StructDefExtentions
{
	public static bool IsUnitLimitBreakOK(this SSvUnitBaseData unit)
	{
		return unit != null && (unit.hp_lb != 0 || unit.atk_lb != 0 || unit.def_lb != 0 || unit.agi_lb != 0);
	}

	public static bool IsUnitLimitBreakOK(int unit_bid)
	{
		return DataContext.GetUnitBaseData(unit_bid).IsUnitLimitBreakOK();
	}

	/// <summary>
	/// Only unit cards limit-break.
	/// </summary>
	public static bool IsUnitLimitBreakOK(this SSvCard card)
	{
		return card.type == GameDef.CARD_TYPE_UNIT && IsUnitLimitBreakOK(card.bid);
	}

	public static bool IsUnitLimitBreakOK(this SSvUnit unit)
	{
		return IsUnitLimitBreakOK(unit.bid);
	}
}
