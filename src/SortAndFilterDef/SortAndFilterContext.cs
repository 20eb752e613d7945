/*
 * Maps sort and filter options to localized labels and applies those options to arrays of parts,
 * arena parts, pilot chips and guilds. Each NameList array pairs an enum value with a label
 * resolved through Localization.Get once, when the class is first initialized, and the Get*Name
 * methods search those arrays linearly. The filter methods return a new array from Array.FindAll
 * for a matched tab and the input array itself otherwise; the pilot-chip filter always returns its
 * input. Most sort methods reorder the caller's array in place and return that same reference,
 * while the pilot-chip sort works on a copy. Arena-part ordering is built from small per-field
 * difference comparers, which the MultipleSortVParts methods pack into one integer.
 */
namespace SortAndFilterDef
{
	using System;
	using System.Collections.Generic;

	public partial class SortAndFilterContext
	{
		/// <summary>
		/// Direction flag for PartsEffectiveSort and PartsSlotSort: HIGH puts larger values first
		/// and LOW puts smaller values first. PartsEffectiveSort treats anything that is not HIGH
		/// as LOW. PartsSlotSort falls through to its id tie-break for any other value.
		/// </summary>
		public enum SortType
		{
			HIGH,

			LOW
		}

		/// <summary>
		/// Label table for unit sort types, searched by the private GetUnitSortName. An enum value
		/// missing here gets string.Empty from the lookup rather than an exception. If a value were
		/// listed twice, Array.Find would return the first match, so the order of entries decides
		/// which label wins.
		/// </summary>
		public static readonly Tuple<UnitSortType, string>[] UnitSortNameList = new Tuple<UnitSortType, string>[]
		{
			new Tuple<UnitSortType, string>(UnitSortType.NONE, Localization.Get("UNIT_SORT_WIN_DETAIL_NONE")),
			new Tuple<UnitSortType, string>(UnitSortType.GET_HIGH, Localization.Get("UNIT_SORT_WIN_DETAIL_GET_HIGH")),
			new Tuple<UnitSortType, string>(UnitSortType.GET_LOW, Localization.Get("UNIT_SORT_WIN_DETAIL_GET_LOW")),
			new Tuple<UnitSortType, string>(UnitSortType.RARITY_HIGH, Localization.Get("UNIT_SORT_WIN_DETAIL_RARITY_HIGH")),
			new Tuple<UnitSortType, string>(UnitSortType.RARITY_LOW, Localization.Get("UNIT_SORT_WIN_DETAIL_RARITY_LOW")),
			new Tuple<UnitSortType, string>(UnitSortType.COST_HIGH, Localization.Get("UNIT_SORT_WIN_DETAIL_COST_HIGH")),
			new Tuple<UnitSortType, string>(UnitSortType.COST_LOW, Localization.Get("UNIT_SORT_WIN_DETAIL_COST_LOW")),
			new Tuple<UnitSortType, string>(UnitSortType.LV_HIGH, Localization.Get("UNIT_SORT_WIN_DETAIL_LV_HIGH")),
			new Tuple<UnitSortType, string>(UnitSortType.LV_LOW, Localization.Get("UNIT_SORT_WIN_DETAIL_LV_LOW")),
			new Tuple<UnitSortType, string>(UnitSortType.TOTAL_HIGH, Localization.Get("UNIT_SORT_WIN_DETAIL_TOTAL_HIGH")),
			new Tuple<UnitSortType, string>(UnitSortType.TOTAL_LOW, Localization.Get("UNIT_SORT_WIN_DETAIL_TOTAL_LOW")),
			new Tuple<UnitSortType, string>(UnitSortType.HP_HIGH, Localization.Get("UNIT_SORT_WIN_DETAIL_HP_HIGH")),
			new Tuple<UnitSortType, string>(UnitSortType.HP_LOW, Localization.Get("UNIT_SORT_WIN_DETAIL_HP_LOW")),
			new Tuple<UnitSortType, string>(UnitSortType.ATTAK_HIGH, Localization.Get("UNIT_SORT_WIN_DETAIL_ATTAK_HIGH")),
			new Tuple<UnitSortType, string>(UnitSortType.ATTAK_LOW, Localization.Get("UNIT_SORT_WIN_DETAIL_ATTAK_LOW")),
			new Tuple<UnitSortType, string>(UnitSortType.DEF_HIGH, Localization.Get("UNIT_SORT_WIN_DETAIL_DEF_HIGH")),
			new Tuple<UnitSortType, string>(UnitSortType.DEF_LOW, Localization.Get("UNIT_SORT_WIN_DETAIL_DEF_LOW")),
			new Tuple<UnitSortType, string>(UnitSortType.AGI_HIGH, Localization.Get("UNIT_SORT_WIN_DETAIL_AGI_HIGH")),
			new Tuple<UnitSortType, string>(UnitSortType.AGI_LOW, Localization.Get("UNIT_SORT_WIN_DETAIL_AGI_LOW")),
			new Tuple<UnitSortType, string>(UnitSortType.RESILIENCE_HIGH, Localization.Get("UNIT_SORT_WIN_DETAIL_RESILIENCE_HIGH")),
			new Tuple<UnitSortType, string>(UnitSortType.RESILIENCE_LOW, Localization.Get("UNIT_SORT_WIN_DETAIL_RESILIENCE_LOW")),
			new Tuple<UnitSortType, string>(UnitSortType.RANK_HIGH, Localization.Get("UNIT_SORT_WIN_DETAIL_RANK_HIGH")),
			new Tuple<UnitSortType, string>(UnitSortType.RANK_LOW, Localization.Get("UNIT_SORT_WIN_DETAIL_RANK_LOW")),
			new Tuple<UnitSortType, string>(UnitSortType.LOGIN_HIGH, Localization.Get("UNIT_SORT_WIN_DETAIL_LOGIN_HIGH")),
			new Tuple<UnitSortType, string>(UnitSortType.LOGIN_LOW, Localization.Get("UNIT_SORT_WIN_DETAIL_LOGIN_LOW")),
			new Tuple<UnitSortType, string>(UnitSortType.USER_ID, Localization.Get("UNIT_SORT_WIN_DETAIL_USER_ID")),
			new Tuple<UnitSortType, string>(UnitSortType.VS_COST_HIGH, Localization.Get("UNIT_SORT_WIN_DETAIL_VS_COST_HIGH")),
			new Tuple<UnitSortType, string>(UnitSortType.VS_COST_LOW, Localization.Get("UNIT_SORT_WIN_DETAIL_VS_COST_LOW")),
			new Tuple<UnitSortType, string>(UnitSortType.VS_TOTAL_HIGH, Localization.Get("UNIT_SORT_WIN_DETAIL_VS_TOTAL_HIGH")),
			new Tuple<UnitSortType, string>(UnitSortType.VS_TOTAL_LOW, Localization.Get("UNIT_SORT_WIN_DETAIL_VS_TOTAL_LOW")),
			new Tuple<UnitSortType, string>(UnitSortType.VS_HP_HIGH, Localization.Get("UNIT_SORT_WIN_DETAIL_VS_HP_HIGH")),
			new Tuple<UnitSortType, string>(UnitSortType.VS_HP_LOW, Localization.Get("UNIT_SORT_WIN_DETAIL_VS_HP_LOW")),
			new Tuple<UnitSortType, string>(UnitSortType.VS_ATTAK_HIGH, Localization.Get("UNIT_SORT_WIN_DETAIL_VS_ATTAK_HIGH")),
			new Tuple<UnitSortType, string>(UnitSortType.VS_ATTAK_LOW, Localization.Get("UNIT_SORT_WIN_DETAIL_VS_ATTAK_LOW")),
			new Tuple<UnitSortType, string>(UnitSortType.VS_DEF_HIGH, Localization.Get("UNIT_SORT_WIN_DETAIL_VS_DEF_HIGH")),
			new Tuple<UnitSortType, string>(UnitSortType.VS_DEF_LOW, Localization.Get("UNIT_SORT_WIN_DETAIL_VS_DEF_LOW")),
			new Tuple<UnitSortType, string>(UnitSortType.VS_AGI_HIGH, Localization.Get("UNIT_SORT_WIN_DETAIL_VS_AGI_HIGH")),
			new Tuple<UnitSortType, string>(UnitSortType.VS_AGI_LOW, Localization.Get("UNIT_SORT_WIN_DETAIL_VS_AGI_LOW")),
			new Tuple<UnitSortType, string>(UnitSortType.VS_RESILIENCE_HIGH, Localization.Get("UNIT_SORT_WIN_DETAIL_VS_RESILIENCE_HIGH")),
			new Tuple<UnitSortType, string>(UnitSortType.VS_RESILIENCE_LOW, Localization.Get("UNIT_SORT_WIN_DETAIL_VS_RESILIENCE_LOW")),
			new Tuple<UnitSortType, string>(UnitSortType.PRANK_HIGH, Localization.Get("UNIT_SORT_WIN_DETAIL_PRANK_HIGH")),
			new Tuple<UnitSortType, string>(UnitSortType.PRANK_LOW, Localization.Get("UNIT_SORT_WIN_DETAIL_PRANK_LOW")),
			new Tuple<UnitSortType, string>(UnitSortType.FRIEND_TYPE, Localization.Get("UNIT_SORT_WIN_DETAIL_FRIEND_TYPE")),
			new Tuple<UnitSortType, string>(UnitSortType.SPECIFIC_ABILITY, Localization.Get("UNIT_SORT_WIN_DETAIL_SPECIFIC_ABILITY"))
		};

