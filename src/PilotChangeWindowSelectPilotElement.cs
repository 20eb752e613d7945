/*
 * Runs the pilot chip selection window for one unit. Open creates a single instance and asks the
 * server whether a shop button applies. It then refreshes the pilot chip list and, if empty, the
 * card list before Init runs. Init gathers owned chips usable by the unit's bid, sorts and filters
 * them, and feeds them to a scroll panel in rows. Picking the equipped chip offers to unequip it,
 * while picking another chip confirms, equips it and plays a change animation. Every close passes
 * the equipped chip and the uid of the unit the chip was taken from to closeAction, refreshes card
 * detail and clears Instance.
 */
using UnityEngine;
using Network;

using System;
using System.Collections.Generic;
using System.Linq;


public class PilotChangeWindowSelectPilotElement : MonoBehaviour
{
    public const string Group = "card_select_pilot_chip_list_win";
    private const string WinPrefabPath = "Assets/Design/MenuUI/Card/Prefab/PilotChange/panel_window_select_pilot_element.prefab";
    /// <summary>
    /// Key under which UnitSortWin saves and loads this window's sort settings.
    /// </summary>
    private const string SELECT_PILOT_CHIP_SORT_KEY = "select_pilot_chip_sort_key";

    [SerializeField]
    GameObject pilotChipPrefab = null;
    [SerializeField]
    WindowBase winBase = null;
    [SerializeField]
    UILabel sortText = null;
    [SerializeField]
    Transform currentPilotChipLocator;
    [SerializeField]
    NGUIScrollPanel panel;
    [SerializeField]
    UILabel unequipText = null;
    [SerializeField]
    UILabel warningText = null;

    public System.Action changePilotChipAction = null;
    /// <summary>
    /// Called on every close with equippingPilotChip, which after an unequip is an empty new chip,
    /// and uid_unit_been_robbed, which is 0 unless an equip took a chip from another unit.
    /// </summary>
    public System.Action<SSvInventoryPilotChip, long> closeAction = null;

    public UIEventListener sortBtn = null;

    List<SSvInventoryPilotChip> pilotChipListFiltered = null;

    private SSvUnit unitData = null;

    /// <summary>
    /// equippingPilotChip is the chip treated as equipped on this unit when building rows and
    /// comparing by u_id. pilotChipToSet starts as the chip passed to Open and is replaced by its
    /// entry in the refreshed list.
    /// </summary>
    SSvInventoryPilotChip equippingPilotChip = null;
    SSvInventoryPilotChip pilotChipToSet = null;
    /// <summary>
    /// Reset to 0 in Init. Set just before an equip request to the uid of the unit that held the
    /// chosen chip.
    /// </summary>
    long uid_unit_been_robbed = 0;
    private System.Action<long> m_reload_action = null;

    PilotChangeConnector connecter = new PilotChangeConnector ();
    /// <summary>
    /// Non-null from Open until a ClosedDelegate runs. While it is set, Open does nothing.
    /// </summary>
    private static PilotChangeWindowSelectPilotElement Instance = null;

    // personalize 案件
    // SP専用パイロットチップ
    [SerializeField] private UIEventListener m_btnPilot = null;
    [SerializeField] private NGUIWidgetSwitch m_btnPilotSwitch = null;     // ショップへ遷移出来ない時はオフにしたい。
    [SerializeField] private UILabel m_labelPilot = null;
    private bool m_isPilotChipExist = false;            // 遷移先にパイロットチップが存在するかどうか
    private int	 m_tgtTitleId     = 0;                  // ショップへ遷移する時のタイトルID


    /// <summary>
    /// 遷移先！
    /// </summary>
    private System.Action<CommonTrader.TraderType, int> m_onClickPilotBtn = null;
    /// <summary>
    /// Loaded from the saved key in Init, and replaced whenever the sort window returns a choice.
    /// </summary>
    private List<SortAndFilterDef.UnitSortType> currentSortType = new List<SortAndFilterDef.UnitSortType>();

