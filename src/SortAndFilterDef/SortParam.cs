using UnityEngine;

namespace SortAndFilterDef
{
    /// <summary>
    /// フレンドソートの列挙子です。
    /// </summary>
    public enum FriendSortType
    {
        /// <summary> 直近ログイン順 </summary>
        LOGIN_LATEST,
        /// <summary> レア度順 高い順 </summary>
        RARITY_HIGH,
        /// <summary> レア度順 低い順 </summary>
        RARITY_LOW,
        /// <summary> ランク順 高い順 </summary>
        RANK_HIGH,
        /// <summary> ランク順 低い順 </summary>
        RANK_LOW,
        /// <summary> レベル順 高い順 </summary>
        LV_HIGH,
        /// <summary> レベル順 低い順 </summary>
        LV_LOW,
        /// <summary> 能力値順 高い順 </summary>
        TOTAL_HIGH,
        /// <summary> HP順 高い順 </summary>
        HP_HIGH,
        /// <summary> 攻撃力順 高い順 </summary>
        ATK_HIGH,
        /// <summary> 防御力順 高い順 </summary>
        DEF_HIGH,
        /// <summary> 機動力順 高い順 </summary>
        AGI_HIGH,
        /// <summary> 直近ログイン順 (古い順) </summary>
        LOGIN_OLDEST,
    }

    /// <summary>
    /// Ordinal values matter wherever these are stored or compared as integers, so append new
    /// members rather than inserting them.
    /// </summary>
    public enum PilotChipSortType
    {
        GET_NEW,
        GET_OLD,
        /// <summary>
        /// Has no button or sprite in the chip window; GetSprite returns null for it.
        /// </summary>
        NONE,
    }
}
