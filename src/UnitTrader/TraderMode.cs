/*
 * Three unit trader modes: SP (0), Evolve (1) and CrossOmega (2).
 */
using UnityEngine;

namespace UnitTrader
{
    public enum TraderMode
    {
        SP,
        Evolve,
        CrossOmega
    }
}
