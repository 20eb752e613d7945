/*
 * Runs the unit-sell flow inside an additive scene. StartUnitSell loads the scene and hands the
 * cards and end callback to Init, which opens a confirmation showing gold and ring totals from
 * GetSellCardAddNum and SS chip gains from CheckSSChipCountAtSell. OK sends a sell request: on
 * success user currency and card counts are updated and a result dialog opens, on failure the
 * confirmation reopens. Each dialog path ends in Exit, which reports an END_VAL and removes the
 * scene. A touch-reject panel is kept one depth below the confirmation, and teardown aborts the
 * connection and clears the UI group.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// ユニットセル画面をセットアップするクラス.
/// </summary>
public class SellUnitMain : SingletonBase<SellUnitMain>
{
    /// <summary>
    /// グループ名.
    /// </summary>
    public static readonly string GroupName = "sell_unit_main";

    #region Public型

    /// <summary>
    /// 終了判定.
    /// </summary>
    public enum END_VAL
    {
        /// <summary>
        /// 何もなし.
        /// </summary>
        END_SELL_SUCCESS,

        /// <summary>
        /// SSチップ消化店へ移動.
        /// </summary>
        END_CHANGE_SS_CHIP_TRADER,

        /// <summary>
        /// Sent when the confirmation closes without OK being pressed.
        /// </summary>
        END_OTHER,
    }

    #endregion //Public型

    /// <summary>
    /// 終了判定を飛ばす関数.
    /// </summary>
    private System.Action<END_VAL> EndFunction;

    /// <summary>
    /// 選択したカード情報.
    /// </summary>
    private SSvCard[] listSellUnitCard;

    /// <summary>
    /// server通信用.
    /// </summary>
    private ConnectBase connecter = new ConnectBase();

    /// <summary>
    /// SS chips reported by the server in the sell response; decides which result dialog appears.
    /// </summary>
    private int getInfoSSChip;

    /// <summary>
    /// Created in OnSingletonAwake and re-depthed under each confirmation dialog.
    /// </summary>
    private UIPanel touchRejectPanel;

    protected override void OnSingletonAwake()
    {
        base.OnSingletonAwake();

        StaticManager.Push(this.gameObject);
        // The reject panel is created inside the GroupName group, the same group passed to
        // ClearGroup on destroy.
        UIManager.BeginGroup(GroupName);

        this.touchRejectPanel = UIManager.Instantiate(PanelType.Main, ResourceLoader.Load("Assets/Resources/Prefabs/Common/panel_touch_reject.prefab")).GetComponent<UIPanel>();

        UIManager.EndGroup();
    }

    /// <summary>
    /// 廃棄処理.
    /// </summary>
    protected override void OnSingletonDestroy()
    {
        // 生成物削除
        this.connecter.Abort();
        // Coroutines stop and the object pushed in OnSingletonAwake is popped before the UI group
        // is cleared.
        this.StopAllCoroutines();
        StaticManager.Pop(this.gameObject);
        UIManager.ClearGroup(GroupName);

        base.OnSingletonDestroy();
    }

    #region Private関数
    /// <summary>
    /// SSチップへの変換数の計算.
    /// 倍以上の既所持カード処理判定.
    /// </summary>
    public static Tuple<int, long[]> CheckSSChipCountAtSell(SSvCard[] sellUnits)
    {
        // A unit card with ss > 0 adds its ss when an owned card of the same bid with limit >= 4
        // exists and is not this card; failing that, the same test runs over its sell group.
        // Example: selling A1 and A2 of one bid with ss 3, where only A1 is full-limit: A1 maps to
        // itself and is skipped, A2 adds 3 and is framed. Each card counts at most once.
        int getSSChip = 0;
        var frameUnits = new System.Collections.Generic.List<long>();

        if (UserInfo.Inst.CardList == null)
        {
            // With no card list the frame array is null rather than empty.
            return new Tuple<int, long[]>(0, null);
        }

        if (UserInfo.Inst.CardList != null && sellUnits != null)
        {
            System.Collections.Generic.Dictionary<int, long> sortedCard = CreateBaseFullLimitUnit(sellUnits);
            System.Collections.Generic.Dictionary<int, long> sortedCard_SellGroup = CreateBaseFullLimitUnit_SellGroup(sellUnits);

            for (var i = 0; i < sellUnits.Length; i++)
            {
                var card = sellUnits[i];

                if (card.type == GameDef.CARD_TYPE_UNIT)
                {
                    var unit = DataContext.GetUnitBaseData(card.bid);

                    bool isSetFrame = false;
                    // A stored id of 0 means no full-limit copy was found, so it never counts.
                    if ((unit.ss > 0) && sortedCard.ContainsKey(card.bid) && (sortedCard[card.bid] > 0) && sortedCard[card.bid] != card.uniq_id)
                    {
                        // SS数値にカウントするならカウント
                        // 枠点滅もさせる
                        getSSChip += unit.ss;
                        frameUnits.Add(card.uniq_id);
                        isSetFrame = true;
                    }

                    // Indexing is safe because every unit card with sell_group_id > 0 in sellUnits
                    // got a key in that dictionary; isSetFrame stops a double count.
                    if (!isSetFrame && unit.ss > 0 && unit.sell_group_id > 0 && sortedCard_SellGroup[unit.sell_group_id] > 0 && sortedCard_SellGroup[unit.sell_group_id] != card.uniq_id)
                    {
                        // SS数値にカウントするならカウント
                        // 枠点滅もさせる
                        getSSChip += unit.ss;
                        frameUnits.Add(card.uniq_id);
                    }
                }
            }
        }

        // Item1 is the chip total and Item2 the framed uniq_ids in sell-list order.
        return new Tuple<int, long[]>(getSSChip, frameUnits.ToArray());
    }

    #endregion//Private関数

    /// <summary>
    /// Webのロードからdraw処理を補い切って初めて終了する.
    /// </summary>
    public static void StartUnitSell(SSvCard[] sellUnits, System.Action<END_VAL> endFunc)
    {
        // ロード中に画面がロックされるので、ここでシーン変更。
        GameObject gameObj = SceneManager.LoadAdditiveWithAttachCurrentScene(SceneManager.SceneList.AdditiveUnitSell);

        // The loaded scene's root object must carry SellUnitMain.
        SellUnitMain sellUnitMain = gameObj.GetComponent<SellUnitMain>();

        // 初期化処理
        sellUnitMain.Init(sellUnits, endFunc);
    }

    /// <summary>
    /// 呼び出し元へ終了を伝える.
    /// </summary>
    private void SendMessageBack()
    {
    }

    #region 倍以上の既所持カード処理判定

    /// <summary>
    /// フルリミの既所持部分を計算する
    /// </summary>
    /// <param name="sellUnits"></param>
    /// <returns></returns>
    private static System.Collections.Generic.Dictionary<int, long> CreateBaseFullLimitUnit(SSvCard[] sellUnits)
    {
        //既所持のフルリミを抜き出す
        System.Collections.Generic.Dictionary<int/*bid*/, long/*uniq_id*/> sortedCard = new System.Collections.Generic.Dictionary<int, long>();
        // One entry per distinct unit bid in sellUnits: an owned full-limit (limit >= 4) card of
        // that bid, preferring one not being sold, else the first found, else 0.
        for (int i = 0; i < sellUnits.Length; i++)
        {
            var sellUnit = sellUnits[i];
            if (sellUnit.type != GameDef.CARD_TYPE_UNIT)
            {
                continue;
            }

            var unitBase = DataContext.GetUnitBaseData(sellUnit.bid);

            if (!sortedCard.ContainsKey(sellUnit.bid))
            {
                // Searches the whole owned list, so cards in the sell list are candidates too.
                List<SSvCard> unit = UserInfo.Inst.CardList.FindAll(delegate (SSvCard a)
                {
                    return (a.bid == sellUnit.bid) && (a.limit >= 4);
                });

                long uid = 0L;
                if (unit != null)
                {
                    if (unit.Count == 1)
                    {
                        //キャラクターが1体
                        uid = unit[0].uniq_id;
                    }
                    else if (unit.Count > 1)
                    {
                        //同じキャラクターが2枚以上ある

                        //売却カードの中にないユニットを優先的に枠点滅させる。
                        var getUid = unit.Find(a => !System.Array.Exists(sellUnits, b => b.uniq_id == a.uniq_id));
                        // A non-null result is a full-limit copy kept after the sale.
                        if (getUid != null)
                        {
                            uid = getUid.uniq_id;
                        }
                        else
                        {
                            //全部売る対象にあるならば、先頭のやつをとりあえず持っておく
                            uid = unit[0].uniq_id;
                        }
                    }
                }

                // Added even when uid stays 0, so each bid is looked up only once.
                sortedCard.Add(sellUnit.bid, uid);
            }
        }

        return sortedCard;
    }

    /// <summary>
    /// セルグループのフルリミを抜き出す
    /// </summary>
    /// <param name="sellUnits"></param>
    /// <returns></returns>
    private static System.Collections.Generic.Dictionary<int, long> CreateBaseFullLimitUnit_SellGroup(SSvCard[] sellUnits)
    {
        //セルグループのフルリミを抜き出す
        System.Collections.Generic.Dictionary<int/*bid*/, long/*uniq_id*/> sortedCard = new System.Collections.Generic.Dictionary<int, long>();
        for (int i = 0; i < sellUnits.Length; i++)
        {
            var sellUnit = sellUnits[i];
            if (sellUnit.type != GameDef.CARD_TYPE_UNIT)
            {
                continue;
            }

            var unitBase = DataContext.GetUnitBaseData(sellUnit.bid);
            // Units with no sell group are skipped, matching the > 0 check in
            // CheckSSChipCountAtSell.
            if (unitBase.sell_group_id <= 0)
            {
                continue;
            }

            if (!sortedCard.ContainsKey(unitBase.sell_group_id))
            {
                List<SSvCard> unit = UserInfo.Inst.CardList.FindAll(delegate (SSvCard a)
                {
                    // Non-unit cards are filtered out before their unit base data is looked up.
                    if (a.type != GameDef.CARD_TYPE_UNIT)
                    {
                        return false;
                    }

                    var cardBase = DataContext.GetUnitBaseData(a.bid);
                    // Any unit sharing the sell group qualifies, whatever its bid, as long as
                    // limit >= 4.
                    return (cardBase.sell_group_id == unitBase.sell_group_id) && (a.limit >= 4);
                });

                long uid = 0L;
                if (unit != null)
                {
                    if (unit.Count == 1)
                    {
                        //キャラクターが1体
                        uid = unit[0].uniq_id;
                    }
                    else if (unit.Count > 1)
                    {
                        //同じキャラクターが2枚以上ある

                        //売却カードの中にないユニットを優先的に枠点滅させる。
                        var getUid = unit.Find(a => !System.Array.Exists(sellUnits, b => b.uniq_id == a.uniq_id));
                        if (getUid != null)
                        {
                            uid = getUid.uniq_id;
                        }
                        else
                        {
                            //全部売る対象にあるならば、先頭のやつをとりあえず持っておく
                            uid = unit[0].uniq_id;
                        }
                    }
                }

                // Keyed by sell group id rather than by bid, with the same preference order as the
                // bid version.
                sortedCard.Add(unitBase.sell_group_id, uid);
            }
        }

        return sortedCard;
    }

    #endregion //倍以上の既所持カード処理判定

    /// <summary>
    /// 売却画面を作る.
    /// </summary>
    private void Init(SSvCard[] sellItems, System.Action<END_VAL> endFunc)
    {
        this.listSellUnitCard = sellItems;
        this.EndFunction = endFunc;

        // Card list and callback must be stored first because the window and its callbacks read
        // them.
        this.OpenSellWindow();
    }

    private void OpenSellWindow()
    {
        var tupleSSChip = CheckSSChipCountAtSell(this.listSellUnitCard);
        // Returns ring as Item1 and gold as Item2; the call below passes gold first, then ring.
        var tupleSS = this.GetSellCardAddNum(new List<SSvCard>(this.listSellUnitCard));

        // Shared by the closures: the close callback exits with END_OTHER only if OK was not
        // pressed, leaving an OK close to the sell request.
        bool isPressOK = false;

        // A positive predicted chip count switches to the full-limit title.
        var titleStr = tupleSSChip.Item1 > 0 ? Localization.Get("FULL_LIMIT_SELL_GASHA_MESSAGE")
                                              : Localization.Get("SELL_CONFIRMATION_TITLE_GASHA");

        // キャンセルボタンには１回以上の押下制限がかからないのでここでSE処理.
        SeManager.PlaySE(SECommonDef.WINDOW_OPEN);

        var confirmDlg = SellConfirmation.OpenSellCardWin(titleStr,
            this.listSellUnitCard,
            tupleSS.Item2,
            tupleSS.Item1,
            tupleSSChip.Item1,
            tupleSSChip.Item2,
            null,
            () =>
            {
                if (!isPressOK)
                {
                    this.Exit(END_VAL.END_OTHER);
                }
            },

            () =>
            {
                SeManager.PlaySE(SECommonDef.WINDOW_CLOSE);
            },

            () =>
            {
                // Set so that the close callback does not exit the flow while the request is
                // running.
                isPressOK = true;
                this.SellCards();
            },
            null,
            Localization.Get("SELL_CONFIRMATION_OK"),
            Localization.Get("SELL_CONFIRMATION_NO"),
            DialogBase.Option.None,
            true);

        // Example: a dialog at depth 50 puts the reject panel at 49, just beneath it.
        this.touchRejectPanel.depth = confirmDlg.GetComponent<UIPanel>().depth - 1;
    }

    private void SellCards()
    {
        // Every card in the list is sent, whatever its type.
        var cardUniqIds = System.Array.ConvertAll(this.listSellUnitCard, a => a.uniq_id);
        this.connecter.Request(
            GameSellCardRequest.Create(cardUniqIds),
            (success, response) =>
            {
                if (success)
                {
                    var newresponse = response as GameSellCardResponse;
                    if (newresponse != null)
                    {
                        this.getInfoSSChip = newresponse.get_ss;
                        // Gold is replaced by the server's total, while ring and SS chips are
                        // added as gains.
                        UserInfo.Inst.Gold = newresponse.after_gold;
                        UserInfo.Inst.SChip += newresponse.get_ring;
                        UserInfo.Inst.SSChip += newresponse.get_ss;

                        //売却したカードを情報から削除
                        foreach (var uid in cardUniqIds)
                        {
                            // RemoveAll returns how many matched, so each type's counter drops
                            // only by cards of that type.
                            UserInfo.Inst.UnitCardNum -= UserInfo.Inst.CardList.RemoveAll(t => t.uniq_id == uid && t.type == GameDef.CARD_TYPE_UNIT);
                            UserInfo.Inst.ReinforceCardNum -= UserInfo.Inst.CardList.RemoveAll(t => t.uniq_id == uid && t.type == GameDef.CARD_TYPE_REINFORCE);
                        }
                    }

                    this.OpenResultWindow();
                }
                else
                {
                    // A failed request reopens the confirmation with freshly computed values and a
                    // new isPressOK flag.
                    this.OpenSellWindow();
                }
            },
            true);
    }

    private void OpenResultWindow()
    {
        var okButtonTitle = Localization.Get("FULL_LIMIT_SELL_RESULT_BUTTON_OK");
        CommonDialog dlg = null;

        // Uses the server's chip count, not the local estimate shown before selling.
        if (getInfoSSChip > 0)
        {
            bool isPressLeft = false;
            dlg = CommonDialog.ShowYesNo(Localization.Get("FULL_LIMIT_SELL_RESULT_TITLE"),
                Localization.Get("FULL_LIMIT_SELL_RESULT_MESSAGE"),
                ButtonColor.Green,
                Localization.Get("FULL_LIMIT_SELL_RESULT_BUTTON_SS_TRADER"),
                () =>
                {
                    // The left button only sets the flag and closes; the close callback chooses
                    // the END_VAL.
                    isPressLeft = true;
                    dlg.Close(false);
                },
                ButtonColor.Green,
                okButtonTitle,
                () =>
                {
                    dlg.Close(false);
                },
                () =>
                {
                    // Closing by any route other than the trader button ends with
                    // END_SELL_SUCCESS.
                    if (!isPressLeft)
                    {
                        this.Exit(END_VAL.END_SELL_SUCCESS);
                    
                    }
                    else{
                        this.Exit(END_VAL.END_CHANGE_SS_CHIP_TRADER);
                    }
                },
                new CommonDialogSE(){left=SECommonDef.BUTTON_OK,right=SECommonDef.BUTTON_OK,open=SECommonDef.WINDOW_OPEN,close=SECommonDef.WINDOW_CLOSE}
            ).GetComponent<CommonDialog>();
        }
        else
        {
            dlg = CommonDialog.ShowOKDialog(
                Localization.Get("FULL_LIMIT_SELL_RESULT_TITLE"),
                Localization.Get("FULL_LIMIT_SELL_RESULT_MESSAGE"),
                okButtonTitle,
                () =>
                {
                    dlg.Close(false);
                },
                () =>
                {
                    // Without chips there is only one outcome.
                    this.Exit(END_VAL.END_SELL_SUCCESS);
                },
                new CommonDialogSE(){center=SECommonDef.BUTTON_OK,open=SECommonDef.WINDOW_OPEN,close=SECommonDef.WINDOW_CLOSE}
            ).GetComponent<CommonDialog>();
        }
    }

    /// <summary>
    /// The callback runs before the scene is removed.
    /// </summary>
    private void Exit(END_VAL val)
    {
        if (this.EndFunction != null)
        {
            this.EndFunction(val);
        }
        SceneManager.RemoveScene(SceneManager.SceneList.AdditiveUnitSell);
    }

    /// <summary>
    /// Unit and captain gold scales as gold × (lv + 9), e.g. gold 10 at lv 1 gives 100; support and
    /// reinforce cards add flat gold; ring is always a flat sum. Other card types add nothing.
    /// </summary>
    private Tuple<int/* rignum*/, int/*goldnum*/> GetSellCardAddNum(List<SSvCard> cardList)
    {
        int gold = 0;
        int ring = 0;

        foreach (var card in cardList)
        {
            if (card.type == GameDef.CARD_TYPE_UNIT)
            {
                var unit = DataContext.GetUnitBaseData(card.bid);
                gold += unit.gold * (card.lv + 9);
                ring += unit.ring;
            }
            else if (card.type == GameDef.CARD_TYPE_CAPTAIN)
            {
                var character = DataContext.GetCaptainBaseData(card.bid);
                gold += character.gold * (card.lv + 9);
                ring += character.ring;
            }
            else if (card.type == GameDef.CARD_TYPE_SUPPORT)
            {
                var support = DataContext.GetSupportBaseData(card.bid);
                gold += support.gold;
                ring += support.ring;
            }
            else if (card.type == GameDef.CARD_TYPE_REINFORCE)
            {
                var reinforce = DataContext.GetReinforceCardBaseData(card.bid);
                gold += reinforce.gold;
                ring += reinforce.ring;
            }
        }
        // 端数はカット
        ring = Mathf.RoundToInt(ring);

        // Ring comes first and gold second, matching how OpenSellWindow reads the tuple.
        return new Tuple<int, int>(ring, gold);
    }
}