    /// <summary>
    /// Static and rebuilt in Init from the unit's bid. The filter and sort always start from this
    /// list.
    /// </summary>
    static List<SSvInventoryPilotChip> pilotChipListWhole = null;

    public static void Open(SSvUnit unit_data,
                            SSvInventoryPilotChip org_pchip,
                            System.Action<SSvInventoryPilotChip, long> closeAction = null,
                            System.Action<long> reload_action = null,
                            System.Action<CommonTrader.TraderType, int> onClickPilotBtn_ = null)
    {
        // Refuses to open while a user connection is in progress or a window already exists.
        if (UserInfo.Inst.IsConnecting == true) { return; }

        if (Instance != null) { return; }

        Instance = UIManager.InstantiatePanel (WinPrefabPath, Group).GetComponent<PilotChangeWindowSelectPilotElement> ();
        Instance.winBase.Open (SECommonDef.WINDOW_OPEN, true);
        Instance.unitData = unit_data;
        Instance.pilotChipToSet = org_pchip;
        Instance.closeAction = closeAction;
        Instance.m_reload_action = reload_action;
        Instance.m_onClickPilotBtn = onClickPilotBtn_;

        // Init is not called here. It runs only after the check response and the list refreshes.
        Instance.connecter.RequestGamePilotChipChangeCheck(unit_data.bid, Instance.OnFinishedRequestGamePilotChipChangeCheck);
    }

    // check レスポンスが返ってきた
    private void OnFinishedRequestGamePilotChipChangeCheck(bool isSuccess_)
    {
        if( isSuccess_ )
        {
            // A positive is_pc_btn enables the shop button. title_id is kept for the shop
            // transition.
            m_isPilotChipExist = ( 0 < connecter.m_resGamePilotChipChangeCheck.is_pc_btn );
            m_tgtTitleId = connecter.m_resGamePilotChipChangeCheck.title_id;

            // 同じゲームクライアント利用する、呼ぶ方の処理と変えています。
            UserInfo.Inst.UpdatePilotChipList( (bool success) =>
            {
                // Init follows the pilot chip refresh without looking at its success flag. The
                // card list is fetched only when missing or empty.
                UpdateUserCardListIfNotExist(() =>
                {
                    Instance.Init();
                });
            });
        }
        else
        {
            // On a failed check the window closes and Instance is cleared, so Open can be tried
            // again.
            winBase.ClosedDelegate = selfwinBase => { UIManager.ClearGroup(Group); Instance = null; };
            winBase.Close(SECommonDef.NONE, true);
        }
    }

    private static void UpdateUserCardListIfNotExist(System.Action on_finish)
    {
        // Rows and selections look up cards in CardList, so it is filled before Init.
        if(UserInfo.Inst.CardList == null || UserInfo.Inst.CardList.Count == 0)
        {
            UserInfo.Inst.UpdateCardList(success =>
            {
                on_finish();
            });
        }
        else
        {
            on_finish();
        }
    }

    void OnDestroy ()
    {
        // Aborts an in-flight request so its callback does not run against a destroyed window.
        if (connecter != null && connecter.IsConnecting == true) {

            connecter.Abort ();
        }
    }

