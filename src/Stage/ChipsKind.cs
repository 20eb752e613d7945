using SortAndFilterDef;
using UnityEngine;

namespace Stage
{
    /// <summary>
    /// None is last, not zero, so a default value is Building.
    /// </summary>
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

    /// <summary>
    /// Slow is zero, so an unset attribute reads as Slow.
    /// </summary>
    public enum ChipsAttribute
    {
        Slow,
        Damage,
        NoThrough,
        Recover
    }
}
