/*
 * Special part kinds, with NONE at 0 so a default or unset value reads as NONE.
 */
using UnityEngine;

namespace SortAndFilterDef
{
    public enum SpecialPartsType
    {
        NONE,
        MOVE_SPEED,
        ATK_LENGTH,
        CRITICAL,
        DAMAGE,
        AIR,
        LAND,
        WATER,
        SPACE
    }
}
