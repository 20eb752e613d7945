/*
 * Combinable bit flags for filtering shown units and helpers.
 */
namespace SortAndFilterDef
{
	public enum ShowUnitAndHelperFilterType
	{
		UNIT = 1,
		SHIP = 2,
		SUPPORT = 4,
		REINFORCE = 8,
		ATTACK_UNIT = 0x10,
		DEF_UNIT = 0x20,
		SHOOT_UNIT = 0x40,
		BLAST_UNIT = 0x80,
		FIGHTER_UNIT = 0x100,
		NAME_SEARCH = 0x200,
		/// <summary>
		/// UNIT plus the five role bits, 0x10 through 0x100.
		/// </summary>
		UNIT_ALL_TYPE = 0x1F1,
		ALL = 0x1FF,
		NONE = 0x200
	}
}
