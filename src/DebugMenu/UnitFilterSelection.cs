/*
 * Holds one set of unit filter settings: a title index, five text filters, and three arrays of
 * per-category flags. The arrays are sized once by the constructor. Reset restores the defaults.
 * The copy constructor gives an independent snapshot, which IsEqual can compare against the live
 * settings value by value.
 */
using UnityEngine;

namespace DebugMenu
{
    /// <summary>
    /// ユニット選択情報
    /// </summary>
    public class UnitFilterSelection
    {
        public int TitleIndex;

        public string UnitIDFilter;
        public string PrefabIDFilter;
        public string NameFilter;
        public string MindFilter;
        public string AbilityFilter;

        public bool[] RareIndexFlags;
        public bool[] RoleIndexFlags;
        public bool[] FinishTypeIndexFlags;

        /// <summary>
        /// The array lengths are fixed here. finishTypeCount must be at least 1, because Reset
        /// writes index 0.
        /// </summary>
        public UnitFilterSelection(int rareCount, int roleCount, int finishTypeCount)
        {
            RareIndexFlags = new bool[rareCount];
            RoleIndexFlags = new bool[roleCount];
            FinishTypeIndexFlags = new bool[finishTypeCount];

            // Must run after the arrays exist, since Reset loops over them.
            Reset();
        }

        /// <summary>
        /// Sizes new arrays from src and copies the elements, so editing the copy never changes
        /// src. Strings are immutable, so sharing them is harmless.
        /// </summary>
        public UnitFilterSelection(UnitFilterSelection src)
            : this(src.RareIndexFlags.Length, src.RoleIndexFlags.Length, src.FinishTypeIndexFlags.Length)
        {
            this.TitleIndex = src.TitleIndex;
            this.UnitIDFilter = src.UnitIDFilter;
            this.PrefabIDFilter = src.PrefabIDFilter;
            this.NameFilter = src.NameFilter;
            this.MindFilter = src.MindFilter;
            this.AbilityFilter = src.AbilityFilter;

            for (int i = 0; i < RareIndexFlags.Length; ++i)
            {
                RareIndexFlags[i] = src.RareIndexFlags[i];
            }
            for (int i = 0; i < RoleIndexFlags.Length; ++i)
            {
                RoleIndexFlags[i] = src.RoleIndexFlags[i];
            }
            for (int i = 0; i < FinishTypeIndexFlags.Length; ++i)
            {
                FinishTypeIndexFlags[i] = src.FinishTypeIndexFlags[i];
            }
        }

        /// <summary>
        /// Clears every text filter to empty and turns every flag on, except finish type 0.
        /// </summary>
        public void Reset()
        {
            this.TitleIndex = 0;
            this.PrefabIDFilter = string.Empty;
            this.UnitIDFilter = string.Empty;
            this.NameFilter = string.Empty;
            this.MindFilter = string.Empty;
            this.AbilityFilter = string.Empty;

            for (int i = 0; i < RareIndexFlags.Length; ++i)
            {
                RareIndexFlags[i] = true;
            }
            for (int i = 0; i < RoleIndexFlags.Length; ++i)
            {
                RoleIndexFlags[i] = true;
            }
            for (int i = 0; i < FinishTypeIndexFlags.Length; ++i)
            {
                FinishTypeIndexFlags[i] = true;
            }
            FinishTypeIndexFlags[0] = false;       // 演出なしをデフォルトでオフに
        }

        /// <summary>
        /// String != compares by value. The loops use this object's array lengths, so if other has
        /// shorter arrays it throws, and extra entries in longer arrays are ignored. A null other
        /// throws.
        /// </summary>
        public bool IsEqual(UnitFilterSelection other)
        {
            if (TitleIndex != other.TitleIndex) return false;
            if(UnitIDFilter != other.UnitIDFilter) return false;
            if (PrefabIDFilter != other.PrefabIDFilter) return false;
            if (NameFilter != other.NameFilter) return false;
            if (MindFilter != other.MindFilter) return false;
            if (AbilityFilter != other.AbilityFilter) return false;

            for (int i = 0; i < RareIndexFlags.Length; ++i)
            {
                if (RareIndexFlags[i] != other.RareIndexFlags[i])
                {
                    return false;
                }
            }
            for (int i = 0; i < RoleIndexFlags.Length; ++i)
            {
                if (RoleIndexFlags[i] != other.RoleIndexFlags[i])
                {
                    return false;
                }
            }
            for (int i = 0; i < FinishTypeIndexFlags.Length; ++i)
            {
                if (FinishTypeIndexFlags[i] != other.FinishTypeIndexFlags[i])
                {
                    return false;
                }
            }

            return true;
        }
    }
}