		/// <summary>
		/// Holds one entry for true and one for false, so GetUnitAndHelperFilterName(bool) always
		/// finds a label: the enabled text when any filter group is set, the disabled text
		/// otherwise.
		/// </summary>
		public static readonly Tuple<bool, string>[] UnitFilterNameList = new Tuple<bool, string>[]
		{
			new Tuple<bool, string>(true, Localization.Get("UNIT_FILTER_ENABLE")),
			new Tuple<bool, string>(false, Localization.Get("UNIT_FILTER_DISABLE"))
		};

		/// <summary>
		/// Labels for PartsSortType. GetPartsSortName returns null for a value not listed here. The
		/// types listed match the cases handled in GetSortPartsList.
		/// </summary>
		public static readonly Tuple<PartsSortType, string>[] PartsSortNameList = new Tuple<PartsSortType, string>[]
		{
			new Tuple<PartsSortType, string>(PartsSortType.GET_NEW, Localization.Get("PARTS_SORT_GET_NEW")),
			new Tuple<PartsSortType, string>(PartsSortType.GET_OLD, Localization.Get("PARTS_SORT_GET_OLD")),
			new Tuple<PartsSortType, string>(PartsSortType.EFFECTIVE_HIGH, Localization.Get("PARTS_SORT_STRONG")),
			new Tuple<PartsSortType, string>(PartsSortType.EFFECTIVE_LOW, Localization.Get("PARTS_SORT_WEAK")),
			new Tuple<PartsSortType, string>(PartsSortType.SLOT_MANY, Localization.Get("PARTS_SORT_SLOT_MANY")),
			new Tuple<PartsSortType, string>(PartsSortType.SLOT_LITTLE, Localization.Get("PARTS_SORT_SLOT_LITTLE"))
		};

		/// <summary>
		/// Labels for the parts filter tabs. ALL has no case in GetFilterPartsList, so it reaches
		/// the default branch there, which returns the input array unfiltered.
		/// </summary>
		public static readonly Tuple<PartsFilterType, string>[] PartsFilterNameList = new Tuple<PartsFilterType, string>[]
		{
			new Tuple<PartsFilterType, string>(PartsFilterType.ALL, Localization.Get("PARTS_FILTER_ALL")),
			new Tuple<PartsFilterType, string>(PartsFilterType.HP, Localization.Get("PARTS_FILTER_HP_UP")),
			new Tuple<PartsFilterType, string>(PartsFilterType.ATTACK, Localization.Get("PARTS_FILTER_ATK_UP")),
			new Tuple<PartsFilterType, string>(PartsFilterType.DEF, Localization.Get("PARTS_FILTER_DEF_UP")),
			new Tuple<PartsFilterType, string>(PartsFilterType.AGI, Localization.Get("PARTS_FILTER_AGI_UP")),
			new Tuple<PartsFilterType, string>(PartsFilterType.SPECIAL, Localization.Get("PARTS_FILTER_SPECIAL"))
		};

		/// <summary>
		/// Only ALL has a label, so GetPilotChipFilterName returns null for every other
		/// PilotChipFilterType value.
		/// </summary>
		public static readonly Tuple<PilotChipFilterType, string>[] PilotChipFilterNameList = new Tuple<PilotChipFilterType, string>[]
		{
			new Tuple<PilotChipFilterType, string>(PilotChipFilterType.ALL, Localization.Get("PILOT_CHIP_FILTER_ALL"))
		};

		/// <summary>
		/// Labels for arena-part sort types. Each value listed here has a case in the
		/// GetSortVPartsList overloads, although the trader overload gives GET_NEW, GET_OLD and
		/// ENHANCED no ordering.
		/// </summary>
		public static readonly Tuple<VPartsSortType, string>[] VPartsSortNameList = new Tuple<VPartsSortType, string>[]
		{
			new Tuple<VPartsSortType, string>(VPartsSortType.GET_NEW, Localization.Get("VPARTS_SORT_GET_NEW")),
			new Tuple<VPartsSortType, string>(VPartsSortType.GET_OLD, Localization.Get("VPARTS_SORT_GET_OLD")),
			new Tuple<VPartsSortType, string>(VPartsSortType.LV_HIGH, Localization.Get("VPARTS_LV_HIGH")),
			new Tuple<VPartsSortType, string>(VPartsSortType.LV_LOW, Localization.Get("VPARTS_LV_LOW")),
			new Tuple<VPartsSortType, string>(VPartsSortType.RARITY_HIGH, Localization.Get("VPARTS_RARITY_HIGH")),
			new Tuple<VPartsSortType, string>(VPartsSortType.RARITY_LOW, Localization.Get("VPARTS_RARITY_LOW")),
			new Tuple<VPartsSortType, string>(VPartsSortType.SUB_HIGH, Localization.Get("VPARTS_SUB_HIGH")),
			new Tuple<VPartsSortType, string>(VPartsSortType.SUB_LOW, Localization.Get("VPARTS_SUB_LOW")),
			new Tuple<VPartsSortType, string>(VPartsSortType.MAIN_HIGH, Localization.Get("VPARTS_MAIN_HIGH")),
			new Tuple<VPartsSortType, string>(VPartsSortType.MAIN_LOW, Localization.Get("VPARTS_MAIN_LOW")),
			new Tuple<VPartsSortType, string>(VPartsSortType.SET_HIGH, Localization.Get("VPARTS_SET_HIGH")),
			new Tuple<VPartsSortType, string>(VPartsSortType.SET_LOW, Localization.Get("VPARTS_SET_LOW")),
			new Tuple<VPartsSortType, string>(VPartsSortType.SLOT_HIGH, Localization.Get("VPARTS_SLOT_HIGH")),
			new Tuple<VPartsSortType, string>(VPartsSortType.SLOT_LOW, Localization.Get("VPARTS_SLOT_LOW")),
			new Tuple<VPartsSortType, string>(VPartsSortType.UNIT, Localization.Get("VPARTS_UNIT")),
			new Tuple<VPartsSortType, string>(VPartsSortType.ENHANCED, Localization.Get("VPARTS_ENHANCED"))
		};

		/// <summary>
		/// Labels for arena-part filter tabs. As the GetFilterVPartsList overloads show, HEAD to
		/// LEG select by the part's equip code and the remaining tabs by its attr code. ALL takes
		/// their default branch.
		/// </summary>
		public static readonly Tuple<VPartsFilterType, string>[] VPartsFilterNameList = new Tuple<VPartsFilterType, string>[]
		{
			new Tuple<VPartsFilterType, string>(VPartsFilterType.ALL, Localization.Get("VPARTS_FILTER_ALL")),
			new Tuple<VPartsFilterType, string>(VPartsFilterType.HEAD, Localization.Get("VPARTS_FILTER_HEAD")),
			new Tuple<VPartsFilterType, string>(VPartsFilterType.BODY, Localization.Get("VPARTS_FILTER_BODY")),
			new Tuple<VPartsFilterType, string>(VPartsFilterType.SHOULDER, Localization.Get("VPARTS_FILTER_SHOULDER")),
			new Tuple<VPartsFilterType, string>(VPartsFilterType.ARM, Localization.Get("VPARTS_FILTER_ARM")),
			new Tuple<VPartsFilterType, string>(VPartsFilterType.LEG, Localization.Get("VPARTS_FILTER_LEG")),
			new Tuple<VPartsFilterType, string>(VPartsFilterType.HP, Localization.Get("VPARTS_FILTER_HP")),
			new Tuple<VPartsFilterType, string>(VPartsFilterType.ATK, Localization.Get("VPARTS_FILTER_ATK")),
			new Tuple<VPartsFilterType, string>(VPartsFilterType.AGI, Localization.Get("VPARTS_FILTER_AGI")),
			new Tuple<VPartsFilterType, string>(VPartsFilterType.DEF, Localization.Get("VPARTS_FILTER_DEF")),
			new Tuple<VPartsFilterType, string>(VPartsFilterType.ACC, Localization.Get("VPARTS_FILTER_ACC")),
			new Tuple<VPartsFilterType, string>(VPartsFilterType.CRI_RATE, Localization.Get("VPARTS_FILTER_CRI_RATE")),
			new Tuple<VPartsFilterType, string>(VPartsFilterType.CRI_DMG, Localization.Get("VPARTS_FILTER_CRI_DMG")),
			new Tuple<VPartsFilterType, string>(VPartsFilterType.ST_RES, Localization.Get("VPARTS_FILTER_ST_RES")),
			new Tuple<VPartsFilterType, string>(VPartsFilterType.ST_EFF, Localization.Get("VPARTS_FILTER_ST_EFF")),
			new Tuple<VPartsFilterType, string>(VPartsFilterType.DODGE, Localization.Get("VPARTS_FILTER_DODGE")),
			new Tuple<VPartsFilterType, string>(VPartsFilterType.GUARD, Localization.Get("VPARTS_FILTER_GUARD"))
		};

