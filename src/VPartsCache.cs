/*
 * Keeps a static list of ids with 1-based indexes in the order of their latest AddInfos call.
 * Adding an id again moves it to the end, and GetIndex returns 0 for an id that is not in the
 * list.
 */
#region 使用名前空間
using System.Collections.Generic;
using UnityEngine;
#endregion


/// <summary>
/// パーツキャッシュ
/// </summary>
public class VPartsCache
{
    /// <summary>
    /// キャッシュ情報格納クラス
    /// </summary>
    public class CacheInfo
    {
        public int index;
        public long uniqID;

        public CacheInfo(int index, long uniqID)
        {
            this.index = index;
            this.uniqID = uniqID;
        }
    }

    static private List<CacheInfo> cacheInfos = new List<CacheInfo>();

    /// <summary>
    /// 情報付け足し
    /// </summary>
    public static void AddInfos(long uniqID)
    {
        CacheInfo chaheInfos = cacheInfos.Find(t => t.uniqID == uniqID);

        if (chaheInfos != null)
        {
            // Removing an entry closes the gap: every entry with an equal or higher index drops by
            // one. For example, A1, B2, C3 with A added again becomes B1, C2, A3.
            int index = chaheInfos.index;
            cacheInfos.Remove(chaheInfos);

            foreach(CacheInfo cis in cacheInfos)
            {
                if(cis.index < index)
                {
                    continue;
                }

                cis.index = cis.index - 1;
            }
        }

        int idx = cacheInfos.Count + 1;
        cacheInfos.Add(new CacheInfo(idx, uniqID));     
    }

    /// <summary>
    /// インデックスを渡す
    /// </summary>
    /// <param name="uniqID">
    /// ユニークID
    /// </param>
    /// <returns>
    /// インデックス
    /// </returns>
    public static int GetIndex(long uniqID)
    {
        if(cacheInfos.Count == 0)
        {
            return 0;
        }

        CacheInfo ci = cacheInfos.Find(t => t.uniqID == uniqID);

        if(ci == null)
        {
            return 0;
        }

        return ci.index;
    }
}
