/*
 * Drives MP recovery before a multiplayer mission until datamodel.CurrentMp reaches needNum or the
 * user backs out. Initialize stores the model, the target and the end callback, then CheckMp
 * either offers to buy CP, when there is no CP and no MP item, or opens
 * MissionSelectionUseRecovery in MP mode. Choosing an option opens a confirmation: confirming
 * calls MpRecovery, which asks the server through UserInfo.RecoverMp, and cancelling returns to
 * the chooser through MpRecoveryCancel. After each successful recovery the result dialog loops
 * back to CheckMp while MP is still below the target, and otherwise calls endFunction.
 */
using System;

/// <summary>
/// マルチのミッション選択画面のMP回復.
/// </summary>
public class MultiMpRecoverWin
{
    /// <summary>
    /// Provides CurrentMp and max_mp, and is refreshed from the server response after each
    /// recovery.
    /// </summary>
    private MultiDatamodel datamodel;

    /// <summary>
    /// The MP value that ends the loop; recovery repeats while CurrentMp is below it.
    /// </summary>
    private int needNum;

    /// <summary>
    /// Optional; called when the loop ends, whether by reaching the target or by backing out.
    /// </summary>
    private Action endFunction;

    /// <summary>
    /// 初期化.
    /// </summary>
    /// <param name="_datamodel"></param>
    /// <param name="_endFunction"></param>
    public void Initialize(MultiDatamodel _datamodel, int _needNum, Action _endFunction = null)
    {
        this.datamodel = _datamodel;

        this.needNum = _needNum;

        this.endFunction = _endFunction;

        // Starts the loop immediately, so Initialize may open a dialog.
        CheckMp();
    }

    /// <summary>
    /// MpのチェックしてMP回復ウインドウを開く.
    /// </summary>
    private void CheckMp()
    {
        //回復手段がない時
        if (UserInfo.Inst.Cp <= 0
            && UserInfo.Inst.PotMp <= 0
            && UserInfo.Inst.PotMp1000 <= 0
            )
        {
            // The buy offer is shown only when CP, PotMp and PotMp1000 are all zero or less.
            BuyCp(string.Format(Localization.Get("QUEST_SELECT_LACK_CP_BUY_REC_MESSAGE_MP"), Localization.Get("CP"), Localization.Get("CP")));
            return;
        }

        OpenMpRecover();
    }

    /// <summary>
    /// MP回復のウインドウを開く.
    /// </summary>
    private void OpenMpRecover()
    {
        // The chooser's close-button callback calls endFunction only if no option has been picked.
        bool click = false;

        MissionSelectionUseRecovery.OpenRecoveryMp(
             () =>
             {
                 // The CP confirmation's cancel returns to the chooser and its OK calls MpRecovery
                 // with consume type 0 and id 0.
                 click = true;
                 //cpの使用
                 ContinueSelectWin win = ContinueSelectWin.Open(
                     Localization.Get("ITEM_USE_WIN_USE_CP_TITLE"),
                     Localization.Get("ITEM_USE_WIN_USE_CP_MESSAGE_MP"),
                     Localization.Get("ITEM_USE_WIN_BUTTON_NO"),
                     Localization.Get("ITEM_USE_WIN_BUTTON_OK"),
                     ContinueSelectWin.ItemType.CP, UserInfo.Inst.Cp, 1,
                     () => { MpRecoveryCancel(); },
                     () => { MpRecovery(0, 0); },
                     null, null, false, false, null, true, SECommonDef.WINDOW_CLOSE, true);
                 //MPを設定
                 int now = datamodel.CurrentMp;
                 // CP shows a full refill on top of current MP: for example, now 40 and max_mp 300
                 // show 340.
                 int after = now + datamodel.max_mp;
                 win.SetMpInfo(now, after);
                 //バツボタン処理設定
                 win.SetCloseButtonDelegate((go) => { MpRecoveryCancel(); });
             },
             (itemID) =>
             {
                 click = true;
                 // Only ids 200 and 201 have counts; any other id shows 0.
                 int itemNum = 0;
                 if (itemID == 200)
                 {
                     itemNum = UserInfo.Inst.PotMp;
                 }
                 else if (itemID == 201)
                 {
                     itemNum = UserInfo.Inst.PotMp1000;
                 }

                 // Set by both the cancel and the use action, so the close action does not also
                 // call MpRecoveryCancel.
                 bool itemClick = false;

                 //そのアイテムを使うアイテム使用のウインドウ表示
                 ChooseItemUseItemWin win = ChooseItemUseItemWin.OpenUseItemWin(
                     itemID, itemNum,
                     () =>
                     {
                         itemClick = true;
                         MpRecoveryCancel();
                     },
                     () =>
                     {
                         itemClick = true;
                         // Consume type 1 tells RecoverMp to use the item with this id.
                         MpRecovery(1, itemID);
                     },
                     () =>
                     {
                         if (!itemClick)
                         {
                             MpRecoveryCancel();
                         }
                     });

                 if (win != null)
                 {
                     //MPを設定
                     int now = datamodel.CurrentMp;
                     int after = now + datamodel.max_mp;
                     // Item 201 adds a fixed 1000 instead of max_mp: now 40 shows 1040.
                     if (itemID == 201)
                     {
                         after = now + 1000;
                     }
                     win.SetMpInfo(now, after);
                 }
             },
             () =>
             {
                 // Closing the chooser without a pick ends the flow.
                 if (!click && this.endFunction != null)
                 {
                     this.endFunction();
                 }
             });
    }

