using UnityEngine;
using Debug = UnityEngine.Debug;


//-------------------------------------------------------
// Performanceクラス
//-------------------------------------------------------
public class Performance : SingletonBase<Performance>
{
    // ======================================================
    // メンバ
    // ======================================================
    [SerializeField]
    private float m_Interval = 0.5f;
}
