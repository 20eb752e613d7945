/*
 * Kinds of stage chips, from Building (0) to None (6).
 */
using SortAndFilterDef;
using UnityEngine;

namespace Stage
{
    public enum ChipsKind
    {
        Building,
        BuildingSmall,
        Tree,
        Debris,
        Magma,
        RecoverBase,
        None
    }
}
