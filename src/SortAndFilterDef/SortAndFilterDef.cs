/*
 * A sequential filter-kind index and a bit-flag set of sort keys, whose composites name key
 * groups.
 */
namespace SortAndFilterDef
{
	public enum UnitAndHelperFilterType
	{
		UNIT = 0,
		SHIP = 1,
		SUPPORT = 2,
		REINFORCE = 3,
		PILOT_CHIP = 4,
		ATTACK_UNIT = 5,
		DEFENDER_UNIT = 6,
		SHOOTER_UNIT = 7,
		BLAST_UNIT = 8,
		FIGHTER_UNIT = 9,
		EVOLVE_UNIT = 10,
		SPECIFIC_UNIT = 11,
		NAME_SEARCH = 12,
		TYPE_NUM = 13,
		ALL = 14,
		NONE = 15
	}
public enum ShowUnitSortType
	{
		GET = 1,
		RARITY = 2,
		COST = 4,
		LV = 8,
		TOTAL = 16,
		HP = 32,
		ATK = 64,
		DEF = 128,
		AGI = 256,
		RES = 512,
		UNIT = 511,
		/// <summary>
		/// 623 = RES+ATK+HP+LV+COST+RARITY+GET, leaving out TOTAL, DEF and AGI.
		/// </summary>
		SHIP = 623,
		/// <summary>
		/// 79 = ATK+LV+COST+RARITY+GET.
		/// </summary>
		SHIP_PVP = 79,
		SUPPORT = 3,
		ALL = 1023
	}
}
