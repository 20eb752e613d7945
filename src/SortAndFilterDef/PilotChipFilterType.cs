/*
 * Pilot chip filter with only two choices: ALL (0) or NONE (1).
 */
using UnityEngine;

namespace SortAndFilterDef
{
    public enum PilotChipFilterType
    {
        ALL,
        NONE
    }
}
