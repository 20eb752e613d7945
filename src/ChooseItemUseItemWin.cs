/*
 * Builds the item-use confirmation window from one shared prefab through CommonDialog, then fills
 * in the icon, name, count and message on the returned component. OpenUseItemWin and OpenUseCpWin
 * both create that prefab, write the inherited itemTex, itemName and itemNumber fields, and hide
 * the MP rows with InitMpLabel. A caller can then call SetMpInfo on the returned window to show MP
 * before and after use. OpenUseCpWinSimple instead shows a plain yes/no dialog and returns
 * nothing. Every cancel, use and close action goes straight to the dialog, so the outcome of
 * confirming is decided entirely by the caller.
 */
using System;
using UnityEngine;

/// <summary>
/// 道具画面のアイテム使用確認.
/// </summary>
public class ChooseItemUseItemWin : ChooseItemDetailWin
{
    /// <summary>
    /// Receives the ITEM_USE_WIN_MESSAGE sentence with the item name as its first argument.
    /// </summary>
    [SerializeField] private UILabel itemDetailMessage;

    /// <summary>
    /// apOrBpルート.
    /// </summary>
    [SerializeField] private GameObject rootCurrentAp;

    [SerializeField] private UILabel currentItem;
    /// <summary>
    /// Shows current and max stamina, and is only written for item ids 1 and 300.
    /// </summary>
    [SerializeField] private UILabel currentValue;

    /// <summary>
    /// bpルート.
    /// </summary>
    [SerializeField] private GameObject rootCurrentBp;

    /// <summary>
    /// Only touched for item ids 2 and 400, where its DisableBpUpdate flag is set before the BP
    /// root is shown.
    /// </summary>
    [SerializeField] private PartsBpCounter partsBp;

    /// <summary>
    /// mpルート.
    /// </summary>
    [SerializeField] private GameObject rootMp;
    /// <summary>
    /// nowMp and afterMp are hidden by InitMpLabel and shown only by SetMpInfo.
    /// </summary>
    [SerializeField] private UILabel nowMp;
    [SerializeField] private UILabel afterMp;

    /// <summary>
    /// よそで使えるアイテム使い用のウインドウPath.
    /// </summary>
    private const string ItemDetialWinPath = "Assets/Resources/Prefabs/Common/panel_use_item_conf.prefab";

    /// <summary>
    /// AP BP使用のアイテム使用のウインドウ.
    /// </summary>
    /// <param name="itemId"></param>
    /// <param name="itemNumber"></param>
    /// <param name="cancleAction"></param>
    /// <param name="useAction"></param>
    /// <param name="closeAction"></param>
    /// <returns></returns>
    public static ChooseItemUseItemWin OpenUseItemWin(
        int itemId, int itemNumber,
        Action cancleAction = null, Action useAction = null, Action closeAction = null)
    {
        // Both open methods use this path, so the prefab must carry a ChooseItemUseItemWin
        // component; otherwise GetComponent yields null and the field writes below throw.
        string prefabPath = ItemDetialWinPath;
        string buttonMiddleMessage = null;

        // The detail text is looked up by item id and passed to the dialog as its body.
        string detailMessage = ItemContext.GetItemDetial(itemId);
        string cancleMessage = Localization.Get("ITEM_USE_WIN_BUTTON_NO");
        string okMessage = Localization.Get("ITEM_USE_WIN_BUTTON_OK");


        // The argument order pairs the OK label with useAction and the cancel label with
        // cancleAction, and closeAction comes last.
        ChooseItemUseItemWin win = CommonDialog.ShowOKDialogBase(
             prefabPath,
             buttonMiddleMessage,
             detailMessage,
             null,
             null,
             okMessage,
             useAction,
             cancleMessage,
             cancleAction,
             closeAction).GetComponent<ChooseItemUseItemWin>();

        // The icon is loaded by item id from the item icon path, unlike the CP window, which loads
        // a fixed file.
        TextureLoader.SetID(win.itemTex, TextureUtil.Path.ITEM_ICON, itemId);
        string itemName = ItemContext.GetItemName(itemId);
        win.itemName.text = itemName;
        win.itemNumber.text = itemNumber.ToString();

        win.itemDetailMessage.text = string.Format(Localization.Get("ITEM_USE_WIN_MESSAGE"), itemName);

        //現在の計算
        if (itemId == 1
            || itemId == 300)
        {
            // The stamina template takes current stamina as {0} and max stamina as {1}, for
            // example 30 and 50.
            win.currentValue.text = string.Format(
                Localization.Get("ITEM_USE_WIN_STAMINA"),
                UserInfo.Inst.CurrentStamina, UserInfo.Inst.MaxStamina);

            win.rootCurrentAp.SetActive(true);
            win.rootCurrentBp.SetActive(false);
        }
        else if (itemId == 2
                 || itemId == 400)
        {
            // BP items set DisableBpUpdate before the BP root is shown, and leave the stamina root
            // hidden.
            win.partsBp.DisableBpUpdate = true;

            win.rootCurrentAp.SetActive(false);
            win.rootCurrentBp.SetActive(true);
        }
        else
        {
            // Any other item id hides both status roots, so only the name, count and message
            // remain.
            win.rootCurrentAp.SetActive(false);
            win.rootCurrentBp.SetActive(false);
        }

        // The MP rows start hidden; callers that need them call SetMpInfo after this returns.
        win.InitMpLabel();

        return win;
    }

