/*
 * Moves this object by addPosition, keeping each axis of the offset only when the safe area's
 * relative inset on that axis is at least that of the default rect.
 */
using UnityEngine;


public class iPhoneXLayout : MonoBehaviour
{
    static bool initFlg = false;

    public Vector3 addPosition;   // 追加座標

    private static Vector2 safeAreaRatio;

    void Start()
    {
        // Without a safe area the object is left where it is, because this return comes before the
        // try block.
        if (!SafeArea.CheckUseSafeArea())
        {
            return;
        }

        // The ratio is computed once and stored in a static field. Later instances return early,
        // but the finally block still applies their offset using the shared ratio. For example, a
        // ratio of (1, 0) keeps addPosition.x and drops y.
        try {
            if( initFlg ) {
                return;
            }

            initFlg = true;

            Rect defaultRect = SafeArea.DefaultSafeAreaRect;
            Rect safeRect    = SafeArea.GetSafeArea();

            var defaultDispSize = new Vector2(defaultRect.x * 2.0f / defaultRect.width, defaultRect.y / defaultRect.height);
            var safeDispSize    = new Vector2(safeRect.x * 2.0f / safeRect.width, safeRect.y / safeRect.height);

            safeAreaRatio = new Vector2(safeDispSize.x / defaultDispSize.x, safeDispSize.y / defaultDispSize.y);
            safeAreaRatio.x = (safeAreaRatio.x >= 1.0f) ? 1 : 0;
            safeAreaRatio.y = (safeAreaRatio.y >= 1.0f) ? 1 : 0;
        }
        finally
        {
            // 位置調整
            addPosition = new Vector3(addPosition.x * safeAreaRatio.x , addPosition.y * safeAreaRatio.y , addPosition.z);
            this.transform.localPosition = transform.localPosition + addPosition;
        }
    }
}
