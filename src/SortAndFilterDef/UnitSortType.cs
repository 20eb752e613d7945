/*
 * Serializable unit sort orders, mostly HIGH/LOW pairs, with START at -1 and NONE at 0.
 */
using System;
using UnityEngine;

namespace SortAndFilterDef
{
    [Serializable]
    public enum UnitSortType
    {
        /// <summary>
        /// START sits below NONE, so a zero-initialised field reads as NONE, not START.
        /// </summary>
        START = -1,
        NONE = 0,
        /// <summary>
        /// Pairs begin here, so each HIGH is odd and each LOW even, e.g. SORT_WEIGHT_HIGH is 1 and
        /// LOGIN_LOW is 26.
        /// </summary>
        SORT_WEIGHT_HIGH,
        SORT_WEIGHT_LOW,
        GET_HIGH,
        GET_LOW,
        RARITY_HIGH,
        RARITY_LOW,
        COST_HIGH,
        COST_LOW,
        LV_HIGH,
        LV_LOW,
        TOTAL_HIGH,
        TOTAL_LOW,
        HP_HIGH,
        HP_LOW,
        ATTAK_HIGH,
        ATTAK_LOW,
        DEF_HIGH,
        DEF_LOW,
        AGI_HIGH,
        AGI_LOW,
        RESILIENCE_HIGH,
        RESILIENCE_LOW,
        RANK_HIGH,
        RANK_LOW,
        LOGIN_HIGH,
        LOGIN_LOW,
        /// <summary>
        /// USER_ID (27) has no partner and flips the parity, so from VS_COST_HIGH (28) onward each
        /// HIGH is even.
        /// </summary>
        USER_ID,
        VS_COST_HIGH,
        VS_COST_LOW,
        VS_TOTAL_HIGH,
        VS_TOTAL_LOW,
        VS_HP_HIGH,
        VS_HP_LOW,
        VS_ATTAK_HIGH,
        VS_ATTAK_LOW,
        VS_DEF_HIGH,
        VS_DEF_LOW,
        VS_AGI_HIGH,
        VS_AGI_LOW,
        VS_RESILIENCE_HIGH,
        VS_RESILIENCE_LOW,
        PRANK_HIGH,
        PRANK_LOW,
        /// <summary>
        /// FRIEND_TYPE (44) and SPECIFIC_ABILITY (45) stand alone with no HIGH/LOW partner.
        /// </summary>
        FRIEND_TYPE,
        SPECIFIC_ABILITY
    }
}
