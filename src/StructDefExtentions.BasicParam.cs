/// <summary>
/// A unit's stats by source: base (its base data at its level), remodel (m_*), parts (p_*) and the
/// limit-break bonus (*_lb a break); each flag adds one source.
/// </summary>
public static partial class StructDefExtentions
{
	public static BasicParam GetBasicParam(this SSvUnit unit, bool bonus = true, bool parts = true, bool remodel = true, bool baseParam = true)
	{
		SSvUnitBaseData b = DataContext.GetUnitBaseData(unit.bid);
		if (b == null)
		{
			return null;
		}
		var ret = new BasicParam(0, 0, 0, 0, b.mv);
		if (baseParam)
		{
			// lv 1 gives *_s and the rarity's maximum level gives *_e, linearly between.
			int maxLv = GetRarityMaxLv(b.rarity);
			float rate = maxLv > 1 ? (float)(unit.lv - 1) / (maxLv - 1) : 0f;
			ret.Hp += b.hp_s + (int)((b.hp_e - b.hp_s) * rate);
			ret.Atk += b.atk_s + (int)((b.atk_e - b.atk_s) * rate);
			ret.Def += b.def_s + (int)((b.def_e - b.def_s) * rate);
			ret.Agi += b.agi_s + (int)((b.agi_e - b.agi_s) * rate);
		}
		if (bonus)
		{
			ret.Hp += b.hp_lb * unit.limit;
			ret.Atk += b.atk_lb * unit.limit;
			ret.Def += b.def_lb * unit.limit;
			ret.Agi += b.agi_lb * unit.limit;
		}
		if (remodel)
		{
			ret.Hp += unit.m_hp;
			ret.Atk += unit.m_atk;
			ret.Def += unit.m_def;
			ret.Agi += unit.m_agi;
		}
		if (parts)
		{
			ret.Hp += unit.p_hp;
			ret.Atk += unit.p_atk;
			ret.Def += unit.p_def;
			ret.Agi += unit.p_agi;
		}
		return ret;
	}

	/// <summary>
	/// Total power: the sum of the four stats.
	/// </summary>
	public static int GetTotalPower(this BasicParam param)
	{
		return param.Hp + param.Atk + param.Def + param.Agi;
	}
}
