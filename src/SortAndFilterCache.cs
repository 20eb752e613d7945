/*
 * Holds static caches of per-card skill data that persist until Clear. The three list getters
 * return an uncached empty list for non-unit cards. Otherwise they look up the cached list by base
 * id or build one from DataContext master data, collecting the distinct parameter types of the
 * unit's skills. Callers receive the cached list instance itself, so changing it changes later
 * results. After Clear, every entry is rebuilt on its next request.
 */
using System.Collections.Generic;
using UnityEngine;

public class SortAndFilterCache
{
	private static Dictionary<int, List<int>> skillTypeListCache = new Dictionary<int, List<int>>();

	private static Dictionary<int, List<int>> vsSkillTypeListCache = new Dictionary<int, List<int>>();

	private static Dictionary<int, List<int>> vsFinisherSkillTypeListCache = new Dictionary<int, List<int>>();

	/// <summary>
	/// Keyed by user id and card uniq_id only. A later call for the same user and card returns the
	/// first result even if the pilot arguments differ.
	/// </summary>
	private static Dictionary<string, StructDefExtentions.BasicParam> helperVsParamCache = new Dictionary<string, StructDefExtentions.BasicParam>();

	public static void Clear()
	{
		skillTypeListCache.Clear();
		vsSkillTypeListCache.Clear();
		vsFinisherSkillTypeListCache.Clear();
		helperVsParamCache.Clear();
	}

	/// <summary>
	/// Computes the helper pilot bonus through UnitCardListDataModel once per key and then serves
	/// it from the cache.
	/// </summary>
	public static StructDefExtentions.BasicParam getCalcHelperVsBasicParam(SSvCard card, int userId, int pilotBid, int pilotRank, int pilotPersonalizeId, SSvUserPilotChipSkill[] pilotSkill)
	{
		string key = userId + "_" + card.uniq_id;
		if (helperVsParamCache.ContainsKey(key))
		{
			return helperVsParamCache[key];
		}
		helperVsParamCache[key] = UnitCardListDataModel.Instance.getHelperPilotBonusBasicParam(card, pilotBid, pilotRank, pilotPersonalizeId, pilotSkill);
		return helperVsParamCache[key];
	}

	/// <summary>
	/// For each positive finisher id with arena data, collects p1t to p9t from that data. When
	/// skl_f_omega is positive, it also collects them from the omega variant.
	/// </summary>
	public static List<int> GetVsFinisherSkillTypeList(CardUtilData card)
	{
		if (card.type != GameDef.CARD_TYPE_UNIT)
		{
			return new List<int>();
		}
		// Cards with a cross omega finisher skip the cache in both directions: they never read it
		// and never write to it.
		bool hasCrossOmega = StructDefExtentions.HasCrossOmegaFinisher(card);
		if (!hasCrossOmega && vsFinisherSkillTypeListCache.ContainsKey(card.bid))
		{
			return vsFinisherSkillTypeListCache[card.bid];
		}
		List<int> list;
		SSvUnitBaseData unitBaseData = DataContext.GetUnitBaseData(card.bid);
		if (unitBaseData == null)
		{
			list = new List<int>();
		}
		else
		{
			HashSet<int> hashSet = new HashSet<int>();
			SSvSkillFinisherArenaBaseData skillFinisherArenaBaseData = null;
			SSvSkillFinisherArenaBaseData ssvSkillFinisherArenaBaseData = null;
			int[] array = new int[3] { unitBaseData.skl_f1, unitBaseData.skl_f2, unitBaseData.skl_f3 };
			foreach (int num in array)
			{
				skillFinisherArenaBaseData = null;
				ssvSkillFinisherArenaBaseData = null;
				if (num > 0)
				{
					skillFinisherArenaBaseData = DataContext.GetSkillFinisherArenaBaseData(num);
				}
				// When the base arena data is missing, the omega variant is not looked up for that
				// id.
				if (skillFinisherArenaBaseData == null)
				{
					continue;
				}
				if (unitBaseData.skl_f_omega > 0)
				{
					ssvSkillFinisherArenaBaseData = DataContext.GetSkillFinisherOmegaArenaBaseData(num, true);
				}
				SSvSkillFinisherArenaBaseData[] array2 = new SSvSkillFinisherArenaBaseData[2] { skillFinisherArenaBaseData, ssvSkillFinisherArenaBaseData };
				foreach (SSvSkillFinisherArenaBaseData ssvSkillFinisherArenaBaseData2 in array2)
				{
					if (ssvSkillFinisherArenaBaseData2 != null)
					{
						hashSet.Add(ssvSkillFinisherArenaBaseData2.p1t);
						hashSet.Add(ssvSkillFinisherArenaBaseData2.p2t);
						hashSet.Add(ssvSkillFinisherArenaBaseData2.p3t);
						hashSet.Add(ssvSkillFinisherArenaBaseData2.p4t);
						hashSet.Add(ssvSkillFinisherArenaBaseData2.p5t);
						hashSet.Add(ssvSkillFinisherArenaBaseData2.p6t);
						hashSet.Add(ssvSkillFinisherArenaBaseData2.p7t);
						hashSet.Add(ssvSkillFinisherArenaBaseData2.p8t);
						hashSet.Add(ssvSkillFinisherArenaBaseData2.p9t);
					}
				}
			}
			// The cross omega finisher comes from the card, not the unit base data, so such results
			// are not cached by bid.
			if (hasCrossOmega)
			{
				SSvSkillFinisherArenaBaseData ssvSkillFinisherArenaBaseData3 = DataContext.GetSkillFinisherCombiArenaBaseData(card.skl_xomega, true);
				if (ssvSkillFinisherArenaBaseData3 != null)
				{
					hashSet.Add(ssvSkillFinisherArenaBaseData3.p1t);
					hashSet.Add(ssvSkillFinisherArenaBaseData3.p2t);
					hashSet.Add(ssvSkillFinisherArenaBaseData3.p3t);
					hashSet.Add(ssvSkillFinisherArenaBaseData3.p4t);
					hashSet.Add(ssvSkillFinisherArenaBaseData3.p5t);
					hashSet.Add(ssvSkillFinisherArenaBaseData3.p6t);
					hashSet.Add(ssvSkillFinisherArenaBaseData3.p7t);
					hashSet.Add(ssvSkillFinisherArenaBaseData3.p8t);
					hashSet.Add(ssvSkillFinisherArenaBaseData3.p9t);
				}
			}
			// Parameter type values are added without filtering, unlike skill ids, so a zero slot
			// value ends up in the list. Order follows the HashSet and is not the slot order.
			list = new List<int>(hashSet);
		}
		if (!hasCrossOmega)
		{
			vsFinisherSkillTypeListCache[card.bid] = list;
		}
		return list;
	}