		/// <summary>
		/// Labels for guild sort types. Each has a matching case in GetSortGuildList, where the LOW
		/// entries sort ascending and the HIGH entries descending.
		/// </summary>
		public static readonly Tuple<GuildSortType, string>[] GuildSortNameList = new Tuple<GuildSortType, string>[]
		{
			new Tuple<GuildSortType, string>(GuildSortType.SERIES_ID_LOW, Localization.Get("GUILD_SORT_SERIES_ID_LOW")),
			new Tuple<GuildSortType, string>(GuildSortType.SERIES_ID_HIGH, Localization.Get("GUILD_SORT_SERIES_ID_HIGH")),
			new Tuple<GuildSortType, string>(GuildSortType.NAME_LOW, Localization.Get("GUILD_SORT_NAME_LOW")),
			new Tuple<GuildSortType, string>(GuildSortType.NAME_HIGH, Localization.Get("GUILD_SORT_NAME_HIGH")),
			new Tuple<GuildSortType, string>(GuildSortType.GRADE_LOW, Localization.Get("GUILD_SORT_GRADE_LOW")),
			new Tuple<GuildSortType, string>(GuildSortType.GRADE_HIGH, Localization.Get("GUILD_SORT_GRADE_HIGH")),
			new Tuple<GuildSortType, string>(GuildSortType.MEMBER_NUM_LOW, Localization.Get("GUILD_SORT_MEMBER_NUM_LOW")),
			new Tuple<GuildSortType, string>(GuildSortType.MEMBER_NUM_HIGH, Localization.Get("GUILD_SORT_MEMBER_NUM_HIGH")),
			new Tuple<GuildSortType, string>(GuildSortType.FOLLWER_NUM_LOW, Localization.Get("GUILD_SORT_FOLLWER_NUM_LOW")),
			new Tuple<GuildSortType, string>(GuildSortType.FOLLWER_NUM_HIGH, Localization.Get("GUILD_SORT_FOLLWER_NUM_HIGH"))
		};

		/// <summary>
		/// Labels for emblem sort types, read only by GetEmblemSortName in this class; nothing here
		/// sorts emblems.
		/// </summary>
		public static readonly Tuple<EmblemSortType, string>[] EmblemSortNameList = new Tuple<EmblemSortType, string>[]
		{
			new Tuple<EmblemSortType, string>(EmblemSortType.UPDATE, Localization.Get("EMBLEM_SORT_GET")),
			new Tuple<EmblemSortType, string>(EmblemSortType.RARITY, Localization.Get("EMBLEM_SORT_RARE"))
		};

		/// <summary>
		/// Labels for emblem filter tabs, read by GetEmblemFilterName, which returns null for any
		/// type not listed.
		/// </summary>
		public static readonly Tuple<EmblemFilterType, string>[] EmblemFilterNameList = new Tuple<EmblemFilterType, string>[]
		{
			new Tuple<EmblemFilterType, string>(EmblemFilterType.ACHIVEMENT, Localization.Get("EMBLEM_FILTER_ACHIEVEMENT")),
			new Tuple<EmblemFilterType, string>(EmblemFilterType.EVENT, Localization.Get("EMBLEM_FILTER_EVENT")),
			new Tuple<EmblemFilterType, string>(EmblemFilterType.ENTRY, Localization.Get("EMBLEM_FILTER_AINIME_TITLE")),
			new Tuple<EmblemFilterType, string>(EmblemFilterType.OTHER, Localization.Get("EMBLEM_FILTER_OTHER"))
		};

		public SortAndFilterContext()
		{
		}
		
		/// <summary>
		/// Picks the sort type that drives unit ordering, which is the first entry that is not
		/// NONE. For [NONE, RARITY_HIGH, LV_LOW] the result is RARITY_HIGH, and later entries are
		/// ignored here.
		/// </summary>
		public static UnitSortType GetActiveUnitSort(List<UnitSortType> sortTypeList)
		{
			// A null list is swapped for an empty one, so the loop below runs zero times and the
			// method returns NONE instead of throwing.
			if (sortTypeList == null)
			{
				sortTypeList = new List<UnitSortType>();
			}

			// NONE stays the result when the list is empty or holds only NONE entries.
			UnitSortType result = UnitSortType.NONE;
			foreach (UnitSortType t in sortTypeList)
			{
				if (t != UnitSortType.NONE)
				{
					result = t;
					break;
				}
			}
			return result;
		}

		/// <summary>
		/// Resolves the active sort first, so a null, empty or all-NONE list yields the label of
		/// NONE.
		/// </summary>
		public static string GetUnitSortName(List<UnitSortType> sortTypeList)
		{
			return GetUnitSortName(GetActiveUnitSort(sortTypeList));
		}

		/// <summary>
		/// Linear search of UnitSortNameList by enum value. Array.Find returns null when no tuple
		/// matches, and that null is turned into string.Empty below.
		/// </summary>
		private static string GetUnitSortName(UnitSortType sortType)
		{
			Tuple<UnitSortType, string> ret = Array.Find<Tuple<UnitSortType, string>>(UnitSortNameList, (Tuple<UnitSortType, string> t) => t.Item1 == sortType);

			if(ret != null)
			{
				return ret.Item2;
			}
			// The parts, guild and emblem lookups return null on a miss, but this one returns an
			// empty string, so callers can use the result without a null check.
			return string.Empty;
		}

		/// <summary>
		/// Reduces the filter group list to a single on/off state: any group counts as active,
		/// whatever its contents.
		/// </summary>
		public static string GetUnitAndHelperFilterName(List<FilterGroup> filterGroupList)
		{
			bool isActive = true;
			// Null and an empty list both count as no filter, so either one shows the disabled
			// label.
			if(filterGroupList == null || filterGroupList.Count < 1)
			{
				isActive = false;
			}

			return GetUnitAndHelperFilterName(isActive);
		}

		/// <summary>
		/// Returns the label paired with state. Because UnitFilterNameList holds both bool values,
		/// the empty-string fallback below is not reached with the current table.
		/// </summary>
		public static string GetUnitAndHelperFilterName(bool state)
		{
			Tuple<bool, string> ret = Array.Find<Tuple<bool, string>>(UnitFilterNameList, (Tuple<bool, string> t) => t.Item1 == state);

			if (ret != null)
			{
				return ret.Item2;
			}
			return string.Empty;
		}

		/// <summary>
		/// Linear search of PartsSortNameList. The same find-or-null pattern repeats in each lookup
		/// below, each on its own table.
		/// </summary>
		public static string GetPartsSortName(PartsSortType sortType)
		{
			Tuple<PartsSortType, string> ret = Array.Find<Tuple<PartsSortType, string>>(PartsSortNameList, (Tuple<PartsSortType, string> t) => t.Item1 == sortType);

			if (ret != null)
			{
				return ret.Item2;
			}
			// A sort type without a label yields null, not string.Empty, here and in the lookups
			// that follow.
			return null;
		}

		public static string GetPartsFilterName(PartsFilterType filterType)
		{
			Tuple<PartsFilterType, string> ret = Array.Find<Tuple<PartsFilterType, string>>(PartsFilterNameList, (Tuple<PartsFilterType, string> t) => t.Item1 == filterType);

			if (ret != null)
			{
				return ret.Item2;
			}
			return null;
		}

		public static string GetVPartsSortName(VPartsSortType sortType)
		{
			Tuple<VPartsSortType, string> ret = Array.Find<Tuple<VPartsSortType, string>>(VPartsSortNameList, (Tuple<VPartsSortType, string> t) => t.Item1 == sortType);

			if (ret != null)
			{
				return ret.Item2;
			}
			return null;
		}

		public static string GetVPartsFilterName(VPartsFilterType filterType)
		{
			Tuple<VPartsFilterType, string> ret = Array.Find<Tuple<VPartsFilterType, string>>(VPartsFilterNameList, (Tuple<VPartsFilterType, string> t) => t.Item1 == filterType);

			if (ret != null)
			{
				return ret.Item2;
			}
			return null;
		}

		public static string GetPilotChipFilterName(PilotChipFilterType filterType)
		{
			Tuple<PilotChipFilterType, string> ret = Array.Find<Tuple<PilotChipFilterType, string>>(PilotChipFilterNameList, (Tuple<PilotChipFilterType, string> t) => t.Item1 == filterType);

			if (ret != null)
			{
				return ret.Item2;
			}
			return null;
		}

		public static string GetGuildSortName(GuildSortType sortType)
		{
			Tuple<GuildSortType, string> ret = Array.Find<Tuple<GuildSortType, string>>(GuildSortNameList, (Tuple<GuildSortType, string> t) => t.Item1 == sortType);

			if (ret != null)
			{
				return ret.Item2;
			}
			return null;
		}

		public static string GetEmblemSortName(EmblemSortType sortType)
		{
			Tuple<EmblemSortType, string> ret = Array.Find(EmblemSortNameList, (Tuple<EmblemSortType, string> t) => t.Item1 == sortType);

			if (ret != null)
			{
				return ret.Item2;
			}
			return null;
		}