    /// <summary>
    /// Cp使用のアイテム使い用のウインドウ.
    /// </summary>
    /// <param name="cancleAction"></param>
    /// <param name="useAction"></param>
    /// <param name="closeAction"></param>
    /// <returns></returns>
    public static ChooseItemUseItemWin OpenUseCpWin(
        Action cancleAction = null, Action useAction = null, Action closeAction = null)
    {
        string prefabPath = ItemDetialWinPath;
        string buttonMiddleMessage = null;
        // The body text is just the localized CP name, not an item description.
        string detailMessage = Localization.Get("CP");
        string cancleMessage = Localization.Get("ITEM_USE_WIN_BUTTON_NO");
        string okMessage = Localization.Get("ITEM_USE_WIN_BUTTON_OK");

        ChooseItemUseItemWin win = CommonDialog.ShowOKDialogBase(
                                     prefabPath,
                                     buttonMiddleMessage,
                                     detailMessage,
                                     null,
                                     null,
                                     okMessage,
                                     useAction,
                                     cancleMessage,
                                     cancleAction,
                                     closeAction).GetComponent<ChooseItemUseItemWin>();

        // The AP and BP roots are not toggled here, so they keep whatever state the prefab gives
        // them.
        TextureLoader.Set(win.itemTex, TextureUtil.Path.OTHER, "stone.png");
        string itemName = Localization.Get("CP");
        win.itemName.text = itemName;
        // The count label shows the user's CP balance instead of an item count.
        win.itemNumber.text = UserInfo.Inst.Cp.ToString();

        win.itemDetailMessage.text = string.Format(Localization.Get("ITEM_USE_WIN_MESSAGE"), itemName);

        win.InitMpLabel();

        return win;
    }

    /// <summary>
    /// Cp使用の確認ダイアログ.
    /// </summary>
    /// <param name="cancleAction"></param>
    /// <param name="useAction"></param>
    /// <param name="closeAction"></param>
    public static void OpenUseCpWinSimple(
        Action cancleAction = null, Action useAction = null, Action closeAction = null)
    {
        // The localized CP name fills both {0} and {1} of the template.
        string message = string.Format(Localization.Get("ITEM_USE_WIN_USE_CP_MESSAGE"), Localization.Get("CP"), Localization.Get("CP"));

        // The stamina line goes under the question, separated by a newline.
        message += "\n";
        message += string.Format(
            Localization.Get("ITEM_USE_WIN_STAMINA"),
            UserInfo.Inst.CurrentStamina, UserInfo.Inst.MaxStamina);

        // The NO label and cancleAction come before the OK label and useAction; because nothing is
        // returned, no MP info can be added to this dialog.
        CommonDialog.ShowYesNoDialog(
            null,
            message,
            Localization.Get("ITEM_USE_WIN_BUTTON_NO"),
            Localization.Get("ITEM_USE_WIN_BUTTON_OK"),
            cancleAction,
            useAction,
            closeAction);
    }

    /// <summary>
    /// MP情報のセット.
    /// </summary>
    /// <param name="now"></param>
    /// <param name="after"></param>
    public void SetMpInfo(int now, int after)
    {
        // Each MP element is null-checked, so a prefab without the MP rows still works. For
        // example, SetMpInfo(40, 1040) shows 40 as now and 1040 as after.
        if(this.rootMp != null)
        {
            this.rootMp.SetActive(true);
        }

        if (this.nowMp != null)
        {
            this.nowMp.gameObject.SetActive(true);
            this.nowMp.text = string.Format(Localization.Get("ITEM_USE_WIN_USE_MP_VALUE_NOW"), now);
        }

        if (this.afterMp != null)
        {
            this.afterMp.gameObject.SetActive(true);
            this.afterMp.text = string.Format(Localization.Get("ITEM_USE_WIN_USE_MP_VALUE_AFTER"), after);
        }
    }

    /// <summary>
    /// MP情報の初期化.
    /// </summary>
    private void InitMpLabel()
    {
        // Reverses SetMpInfo by hiding the root and both labels; the label text is left unchanged.
        if (this.rootMp != null)
        {
            this.rootMp.SetActive(false);
        }

        if (this.nowMp != null)
        {
            this.nowMp.gameObject.SetActive(false);
        }

        if (this.afterMp != null)
        {
            this.afterMp.gameObject.SetActive(false);
        }
    }
}
