/*
 * Moves this object's local y position once at Start, by half the gap between the parent UIRoot's
 * manualHeight and 640. UP adds the shift and DOWN subtracts it. The y value changes only when
 * SafeArea.CheckUseSafeArea() returns false.
 */
using UnityEngine;

/// <summary>
/// ivキャラクター立ち絵の位置を自動で調整
/// </summary>
public class AutoReposition : MonoBehaviour {
    [SerializeField]
    private OffsetType offsetType;

    public enum OffsetType {
        UP,
        DOWN,
    }

    private void Awake() {
    }

    private void Start() {
        UIRoot root = NGUITools.FindInParents<UIRoot>(gameObject);
        Vector3 temp = transform.localPosition;
        if (SafeArea.CheckUseSafeArea()) {
            if (offsetType == OffsetType.UP) {
                temp.y = temp.y;
            }
            else if (offsetType == OffsetType.DOWN) {
                temp.y = temp.y;
            }
        }
        else {
            //デフォルトから何ピクセル移動しているかの計算
            if (offsetType == OffsetType.UP) {
                // For example, a manualHeight of 740 gives (740 - 640) * 0.5 = 50, so UP moves up
                // by 50 and DOWN moves down by 50; a manualHeight of 540 gives -50 and reverses
                // both.
                temp.y += (root.manualHeight - 640) * 0.5f;
            }
            else if (offsetType == OffsetType.DOWN) {
                temp.y -= (root.manualHeight - 640) * 0.5f;
            }
        }
        transform.localPosition = temp;
    }

    private void Update() {
    }

    private void OnDestroy() {
    }
}
