/*
 * Sort orders for parts, with each criterion given as a two-way pair and NONE last at 6.
 */
using UnityEngine;

namespace SortAndFilterDef
{
    public enum PartsSortType
    {
        GET_NEW,
        GET_OLD,
        EFFECTIVE_HIGH,
        EFFECTIVE_LOW,
        SLOT_MANY,
        SLOT_LITTLE,
        NONE
    }
}