	/// <summary>
	/// Combines the four base unit skill ids with the four arena ex abilities when arena params
	/// exist. It resolves all of them through the arena skill table and collects prm1_type to
	/// prm10_type.
	/// </summary>
	public static List<int> GetVsSkillTypeList(CardUtilData card)
	{
		if (card.type != GameDef.CARD_TYPE_UNIT)
		{
			return new List<int>();
		}
		if (vsSkillTypeListCache.ContainsKey(card.bid))
		{
			return vsSkillTypeListCache[card.bid];
		}
		List<int> list;
		SSvUnitBaseData unitBaseData = DataContext.GetUnitBaseData(card.bid);
		if (unitBaseData == null)
		{
			list = new List<int>();
		}
		else
		{
			List<int> list2 = new List<int>
			{
				unitBaseData.skl_u1,
				unitBaseData.skl_u2,
				unitBaseData.skl_u3,
				unitBaseData.skl_u4
			};
			HashSet<int> hashSet = new HashSet<int>();
			UnitParamArenaBaseData arenaUnitParam = DataContext.GetArenaUnitParam(card.bid);
			if (arenaUnitParam != null)
			{
				list2.Add(arenaUnitParam.ex_ability_1);
				list2.Add(arenaUnitParam.ex_ability_2);
				list2.Add(arenaUnitParam.ex_ability_3);
				list2.Add(arenaUnitParam.ex_ability_4);
			}
			foreach (int item in list2)
			{
				// Ids below 1 are empty slots and are skipped.
				if (item < 1)
				{
					continue;
				}
				SSvSkillUnitBaseData skillUnitArenaBaseData = DataContext.GetSkillUnitArenaBaseData(item);
				if (skillUnitArenaBaseData != null)
				{
					hashSet.Add(skillUnitArenaBaseData.prm1_type);
					hashSet.Add(skillUnitArenaBaseData.prm2_type);
					hashSet.Add(skillUnitArenaBaseData.prm3_type);
					hashSet.Add(skillUnitArenaBaseData.prm4_type);
					hashSet.Add(skillUnitArenaBaseData.prm5_type);
					hashSet.Add(skillUnitArenaBaseData.prm6_type);
					hashSet.Add(skillUnitArenaBaseData.prm7_type);
					hashSet.Add(skillUnitArenaBaseData.prm8_type);
					hashSet.Add(skillUnitArenaBaseData.prm9_type);
					hashSet.Add(skillUnitArenaBaseData.prm10_type);
				}
			}
			list = new List<int>(hashSet);
		}
		// An empty result for missing unit data is cached too, so DataContext is not queried again
		// for that base id until Clear.
		vsSkillTypeListCache[card.bid] = list;
		return list;
	}

	/// <summary>
	/// Same collection as the versus list, but it uses only the four base skill ids and the
	/// non-arena skill table.
	/// </summary>
	public static List<int> GetSkillTypeList(CardUtilData card)
	{
		if (card.type != GameDef.CARD_TYPE_UNIT)
		{
			return new List<int>();
		}
		if (skillTypeListCache.ContainsKey(card.bid))
		{
			return skillTypeListCache[card.bid];
		}
		List<int> list;
		SSvUnitBaseData unitBaseData = DataContext.GetUnitBaseData(card.bid);
		if (unitBaseData == null)
		{
			list = new List<int>();
		}
		else
		{
			HashSet<int> hashSet = new HashSet<int>();
			int[] array = new int[4] { unitBaseData.skl_u1, unitBaseData.skl_u2, unitBaseData.skl_u3, unitBaseData.skl_u4 };
			foreach (int num in array)
			{
				if (num < 1)
				{
					continue;
				}
				// A missing skill entry is skipped silently and adds no types.
				SSvSkillUnitBaseData skillUnitBaseData = DataContext.GetSkillUnitBaseData(num);
				if (skillUnitBaseData != null)
				{
					hashSet.Add(skillUnitBaseData.prm1_type);
					hashSet.Add(skillUnitBaseData.prm2_type);
					hashSet.Add(skillUnitBaseData.prm3_type);
					hashSet.Add(skillUnitBaseData.prm4_type);
					hashSet.Add(skillUnitBaseData.prm5_type);
					hashSet.Add(skillUnitBaseData.prm6_type);
					hashSet.Add(skillUnitBaseData.prm7_type);
					hashSet.Add(skillUnitBaseData.prm8_type);
					hashSet.Add(skillUnitBaseData.prm9_type);
					hashSet.Add(skillUnitBaseData.prm10_type);
				}
			}
			list = new List<int>(hashSet);
		}
		skillTypeListCache[card.bid] = list;
		return list;
	}
}