    void Init()
    {
        uid_unit_been_robbed = 0;
        // pilotChipToSet may be null. The filter and SetContainerData check equippingPilotChip for
        // null before reading its u_id.
        equippingPilotChip = pilotChipToSet;
        // GET_HIGH is used only when nothing is saved under the key.
        currentSortType = LoadPilotChipSortInfo(SELECT_PILOT_CHIP_SORT_KEY, SortAndFilterDef.UnitSortType.GET_HIGH);

        sortBtn.onClick = (GameObject self) =>
        {
            // DispInfo.DispMode.POSSESSION_LIST で固有の表示に切り替える。
            UnitSortWin.Open(DispInfo.DispMode.POSSESSION_LIST, DispInfo.ShowTarget.PILOT, currentSortType, setList => {

                // The chosen sort is kept and then saved again inside LoadPilotChipList.
                currentSortType = setList;
                LoadPilotChipList(setList);
            }); };

        // This delegate runs on every close after Init, including the closes after an unequip or
        // after the change animation.
        winBase.ClosedDelegate = selfwinBase => { 

            if (closeAction != null)
                closeAction(equippingPilotChip, uid_unit_been_robbed);

            // ユニットの状態を最新に更新します。
            if (CardDetailManager.Instance != null)
                CardDetailManager.Instance.ReconnectUnitData(unitData.uid);

            UIManager.ClearGroup(Group);
            Instance = null;
        };

        pilotChipListWhole = new List<SSvInventoryPilotChip>();
        pilotChipListWhole = GetUnitPilotChipList(unitData.bid);

        // With no compatible chips only the warning is set, and the panel is never loaded.
        if (pilotChipListWhole.Count > 0)
        {
            SetCurrentPilotChip();
            LoadPilotChipList(currentSortType);
        }
        else
        {
            // パイロットチップに紐づくユニットが存在しない、パイロットチップを全て解除後だとか

            if (warningText != null)
            {
                warningText.text = Localization.Get("PILOT_CHANGE_DIALOG_PILOT_CHIP_NOT_EXIST");
            }
        }

        // personalize 案件
        // SP専用パイロットチップ
        m_btnPilot.onClick = OnClickBtnPilot;
        // The shop button is switched off when the check found no chip to buy, and the label text
        // changes to match.
        m_btnPilotSwitch.SetActive(m_isPilotChipExist , false);
        m_labelPilot.text = (m_isPilotChipExist) ? Localization.Get("PILOT_CHANGE_DIALOG_MSG_SHOP_EXIST_PARTS")
                                                 : Localization.Get("PILOT_CHANGE_DIALOG_MSG_SHOP_NOT_EXIST_PARTS");
    }

    // personalize 案件
    // SP専用パイロットチップ ショップへ遷移ボタンを押した
    private void OnClickBtnPilot(GameObject go_)
    {
        // With no delegate it returns to the ChipTrader scene with the PilotParts trader type and
        // the title id from the check. Otherwise both values go to the delegate.
        if(m_onClickPilotBtn == null)
        {
            // デフォルト：ショップへ
            SceneManager.ReturnToScene
            (
                SceneManager.SceneList.ChipTrader, SceneManager.Type.Object, true, 0.3f, true, true, false, true
                ,new KeyValuePair<string, object>("trader_type", CommonTrader.TraderType.PilotParts)
                ,new KeyValuePair<string, object>("title_id"   , m_tgtTitleId)
            );
        }
        else
        {
            // 指定先へ
            m_onClickPilotBtn(CommonTrader.TraderType.PilotParts, m_tgtTitleId);
        }
    }