		public static string GetEmblemFilterName(EmblemFilterType filterType)
		{
			Tuple<EmblemFilterType, string> ret = Array.Find(EmblemFilterNameList, (Tuple<EmblemFilterType, string> t) => t.Item1 == filterType);

			if (ret != null)
			{
				return ret.Item2;
			}
			return null;
		}

		/// <summary>
		/// Keeps only the parts whose base data, fetched from DataContext by part id for each
		/// element, has the type for the chosen tab. Array.FindAll builds a new array in the
		/// original order, so the input array is not reordered or shortened.
		/// </summary>
		public static SSvInventoryParts[] GetFilterPartsList(SSvInventoryParts[] partsList, PartsFilterType tabType)
		{
			switch (tabType)
			{
				case PartsFilterType.HP:
					return Array.FindAll(partsList, (SSvInventoryParts t) => DataContext.GetPowerUpBaseData(t.id, false).type == GameDef.PARTS_TYPE_HP);
				case PartsFilterType.ATTACK:
					return Array.FindAll(partsList, (SSvInventoryParts t) => DataContext.GetPowerUpBaseData(t.id, false).type == GameDef.PARTS_TYPE_ATTACK);
				case PartsFilterType.DEF:
					return Array.FindAll(partsList, (SSvInventoryParts t) => DataContext.GetPowerUpBaseData(t.id, false).type == GameDef.PARTS_TYPE_DEFENCE);
				case PartsFilterType.AGI:
					return Array.FindAll(partsList, (SSvInventoryParts t) => DataContext.GetPowerUpBaseData(t.id, false).type == GameDef.PARTS_TYPE_MOBILITY);
				case PartsFilterType.SPECIAL:
					return Array.FindAll(partsList, (SSvInventoryParts t) => DataContext.GetPowerUpBaseData(t.id, false).type == GameDef.PARTS_TYPE_SPECIAL);
				// ALL and any other unlisted value return the caller's own array, not a copy. A
				// later in-place sort on the result therefore reorders the caller's array too.
				default:
					return partsList;
			}
		}

		/// <summary>
		/// Sorts the array in place with Array.Sort and returns the same reference. Array.Sort is
		/// not stable, so elements that the comparison does not separate may end up in any order.
		/// </summary>
		public static SSvInventoryParts[] GetSortPartsList(SSvInventoryParts[] partsList, PartsSortType sortType)
		{
			Array.Sort(partsList, delegate(SSvInventoryParts x, SSvInventoryParts y)
			{
				switch (sortType)
				{
					// Newest first by uniq_id: the larger uniq_id goes earlier. GET_OLD below is
					// the mirror image.
					case PartsSortType.GET_NEW:
						return (x.uniq_id > y.uniq_id) ? -1 : 1;
					case PartsSortType.GET_OLD:
						return (x.uniq_id < y.uniq_id) ? -1 : 1;
					case PartsSortType.EFFECTIVE_HIGH:
						return PartsEffectiveSort(SortType.HIGH, x, y);
					case PartsSortType.EFFECTIVE_LOW:
						return PartsEffectiveSort(SortType.LOW, x, y);
					case PartsSortType.SLOT_MANY:
						return PartsSlotSort(SortType.HIGH, x, y);
					case PartsSortType.SLOT_LITTLE:
						return PartsSlotSort(SortType.LOW, x, y);
					// A sort type with no case compares every pair as equal, which leaves the
					// order up to Array.Sort.
					default:
						return 0;
				}
			});
			return partsList;
		}
		
		/// <summary>
		/// Orders parts by base-data type ascending. Within the special type, it then orders by the
		/// SpecialPartsType mapped from p1_type, ascending. After that it orders by p1_val in the
		/// direction given by type, and finally by id descending. For example, with HIGH and two
		/// parts of the same non-special type whose p1_val values are 30 and 50, the part with 50
		/// comes first; if both had 50, the part with the larger id would come first.
		/// </summary>
		public static int PartsEffectiveSort(SortType type, SSvInventoryParts x, SSvInventoryParts y)
		{
			SSvPartsBaseData x_dt = DataContext.GetPowerUpBaseData(x.id, false);
			SSvPartsBaseData y_dt = DataContext.GetPowerUpBaseData(y.id, false);

			// Type decides before anything else, so HIGH and LOW only change the order inside each
			// type group.
			if (x_dt.type != y_dt.type)
			{
				return (x_dt.type < y_dt.type) ? -1 : 1;
			}
			else if (x_dt.type == y_dt.type && x_dt.type == GameDef.PARTS_TYPE_SPECIAL && GetSpeciaType(x_dt.p1_type) != GetSpeciaType(y_dt.p1_type))
			{
				return (GetSpeciaType(x_dt.p1_type) > GetSpeciaType(y_dt.p1_type)) ? 1 : -1;
			}

			// Any value other than HIGH takes the ascending branch, so LOW puts the smaller p1_val
			// first.
			if (type != SortType.HIGH)
			{
				if (x_dt.p1_val != y_dt.p1_val)
				{
					return (x_dt.p1_val < y_dt.p1_val) ? -1 : 1;
				}
			}
			else if (x_dt.p1_val != y_dt.p1_val)
			{
				return (x_dt.p1_val > y_dt.p1_val) ? -1 : 1;
			}
			// Reached when type and value both tie. The larger id goes first, whatever the
			// direction.
			return (x.id > y.id) ? -1 : 1;
		}

		/// <summary>
		/// Orders parts by the slot count from GetPartsSlotNum: more slots first for HIGH, fewer
		/// first for LOW, with id descending as the tie-break. For slot counts 3 and 1 under HIGH,
		/// the comparison returns -1 when x has 3, which places x first.
		/// </summary>
		public static int PartsSlotSort(SortType type, SSvInventoryParts x, SSvInventoryParts y)
		{
			int x_sl = GetPartsSlotNum(x);
			int y_sl = GetPartsSlotNum(y);

			switch (type)
			{
				case SortType.HIGH:
					{
						if (x_sl != y_sl)
						{
							return (x_sl > y_sl) ? -1 : 1;
						}
						break;
					}
				case SortType.LOW:
					{
						if (x_sl != y_sl)
						{
							return (x_sl < y_sl) ? -1 : 1;
						}
						break;
					}
			}
			// Equal slot counts, or a direction value with no case, fall through to this id
			// comparison.
			return (x.id > y.id) ? -1 : 1;
		}

		/// <summary>
		/// Groups the p1_type codes of special parts into SpecialPartsType values, which
		/// PartsEffectiveSort uses only as a sort key. Every code not listed maps to NONE, so those
		/// parts tie at this step and are ordered by p1_val next.
		/// </summary>
		private static SpecialPartsType GetSpeciaType(int type)
		{
			switch (type)
			{
				case 7:
					return SpecialPartsType.CRITICAL;
				case 17:
					return SpecialPartsType.DAMAGE;
				case 6:
					return SpecialPartsType.MOVE_SPEED;
				case 5:
					return SpecialPartsType.ATK_LENGTH;
				case 55:
					return SpecialPartsType.SPACE;
				case 56:
					return SpecialPartsType.AIR;
				case 57:
					return SpecialPartsType.LAND;
				case 58:
					return SpecialPartsType.WATER;
				default:
					return SpecialPartsType.NONE;
			}
		}
		
		/// <summary>
		/// Reads the slot count from the part's base data. A part with no base data counts as zero
		/// slots, so it sorts after any part with slots under SLOT_MANY and before them under
		/// SLOT_LITTLE.
		/// </summary>
		private static int GetPartsSlotNum(SSvInventoryParts parts)
		{
			SSvPartsBaseData s = DataContext.GetPowerUpBaseData(parts.id, false);
			if (s != null)
			{
				return s.slot;
			}
			return 0;
		}

