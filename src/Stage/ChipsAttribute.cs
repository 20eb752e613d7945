/*
 * Names four stage chip attributes, numbered 0 to 3 in declaration order.
 */
using SortAndFilterDef;
using UnityEngine;

namespace Stage
{
    public enum ChipsAttribute
    {
        Slow,
        Damage,
        NoThrough,
        Recover
    }
}
