/*
 * Serializable unit filter kinds, numbered from -1 upward rather than from zero.
 */
using System;
using UnityEngine;

namespace SortAndFilterDef
{
    [Serializable]
    public enum UnitFilterType
    {
        /// <summary>
        /// START is an alias of NONE, so both equal -1, ALL is 0, TYPE is 1 and
        /// VS_UNIT_SKILL_FINISHER is 12.
        /// </summary>
        START = NONE,
        NONE = -1,
        ALL,
        TYPE,
        ROLE,
        UNIQID,
        EVOLVE,
        SPECIFIC,
        MATERIA,
        LOCK,
        PILOT_SKIL,
        PILOT_CHIP_STATUS,
        NORMAL_UNIT_ABILITY,
        VS_UNIT_ABILITY,
        VS_UNIT_SKILL_FINISHER
    }
}
