/*
 * Shows one shared pop-up dialog that is created from a prefab on first use and kept in the static
 * inst. It has three layouts: OK and cancel at their usual anchors, a single centred OK button, or
 * OK and cancel with their places optionally swapped. Each Show method creates the dialog if
 * needed and calls its matching Init method. That Init rewrites labels, button handlers, button
 * parents and the close delegate on the same component, so each Init must undo what the others may
 * have changed. A click runs its callback or a default sound, records whether OK was chosen and
 * closes the WindowBase, and the close delegate then reports that choice to onClosed and clears
 * the UI group.
 */
using System;
using UnityEngine;

public class MultiDefaultDialogWin : MonoBehaviour
{
    public const string PrefabPath = "Assets/Design/FieldMap/UI/Prefab/Common/panel_multi_default.prefab";
    public const string Group = "multi_default_window";
    /// <summary>
    /// Unity's overloaded equality makes this compare equal to null once the object is destroyed,
    /// so Show builds a fresh dialog after the group has been cleared.
    /// </summary>
    private static MultiDefaultDialogWin inst = null;

    [SerializeField] private WindowBase			winBase;

    [SerializeField]
    protected UIEventListener okBtn;
    [SerializeField]
    protected UIEventListener cancelBtn;
    [SerializeField]
    protected UILabel titleLabel;
    [SerializeField]
    protected UILabel messageLabel;
    [SerializeField]
    protected UILabel okLabel;
    [SerializeField]
    protected UILabel cancelLabel;
    [SerializeField]
    protected UISprite okBtnSprite;
    [SerializeField]
    protected UISprite cancelBtnSprite;
    [SerializeField]
    protected Transform okTrans = null;         ///< OKボタンの場所
    [SerializeField]
    protected Transform cancelTrans = null;     ///< キャンセルの場所
    [SerializeField]
    protected Transform centerTrans = null;

    void OnDestroy()
    {
        // Also called directly from each ClosedDelegate, so finishing a close clears the dialog's
        // UI group.
        UIManager.ClearGroup(Group);
    }

    /**
     * @brief   インスペックからインスタンスを指定したデフォルトダイアログ
     * @param[in] title　タイトル
     * @param[in] message メッセージ
     * @param[in] ok_mess Qボタンメッセージ
     * @param[in] cancel_mess Wボタンメッセージ
     * @param[in] onClosed ウインドウを閉じた時のコールバック
     * @param[in] onOK Qボタンのコールバック
     * @param[in] onCancel Wボタンのコールバック
     */
    public static void Show(string title, string message, string ok_mess = null, string cancel_mess = null, Action<bool> onClosed = null, Action onOK = null, Action onCancel = null)
    {
        if (inst == null)
        {
            //プレハブから生成する。
            GameObject dialogObj = UIManager.InstantiateDialog(PrefabPath, Group);
            inst = dialogObj.GetComponent<MultiDefaultDialogWin>();
        }
        inst.Init(title, message, ok_mess, cancel_mess, onClosed, onOK, onCancel);
    }

    public static void ShowOKClose(string title, string message, string ok_mess = null, bool ok_color_red = false, Action<bool> onClosed = null, Action onOK = null, Action onCancel = null)
    {
        if (inst == null)
        {
            //プレハブから生成する。
            GameObject dialogObj = UIManager.InstantiateDialog(PrefabPath, Group);
            inst = dialogObj.GetComponent<MultiDefaultDialogWin>();
        }
        inst.InitOKClose(title, message, ok_mess, ok_color_red, onClosed, onOK, onCancel);
    }

    public static void ShowOKCancel(string title, string message, string ok_mess = null, string cancel_mess = null, bool yes_no_pos_change = false, Action<bool> onClosed = null, Action onOK = null, Action onCancel = null)
    {
        if (inst == null)
        {
            //プレハブから生成する。
            GameObject dialogObj = UIManager.InstantiateDialog(PrefabPath, Group);
            inst = dialogObj.GetComponent<MultiDefaultDialogWin>();
        }
        inst.InitOKCancel(title, message, ok_mess, cancel_mess, yes_no_pos_change, onClosed, onOK, onCancel);

    }

    private void Init(string caption, string message, string ok_mess = null, string cancel_mess = null, Action<bool> onClosed = null, Action onOK = null, Action onCancel = null)
    {

        // Null or empty strings fall back to localized default texts for the title and for both
        // button labels.
        titleLabel.text = caption.IsNullOrEmpty() ? Localization.Get("COMMON_DIALOG_DEFAULT_TITLE") : caption;
        messageLabel.text = message;

        this.okLabel.text = ok_mess.IsNullOrEmpty() ? Localization.Get("MULTI_DEFAULT_OK") : ok_mess;
        this.cancelLabel.text = cancel_mess.IsNullOrEmpty() ? Localization.Get("MULTI_DEFAULT_CANCEL") : cancel_mess;
        // Captured by this call's click lambdas and close delegate only. It stays false unless OK
        // was pressed, so closing by any other route reports false to onClosed.
        bool ok = false;

        // OKボタン色変更
        this.okBtnSprite.spriteName = "multi_result_btn_base";

        okBtn.onClick = (go) =>
        {
            // A supplied onOK replaces the default OK sound rather than adding to it; the same
            // holds for onCancel and the cancel sound.
            if (onOK != null)
            {
                onOK();
            }
            else
            {
                SeManager.PlaySE(SECommonDef.BUTTON_OK, false);
            }
            ok = true;
            winBase.Close();
        };

        // ボタン設定
        this.cancelBtn.gameObject.SetActive(true);
        cancelBtn.onClick = (go) =>
        {
            if (onCancel != null)
            {
                onCancel();
            }
            else
            {
                SeManager.PlaySE(SECommonDef.BUTTON_NG, false);
            }
            ok = false;
            winBase.Close();
        };

        // Parenting each button back to its own anchor and zeroing its local position undoes the
        // centring done by InitOKClose and any swap done by InitOKCancel.
        this.cancelBtn.transform.parent = this.cancelTrans;
        this.cancelBtn.transform.localPosition = Vector3.zero;
        this.okBtn.transform.parent = this.okTrans;
        this.okBtn.transform.localPosition = Vector3.zero;

        // Runs once the window has finished closing, so onClosed sees the final value of ok.
        winBase.ClosedDelegate = (winbase) =>
        {
            if (onClosed != null)
            {
                onClosed(ok);
            }

            OnDestroy();
        };

        winBase.Open();
    }

