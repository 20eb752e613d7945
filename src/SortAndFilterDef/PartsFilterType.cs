/*
 * Filter categories for parts lists, from ALL (0) to NONE (6).
 */
using UnityEngine;

namespace SortAndFilterDef
{
    public enum PartsFilterType
    {
        ALL,
        HP,
        ATTACK,
        DEF,
        AGI,
        SPECIAL,
        NONE
    }
}
