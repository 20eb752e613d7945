/*
 * Holds a single UILabel field for a battle UI debug display.
 */
using UnityEngine;
using Battle.UI;

namespace Battle.UI
{
    public class DebugUIPartsInfo : MonoBehaviour
    {
        private UILabel infoText;		// 情報テキストパーツ
        
    }
}
