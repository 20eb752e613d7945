/*
 * Parts sort orders, with NONE last at 16 and UNIT (14) and ENHANCED (15) having no partner.
 */
using UnityEngine;

namespace SortAndFilterDef
{
    public enum VPartsSortType
    {
        GET_NEW,
        GET_OLD,
        /// <summary>
        /// Unlike UnitSortType, LOW comes before HIGH here, so each LOW is even (LV_LOW 2) up
        /// through SLOT_HIGH 13.
        /// </summary>
        LV_LOW,
        LV_HIGH,
        RARITY_LOW,
        RARITY_HIGH,
        SUB_LOW,
        SUB_HIGH,
        MAIN_LOW,
        MAIN_HIGH,
        SET_LOW,
        SET_HIGH,
        SLOT_LOW,
        SLOT_HIGH,
        UNIT,
        ENHANCED,
        NONE
    }
}
