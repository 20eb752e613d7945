using UnityEngine;
using Battle.UI;

namespace Battle.UI
{
    using UnitInfo = DebugUIPartsManager.UnitInfo;
    using UnitInfoParam = DebugUIPartsManager.UnitInfoParam;
    public class DebugUIPartsInfo : MonoBehaviour
    {
        private UILabel infoText;		// 情報テキストパーツ
        
    }
}
