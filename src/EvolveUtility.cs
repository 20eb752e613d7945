using System.Collections.Generic;

/// <summary>
/// 進化合成の判定: which units evolve (those with combine-evolve data, keyed by the unit's base id),
/// whether a unit can evolve now (level, energies and gold, as the evolve window checks them) and
/// the name of an energy grade.
/// </summary>
public static class EvolveUtility
{
	/// <summary>
	/// 進化できるユニットか
	/// </summary>
	public static bool IsEvovleUnit(int bid)
	{
		return DataContext.GetCombineEvolveBaseData(bid) != null;
	}

	/// <summary>
	/// 今進化できるか: the level of the rarity (R+ to SR++ need their maximum level), each of the four
	/// energies and the gold
	/// </summary>
	public static bool IsEvolveEnable(int bid, int lv, List<SSvInventory> energyList, int gold)
	{
		SSvCombineEvolveBaseData combineBase = DataContext.GetCombineEvolveBaseData(bid);
		if (combineBase == null)
		{
			return false;
		}
		SSvCombineEvolveCostBaseData costBase = DataContext.GetCombineEvolveCostData(combineBase.e_type);
		if (costBase == null)
		{
			return false;
		}
		SSvUnitBaseData unitBase = DataContext.GetUnitBaseData(bid, false);
		if (unitBase != null && lv < GetNeedLv(unitBase.rarity))
		{
			return false;
		}
		int[] types = new int[] { costBase.m1_type, costBase.m2_type, costBase.m3_type, costBase.m4_type };
		int[] nums = new int[] { costBase.m1_num, costBase.m2_num, costBase.m3_num, costBase.m4_num };
		for (int i = 0; i < types.Length; i++)
		{
			if (nums[i] <= 0)
			{
				continue;
			}
			int owned = 0;
			if (energyList != null)
			{
				int type = types[i];
				SSvInventory inventory = energyList.Find(t => t.id == type);
				if (inventory != null)
				{
					owned = inventory.num;
				}
			}
			if (owned < nums[i])
			{
				return false;
			}
		}
		return costBase.gold <= gold;
	}

	/// <summary>
	/// エネルギーの等級名（そのアイテムの名前）
	/// </summary>
	public static string GetGradeName(int energyType)
	{
		return ItemContext.GetItemName(energyType);
	}

	private static int GetNeedLv(int rarity)
	{
		switch (rarity)
		{
		case GameDef.RARITY_R_P:	return GameDef.RARITY_MAXLV_R_P;
		case GameDef.RARITY_R_PP:	return GameDef.RARITY_MAXLV_R_PP;
		case GameDef.RARITY_SR_P:	return GameDef.RARITY_MAXLV_SR_P;
		case GameDef.RARITY_SR_PP:	return GameDef.RARITY_MAXLV_SR_PP;
		}
		return 0;
	}
}