		/// <summary>
		/// Every tab type yields the input array itself; no element is removed and no copy is made.
		/// </summary>
		public static SSvInventoryPilotChip[] GetFilterPilotChipList(SSvInventoryPilotChip[] pilotChipList, PilotChipFilterType tabType)
		{
			return pilotChipList;
		}
		/// <summary>
		/// ピロチップリスト:ソート
		/// </summary>
		/// <param name="pilotChipList"></param>
		/// <param name="sortTypeList"></param>
		/// <returns></returns>
		public static SSvInventoryPilotChip[] GetSortPilotChipList(SSvInventoryPilotChip[] pilotChipList, List<UnitSortType> sortTypeList)
		{
			// Copying into a new list means the caller's array keeps its order, and only the
			// returned array reflects the sort.
			List<SSvInventoryPilotChip> pcList = new List<SSvInventoryPilotChip>(pilotChipList);
			// The sort keys come from sortTypeList, and the converter passed here is how
			// CardListUtil.Sort reads each chip; both are handed over unchanged.
			CardListUtil.Sort(pcList, sortTypeList, CardUtilData.SSvInventoryPilotChipConverter<SSvInventoryPilotChip>);

			return pcList.ToArray();
		}
		/// <summary>
		/// ロボパーツリスト > GetFilterVPartsList > 共通
		/// </summary>
		/// <param name="vpartsList"></param>
		/// <param name="tabType"></param>
		/// <returns></returns>
		public static SSvInventoryArenaParts[] GetFilterVPartsList(SSvInventoryArenaParts[] vpartsList, VPartsFilterType tabType)
		{ 
			// Slot tabs (HEAD to LEG) test the equip field against codes 1 to 5, and stat tabs
			// test the attr field. The same code table is written out in the two overloads below,
			// so a change to any code must be made in all three places.
			switch (tabType)
			{
				case VPartsFilterType.HEAD:
					return Array.FindAll(vpartsList, (SSvInventoryArenaParts t) => t.equip == 1);
				case VPartsFilterType.BODY:
					return Array.FindAll(vpartsList, (SSvInventoryArenaParts t) => t.equip == 2);
				case VPartsFilterType.SHOULDER:
					return Array.FindAll(vpartsList, (SSvInventoryArenaParts t) => t.equip == 3);
				case VPartsFilterType.ARM:
					return Array.FindAll(vpartsList, (SSvInventoryArenaParts t) => t.equip == 4);
				case VPartsFilterType.LEG:
					return Array.FindAll(vpartsList, (SSvInventoryArenaParts t) => t.equip == 5);
				case VPartsFilterType.HP:
					return Array.FindAll(vpartsList, (SSvInventoryArenaParts t) => t.attr == 4);
				case VPartsFilterType.ATK:
					return Array.FindAll(vpartsList, (SSvInventoryArenaParts t) => t.attr == 1);
				case VPartsFilterType.AGI:
					return Array.FindAll(vpartsList, (SSvInventoryArenaParts t) => t.attr == 3);
				case VPartsFilterType.DEF:
					return Array.FindAll(vpartsList, (SSvInventoryArenaParts t) => t.attr == 2);
				case VPartsFilterType.ACC:
					return Array.FindAll(vpartsList, (SSvInventoryArenaParts t) => t.attr == 9);
				case VPartsFilterType.CRI_RATE:
					return Array.FindAll(vpartsList, (SSvInventoryArenaParts t) => t.attr == 5);
				case VPartsFilterType.CRI_DMG:
					return Array.FindAll(vpartsList, (SSvInventoryArenaParts t) => t.attr == 6);
				case VPartsFilterType.ST_RES:
					return Array.FindAll(vpartsList, (SSvInventoryArenaParts t) => t.attr == 8);
				case VPartsFilterType.ST_EFF:
					return Array.FindAll(vpartsList, (SSvInventoryArenaParts t) => t.attr == 7);
				case VPartsFilterType.DODGE:
					return Array.FindAll(vpartsList, (SSvInventoryArenaParts t) => t.attr == 10);
				case VPartsFilterType.GUARD:
					return Array.FindAll(vpartsList, (SSvInventoryArenaParts t) => t.attr == 11);
				// ALL and unlisted values return the input array itself rather than a filtered
				// copy.
				default:
					return vpartsList;
			}
		}
		/// <summary>
		/// ロボパーツリスト > GetFilterVPartsList > ゲームクライアントでの取得
		/// </summary>
		/// <param name="vpartsList"></param>
		/// <param name="tabType"></param>
		/// <returns></returns>
		public static TraderVPartsItemData[] GetFilterVPartsList(TraderVPartsItemData[] vpartsList, VPartsFilterType tabType)
		{
			// Uses the same tab-to-code table as the SSvInventoryArenaParts overload, applied to
			// each item's vpartsInfo rather than to the item itself.
			switch (tabType)
			{
				case VPartsFilterType.HEAD:
					return Array.FindAll(vpartsList, (TraderVPartsItemData t) => t.vpartsInfo.equip == 1);
				case VPartsFilterType.BODY:
					return Array.FindAll(vpartsList, (TraderVPartsItemData t) => t.vpartsInfo.equip == 2);
				case VPartsFilterType.SHOULDER:
					return Array.FindAll(vpartsList, (TraderVPartsItemData t) => t.vpartsInfo.equip == 3);
				case VPartsFilterType.ARM:
					return Array.FindAll(vpartsList, (TraderVPartsItemData t) => t.vpartsInfo.equip == 4);
				case VPartsFilterType.LEG:
					return Array.FindAll(vpartsList, (TraderVPartsItemData t) => t.vpartsInfo.equip == 5);
				case VPartsFilterType.HP:
					return Array.FindAll(vpartsList, (TraderVPartsItemData t) => t.vpartsInfo.attr == 4);
				case VPartsFilterType.ATK:
					return Array.FindAll(vpartsList, (TraderVPartsItemData t) => t.vpartsInfo.attr == 1);
				case VPartsFilterType.AGI:
					return Array.FindAll(vpartsList, (TraderVPartsItemData t) => t.vpartsInfo.attr == 3);
				case VPartsFilterType.DEF:
					return Array.FindAll(vpartsList, (TraderVPartsItemData t) => t.vpartsInfo.attr == 2);
				case VPartsFilterType.ACC:
					return Array.FindAll(vpartsList, (TraderVPartsItemData t) => t.vpartsInfo.attr == 9);
				case VPartsFilterType.CRI_RATE:
					return Array.FindAll(vpartsList, (TraderVPartsItemData t) => t.vpartsInfo.attr == 5);
				case VPartsFilterType.CRI_DMG:
					return Array.FindAll(vpartsList, (TraderVPartsItemData t) => t.vpartsInfo.attr == 6);
				case VPartsFilterType.ST_RES:
					return Array.FindAll(vpartsList, (TraderVPartsItemData t) => t.vpartsInfo.attr == 8);
				case VPartsFilterType.ST_EFF:
					return Array.FindAll(vpartsList, (TraderVPartsItemData t) => t.vpartsInfo.attr == 7);
				case VPartsFilterType.DODGE:
					return Array.FindAll(vpartsList, (TraderVPartsItemData t) => t.vpartsInfo.attr == 10);
				case VPartsFilterType.GUARD:
					return Array.FindAll(vpartsList, (TraderVPartsItemData t) => t.vpartsInfo.attr == 11);
				default:
					return vpartsList;
			}
		}
		/// <summary>
		/// ロボパーツリスト > GetFilterVPartsList
		/// </summary>
		/// <param name="vpartsList"></param>
		/// <param name="tabType"></param>
		/// <returns></returns>
		public static InventoryVPartsItemData[] GetFilterVPartsList(InventoryVPartsItemData[] vpartsList, VPartsFilterType tabType)
		{
			// The same table again, read through vpartsInfo. The result is a new array, except for
			// ALL and unlisted values, which return the input.
			switch (tabType)
			{
				case VPartsFilterType.HEAD:
					return Array.FindAll(vpartsList, (InventoryVPartsItemData t) => t.vpartsInfo.equip == 1);
				case VPartsFilterType.BODY:
					return Array.FindAll(vpartsList, (InventoryVPartsItemData t) => t.vpartsInfo.equip == 2);
				case VPartsFilterType.SHOULDER:
					return Array.FindAll(vpartsList, (InventoryVPartsItemData t) => t.vpartsInfo.equip == 3);
				case VPartsFilterType.ARM:
					return Array.FindAll(vpartsList, (InventoryVPartsItemData t) => t.vpartsInfo.equip == 4);
				case VPartsFilterType.LEG:
					return Array.FindAll(vpartsList, (InventoryVPartsItemData t) => t.vpartsInfo.equip == 5);
				case VPartsFilterType.HP:
					return Array.FindAll(vpartsList, (InventoryVPartsItemData t) => t.vpartsInfo.attr == 4);
				case VPartsFilterType.ATK:
					return Array.FindAll(vpartsList, (InventoryVPartsItemData t) => t.vpartsInfo.attr == 1);
				case VPartsFilterType.AGI:
					return Array.FindAll(vpartsList, (InventoryVPartsItemData t) => t.vpartsInfo.attr == 3);
				case VPartsFilterType.DEF:
					return Array.FindAll(vpartsList, (InventoryVPartsItemData t) => t.vpartsInfo.attr == 2);
				case VPartsFilterType.ACC:
					return Array.FindAll(vpartsList, (InventoryVPartsItemData t) => t.vpartsInfo.attr == 9);
				case VPartsFilterType.CRI_RATE:
					return Array.FindAll(vpartsList, (InventoryVPartsItemData t) => t.vpartsInfo.attr == 5);
				case VPartsFilterType.CRI_DMG:
					return Array.FindAll(vpartsList, (InventoryVPartsItemData t) => t.vpartsInfo.attr == 6);
				case VPartsFilterType.ST_RES:
					return Array.FindAll(vpartsList, (InventoryVPartsItemData t) => t.vpartsInfo.attr == 8);
				case VPartsFilterType.ST_EFF:
					return Array.FindAll(vpartsList, (InventoryVPartsItemData t) => t.vpartsInfo.attr == 7);
				case VPartsFilterType.DODGE:
					return Array.FindAll(vpartsList, (InventoryVPartsItemData t) => t.vpartsInfo.attr == 10);
				case VPartsFilterType.GUARD:
					return Array.FindAll(vpartsList, (InventoryVPartsItemData t) => t.vpartsInfo.attr == 11);
				default:
					return vpartsList;
			}
		}
		/// <summary>
		/// ロボパーツリスト > GetSortVPartsList
		/// </summary>
		/// <param name="vpartsList"></param>
		/// <param name="sortType"></param>
		/// <returns></returns>
		public static SSvInventoryArenaParts[] GetSortVPartsList(SSvInventoryArenaParts[] vpartsList, VPartsSortType sortType)
		{   
			// Sorts the caller's array in place and returns it. The two GET cases compare uniq_id
			// directly, and every other listed case delegates to a MultipleSortVParts comparer.
			// Unlisted sort types compare as equal.
			Array.Sort(vpartsList, delegate(SSvInventoryArenaParts x, SSvInventoryArenaParts y)
			{
				// The delegate captures sortType once and switches on it for every comparison, so
				// the chosen comparer stays fixed for the whole sort.
				switch (sortType)
				{
					case VPartsSortType.GET_NEW:
						return (x.uniq_id > y.uniq_id) ? -1 : 1;
					case VPartsSortType.GET_OLD:
						return (x.uniq_id < y.uniq_id) ? -1 : 1;
					case VPartsSortType.LV_HIGH:
						return MultipleSortVPartsLvHigh(x, y);
					case VPartsSortType.LV_LOW:
						return MultipleSortVPartsLvLow(x, y);
					case VPartsSortType.RARITY_HIGH:
						return MultipleSortVPartsRarityHigh(x, y);
					case VPartsSortType.RARITY_LOW:
						return MultipleSortVPartsRarityLow(x, y);
					case VPartsSortType.SUB_HIGH:
						return MultipleSortVPartsSubHigh(x, y);
					case VPartsSortType.SUB_LOW:
						return MultipleSortVPartsSubLow(x, y);
					case VPartsSortType.MAIN_HIGH:
						return MultipleSortVPartsMainHigh(x, y);
					case VPartsSortType.MAIN_LOW:
						return MultipleSortVPartsMainLow(x, y);
					case VPartsSortType.SET_HIGH:
						return MultipleSortVPartsSetHigh(x, y);
					case VPartsSortType.SET_LOW:
						return MultipleSortVPartsSetLow(x, y);
					case VPartsSortType.SLOT_HIGH:
						return MultipleSortVPartsSlotHigh(x, y);
					case VPartsSortType.SLOT_LOW:
						return MultipleSortVPartsSlotLow(x, y);
					case VPartsSortType.UNIT:
						return MultipleSortVPartsUnit(x, y);
					case VPartsSortType.ENHANCED:
						return MultipleSortVpartsEnhanced(x, y);
					default:
						return 0;
				}
			});
			return vpartsList;
		}
		/// <summary>
		/// ロボパーツリスト > GetSortVPartsList
		/// </summary>
		/// <param name="vpartsList"></param>
		/// <param name="sortType"></param>
		/// <returns></returns>
		public static TraderVPartsItemData[] GetSortVPartsList(TraderVPartsItemData[] vpartsList, VPartsSortType sortType)
		{
			// Uses the same dispatch as the arena-part overload, but each comparison first
			// converts both items' vpartsInfo with ConvertToSSvInventoryVPartsData so the
			// MultipleSortVParts comparers can be reused. The conversion runs again on every
			// comparison.
			Array.Sort(vpartsList, new Comparison<TraderVPartsItemData>(delegate(TraderVPartsItemData x, TraderVPartsItemData y)
			{
				switch (sortType)
				{
					// These three compare every pair as equal here. They impose no order, and the
					// result is whatever Array.Sort leaves.
					case VPartsSortType.GET_NEW:
					case VPartsSortType.GET_OLD:
					case VPartsSortType.ENHANCED:
						return 0;
					case VPartsSortType.LV_HIGH:
						return MultipleSortVPartsLvHigh(TraderInfoExtentions.ConvertToSSvInventoryVPartsData(x.vpartsInfo), TraderInfoExtentions.ConvertToSSvInventoryVPartsData(y.vpartsInfo));
					case VPartsSortType.LV_LOW:
						return MultipleSortVPartsLvLow(TraderInfoExtentions.ConvertToSSvInventoryVPartsData(x.vpartsInfo), TraderInfoExtentions.ConvertToSSvInventoryVPartsData(y.vpartsInfo));
					case VPartsSortType.RARITY_HIGH:
						return MultipleSortVPartsRarityHigh(TraderInfoExtentions.ConvertToSSvInventoryVPartsData(x.vpartsInfo), TraderInfoExtentions.ConvertToSSvInventoryVPartsData(y.vpartsInfo));
					case VPartsSortType.RARITY_LOW:
						return MultipleSortVPartsRarityLow(TraderInfoExtentions.ConvertToSSvInventoryVPartsData(x.vpartsInfo), TraderInfoExtentions.ConvertToSSvInventoryVPartsData(y.vpartsInfo));
					case VPartsSortType.SUB_HIGH:
						return MultipleSortVPartsSubHigh(TraderInfoExtentions.ConvertToSSvInventoryVPartsData(x.vpartsInfo), TraderInfoExtentions.ConvertToSSvInventoryVPartsData(y.vpartsInfo));
					case VPartsSortType.SUB_LOW:
						return MultipleSortVPartsSubLow(TraderInfoExtentions.ConvertToSSvInventoryVPartsData(x.vpartsInfo), TraderInfoExtentions.ConvertToSSvInventoryVPartsData(y.vpartsInfo));
					case VPartsSortType.MAIN_HIGH:
						return MultipleSortVPartsMainHigh(TraderInfoExtentions.ConvertToSSvInventoryVPartsData(x.vpartsInfo), TraderInfoExtentions.ConvertToSSvInventoryVPartsData(y.vpartsInfo));
					case VPartsSortType.MAIN_LOW:
						return MultipleSortVPartsMainLow(TraderInfoExtentions.ConvertToSSvInventoryVPartsData(x.vpartsInfo), TraderInfoExtentions.ConvertToSSvInventoryVPartsData(y.vpartsInfo));
					case VPartsSortType.SET_HIGH:
						return MultipleSortVPartsSetHigh(TraderInfoExtentions.ConvertToSSvInventoryVPartsData(x.vpartsInfo), TraderInfoExtentions.ConvertToSSvInventoryVPartsData(y.vpartsInfo));
					case VPartsSortType.SET_LOW:
						return MultipleSortVPartsSetLow(TraderInfoExtentions.ConvertToSSvInventoryVPartsData(x.vpartsInfo), TraderInfoExtentions.ConvertToSSvInventoryVPartsData(y.vpartsInfo));
					case VPartsSortType.SLOT_HIGH:
						return MultipleSortVPartsSlotHigh(TraderInfoExtentions.ConvertToSSvInventoryVPartsData(x.vpartsInfo), TraderInfoExtentions.ConvertToSSvInventoryVPartsData(y.vpartsInfo));
					case VPartsSortType.SLOT_LOW:
						return MultipleSortVPartsSlotLow(TraderInfoExtentions.ConvertToSSvInventoryVPartsData(x.vpartsInfo), TraderInfoExtentions.ConvertToSSvInventoryVPartsData(y.vpartsInfo));
					case VPartsSortType.UNIT:
						return MultipleSortVPartsUnit(TraderInfoExtentions.ConvertToSSvInventoryVPartsData(x.vpartsInfo), TraderInfoExtentions.ConvertToSSvInventoryVPartsData(y.vpartsInfo));
					default:
						return 0;
				}
			}));
			return vpartsList;
		}
		/// <summary>
		/// ロボパーツリスト > GetSortVPartsList
		/// </summary>
		/// <param name="vpartsList"></param>
		/// <param name="sortType"></param>
		/// <returns></returns>
		public static InventoryVPartsItemData[] GetSortVPartsList(InventoryVPartsItemData[] vpartsList, VPartsSortType sortType)
		{
			// vpartsInfo is passed straight to the arena-part comparers. This overload therefore
			// sorts by the same keys as the SSvInventoryArenaParts one, including the uniq_id
			// order of the GET cases and the VPartsCache order for ENHANCED.
			Array.Sort(vpartsList, delegate(InventoryVPartsItemData x, InventoryVPartsItemData y)
			{
				switch (sortType)
				{
					case VPartsSortType.GET_NEW:
						return (x.vpartsInfo.uniq_id > y.vpartsInfo.uniq_id) ? -1 : 1;
					case VPartsSortType.GET_OLD:
						return (x.vpartsInfo.uniq_id < y.vpartsInfo.uniq_id) ? -1 : 1;
					case VPartsSortType.LV_HIGH:
						return MultipleSortVPartsLvHigh(x.vpartsInfo, y.vpartsInfo);
					case VPartsSortType.LV_LOW:
						return MultipleSortVPartsLvLow(x.vpartsInfo, y.vpartsInfo);
					case VPartsSortType.RARITY_HIGH:
						return MultipleSortVPartsRarityHigh(x.vpartsInfo, y.vpartsInfo);
					case VPartsSortType.RARITY_LOW:
						return MultipleSortVPartsRarityLow(x.vpartsInfo, y.vpartsInfo);
					case VPartsSortType.SUB_HIGH:
						return MultipleSortVPartsSubHigh(x.vpartsInfo, y.vpartsInfo);
					case VPartsSortType.SUB_LOW:
						return MultipleSortVPartsSubLow(x.vpartsInfo, y.vpartsInfo);
					case VPartsSortType.MAIN_HIGH:
						return MultipleSortVPartsMainHigh(x.vpartsInfo, y.vpartsInfo);
					case VPartsSortType.MAIN_LOW:
						return MultipleSortVPartsMainLow(x.vpartsInfo, y.vpartsInfo);
					case VPartsSortType.SET_HIGH:
						return MultipleSortVPartsSetHigh(x.vpartsInfo, y.vpartsInfo);
					case VPartsSortType.SET_LOW:
						return MultipleSortVPartsSetLow(x.vpartsInfo, y.vpartsInfo);
					case VPartsSortType.SLOT_HIGH:
						return MultipleSortVPartsSlotHigh(x.vpartsInfo, y.vpartsInfo);
					case VPartsSortType.SLOT_LOW:
						return MultipleSortVPartsSlotLow(x.vpartsInfo, y.vpartsInfo);
					case VPartsSortType.UNIT:
						return MultipleSortVPartsUnit(x.vpartsInfo, y.vpartsInfo);
					case VPartsSortType.ENHANCED:
						return MultipleSortVpartsEnhanced(x.vpartsInfo, y.vpartsInfo);
					default:
						return 0;
				}
			});
			return vpartsList;
		}

