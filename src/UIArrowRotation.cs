/*
 * Turns an arrow object about its Z axis to one of four headings with a short tween. It can also
 * stop the arrow's rotation and position tweens and restore its resting pose.
 */
using UnityEngine;

public class UIArrowRotation : MonoBehaviour
{
    public enum UIARROW_DIRECTION
    {
        /// <summary>
        /// Each value is a Z angle in degrees and is used directly as the rotation target; for
        /// example, RIGHT turns the arrow 90.
        /// </summary>
        DOWN = 0,
        RIGHT = 90,
        UP = 180,
        LEFT = 270,
    }

    private const float ARROW_ROT_SPD = 0.1f;

    [SerializeField]
    private GameObject m_arrowRotation;

    private Vector3 m_ArrowOriginalPosition = Vector3.zero;

    private void Start()
    {
        // Captured in Start, so calling SetArrowState(false) before Start moves the arrow to
        // Vector3.zero.
        m_ArrowOriginalPosition = m_arrowRotation.transform.localPosition;
        
    }

    /// <summary>
    /// Ui矢印アニメーション切り替え処理
    /// </summary>
    /// <param name="direction">向きの定数</param>
    public void SetArrowDirection(UIARROW_DIRECTION direction)
    {
         // Each call tweens over 0.1 seconds from the current rotation to the new angle.
         TweenRotation.Begin(m_arrowRotation, ARROW_ROT_SPD, Quaternion.AngleAxis((int)direction, Vector3.forward));
    }

    /// <summary>
    /// UI矢印アニメーションの状態変更
    /// </summary>
    /// <param name="is_enable">trueなら動く falseなら止める</param>
    public void SetArrowState(bool is_enable)
    {
        // Both a TweenRotation and a TweenPosition must already be on m_arrowRotation.
        m_arrowRotation.GetComponent<TweenRotation>().enabled = is_enable;
        m_arrowRotation.GetComponent<TweenPosition>().enabled = is_enable;

        if (!is_enable)
        {
            m_arrowRotation.transform.localEulerAngles = Vector3.zero;
            m_arrowRotation.transform.localPosition = m_ArrowOriginalPosition;
        }
    }
}
