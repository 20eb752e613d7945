/*
 * Holds an ordered stock of mana up to a capacity and keeps a per-type count in step with every
 * add and removal. Each stock item is a colour index from 0 to 3 or the wildcard 10. Skill costs
 * arrive as arrays of colour bit masks. HasEnoughMana checks whether the stock can cover a cost,
 * and ManaActivate picks concrete stock positions into the active index list. RemoveActiveMana
 * then deletes those positions, so ManaActivate must run first and the stock must not change in
 * between.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using BattleData;

namespace Battle
{
    /// <summary>
    /// 左下ゲージを管理するクラス。
    /// </summary>
	public class ManaStocker
	{
		/// <summary>
		/// The only constructor assigns this from its argument, so the initializer value of 10 is
		/// always replaced.
		/// </summary>
		public readonly int Capacity = 10;
		/// <summary>
		/// Count of stocked mana per type. Its keys (0, 1, 2, 3, 10) are the only types Add
		/// accepts, so every manaList entry is also a key here.
		/// </summary>
		private Dictionary<int, int> manaCounter = new Dictionary<int, int>();
        /// <summary>
        /// Scratch counts used only inside ManaActivate, holding how many more mana of each colour
        /// the cost can still take.
        /// </summary>
        private Dictionary<int, int> checkCounter = new Dictionary<int, int>();
        /// <summary>
        /// Keys shared by both counters, used to reset checkCounter at the start of each
        /// activation.
        /// </summary>
        private List<int> counterKeyList = new List<int>();
        private List<int> manaList = new List<int>();
		/// <summary>
		/// Positions in manaList chosen by ManaActivate, kept in ascending order for
		/// RemoveActiveMana.
		/// </summary>
		private List<int> activeIndexList = new List<int>();

		public ManaStocker(int capacity)
		{
			Capacity = capacity;
            manaCounter.Add(0, 0);
            manaCounter.Add(1, 0);
            manaCounter.Add(2, 0);
            manaCounter.Add(3, 0);
            manaCounter.Add(10, 0);
            checkCounter.Add(0, 0);
            checkCounter.Add(1, 0);
            checkCounter.Add(2, 0);
            checkCounter.Add(3, 0);
            checkCounter.Add(10, 0);
            counterKeyList.Add(0);
            counterKeyList.Add(1);
            counterKeyList.Add(2);
            counterKeyList.Add(3);
            counterKeyList.Add(10);
        }

        public int Count
        {
            get { return manaList.Count; }
        }

        public List<int> ActiveIndices
        {
            get { return activeIndexList; }
        }

        /// <summary>
        /// Returns the live list, not a copy, so adding or removing through it bypasses
        /// manaCounter.
        /// </summary>
        public List<int> List
        {
            get { return manaList; }
        }

        public bool IsFull
        {
			get { return Count >= Capacity; }
		}

		/// <summary>
		/// 指定したマナの個数を取得する。
		/// </summary>
		public int CountType(int type)
		{
			// The dictionary indexer throws KeyNotFoundException for any type outside the five
			// keys.
			return manaCounter[type];
		}

        /// <summary>
        /// マナを追加する。
        /// </summary>
		public void Add(int manaType)
		{
			// A type that is not a counter key is dropped without notice, and so is any add to a
			// full stock.
			if(manaCounter.ContainsKey(manaType) && !IsFull)
			{
				manaList.Add(manaType);
				manaCounter[manaType]++;
			}
		}

        /// <summary>
        /// 指定した配列に含まれるマナを十分に所持しているか取得する。
        /// </summary>
        public bool HasEnoughMana(int[] manaData)
        {
            if (IsValidArray(manaData))
            {
                // Each cost entry is a bit mask; a mask of 3 accepts colour 0 or colour 1.
                // Each entry needs its own mana: for every set of colours, the entries whose
                // accepted colours all lie in that set must not outnumber the mana of those
                // colours plus wildcard mana (key 10), which can stand in for any entry.
                for (int colourSet = 0; colourSet < 8; colourSet++)
                {
                    int needNum = 0;
                    foreach (int manaType in manaData)
                    {
                        // Take colourSet 3 and entries {3, 3, 4}. Both 3 entries count, since 3 &
                        // ~3 is 0, and the 4 does not, so needNum is 2. An entry with no colour
                        // bits counts in every set.
                        if ((manaType & 7 & ~colourSet) == 0) { needNum++; }
                    }
                    // Wildcards count toward every set, so with colourSet 0 the wildcards alone
                    // must cover the entries that have no colour bits.
                    int checkNum = manaCounter[10];
                    for (int c = 0; c < 3; c++)
                    {
                        if ((colourSet & (1 << c)) != 0) { checkNum += manaCounter[c]; }
                    }
                    if (needNum > checkNum) { return false; }
                }
                return true;
            }
            return false;
        }

        /// <summary>
        /// 指定したマナ配列に含まれるマナをアクティブ状態にする。
        /// </summary>
        public void ManaActivate(int[] manaData, int[] maxManaData = null)
        {
            // Cleared first so that a failed check leaves no positions selected.
            activeIndexList.Clear();
            if (!IsValidArray(manaData)) { return; }
            if (HasEnoughMana(manaData))
            {
                foreach (int key in counterKeyList)
                {
                    checkCounter[key] = 0;
                }
                // The check above uses manaData, but selection follows maxManaData when it is
                // given. Selection can therefore mark more mana than the check required, and if
                // the stock runs out first, fewer are marked.
                int[] costList = maxManaData == null ? manaData : maxManaData;
                int count = costList.Length;
                foreach (int manaType in costList)
                {
                    // A mask with two colour bits adds demand to both colours. Cost {3} gives
                    // checkCounter[0] = 1 and checkCounter[1] = 1, but count falls by only one per
                    // selected mana, so selection still stops after one pick.
                    int[] manaTypes = NeedMana(manaType);
                    foreach (int checkType in manaTypes)
                    {
                        if (checkType == -1) { continue; }
                        checkCounter[checkType]++;
                    }
                }
                // Walks the stock front to back. With cost {3} and stock [2, 1, 0], index 0
                // (colour 2) has no demand, index 1 (colour 1) is taken, count reaches 0, and the
                // result is [1]. A wildcard is taken wherever it appears, even when a matching
                // colour lies later.
                for (int i = 0; i < manaList.Count; i++)
                {
                    int checkManaType = manaList[i];
                    if (checkCounter[checkManaType] > 0)
                    {
                        checkCounter[checkManaType] -= 1;
                        count -= 1;
                        activeIndexList.Add(i);
                    }
                    else if(checkManaType == 10)
                    {
                        count -= 1;
                        activeIndexList.Add(i);
                    }
                    if(count == 0)
                    {
                        break;
                    }
                }
            }
            // Indices are already added in rising order, and sorting keeps the ascending order
            // that RemoveActiveMana depends on.
            activeIndexList.Sort();
        }

        /// <summary>
        /// マナのアクティブ状態をクリアする。
        /// </summary>
        public void ClearActiveState()
        {
            activeIndexList.Clear();
        }

        /// <summary>
        /// アクティブ状態のマナを除去する。
        /// </summary>
        public void RemoveActiveMana()
        {
			// Removes from the highest index down, so each RemoveAt leaves the lower indices still
			// valid. The index list itself is not cleared, so its entries no longer point at the
			// removed mana afterward.
			for(int i=activeIndexList.Count-1; i>=0; i--)
			{
				int index = activeIndexList[i];
				manaCounter[manaList[index]]--;
				manaList.RemoveAt(index);
			}
		}

        /// <summary>
        /// 指定したタイプ以外のマナを除去する。
        /// </summary>
        public void RemoveManaAll(List<int> ignoreManaTypeList)
        {
            if (ignoreManaTypeList != null)
            {
                // The predicate decrements manaCounter as it removes each item, keeping the counts
                // in step. A null list removes nothing.
                manaList.RemoveAll(manaType => 
                {
                    bool isAnime = !ignoreManaTypeList.Contains(manaType);
                    if (isAnime)
                    {
                        manaCounter[manaType]--;
                    }
                    return isAnime;
                });
            }
		}

        /// <summary>
        /// 全てのマナを除去する。
        /// </summary>
        public void ClearAllMana()
        {
            // Removes every item and decrements its type's count by one per item; activeIndexList
            // is not touched.
            manaList.RemoveAll(manaType =>
            {
                manaCounter[manaType]--;
                return true;
            });
        }

        /// <summary>
        /// 整数配列が有効な値かどうかを判定する。
        /// </summary>
        private bool IsValidArray (int[] manaData)
        {
            // Rejects null, empty, and any cost array longer than the stock, since each cost entry
            // needs its own mana.
            return manaData != null && 0 < manaData.Length && manaData.Length <= Count;
        }
        /// <summary>
        /// Returns the indices of bits 0 to 2 that are set in the mask, so 5 gives {0, 2}. Higher
        /// bits are ignored, so the result never holds -1 or 10.
        /// </summary>
        private int[] NeedMana(int manaType)
        {
            List<int> checkedList = new List<int>();
            for (int i = 0; i < 3; i++)
            {
                int bit = 1 << i;
                if ((manaType & bit) != 0)
                {
                    checkedList.Add(i);
                }
            }
            return checkedList.ToArray();
        }
    }
}