		/// <summary>
		/// Builds one comparison result from several field differences: at each step the running
		/// value is shifted left and the next difference is added. Level descending is the most
		/// significant key. The later keys follow in this order: slot ascending, set ascending,
		/// rarity descending, sub count descending and main type ascending. A later key matters
		/// only when all earlier differences are zero, as long as each difference stays smaller in
		/// size than the multiplier its shift creates.
		/// </summary>
		public static int MultipleSortVPartsLvHigh(SSvInventoryArenaParts x, SSvInventoryArenaParts y)
		{
			int point = SortVPartsLvHighOnly(x, y);
			// Example: levels 10 and 12 give 2, which is shifted to 32. Slot codes 3 and 1 add 2,
			// giving 34. The remaining shifts of 5, 4, 3 and 5 bits with zero differences give 34
			// << 17 = 4456448. A positive result means x sorts after y, so the level-12 part comes
			// first.
			point = point << 4;
			point += SortVPartsSlotIdLowOnly(x, y);
			point = point << 5;
			point += SortVPartsSetIdLowOnly(x, y);
			point = point << 4;
			point += SortVPartsRarityHighOnly(x, y);
			point = point << 3;
			point += SortVPartsSubNumHighOnly(x, y);
			point = point << 5;
			// The last key is added without a shift, so it decides the result only when all five
			// earlier differences are zero.
			point += SortVPartsMainIdLowOnly(x, y);
			return point;
		}