    /// <summary>
    /// BP購入への誘導ウインドウを開く.
    /// </summary>
    private void BuyCp(string message)
    {
        // Set when the user goes to the purchase scene, so the dialog's close action does not also
        // call endFunction.
        bool purchaseCP = false;

        CommonDialog.ShowYesNoDialog(
            null,
            message,
            Localization.Get("QUEST_SELECT_LACK_CP_BUY_REC_BUTTON_NO"),
            Localization.Get("QUEST_SELECT_LACK_CP_BUY_REC_BUTTON_OK"),
            null,
            () =>
            {
                purchaseCP = true;

                // The yes/no dialog is closed before the purchase scene is opened.
                CommonDialog.ClosePeekDialog();

                PurchaseCpMain.CreateAdditiveScene(
                    (cp) =>
                    {
                        // If the purchase result is 0 or less the flow ends; otherwise the chooser
                        // reopens directly, without CheckMp.
                        if (cp <= 0)
                        {
                            if (this.endFunction != null)
                            {
                                this.endFunction();
                            }
                        }
                        else
                        {
                            OpenMpRecover();
                        }
                    });
            },
            () =>
            {
                if (!purchaseCP && this.endFunction != null)
                {
                    this.endFunction();
                }
            });
    }

    /// <summary>
    /// ダイアログを閉じてからMPの処理の呼び出し用.
    /// </summary>
    /// <param name="consume_type"></param>
    /// <param name="id"></param>
    private  void MpRecovery(int consume_type, int id)
    {
        // The confirmation dialog is closed before the server call.
        CommonDialog.ClosePeekDialog();
        UserInfo.Inst.RecoverMp(
            consume_type,
            id,
            (useSuccess, response) =>
            {
                if (useSuccess)
                {
                    GameUserRecoverMpResponse dataSS = response as GameUserRecoverMpResponse;
                    // Updates the cached MP, so the needNum check below sees the new value.
                    datamodel.UpdateCacheMp(dataSS);
                    if (MultiController.Inst != null) {
                        // MultiController.Inst is null-checked, so this also runs when no
                        // controller exists.
                        MultiController.Inst.StartTimeCount();
                    }
                    // Consume type 0 shows the CP success text with 1 as its argument; any other
                    // type shows the item success text.
                    CommonDialog.ShowOKDialog(
                        null,
                        consume_type == 0 ?
                        string.Format(Localization.Get("CP_USE_SUCCESS"), 1)
                        : Localization.Get("ITEM_USE_ITEM_SUCCESS"),
                        Localization.Get("ITEM_WIN_BUTTON"),
                        null,
                        () =>
                        {
                            // While MP is still below needNum the whole check repeats, possibly
                            // leading to another purchase offer.
                            if (datamodel.CurrentMp < this.needNum)
                            {
                                CheckMp();
                            }
                            else
                            {
                                if (this.endFunction != null)
                                {
                                    this.endFunction();
                                }
                            }
                        });
                }
            });
    }

    /// <summary>
    /// MP回復の選択のウインドウキャンセル時.
    /// </summary>
    private  void MpRecoveryCancel()
    {
        // Closes the top dialog and shows the chooser again, keeping the loop going.
        CommonDialog.ClosePeekDialog();
        OpenMpRecover();
    }
}