    /// <summary>
    /// Swaps pilotChipToSet for the entry with the same u_id in the refreshed list. The unequip
    /// text shows only when a chip with a positive u_id was passed in.
    /// </summary>
    void SetCurrentPilotChip()
    {
        // ユニットへの登録を解除
        unequipText.gameObject.SetActive(false);
        // ユニットへの登録を解除　文言の表示を変更するだけだけど
        if (pilotChipToSet != null && 0 < pilotChipToSet.u_id)
        {
            if (UserInfo.Inst.PilotChipList != null)
            {
                foreach (var p in UserInfo.Inst.PilotChipList)
                {
                    if (p.u_id == pilotChipToSet.u_id)
                    {
                        pilotChipToSet = p;
                        break;
                    }
                }
            }

            unequipText.gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// 第1引数のリストをソートして可視されるリストを作成する。
    /// </summary>
    /// <param name="sortType">Sort type.</param>
    void LoadPilotChipList(List<SortAndFilterDef.UnitSortType> sortType)
    {
        // Saved on every load, including the first one from Init.
        SavePilotChipSortInfo(SELECT_PILOT_CHIP_SORT_KEY, sortType);

        // 1: ヘッダーのテキスト ***順
        sortText.text = SortAndFilterDef.SortAndFilterContext.GetUnitSortName(sortType);

        pilotChipListFiltered = GetFilterAndSortList(sortType);

        // 2: リスト
        if (pilotChipListFiltered != null)
        {
            // Fills one row per call: slot i of row next shows list entry next * ContainerNum + i.
            // With ContainerNum 3, row 2 and 7 entries, idx 6 is shown and idx 7 breaks the loop.
            // The second loop then hides slots 1 and 2.
            panel.ReplaceDelegate = (int prev, int next, GameObject go) =>
            {
                var pilotChipSetContainerView = go.GetComponent<PilotChipSetContainerView>();
                int i = 0;
                for (; i < pilotChipSetContainerView.ContainerNum; ++i)
                {
                    int idx = next * pilotChipSetContainerView.ContainerNum + i;
                    if (pilotChipListFiltered.Count <= idx)
                        break;

                    PilotChipContainerView pilotChipInstView = pilotChipSetContainerView.GetPilotChipContainerView (i);

                    if (pilotChipInstView != null)
                    {
                        SSvInventoryPilotChip pilotChipData = pilotChipListFiltered [idx];
                        SetContainerData (pilotChipInstView, pilotChipData);
                    }
                } // for end

                for (; i < pilotChipSetContainerView.ContainerNum; ++i) {
                    PilotChipContainerView pilotChipInstView = pilotChipSetContainerView.GetPilotChipContainerView (i);
                    if (pilotChipInstView != null) {
                        pilotChipInstView.gameObject.SetActive (false);
                    }
                }
            };
            // 親コンポーネントである UISrollView の reposition イベント発火
            panel.ClearItem ();

            // Rows are counted three per entry row, rounding up: 7 chips give 7 / 3 = 2, plus 1
            // for the remainder, so 3 rows.
            int c = pilotChipListFiltered.Count / 3;
            if ((pilotChipListFiltered.Count % 3) != 0) {
                c++;
            }

            if (c == 0 && 0 < pilotChipListFiltered.Count) {
                c = 1;
            }

            // Restarts the scroll panel with c rows from the top. ReplaceDelegate then fills each
            // row.
            panel.StartLoad (c, 0);
        }
    }

    void SetContainerData(PilotChipContainerView pilotChipView, SSvInventoryPilotChip pilotChipData)
    {
        // The status decides the click behaviour. EQUIPMENT means equipped here, EQUIPMENT_OTHER
        // means unit_bid is positive but the u_id differs, and NONE means unit_bid is not
        // positive.
        PilotChipContainerView.PilotChipIconStatus status = PilotChipContainerView.PilotChipIconStatus.NONE;
        SSvCard equipping_card = null;

        if (0 < pilotChipData.unit_bid)
        {
            if (equippingPilotChip != null && equippingPilotChip.u_id == pilotChipData.u_id)
            {
                status = PilotChipContainerView.PilotChipIconStatus.EQUIPMENT;
                // unitData と同じだから、比較するメリットを考えると、ForceConvertToCard する。
                equipping_card = DataContext.ForceConvertToCard(unitData);
            }
            else
            {
                status = PilotChipContainerView.PilotChipIconStatus.EQUIPMENT_OTHER;

                if (0 < pilotChipData.unit_uid)
                {
                    // Finds the card holding the chip. This is null when unit_uid is not positive
                    // or no card matches.
                    equipping_card = UserInfo.Inst.CardList.Find(t => t.uniq_id == pilotChipData.unit_uid);
                }
            }
        }
        else
        {
            status = PilotChipContainerView.PilotChipIconStatus.NONE;
        }

        pilotChipView.SetData(pilotChipData, equipping_card, false, status, false, false, false, true, m_reload_action);
        pilotChipView.GrayOut  = false;

        // Clicking the equipped chip asks to unequip it: the confirmation gets 0 and -1 as the new
        // chip, and the request is sent with flag 0.
        if (status == PilotChipContainerView.PilotChipIconStatus.EQUIPMENT)
        {
            pilotChipView.selectAction = (PilotChipContainerView sPilotChipView, long uid) =>
            {
                SeManager.PlaySE(SECommonDef.SELECT, false);

                PilotChangeConfirmWindow.CreateConfirmWindow(unitData.p_chip_bid, unitData.p_chip_uid, 0, -1, null,
                    () =>
                    {
                        // connecter はこのクラスがインスタンス生成していることに注意

                        connecter.RequestGameUnitSetPilotChipExec(unitData.uid, uid, 0, success =>
                        {
                            if (success)
                            {
                                // The equipped chip becomes an empty chip, so closeAction reports
                                // that nothing is equipped.
                                equippingPilotChip = new SSvInventoryPilotChip();
                                winBase.Close(SECommonDef.NONE, false);

                                // チップ解除終了のアナウンスポップアップ画面を出す
                                CommonDialog.ShowOKDialog(Localization.Get("PILOT_CHANGE_FINISH_WINDOW_TITLE"),
                                                          Localization.Get("PILOT_CHANGE_FINISH_WINDOW_INFO_UNEQUIP_FINISHED"),
                                                          Localization.Get("PILOT_CHANGE_FINISH_WINDOW_BTN_OK"),
                                                          null,
                                                          () => { CommonDialog.ClosePeekDialog(); });

                                SeManager.PlaySE(SECommonDef.SWIPE);
                            }
                        });
                });
            };
        }
        else
        {
            pilotChipView.selectAction = (PilotChipContainerView self, long uid) =>
            {
                SeManager.PlaySE(SECommonDef.SELECT, false);

                // 母艦設備のパイロットチップ
                if (0 != self.PilotChipData.personalize_id && self.PilotChipData.personalize_id != unitData.bid)
                {
                    CommonDialog.ShowOKDialog(Localization.Get("PILOT_CHANGE_DIALOG_PERSONALIZE_ERROR_CAPTION"),  // タイトル
                                              Localization.Get("PILOT_CHANGE_DIALOG_PERSONALIZE_ERROR_MESSAGE"),  // メッセージ
                                              Localization.Get("PILOT_CHANGE_DIALOG_PERSONALIZE_ERROR_BUTTON"));  // ボタン告知
                }
                else
                {
                    // The confirmation gets the current chip ids, the chosen chip ids and the card
                    // now holding the chosen chip, if any.
                    PilotChangeConfirmWindow.CreateConfirmWindow
                    (
                        unitData.p_chip_bid,
                        unitData.p_chip_uid,
                        self.GetPilotChipBaseID,
                        self.GetPilotChipUniqID,
                        UserInfo.Inst.CardList.Find(t => t.uniq_id == self.GetUnitUniqID),
                        () =>
                        {
                            ExecPilotChipChange(self);
                        }
                    );
                }
            };
        }
    }

    void ExecPilotChipChange(PilotChipContainerView self)
    {
        if (self != null) {
            // Input is blocked until the response arrives and is restored whether or not the
            // request succeeded.
            winBase.Locked = true;
            SystemFunction.DisableEvents (gameObject);

            // connecter はこのクラスがインスタンス生成していることに注意
            uid_unit_been_robbed = self.GetUnitUniqID;

            // Flag 1 equips the chosen chip. The unequip path sends 0.
            connecter.RequestGameUnitSetPilotChipExec(unitData.uid, self.GetPilotChipUniqID, 1, success =>
            {
                winBase.Locked = false;
                SystemFunction.EnableEvents (gameObject);

                if (success)
                {
                    // 装着パイロットチップを外している時だけ動く
                    // 外しているパイロットチップユニットが、装着パイロットチップと違っていて
                    if (self.PilotChipStatus == PilotChipContainerView.PilotChipIconStatus.EQUIPMENT
                        && equippingPilotChip.u_id == self.GetPilotChipUniqID)
                    {
                        // Runs only when the chosen chip was shown as equipped here and matches
                        // equippingPilotChip's u_id.
                        equippingPilotChip = new SSvInventoryPilotChip();
                    }

                    // 表示の切り替えで呼び出された場合
                    if (self.PilotChipData.disp_type != FormationCharDef.SkinType.NORMAL)
                    {
                        // NORMALに戻して、表示ファイルをマスターデータのものに書き換えておく。
                        self.PilotChipData.disp_type = FormationCharDef.SkinType.NORMAL;

                        // Resets the chip's image and live2d to its master data, since its
                        // disp_type was set back to NORMAL.
                        SSvPilotChipBaseData pilot_chip_base_data = DataContext.GetPilotChipBaseData(self.PilotChipData.b_id);
                        self.PilotChipData.image = pilot_chip_base_data.image;
                        self.PilotChipData.live2d = pilot_chip_base_data.live2d;
                    }

                    // The chosen chip becomes both the chip to set and the equipped one passed to
                    // closeAction.
                    pilotChipToSet = self.PilotChipData;
                    equippingPilotChip = pilotChipToSet;

                    // 親の変身パイロットチップ画像ファイルのベースネームを取得
                    string unitSpriteBaseName = string.Empty;
                    string pilotChipSpriteBaseName = string.Empty;

                    // The "before" image is the unit's current pilot chip image. If that is still
                    // empty, the unit base img_p is used instead.
                    if (0 < unitData.p_chip_bid)
                    {
                        SSvPilotChipBaseData basedata = DataContext.GetPilotChipBaseData(unitData.p_chip_bid);
                        if (basedata != null)
                        {
                            unitSpriteBaseName = basedata.image;
                        }
                    }

                    if (unitSpriteBaseName == string.Empty)
                    {
                        SSvUnitBaseData basedata = DataContext.GetUnitBaseData(unitData.bid);
                        if (basedata != null)
                        {
                            unitSpriteBaseName = basedata.img_p;
                        }
                    }

                    // The "after" image is the chosen chip's master image, or an empty string if
                    // no base data is found.
                    SSvPilotChipBaseData titanBaseData = DataContext.GetPilotChipBaseData(self.GetPilotChipBaseID);
                    if (titanBaseData != null)
                    {
                        pilotChipSpriteBaseName = titanBaseData.image;
                    }

                    // 変身アニメーションを開始
                    var panel = PilotChangeExecAnim.CreatePanel(unitSpriteBaseName, pilotChipSpriteBaseName, () =>
                    {
                        // Closing at the end of the animation triggers the ClosedDelegate set in
                        // Init.
                        if (winBase != null)
                        {
                            winBase.Close(SECommonDef.NONE);
                        }
                    });

                    // If no panel is created, the animation never plays and the window stays open.
                    if(panel != null)
                    {
                        panel.StartAnimPlay();
                    }
                }
            });
        }
    }

    /// <summary>
    /// ユニットの種類 パイロットチップ所持リストを得る
    /// オーナー帰属のみで、装着してるものだけでなく、所持してるものも出す
    /// </summary>
    static List<SSvInventoryPilotChip> GetUnitPilotChipList(long unit_bid)
    {
        // Returns an empty list when the bid is not positive or there is no user or chip list.
        var result = new List<SSvInventoryPilotChip>();

        // ユニットが存在しない場合は、空リストを返す。
        if(unit_bid <= 0 || UserInfo.Inst == null || UserInfo.Inst.PilotChipList == null)
        {
            return result;
        }

        foreach (var pchip in UserInfo.Inst.PilotChipList)
        {
            // Skips chips with non-positive ids or no base data. A chip is kept once if any
            // capable unit bid equals unit_bid.
            if (pchip.b_id <= 0 || pchip.u_id <= 0) { continue; }

            var basedata = DataContext.GetPilotChipBaseData(pchip.b_id, true);
            if(basedata == null) { continue; }

            var capable_units = DataContext.GetPilotChipCapableUnits (basedata.pilot_chip_id);

            if (capable_units != null)
            {
                foreach (var b_id in capable_units)
                {
                    if (unit_bid == b_id)
                    {
                        result.Add(pchip);
                        break;
                    }
                }
            }
        }

        return result;
    }

    /// <summary>
    /// ソート及びフィルター後の可視リストを返す。
    /// </summary>
    /// <returns>The filter and sort list.</returns>
    /// <param name="sortType">Sort type.</param>
    List<SSvInventoryPilotChip> GetFilterAndSortList(List<SortAndFilterDef.UnitSortType> sortType)
    {
        // ソート
        List<SSvInventoryPilotChip> list= new List<SSvInventoryPilotChip>(SortAndFilterDef.SortAndFilterContext.GetFilterPilotChipList( 
            SortAndFilterDef.SortAndFilterContext.GetSortPilotChipList(pilotChipListWhole.ToArray(), sortType),
            SortAndFilterDef.PilotChipFilterType.ALL));

        // 適宜ソート
        List<SSvInventoryPilotChip> sortedList = new List<SSvInventoryPilotChip>(); // リスト

        // 適宜選別 降順
        list.Sort (   (SSvInventoryPilotChip a, SSvInventoryPilotChip b) =>
            {
                // Orders by b_id, highest first.
                return b.b_id - a.b_id;
            }
        );

        // 母艦に装着しているパイロットチップ レアリティ順　150,149 などがifの中に入る笑
        SSvInventoryPilotChip last_chip = null;

        // Moves the chip equipped on this unit, if present, to the front of the result.
        foreach (var pilotChip in list)
        {
            // ユニットへ装着しているアイテム
            if (0 < pilotChip.unit_bid)
            {
                // 変身パイロットチップ
                if (equippingPilotChip != null && equippingPilotChip.u_id == pilotChip.u_id)
                {
                    sortedList.Add(pilotChip);
                    last_chip = pilotChip;
                    break;
                }
            }
        }

        // リストに追加したのもは削除しておく
        if (last_chip != null) { list.Remove(last_chip); }

        foreach (var pilotChip in list)
        {
            // PersonalizeID が存在　かつ　自身のユニットナンバーではない場合、除外する。
            if(0 < pilotChip.personalize_id && pilotChip.personalize_id != unitData.bid)
            {
                // Drops chips personalized for another unit.
                continue;
            }

            sortedList.Add(pilotChip);
        }

        return sortedList;
    }

    /// <summary>
    /// パイロットチップソートウィンドウのソート情報を保存してあるキーから読み込む
    /// キーがなければ、デフォルトソートタイプを返す。
    /// </summary>
    /// <returns>The pilot chip sort info.</returns>
    /// <param name="key"></param>
    public List<SortAndFilterDef.UnitSortType> LoadPilotChipSortInfo(string key, SortAndFilterDef.UnitSortType defaultSort)
    {
        // Returns the saved sort list, or a list holding only defaultSort when nothing is saved.
        List<SortAndFilterDef.UnitSortType> sortType = UnitSortWin.Load(key, new SortAndFilterDef.UnitSortType[] { defaultSort });

        return sortType;
    }

    public void SavePilotChipSortInfo(string key, List<SortAndFilterDef.UnitSortType> type)
    {
        UnitSortWin.Save(key, type);
    }

    #region プロパティ
    /// <summary>
    /// A bid and uid pair.
    /// </summary>
    public struct PilotChipInfo {
        public int bid;
        public long uid;
        public PilotChipInfo(int bid, long uid) {
            this.bid = bid;
            this.uid = uid;
        }
    }
    #endregion // プロパティ
}