		/// <summary>
		/// Uses the same packing and tie-break order as MultipleSortVPartsLvHigh, with level
		/// ascending as the first key.
		/// </summary>
		public static int MultipleSortVPartsLvLow(SSvInventoryArenaParts x, SSvInventoryArenaParts y)
		{
			int point = SortVPartsLvLowOnly(x, y);
			point = point << 4;
			point += SortVPartsSlotIdLowOnly(x, y);
			point = point << 5;
			point += SortVPartsSetIdLowOnly(x, y);
			point = point << 4;
			point += SortVPartsRarityHighOnly(x, y);
			point = point << 3;
			point += SortVPartsSubNumHighOnly(x, y);
			point = point << 5;
			point += SortVPartsMainIdLowOnly(x, y);
			return point;
		}

		/// <summary>
		/// Rarity descending leads, and level descending moves into the fourth position. The other
		/// tie-breaks keep their order and shift widths.
		/// </summary>
		public static int MultipleSortVPartsRarityHigh(SSvInventoryArenaParts x, SSvInventoryArenaParts y)
		{
			int point = SortVPartsRarityHighOnly(x, y);
			point = point << 4;
			point += SortVPartsSlotIdLowOnly(x, y);
			point = point << 5;
			point += SortVPartsSetIdLowOnly(x, y);
			point = point << 4;
			point += SortVPartsLvHighOnly(x, y);
			point = point << 3;
			point += SortVPartsSubNumHighOnly(x, y);
			point = point << 5;
			point += SortVPartsMainIdLowOnly(x, y);
			return point;
		}

		public static int MultipleSortVPartsRarityLow(SSvInventoryArenaParts x, SSvInventoryArenaParts y)
		{
			int point = SortVPartsRarityLowOnly(x, y);
			point = point << 4;
			point += SortVPartsSlotIdLowOnly(x, y);
			point = point << 5;
			point += SortVPartsSetIdLowOnly(x, y);
			point = point << 4;
			point += SortVPartsLvHighOnly(x, y);
			point = point << 3;
			point += SortVPartsSubNumHighOnly(x, y);
			point = point << 5;
			point += SortVPartsMainIdLowOnly(x, y);
			return point;
		}

		/// <summary>
		/// Sub-entry count leads. Rarity and level follow with a 4-bit shift each, and main type
		/// comes last after a 5-bit shift, so the shift widths differ from those in the level and
		/// rarity comparers.
		/// </summary>
		public static int MultipleSortVPartsSubHigh(SSvInventoryArenaParts x, SSvInventoryArenaParts y)
		{
			int point = SortVPartsSubNumHighOnly(x, y);
			point = point << 4;
			point += SortVPartsSlotIdLowOnly(x, y);
			point = point << 5;
			point += SortVPartsSetIdLowOnly(x, y);
			point = point << 4;
			point += SortVPartsRarityHighOnly(x, y);
			point = point << 4;
			point += SortVPartsLvHighOnly(x, y);
			point = point << 5;
			point += SortVPartsMainIdLowOnly(x, y);
			return point;
		}

		public static int MultipleSortVPartsSubLow(SSvInventoryArenaParts x, SSvInventoryArenaParts y)
		{
			int point = SortVPartsSubNumLowOnly(x, y);
			point = point << 4;
			point += SortVPartsSlotIdLowOnly(x, y);
			point = point << 5;
			point += SortVPartsSetIdLowOnly(x, y);
			point = point << 4;
			point += SortVPartsRarityHighOnly(x, y);
			point = point << 4;
			point += SortVPartsLvHighOnly(x, y);
			point = point << 5;
			point += SortVPartsMainIdLowOnly(x, y);
			return point;
		}

		/// <summary>
		/// Main type leads, so it is not repeated as the final tie-break. Sub-entry count, added
		/// after a 3-bit shift, is the least significant key.
		/// </summary>
		public static int MultipleSortVPartsMainHigh(SSvInventoryArenaParts x, SSvInventoryArenaParts y)
		{
			int point = SortVPartsMainIdHighOnly(x, y);
			point = point << 4;
			point += SortVPartsSlotIdLowOnly(x, y);
			point = point << 5;
			point += SortVPartsSetIdLowOnly(x, y);
			point = point << 4;
			point += SortVPartsRarityHighOnly(x, y);
			point = point << 4;
			point += SortVPartsLvHighOnly(x, y);
			point = point << 3;
			point += SortVPartsSubNumHighOnly(x, y);
			return point;
		}

		public static int MultipleSortVPartsMainLow(SSvInventoryArenaParts x, SSvInventoryArenaParts y)
		{
			int point = SortVPartsMainIdLowOnly(x, y);
			point = point << 4;
			point += SortVPartsSlotIdLowOnly(x, y);
			point = point << 5;
			point += SortVPartsSetIdLowOnly(x, y);
			point = point << 4;
			point += SortVPartsRarityHighOnly(x, y);
			point = point << 4;
			point += SortVPartsLvHighOnly(x, y);
			point = point << 3;
			point += SortVPartsSubNumHighOnly(x, y);
			return point;
		}

		/// <summary>
		/// The set key (attr) leads, so the set step is dropped from the tie-breaks, and the slot
		/// difference is followed by a 4-bit shift straight to rarity.
		/// </summary>
		public static int MultipleSortVPartsSetHigh(SSvInventoryArenaParts x, SSvInventoryArenaParts y)
		{
			int point = SortVPartsSetIdHighOnly(x, y);
			point = point << 4;
			point += SortVPartsSlotIdLowOnly(x, y);
			point = point << 4;
			point += SortVPartsRarityHighOnly(x, y);
			point = point << 4;
			point += SortVPartsLvHighOnly(x, y);
			point = point << 3;
			point += SortVPartsSubNumHighOnly(x, y);
			point = point << 5;
			point += SortVPartsMainIdLowOnly(x, y);
			return point;
		}

		public static int MultipleSortVPartsSetLow(SSvInventoryArenaParts x, SSvInventoryArenaParts y)
		{
			int point = SortVPartsSetIdLowOnly(x, y);
			point = point << 4;
			point += SortVPartsSlotIdLowOnly(x, y);
			point = point << 4;
			point += SortVPartsRarityHighOnly(x, y);
			point = point << 4;
			point += SortVPartsLvHighOnly(x, y);
			point = point << 3;
			point += SortVPartsSubNumHighOnly(x, y);
			point = point << 5;
			point += SortVPartsMainIdLowOnly(x, y);
			return point;
		}

