/*
 * Opens a one-button dialog prefab and reports whether its SimpleWin component was found. OpenWin
 * wires the OK button and the window's close event, then opens the window. IsOK lets the close
 * callback tell whether the dialog ended through OK.
 */
using System;
using UnityEngine;

/// <summary>
/// "0. 共通処理>かんたんダイアログ"のコンポーネント
/// </summary>
public class SimpleWin : MonoBehaviour
{
    [SerializeField]
    WindowBase winBase;
    [SerializeField]
    UIEventListener btnOk;

    // OKボタン押下フラグ（オンメモリ限定）
    bool isOk;

    /// <summary>
    /// Awake
    /// </summary>
    void Awake()
    {
        // 初期化
        isOk = false;
    }

    /// <summary>
    /// OKボタン押下フラグ（オンメモリ限定）
    /// </summary>
    public bool IsOK
    {
        get
        {
            return isOk;
        }
    }

    /// <summary>
    /// 共通ウィンドウを開く
    /// </summary>
    /// <param name="group">グループ名</param>
    /// <param name="prefabPath">Prefabパス。Enums.NativeRes参照</param>
    /// <param name="isOkClose">OkAction後にダイアログを閉じるかどうか</param>
    /// <param name="onOkAction">OKボタン押下時の処理</param>
    /// <param name="onCloseAction">ダイアログが閉じた時の処理</param>
    public static bool OpenWin(string group, string prefabPath, bool isOkClose = true, Action<SimpleWin> onOkAction = null, Action<SimpleWin> onCloseAction = null)
    {
        // インスタンス化
        var win = UIManager.InstantiatePanel(prefabPath, group).GetComponent<SimpleWin>();
        // A prefab without SimpleWin yields false before any handler is attached.
        if (win == null)
            return false;

        // 「ok」押下時の処理定義
        win.btnOk.onClick = delegate
        {
            // ok押していいよのフラグ
            win.isOk = true;

            // 「ok」押下時の処理
            if (onOkAction != null)
                onOkAction(win);

            // "OkAction"完了後のダイアログ廃棄
            if (isOkClose)
                win.winBase.Close();
        };

        // ダイアログ閉鎖時処理定義
        win.winBase.ClosedDelegate = delegate(WindowBase self)
        {
            // The group is cleared before the caller's close callback runs; that callback can
            // still read IsOK from win.
            UIManager.ClearGroup(group);

            // ダイアログ閉鎖時処理
            if (onCloseAction != null)
                onCloseAction(win);
        };

        // 開始
        win.winBase.Open();

        // OK
        return true;
    }

}