    /**
      * @brief   インスペックからインスタンスを指定したデフォルトダイアログ
      * @param[in] title　タイトル
      * @param[in] message メッセージ
      * @param[in] ok_mess Qボタンメッセージ
      * @param[in] ok_color_red true時にボタンカラーを赤くする
      * @param[in] onClosed ウインドウを閉じた時のコールバック
      * @param[in] onOK Qボタンのコールバック
      * @param[in] onCancel Wボタンのコールバック
      */
    private void InitOKClose(string caption, string message, string ok_mess = null, bool ok_color_red = false, Action<bool> onClosed = null, Action onOK = null, Action onCancel = null)
    {

        titleLabel.text = caption.IsNullOrEmpty() ? Localization.Get("COMMON_DIALOG_DEFAULT_TITLE") : caption;
        messageLabel.text = message;

        this.okLabel.text = ok_mess.IsNullOrEmpty() ? Localization.Get("MULTI_DEFAULT_OK") : ok_mess;
        // OKボタン色変更
        if (ok_color_red)
        {
            this.okBtnSprite.spriteName = "multi_result_btn_base_red";
        }
        else {
            this.okBtnSprite.spriteName = "multi_result_btn_base";
        }
        bool ok = false;

        okBtn.onClick = (go) =>
        {
            if (onOK != null)
            {
                onOK();
            }
            else
            {
                SeManager.PlaySE(SECommonDef.BUTTON_OK, false);
            }
            ok = true;
            winBase.Close();
        };

        // ボタン設定
        this.cancelBtn.gameObject.SetActive(false); // キャンセルないから消すよー 

        // OKボタン移動
        this.okBtn.transform.parent = this.centerTrans;
        this.okBtn.transform.localPosition = Vector3.zero;

        // ウィンドウ閉じたとき
        winBase.ClosedDelegate = (winbase) =>
        {
            if (onClosed != null)
            {
                onClosed(ok);
            }

            // 画面を閉じてこのページを閉じる。
            OnDestroy();
        };

        winBase.Open();
    }

    /**
     * @brief   インスペックからインスタンスを指定したデフォルトダイアログ
     * @param[in] title　タイトル
     * @param[in] message メッセージ
     * @param[in] ok_mess Qボタンメッセージ
     * @param[in] cancel_mess Wボタンメッセージ
     * @param[in] onClosed ウインドウを閉じた時のコールバック
     * @param[in] onOK Qボタンのコールバック
     * @param[in] onCancel Wボタンのコールバック
     */
    private void InitOKCancel(string caption, string message, string ok_mess = null, string cancel_mess = null, bool yes_no_pos_change = false, Action<bool> onClosed = null, Action onOK = null, Action onCancel = null)
    {
        titleLabel.text = caption.IsNullOrEmpty() ? Localization.Get("COMMON_DIALOG_DEFAULT_TITLE") : caption;
        messageLabel.text = message;

        this.okLabel.text = ok_mess.IsNullOrEmpty() ? Localization.Get("MULTI_DEFAULT_OK") : ok_mess;
        this.cancelLabel.text = cancel_mess.IsNullOrEmpty() ? Localization.Get("MULTI_DEFAULT_CANCEL") : cancel_mess;
        bool ok = false;

        okBtn.onClick = (go) =>
        {
            if (onOK != null)
            {
                onOK();
            }
            else
            {
                SeManager.PlaySE(SECommonDef.BUTTON_OK, false);
            }
            ok = true;
            winBase.Close();
        };

        // ボタン設定
        this.cancelBtn.gameObject.SetActive(true);
        cancelBtn.onClick = (go) =>
        {
            if (onCancel != null)
            {
                onCancel();
            }
            else
            {
                SeManager.PlaySE(SECommonDef.BUTTON_NG, false);
            }
            ok = false;
            winBase.Close();
        };

        // With yes_no_pos_change the two buttons trade anchors, so OK sits where cancel normally
        // does and cancel sits where OK does. The button roles and callbacks stay the same.
        if (!yes_no_pos_change)
        {
            this.cancelBtn.transform.parent = this.cancelTrans;
            this.cancelBtn.transform.localPosition = Vector3.zero;
            this.okBtn.transform.parent = this.okTrans;
            this.okBtn.transform.localPosition = Vector3.zero;
        }
        else // はい　いいえ
        {
            this.cancelBtn.transform.parent = this.okTrans;
            this.cancelBtn.transform.localPosition = Vector3.zero;
            this.okBtn.transform.parent = this.cancelTrans;
            this.okBtn.transform.localPosition = Vector3.zero;
        }


        winBase.ClosedDelegate = (winbase) =>
        {
            if (onClosed != null)
            {
                onClosed(ok);
            }

            OnDestroy();

        };
        winBase.Open();
    }
}
