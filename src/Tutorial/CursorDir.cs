/*
 * Three tutorial cursor directions, Default, Reverse and Left, numbered from zero.
 */
using UnityEngine;

namespace Tutorial
{
    public enum CursorDir
    {
        Default,
        Reverse,
        Left
    }
}
