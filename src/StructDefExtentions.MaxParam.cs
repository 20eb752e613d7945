/// <summary>
/// A unit's stats at their maximum from its base data alone: the values at the rarity's maximum
/// level (*_e) plus the bonus of all four limit breaks (*_lb each; a unit breaks up to 4 times, see
/// UnitReinforcementView).
/// </summary>
public static partial class StructDefExtentions
{
	public static BasicParam GetMaxParam(this SSvUnitBaseData b)
	{
		const int limitBreakMax = 4;
		return new BasicParam(
			b.hp_e + b.hp_lb * limitBreakMax,
			b.atk_e + b.atk_lb * limitBreakMax,
			b.def_e + b.def_lb * limitBreakMax,
			b.agi_e + b.agi_lb * limitBreakMax,
			b.mv);
	}
}
