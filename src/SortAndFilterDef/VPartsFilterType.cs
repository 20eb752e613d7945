/*
 * Parts filter choices: ALL is 0, HEAD to LEG take 1–5, stat names HP to GUARD take 6–16, and NONE
 * is 17.
 */
using UnityEngine;

namespace SortAndFilterDef
{
    public enum VPartsFilterType
    {
        ALL,
        HEAD,
        BODY,
        SHOULDER,
        ARM,
        LEG,
        HP,
        ATK,
        AGI,
        DEF,
        ACC,
        CRI_RATE,
        CRI_DMG,
        ST_RES,
        ST_EFF,
        DODGE,
        GUARD,
        NONE
    }
}