		/// <summary>
		/// The slot key (equip) leads and is shifted 5 bits to make room for the set difference.
		/// Rarity, level, sub count and main type follow.
		/// </summary>
		public static int MultipleSortVPartsSlotHigh(SSvInventoryArenaParts x, SSvInventoryArenaParts y)
		{
			int point = SortVPartsSlotIdHighOnly(x, y);
			point = point << 5;
			point += SortVPartsSetIdLowOnly(x, y);
			point = point << 4;
			point += SortVPartsRarityHighOnly(x, y);
			point = point << 4;
			point += SortVPartsLvHighOnly(x, y);
			point = point << 3;
			point += SortVPartsSubNumHighOnly(x, y);
			point = point << 5;
			point += SortVPartsMainIdLowOnly(x, y);
			return point;
		}

		public static int MultipleSortVPartsSlotLow(SSvInventoryArenaParts x, SSvInventoryArenaParts y)
		{
			int point = SortVPartsSlotIdLowOnly(x, y);
			point = point << 5;
			point += SortVPartsSetIdLowOnly(x, y);
			point = point << 4;
			point += SortVPartsRarityHighOnly(x, y);
			point = point << 4;
			point += SortVPartsLvHighOnly(x, y);
			point = point << 3;
			point += SortVPartsSubNumHighOnly(x, y);
			point = point << 5;
			point += SortVPartsMainIdLowOnly(x, y);
			return point;
		}

		/// <summary>
		/// Orders parts by the card they are equipped to, looked up in UserInfo.Inst.CardList by
		/// matching the card's uniq_id to the part's unit_id. Parts whose card is found come first,
		/// ordered by card level descending, then card rarity descending, then card uniq_id
		/// ascending, then equip ascending, so parts on the same card are grouped by slot. When
		/// neither part has a positive unit_id, the part with the larger uniq_id goes first.
		/// </summary>
		public static int MultipleSortVPartsUnit(SSvInventoryArenaParts x, SSvInventoryArenaParts y)
		{
			// Entered when either part has a positive unit_id. A part with a unit_id of zero or
			// less is still looked up here, and if no card matches it is handled like a part whose
			// card was not found.
			if (x.unit_id > 0 || y.unit_id > 0)
			{
				// Each comparison runs two linear searches of the card list.
				SSvCard cardX = UserInfo.Inst.CardList.Find((SSvCard a) => a.uniq_id == x.unit_id);
				SSvCard cardY = UserInfo.Inst.CardList.Find((SSvCard a) => a.uniq_id == y.unit_id);

				// cardY is checked first, so when neither card is found, x is placed first (-1).
				if (cardY == null)
				{
					return -1;
				}
				if (cardX == null)
				{
					return 1;
				}
				else
				{
					// Compares card level by subtraction. For example, card levels 40 and 55 give
					// 15, which places x, on the level-40 card, after y.
					if (cardX.lv != cardY.lv)
					{
						return cardY.lv - cardX.lv;
					}

					int ur = cardX.GetRarity();
					int yr = cardY.GetRarity();
					if (ur != yr)
					{
						return yr - ur;
					}

					// Same card level and rarity but different cards: the smaller card uniq_id
					// goes first, which keeps each card's parts together.
					if (cardX.uniq_id != cardY.uniq_id)
					{
						return (cardY.uniq_id > cardX.uniq_id) ? -1 : 1;
					}

					// Both parts are on the same card, so the equip code alone orders them, lower
					// first.
					return x.equip - y.equip;
				}
			}
			// Neither part has a positive unit_id, so the larger part uniq_id goes first.
			return (x.uniq_id > y.uniq_id) ? -1 : 1;
		}

		/// <summary>
		/// These single-field comparers return a raw difference rather than -1, 0 or 1, and the
		/// MultipleSortVParts methods rely on that: a zero lets the next key decide, and the size
		/// is scaled by the shifts. HighOnly methods subtract x from y to put larger values first,
		/// and LowOnly methods do the opposite.
		/// </summary>
		public static int SortVPartsLvHighOnly(SSvInventoryArenaParts x, SSvInventoryArenaParts y)
		{
			return y.lv - x.lv;
		}

		public static int SortVPartsLvLowOnly(SSvInventoryArenaParts x, SSvInventoryArenaParts y)
		{
			return x.lv - y.lv;
		}

		public static int SortVPartsRarityHighOnly(SSvInventoryArenaParts x, SSvInventoryArenaParts y)
		{
			return y.rarity - x.rarity;
		}

		public static int SortVPartsRarityLowOnly(SSvInventoryArenaParts x, SSvInventoryArenaParts y)
		{
			return x.rarity - y.rarity;
		}

		/// <summary>
		/// A null sub array counts as zero entries, so a part whose sub is null ties with one whose
		/// sub is empty.
		/// </summary>
		public static int SortVPartsSubNumHighOnly(SSvInventoryArenaParts x, SSvInventoryArenaParts y)
		{
			int xsub = (x.sub != null) ? x.sub.Length : 0;
			int ysub = (y.sub != null) ? y.sub.Length : 0;

			return ysub - xsub;
		}

		public static int SortVPartsSubNumLowOnly(SSvInventoryArenaParts x, SSvInventoryArenaParts y)
		{
			int xsub = (x.sub != null) ? x.sub.Length : 0;
			int ysub = (y.sub != null) ? y.sub.Length : 0;

			return xsub - ysub;
		}

		/// <summary>
		/// The MainId comparers read m_type.
		/// </summary>
		public static int SortVPartsMainIdHighOnly(SSvInventoryArenaParts x, SSvInventoryArenaParts y)
		{
			return y.m_type - x.m_type;
		}

		public static int SortVPartsMainIdLowOnly(SSvInventoryArenaParts x, SSvInventoryArenaParts y)
		{
			return x.m_type - y.m_type;
		}

		/// <summary>
		/// The SetId comparers read attr, the same field the stat filter tabs test.
		/// </summary>
		public static int SortVPartsSetIdHighOnly(SSvInventoryArenaParts x, SSvInventoryArenaParts y)
		{
			return y.attr - x.attr;
		}

		public static int SortVPartsSetIdLowOnly(SSvInventoryArenaParts x, SSvInventoryArenaParts y)
		{
			return x.attr - y.attr;
		}

		/// <summary>
		/// The SlotId comparers read equip, the same field the HEAD to LEG filter tabs test.
		/// </summary>
		public static int SortVPartsSlotIdHighOnly(SSvInventoryArenaParts x, SSvInventoryArenaParts y)
		{
			return y.equip - x.equip;
		}

		public static int SortVPartsSlotIdLowOnly(SSvInventoryArenaParts x, SSvInventoryArenaParts y)
		{
			return x.equip - y.equip;
		}
		
		/// <summary>
		/// Orders parts by the index VPartsCache.GetIndex returns for each uniq_id, larger index
		/// first.
		/// </summary>
		public static int MultipleSortVpartsEnhanced(SSvInventoryArenaParts x, SSvInventoryArenaParts y)
		{
			int xindex = VPartsCache.GetIndex(x.uniq_id);
			int yindex = VPartsCache.GetIndex(y.uniq_id);
			return (xindex > yindex) ? -1 : 1;
		}

		/// <summary>
		/// Sorts the guild array in place by one field chosen by sortType and returns the same
		/// reference. LOW puts smaller values first and HIGH puts larger values first. Numeric keys
		/// compare by subtraction, so equal values compare as equal and keep whatever order
		/// Array.Sort leaves them in.
		/// </summary>
		public static SSvGuildList[] GetSortGuildList(SSvGuildList[] guildList, GuildSortType sortType)
		{
			Array.Sort(guildList, delegate(SSvGuildList x, SSvGuildList y)
			{
				switch (sortType)
				{
					case GuildSortType.SERIES_ID_LOW:
						return x.title - y.title;
					case GuildSortType.SERIES_ID_HIGH:
						return y.title - x.title;
					case GuildSortType.NAME_LOW:
						// String.Compare uses the current culture's rules, and a null name sorts
						// before any non-null name.
						return String.Compare(x.name, y.name);
					case GuildSortType.NAME_HIGH:
						return String.Compare(y.name, x.name);
					case GuildSortType.GRADE_LOW:
						return x.grade - y.grade;
					case GuildSortType.GRADE_HIGH:
						return y.grade - x.grade;
					case GuildSortType.MEMBER_NUM_LOW:
						return x.mem_num - y.mem_num;
					case GuildSortType.MEMBER_NUM_HIGH:
						return y.mem_num - x.mem_num;
					case GuildSortType.FOLLWER_NUM_LOW:
						return x.flwr_num - y.flwr_num;
					case GuildSortType.FOLLWER_NUM_HIGH:
						return y.flwr_num - x.flwr_num;
					// An unlisted sort type compares every pair as equal, which leaves the order
					// to Array.Sort.
					default:
						return 0;
				}
			});
			return guildList;
		}
	}
}
