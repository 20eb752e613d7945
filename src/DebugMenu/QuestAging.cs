using System.Collections.Generic;
using UnityEngine;

namespace DebugMenu
{
    public class QuestAging : MonoBehaviour
    {
        /// <summary>
        /// Threshold constant; nothing in this class reads it.
        /// </summary>
        public const int MinStamina = 50;

        /// <summary> 熟成クエストかどうか </summary>
        public static bool IsAging
        {
            // Always false, so every caller sees a non-aging quest.
            get { return false; }
        }


        public static void SetUp()
        {
        }

        /// <summary> クエストID取得 </summary>
        public static int GetQuestID()
        {
            // Always 0; no quest ID is resolved.
            return 0;
        }

        /// <summary> 報酬を得る </summary>
        public static void DropComp( List<SSvEnemyDrop> dropList )
        {
        }

        public static void SetError( string errorLog )
        {
        }
    }
}
