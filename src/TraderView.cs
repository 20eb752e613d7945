/*
 * Runs the trader screen, where the player trades materials for ships, parts and V-parts, by
 * sliding sub-panels in and out and routing their clicks to server requests on TraderConnector.
 * One of the InitStart methods, or InitResponseFromMainScript_cb, loads the ship list and the
 * parts list. It then enters one mode: the big-button menu, ship, parts or V-parts, each with a
 * confirm or detail step. Each MoveWindowTo method sets m_back_delegate, so the back button steps
 * up one level, or leaves the scene when that delegate is null. A trade stores its cost in the
 * m_request_material fields before the request is sent. ExecMaterialMinus subtracts that cost from
 * UserInfo once the server agrees, animates the four material labels and then clears the pending
 * cost.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 交易所シーンのビュー
/// </summary>
public class TraderView : ObjectGroupTransformerBaseView
{
    //-----------------------------------------------------------------------
    //         Common defines
    //-----------------------------------------------------------------------
    private enum TraderMode
    {
        /// <summary>
        /// None is the big-button top menu; ShowChangeBelongingsButton hides the belongings button
        /// for None and shows it for each other value.
        /// </summary>
        None = 0,
        Ship,   // 船を交易するモード
        Parts,  // 装備を交易するモード
        VParts,  // Vパーツを交易するモード
    }


    //-----------------------------------------------------------------------
    //         PublicActiveMembers - set_prefab & set_script
    //-----------------------------------------------------------------------
    /// <summary>ボタンサブウィンドウ</summary>
    public TraderBigBtnPanelView m_panel_bigbtn_view;
    /// <summary>船サブウィンドウ</summary>
    public TraderShipPanelView    m_panel_ship_view;
    /// <summary>パーツサブウィンドウ</summary>
    public TraderPartsPanelView    m_panel_parts_view;
    /// <summary>パーツ確認サブウィンドウ</summary>
    public TraderPartsConfirmPanelView    m_panel_parts_confirm_view;
    /// <summary>Vパーツサブウィンドウ</summary>
    public TraderVPartsPanelView    m_panel_v_parts_view;
    /// <summary>Vパーツ確認サブウィンドウ</summary>
    public TraderVPartsConfirmPanelView    m_panel_v_parts_confirm_view;

    /// <summary>船の詳細窓のホルダー</summary>
    public IconBaseShip    m_ship_detail_holder;

    /// <summary>資材表示ラベル</summary>
    public UICountdownLabel    m_txt_material1;
    /// <summary>
    /// The four labels map in order to MaterialAlpha, MaterialBeta, MaterialGamma and MaterialDelta
    /// in UpdateMatrial and UpdateMaterialCountDown.
    /// </summary>
    public UICountdownLabel    m_txt_material2;
    public UICountdownLabel    m_txt_material3;
    public UICountdownLabel    m_txt_material4;

    /// <summary>トレード費用</summary>
    public int    m_request_material1;
    /// <summary>
    /// Together with m_request_material1, these hold the cost of the trade in flight. They are
    /// filled just before or after a request, subtracted by ExecMaterialMinus and reset to zero
    /// after the subtraction or when a request fails.
    /// </summary>
    public int    m_request_material2;
    public int    m_request_material3;
    public int    m_request_material4;

    /// <summary>会話ビュー</summary>
    public GameObject    m_obj_dialog;
    /// <summary>会話テキスト</summary>
    public UILabel    m_txt_dialog;
    /// <summary>フィルター＆並び変え</summary>
    public GameObject    m_obj_sort_filter;
    /// <summary>リスト更新ボタン</summary>
    public GameObject    m_obj_update_list;
    /// <summary>持ち物画面ボタン</summary>
    public GameObject    m_obj_belongings_btn;

    /// <summary>
    /// Passed to MenuBarManager.CreateMenuBar in Start as the menu bar's close action; it must be
    /// assigned before Start runs to take effect.
    /// </summary>
    public System.Action    m_closeAction;


    //-----------------------------------------------------------------------
    //         PrivateActiveMembers - set_prefab & set_script
    //-----------------------------------------------------------------------
    [SerializeField]
    private Transform    m_topMenuParent;
    [SerializeField]
    private Transform    m_bottomMenuParent;


    //-----------------------------------------------------------------------
    //         PrivateStaticMembers - set_script
    //-----------------------------------------------------------------------
    /// <summary>交換詳細窓リソースパス</summary>
    const string    m_window_parts_obtain = "Assets/Design/MenuUI/MenuFlow/Unit/Trade/prefab/window_trade_parts_obtain.prefab";
    /// <summary>レベルアップパネルリソースパス</summary>
    const string    m_panel_ship_levelup  = "Assets/Design/MenuUI/MenuFlow/Unit/Trade/prefab/panel_trade_levelup.prefab";


    //-----------------------------------------------------------------------
    //         PrivateMembers
    //-----------------------------------------------------------------------
    /// <summary>非同期処理クラスのプロシージャ</summary>
    Procedure    m_proc = new Procedure();
    /// <summary>更新クラス</summary>
    TraderConnector    m_UpdateConnector = new TraderConnector();
    /// <summary>初期化終了時の通知デリゲート</summary>
    System.Action    m_on_finished_connection;

    /// <summary>戻り時処理</summary>
    System.Action    m_back_delegate;

    /// <summary>
    /// The isStart flags record that the scene was opened directly into that mode; each
    /// MoveWindowTo method then sets m_back_delegate to null, so back leaves the scene instead of
    /// returning to the big-button menu.
    /// </summary>
    bool    isStartShip = false;
    /// <summary>
    /// Tab applied by MoveWindowToShipMode through UpdateCurrentScrollInfo each time ship mode is
    /// entered.
    /// </summary>
    public TraderShipPanelView.TAB_MODE    startShipTab;
    bool    isStartParts = false;
    bool    isStartVpart = false;
    /// <summary>
    /// Applied once by MoveWindowToVPartsMode and then reset to NONE, so later returns to V-parts
    /// mode keep whatever tab is current.
    /// </summary>
    TraderVPartsPanelView.TAB_MODE    startVpartsTab;

    /// <summary>
    /// Written only by ShowChangeBelongingsButton, and read by GetReturnToSceneKeyValue to decide
    /// which belongings tab to open and which scene args to save.
    /// </summary>
    TraderMode    nowTraderMode = TraderMode.None;


    //=========================================================================
    //	メソッド
    //=========================================================================
    //-----------------------------------------------------------------------
    //         PublicMethod
    //-----------------------------------------------------------------------
    //=========================================================================
    //	MonoBehaviour メソッド
    //=========================================================================
    /// <summary>
    /// 初期化
    /// </summary>
    protected void Start ()
    {
        // The last lambda is the menu bar's return action: it blocks list and button touches
        // first, so no panel reacts while the scene transition to MyPage runs.
        MenuBarManager.CreateMenuBar(m_topMenuParent, m_bottomMenuParent,
                Localization.Get("TRADER_TITLE"), 
                Localization.Get("TOP_BAR_SUB_MESSAGE_TRADER"), m_closeAction, () => {
            DisableButtonTouch();
            SceneManager.ReturnToScene(SceneManager.SceneList.MyPage, SceneManager.Type.Object, true, 0.3f, true, true, false, true);

        }, TutorialStep.HELP_TOKEN_TRADER);

        // The sort/filter, list-update and belongings buttons start hidden; the mode methods turn
        // them on later (V-parts mode and ShowChangeBelongingsButton).
        m_obj_sort_filter.SetActive(false);
        m_obj_update_list.SetActive(false);
        m_obj_belongings_btn.SetActive(false);
        // The belongings button logs the action, saves the current mode's state into the scene
        // args and switches to the Belongings scene on the tab that matches the current mode.
        m_obj_belongings_btn.GetComponent<UIEventListener>().onClick = (GameObject go) =>
        {
            Heaven.ToolLog.SetLogAction(LogActionDef.MTRADER_TO_BELONGINGS);
        
            var keyValue = GetReturnToSceneKeyValue();
            SceneManager.ReturnToScene(SceneManager.SceneList.Belongings, SceneManager.Type.Object, true, 0.3f, true, true, false, true, keyValue);
        };

        // Slides this view itself in; the sub-panels are brought in later by whichever
        // MoveWindowTo method the Init call chooses.
        MoveWindowIn(false);

        MenuBarManager.ShowHelpBtn(TutorialStep.HELP_TOKEN_TRADER);
    }

    /// <summary>
    /// Replaces the current scene's args with a new dictionary, stores the state needed to reopen
    /// the current mode, and returns one "tab_type" pair. For example, in Parts mode the args
    /// become { parts_start: isStartParts } and the pair is PARTS. In None mode the args stay empty
    /// and the pair is UNIT.
    /// </summary>
    public KeyValuePair<string, object>[] GetReturnToSceneKeyValue()
    {
        SceneManager.CurrentScene.args = new Dictionary<string, object>();

        BelongingsList.BelongingsTabType tabType = BelongingsList.BelongingsTabType.UNIT;
        if (nowTraderMode == TraderMode.Ship) {
            // Ship and V-parts modes also save the panel's current tab, so returning to this scene
            // can reopen the same list.
            TraderShipPanelView.TAB_MODE nowShipTab = m_panel_ship_view.CurrentTab;
            SceneManager.CurrentScene.args["ship_start"] = isStartShip;
            SceneManager.CurrentScene.args["ship_tab"]   = nowShipTab;

            tabType = BelongingsList.BelongingsTabType.SHIP;
        } else if (nowTraderMode == TraderMode.Parts) {
            SceneManager.CurrentScene.args["parts_start"]   = isStartParts;
            tabType = BelongingsList.BelongingsTabType.PARTS;
        } else if (nowTraderMode == TraderMode.VParts) {
            TraderVPartsPanelView.TAB_MODE nowVPartsTab = m_panel_v_parts_view.CurrentTab;
            SceneManager.CurrentScene.args["vparts_start"]  = isStartVpart;
            SceneManager.CurrentScene.args["vparts_tab"]    = nowVPartsTab;

            tabType = BelongingsList.BelongingsTabType.VPARTS;
        }


        KeyValuePair<string, object>[] keyValue = new KeyValuePair<string, object>[] {
            new KeyValuePair<string, object>("tab_type", tabType)
        };

        return keyValue;
    }

    protected void Awake()
    {
    }

    /// <summary>
    /// 毎フレーム更新
    /// </summary>
    protected override void Update()
    {
        // Both the inherited pro and this view's m_proc are stepped every frame; OnDestroy nulls
        // both Func values so neither runs after destruction.
        pro.Execute();
        m_proc.Execute();
    }

    /// <summary>
    /// 削除
    /// </summary>
    protected override void OnDestroy()
    {
        pro.Func = null;
        m_proc.Func = null;

        // Any request still in flight is aborted here, so its callback cannot touch panels that
        // are being destroyed.
        if (m_UpdateConnector != null && m_UpdateConnector.IsConnecting == true)
        {
            m_UpdateConnector.Abort();
        }

        _Destroy();
    }

    private void OnGUI()
    {
    }


    //=========================================================================
    //	public メソッド
    //=========================================================================
    //-----------------------------------------------------------------------
    /// <summary>
    /// 資材表示を更新
    /// </summary>
    public void UpdateMatrial()
    {
        // SetValue writes the numbers straight to the labels with no counting animation, unlike
        // UpdateMaterialCountDown, which animates the change.
        m_txt_material1.SetValue( UserInfo.Inst.MaterialAlpha );
        m_txt_material2.SetValue( UserInfo.Inst.MaterialBeta );
        m_txt_material3.SetValue( UserInfo.Inst.MaterialGamma );
        m_txt_material4.SetValue( UserInfo.Inst.MaterialDelta );
    }
    /// <summary>
    /// Entry into the big-button menu: the ship list is filled from the given array, and the parts
    /// list is emptied until the parts request answers. The finish action is kept for
    /// callback_WaitRequestGameTraderForParts, which calls it once.
    /// </summary>
    public void InitResponseFromMainScript_cb(SSvTraderShip[] ships, System.Action on_finished_connection)
    {
        m_panel_ship_view.InitShipList(ships);
        m_panel_parts_view.m_PartsObtainList = new List<TraderPartsItemData>();
        m_on_finished_connection = on_finished_connection;

        // The menu slides in only after the parts response is handled, because that callback fills
        // the materials and the parts list the menu depends on.
        m_UpdateConnector.RequestGameTraderForParts(
            (success) => {
                callback_WaitRequestGameTraderForParts(success);
                MoveWindowToBigBtnMode();
            }
        );
    }

    public void InitStartAtShip(SSvTraderShip[] ships, System.Action on_finished_connection, bool isStart, TraderShipPanelView.TAB_MODE startTab)
    {
        isStartShip = isStart;
        startShipTab = startTab;


        // isStartVpart is true only after an earlier InitStartAtVparts call with isStart true. In
        // that case, list setup and the parts request are skipped and ship mode is entered at
        // once.
        if (isStartVpart == false)
        {
            m_panel_ship_view.InitShipList(ships);
            m_panel_parts_view.m_PartsObtainList = new List<TraderPartsItemData>();
        
            m_UpdateConnector.RequestGameTraderForParts(
                (success) => {
                    callback_WaitRequestGameTraderForParts(success);
                    MoveWindowToShipMode();
                }
            );
        }
        else {
            MoveWindowToShipMode();
        }
    }

    /// <summary>
    /// Like InitStartAtShip, but StartModeParts is called on the parts panel before
    /// MoveWindowToPartsMode, in both the request path and the direct path.
    /// </summary>
    public void InitStartAtParts(SSvTraderShip[] ships, System.Action on_finished_connection, bool isStart)
    {
        isStartParts = isStart;

        if (isStartVpart == false)
        {
            m_panel_ship_view.InitShipList(ships);
            m_panel_parts_view.m_PartsObtainList = new List<TraderPartsItemData>();

            m_UpdateConnector.RequestGameTraderForParts(
                (success) => {
                    callback_WaitRequestGameTraderForParts(success);
                    if (m_panel_parts_view != null) {
                        m_panel_parts_view.StartModeParts();
                    }
                    MoveWindowToPartsMode();
                }
            );
        }
        else {
            if (m_panel_parts_view != null) {
                m_panel_parts_view.StartModeParts();
            }
            MoveWindowToPartsMode();
        }
    }

    public void InitStartAtVparts(SSvTraderShip[] ships, System.Action on_finished_connection, bool isStart, TraderVPartsPanelView.TAB_MODE startTab)
    {
        // The flag is set before the check below, so a direct start (isStart true) skips the ship
        // list and parts request and opens the V-parts panel at once. Otherwise the data is loaded
        // first.
        isStartVpart = isStart;
        startVpartsTab = startTab;

        if (isStartVpart == false)
        {
            m_panel_ship_view.InitShipList(ships);
            m_panel_parts_view.m_PartsObtainList = new List<TraderPartsItemData>();

            m_UpdateConnector.RequestGameTraderForParts(
                (success) => {
                    callback_WaitRequestGameTraderForParts(success);
                    MoveWindowToVPartsMode();
                }
            );
        }
        else {
            MoveWindowToVPartsMode();
        }
    }

    //-----------------------------------------------------------------------
    public void ShowDialog( string dialog_text )
    {
        // Hiding first clears the old text, so a dialog is never shown with stale text even for a
        // moment.
        HideDialog();

        m_txt_dialog.text = dialog_text;
        m_obj_dialog.SetActive(true);
    }
    public void HideDialog()
    {
        m_obj_dialog.SetActive( false );
        // MoveWindowToShipMode compares this text with the result messages, so clearing it here
        // also cancels the one-second delay used after a ship trade.
        m_txt_dialog.text	= string.Empty;
    }

    //-----------------------------------------------------------------------
    public void MoveWindowToBigBtnMode()
    {
        // Returns to the top menu: the big-button panel slides in and shows the menu dialog once
        // its animation ends. Ship, parts and V-parts panels refresh their "new" markers and slide
        // out, running their EndMode callbacks.
        if (m_panel_bigbtn_view != null)
        {
            m_panel_bigbtn_view.UpdateBigBtnNewFlag();

            m_panel_bigbtn_view.MoveWindowIn(
                false,
                () => {
                    m_panel_bigbtn_view.SetActiveTouchAnim(true);
                    ShowDialog(Localization.Get("TRADER_DIALOG_TOP_MENU_01"));
                }
            );
        }
        if (m_panel_ship_view != null)
        {
            m_panel_ship_view.UpdateShipNewInfo();
            m_panel_ship_view.MoveWindowOut(false,
                m_panel_ship_view.EndModeShip
            );
            // The saved scroll positions are reset to zero, so the next entry into ship or parts
            // mode starts at the top of the list.
            m_panel_ship_view.m_s_pos_obtain = Vector3.zero;
            m_panel_ship_view.m_s_pos_enforce = Vector3.zero;
        }
        if (m_panel_parts_view != null)
        {
            m_panel_parts_view.UpdatePartsNewInfo();
            m_panel_parts_view.MoveWindowOut(
                false,
                m_panel_parts_view.EndModeParts
            );
            m_panel_parts_view.m_s_pos_parts = Vector3.zero;
        }
        if (m_panel_v_parts_view != null)
        {
            // An expired obtain list is dropped here, so the next visit to the V-parts obtain tab
            // fetches a fresh list.
            ClearVPartsResDataIfTimeUp(false);
            m_panel_v_parts_view.UpdateVPartsNewInfo();

            m_panel_v_parts_view.MoveWindowOut(
                false,
                m_panel_v_parts_view.EndModeVParts
            );

            // The V-parts panel callbacks are removed while the panel is hidden;
            // MoveWindowToVPartsMode sets them again.
            SetVpartsPanelDelegate(true);
        }
        m_obj_sort_filter.SetActive(false);
        m_obj_update_list.SetActive(false);

        ShowChangeBelongingsButton(TraderMode.None);
        MenuBarManager.ShowHelpBtn(TutorialStep.HELP_TOKEN_TRADER);

        // Null at the top menu, so OnClickBackBtn plays the OK sound and calls
        // SceneManager.BackScene.
        m_back_delegate = null;
    }

    public void MoveWindowToShipMode()
    {
        if (m_panel_bigbtn_view != null)
        {
            m_panel_bigbtn_view.MoveWindowOut(
                false
            );
        }
        if (m_panel_ship_view != null)
        {
            // The list items are refreshed before the slide-in, so counts and levels changed by a
            // trade are shown when the panel arrives.
            m_panel_ship_view.RefreshViewableListItem_cb();

            // Picks the dialog from the panel's sub-mode (obtain or enforce) and whether that list
            // has entries; in neither sub-mode, no dialog is shown.
            System.Action show_dialog = () => {
                if (m_panel_ship_view != null) {
                    if (m_panel_ship_view.IsObtainMode)
                    {
                        if (m_panel_ship_view.IsObtainListExist == true)
                        {
                            ShowDialog(Localization.Get("TRADER_DIALOG_SHIP_OBTAIN_LIST_01"));
                        }
                        else
                        {
                            ShowDialog(Localization.Get("TRADER_DIALOG_SHIP_OBTAIN_LIST_02"));
                        }
                    }
                    else if (m_panel_ship_view.IsEnforceMode)
                    {
                        if (m_panel_ship_view.IsEnforceListExist == true)
                        {
                            ShowDialog(Localization.Get("TRADER_DIALOG_SHIP_ENFORCE_LIST_01"));
                        }
                        else
                        {
                            ShowDialog(Localization.Get("TRADER_DIALOG_SHIP_ENFORCE_LIST_02"));
                        }
                    }
                }
            };

            m_panel_ship_view.UpdateCurrentScrollInfo(startShipTab);
            m_panel_ship_view.MoveWindowIn(
                false,
                () => {
                    // A ship-trade result message is still on screen after a trade (set in
                    // CallBackMoveWindowToShipDetailMode). The list dialog then waits about one
                    // second through ExecAfterAWhile, so the result can be read.
                    if (m_txt_dialog.text == Localization.Get("TRADER_DIALOG_SHIP_OBTAIN_RESULT_01")
                        || m_txt_dialog.text == Localization.Get("TRADER_DIALOG_SHIP_ENFORCE_RESULT_01"))
                    {
                        // Started by name with StartCoroutine(string, object), so the action is
                        // passed as the coroutine's single argument.
                        StartCoroutine("ExecAfterAWhile", show_dialog);
                    }
                    else {
                        show_dialog();
                    }
                }
            );
        }
        if (m_panel_v_parts_view != null)
        {
            ClearVPartsResDataIfTimeUp(false);
            m_panel_v_parts_view.UpdateVPartsNewInfo();

            m_panel_v_parts_view.MoveWindowOut(
                false,
                m_panel_v_parts_view.EndModeVParts
            );

            SetVpartsPanelDelegate(true);
        }

        // Resets the ship detail holder so it is ready for the next ship selection.
        m_ship_detail_holder.BacktoModeReady();

        ShowChangeBelongingsButton(TraderMode.Ship);
        m_back_delegate = MoveWindowToBigBtnMode;
        // A direct start into ship mode has no menu to return to, so back leaves the scene.
        if (isStartShip) m_back_delegate = null;
        m_obj_belongings_btn.SetActive(true);
        MenuBarManager.ShowHelpBtn(TutorialStep.HELP_TOKEN_TRADER_SHIP);
    }

    /// <summary>
    /// Drops the cached V-parts obtain response when its expiry time r_date_ArenaParts is earlier
    /// than TimeManager.CurrentTime, or when force_clear is true. A null cache makes the obtain tab
    /// and RequestVpartsObtainList fetch again.
    /// </summary>
    public void ClearVPartsResDataIfTimeUp(bool force_clear = false)
    {
        if (m_UpdateConnector != null)
        {
            if (m_UpdateConnector.r_date_ArenaParts < TimeManager.CurrentTime || force_clear == true)
            {
                m_UpdateConnector.m_responseArenaPartsList = null;
            }
        }
    }

    /// <summary>
    /// Returns true if any of the five checked panels is still sliding; a null panel counts as not
    /// moving.
    /// </summary>
    public bool IsAnyWindowMoving()
    {
        if (m_panel_bigbtn_view != null && m_panel_bigbtn_view.IsMoving() == true) return true;
        if (m_panel_ship_view != null && m_panel_ship_view.IsMoving() == true) return true;
        if (m_panel_parts_view != null && m_panel_parts_view.IsMoving() == true) return true;
        if (m_panel_parts_confirm_view != null && m_panel_parts_confirm_view.IsMoving() == true) return true;
        if (m_panel_v_parts_view != null && m_panel_v_parts_view.IsMoving() == true) return true;

        return false;
    }

    /// <summary>
    /// Waits about one second of frame time, then runs the action. For example, at 60 fps about 60
    /// frames pass, since each frame subtracts roughly 0.0167 from the counter.
    /// </summary>
    private IEnumerator ExecAfterAWhile(System.Action function)
    {
        var count_time = 1f;

        while (count_time > 0f) {
            yield return null;
            count_time -= Time.deltaTime;
        }

        function();
    }
    //-----------------------------------------------------------------------
    /// <summary>
    /// 船の交易実行時の処理
    /// </summary>
    private void CallBackMoveWindowToShipDetailMode(SSvTraderShip ship)
    {
        if (ship.lv > 1) {
            ShowDialog(Localization.Get("TRADER_DIALOG_SHIP_ENFORCE_RESULT_01"));
        }
        else {
            ShowDialog(Localization.Get("TRADER_DIALOG_SHIP_OBTAIN_RESULT_01"));
        }
        RequestShipTradeExec(ship);
    }
    public void MoveWindowToShipDetailMode(TraderShipItemData ship_item, bool is_enforce)
    {
        HideDialog();

        if( m_panel_ship_view != null ) {
            m_panel_ship_view.MoveWindowOut( false );
        }

        // The holder gets this view, the selected ship and two callbacks: one to run the trade and
        // one to return to the ship list.
        m_ship_detail_holder.InitTraderMode(
            this,
            ship_item,
            is_enforce,
            CallBackMoveWindowToShipDetailMode,
            MoveWindowToShipMode
        );
        // Back from the ship detail returns to the ship list rather than the top menu.
        m_back_delegate = MoveWindowToShipMode;
    }

    //-----------------------------------------------------------------------

    public void MoveWindowToPartsMode()
    {
        HideDialog();

        if (m_panel_bigbtn_view != null)
        {
            m_panel_bigbtn_view.MoveWindowOut(
                false
            );
        }
        if (m_panel_parts_view != null)
        {
            // The list is refreshed before the slide-in, so owned counts raised by
            // PlusPartsOwnedNumber are shown.
            m_panel_parts_view.RefreshViewableListItem_cb();

            m_panel_parts_view.MoveWindowIn(
                false,
                () => {
                    if (m_panel_parts_view.IsObtainListExist == true)
                    {
                        ShowDialog(Localization.Get("TRADER_DIALOG_PARTS_LIST_01"));
                        // The "list is empty" label is cleared when the list has entries and
                        // filled when it has none, kept in step with the dialog chosen above.
                        m_panel_parts_view.m_txt_info_list_is_none.text = string.Empty;
                    }
                    else
                    {
                        ShowDialog(Localization.Get("TRADER_DIALOG_PARTS_LIST_02"));
                        m_panel_parts_view.m_txt_info_list_is_none.text = Localization.Get("TRADER_PANEL_PARTS_TXT_INFO_LIST_IS_NONE");
                    }
                }
            );
        }
        // Coming back from the parts confirm step, that panel slides out as the list slides in.
        if (m_panel_parts_confirm_view != null)
        {
            m_panel_parts_confirm_view.MoveWindowOut(
                false
            );
        }
        if (m_panel_v_parts_view != null)
        {
            ClearVPartsResDataIfTimeUp(false);
            m_panel_v_parts_view.UpdateVPartsNewInfo();
            m_panel_v_parts_view.MoveWindowOut( 
                false, 
                m_panel_v_parts_view.EndModeVParts
            );

            SetVpartsPanelDelegate(true);
        }

        ShowChangeBelongingsButton(TraderMode.Parts);
        m_back_delegate = MoveWindowToBigBtnMode;
        // A direct start into parts mode has no menu to return to, so back leaves the scene.
        if (isStartParts) m_back_delegate = null;
        MenuBarManager.ShowHelpBtn(TutorialStep.HELP_TOKEN_TRADER_PARTS);
    }

    //-----------------------------------------------------------------------
    /// <summary>
    /// viewをTraderPartsConfirmモードにする
    /// </summary>
    public void MoveWindowToPartsConfirmMode(TraderPartsItemData parts_item)
    {
        HideDialog();

        if( m_panel_parts_view != null ) {
            m_panel_parts_view.MoveWindowOut( false );
        }

        if( m_panel_parts_confirm_view != null ) {
            // RequestPartsTradeExec is given as the confirm panel's trade action, so confirming
            // there starts the parts trade.
            m_panel_parts_confirm_view.Init(
                parts_item,
                RequestPartsTradeExec
            );
            m_panel_parts_confirm_view.MoveWindowIn(
                false,
                () => {
                    ShowDialog( Localization.Get( "TRADER_DIALOG_PARTS_DETAIL_01" ) );
                }
            );
        }
        // Back from the confirm panel returns to the parts list.
        m_back_delegate = MoveWindowToPartsMode;
    }

    //-----------------------------------------------------------------------
    public void MoveWindowToVPartsMode()
    {
        HideDialog();

        if (m_panel_bigbtn_view != null) {
            m_panel_bigbtn_view.MoveWindowOut(
                false
            );
        }
        // The confirm panel's OK and Cancel callbacks are cleared before it slides out, so a late
        // tap cannot start a second trade.
        if (m_panel_v_parts_confirm_view != null) {
            m_panel_v_parts_confirm_view.OnClickOK = null;
            m_panel_v_parts_confirm_view.OnClickCancel = null;
            m_panel_v_parts_confirm_view.MoveWindowOut(
                false
            );
        }
        bool isObtainTab = false;
        if (m_panel_v_parts_view != null)
        {
            m_panel_v_parts_view.SetEnableRightSwitch(true);
            // A pending start tab is applied only once; NONE leaves the panel on its current tab.
            if (startVpartsTab != TraderVPartsPanelView.TAB_MODE.NONE) {
                m_panel_v_parts_view.ViewList(startVpartsTab);
            }
            SetVpartsPanelDelegate(false);

            m_panel_v_parts_view.MoveWindowIn(
                false,
                () => {
                }
            );

            // Scroll info is updated with the start tab before the tab is reset to NONE below, so
            // the first entry scrolls to the requested tab.
            m_panel_v_parts_view.UpdateCurrentScrollInfo(startVpartsTab);

            isObtainTab = m_panel_v_parts_view.CurrentTab == TraderVPartsPanelView.TAB_MODE.OBTAIN;
            startVpartsTab = TraderVPartsPanelView.TAB_MODE.NONE;
        }
        m_obj_sort_filter.SetActive(true );
        // The list-update button (which spends CP) is shown only on the obtain tab; sort and
        // filter show on both tabs.
        m_obj_update_list.SetActive(isObtainTab);

        ShowChangeBelongingsButton(TraderMode.VParts);
        m_back_delegate = MoveWindowToBigBtnMode;
        if (isStartVpart)
        {
            m_back_delegate = null;
        }
        MenuBarManager.ShowHelpBtn(TutorialStep.HELP_TOKEN_TRADER_VPARTS);
    }
    /// <summary>
    /// Vパーツ確認パネルに渡す各デリゲートの設置/削除
    /// </summary>
    /// <param name="isClear">trueで削除 falseはセット</param>
    private void SetVpartsPanelDelegate(bool isClear)
    {
        // isClear true removes all four V-parts panel callbacks; false sets them.
        if (isClear)
        {
            m_panel_v_parts_view.OnClickTab = null;
            m_panel_v_parts_view.OnClickObtainList = null;
            m_panel_v_parts_view.OnClickEnforceList = null;
            m_panel_v_parts_view.OnClickUpdateButton = null;
        }
        else
        {
            // Switching tabs reuses a cached list when one exists and fetches one otherwise. The
            // obtain cache is first dropped if it has expired, and opening the obtain tab this way
            // resets the filter. ViewList runs whether or not a request was started.
            m_panel_v_parts_view.OnClickTab = (tab) =>
            {
                if (tab == TraderVPartsPanelView.TAB_MODE.OBTAIN)
                {
                    ClearVPartsResDataIfTimeUp(false);

                    if (m_UpdateConnector.m_responseArenaPartsList == null)
                    {
                        RequestVpartsObtainList(false, true);
                    }
                    else
                    {
                        m_panel_v_parts_view.ReLoadObtainList(SortAndFilterDef.VPartsFilterType.NONE, SortAndFilterDef.VPartsSortType.NONE, true);
                    }
                }
                else
                {
                    if (m_UpdateConnector.m_responseInventoryArenaPartsList == null)
                    {
                        RequestVpartsEnforceList();
                    }
                    else
                    {
                        m_panel_v_parts_view.ReLoadEnforceList(SortAndFilterDef.VPartsFilterType.NONE, SortAndFilterDef.VPartsSortType.NONE, true);
                    }
                }
                m_panel_v_parts_view.ViewList(tab);
            };
            m_panel_v_parts_view.OnClickObtainList = (vparts) =>
            {
                MoveWindowToVPartsConfirmMode(vparts);   //交換確認窓の表示
            };
            m_panel_v_parts_view.OnClickEnforceList = (vparts, caller) =>
            {
                SeManager.PlaySE(SECommonDef.BUTTON_OK, false);
                // Opens the reinforce scene on top of this one. The second callback refreshes the
                // tapped item from UserInfo's VPartsList by uniq_id, and only if the item is still
                // found. The third callback writes the same vparts_start and vparts_tab args as
                // GetReturnToSceneKeyValue, creating the args dictionary when it is null.
                VPartsReinforceMain.CreateAdditiveScene(vparts.vpartsInfo, (success, unit) => { }, () =>
                {
                    var resetVParts = UserInfo.Inst.VPartsList.Find((parts) => { return parts.uniq_id == vparts.vpartsInfo.uniq_id; });
                    if(resetVParts != null) m_panel_v_parts_view.ResetEnforcedParts(resetVParts, caller);
                },
                () =>
                {
                    var nowTab = m_panel_v_parts_view.CurrentTab;
                    if (SceneManager.CurrentScene.args == null) SceneManager.CurrentScene.args = new Dictionary<string, object>();
                    SceneManager.CurrentScene.args["vparts_start"]  = isStartVpart;
                    SceneManager.CurrentScene.args["vparts_tab"]    = nowTab;
                });
            };
            // The update button asks the player to spend CP on a new obtain list.
            m_panel_v_parts_view.OnClickUpdateButton = () =>
            {
                ReloadVpartsObtainListUseCp();
            };
        }
    }
    /// <summary>
    /// 交換リストの残り時間が0になった場合に交換リストのデータが消えたことを通知する
    /// </summary>
    private void ReloadVpartsObtainListByTimeOver()
    {
        // On OK, the dialog closes, the cached obtain list is cleared by force and a new one is
        // requested without spending CP and without resetting the filter.
        CommonDialog.ShowOKDialog(string.Empty, string.Empty, string.Empty, () =>
        {
            CommonDialog.ClosePeekDialog(false);
            ClearVPartsResDataIfTimeUp(true);
            RequestVpartsObtainList(false, false);
        });
    }
    /// <summary>
    /// 交換リストの更新で消費cpのチェックを行う
    /// </summary>
    private void ReloadVpartsObtainListUseCp()
    {
        // Without a cached obtain list there is no CP cost to show, so nothing happens.
        if (m_UpdateConnector.m_responseArenaPartsList == null) return;

        var useCpNum = m_UpdateConnector.m_responseArenaPartsList.list_cp;
        // The right button checks CP again before spending it. For example, with list_cp 50 and Cp
        // 80, the list is cleared and requested with useCp true. With Cp 30, a lack-of-CP dialog
        // opens instead.
        ContinueSelectWin.Open(
            Localization.Get("TRADER_PANEL_VPARTS_CONFIRM_UPDATE_USECP_TITLE"),
            Localization.Get("TRADER_PANEL_VPARTS_CONFIRM_UPDATE_USECP_MESSAGE").Replace("[num]", useCpNum.ToString()),
            Localization.Get("TRADER_PANEL_VPARTS_CONFIRM_UPDATE_USECP_BTN_LEFT"),
            Localization.Get("TRADER_PANEL_VPARTS_CONFIRM_UPDATE_USECP_BTN_RIGHT"),
            ContinueSelectWin.ItemType.CP,
            UserInfo.Inst.Cp,
            useCpNum,
            () => { },
            () =>
            {
                if (useCpNum <= UserInfo.Inst.Cp)
                {
                    ClearVPartsResDataIfTimeUp(true);
                    RequestVpartsObtainList(true, false);
                }
                else {
                    var title = Localization.Get("TRADER_PANEL_VPARTS_CONFIRM_LACKCP_TITLE");
                    var message = Localization.Get("TRADER_PANEL_VPARTS_CONFIRM_LACKCP_MESSAGE");
                    var btnL = Localization.Get("TRADER_PANEL_VPARTS_CONFIRM_LACKCP_BTN_LEFT");
                    var btnR = Localization.Get("TRADER_PANEL_VPARTS_CONFIRM_LACKCP_BTN_RIGHT");
                    System.Action funcL = () =>
                    {
                        CommonDialog.ClosePeekDialog(false);
                    };
                    System.Action funcR = () =>
                    {
                        CommonDialog.ClosePeekDialog(false);
                        var beforePurchaseCp = UserInfo.Inst.Cp;
                        // After a purchase, the confirmation opens again only if CP changed; a
                        // cancelled purchase returns the same value and nothing more happens.
                        PurchaseCpMain.CreateAdditiveScene((cp) =>
                        {
                            if (cp != beforePurchaseCp) ReloadVpartsObtainListUseCp();
                        });
                    };
                    var se = new CommonDialogSE { left = SECommonDef.WINDOW_CLOSE, right = SECommonDef.BUTTON_OK };
                    CommonDialog.ShowYesNoDialog(title, message, btnL, btnR, funcL, funcR, null, se);
                }
            },
            new CommonDialogSE { left = SECommonDef.WINDOW_CLOSE, right = SECommonDef.BUTTON_OK, close = SECommonDef.WINDOW_CLOSE },
            null, false, false, null, true, SECommonDef.WINDOW_CLOSE, true
            );
    }
    /// <summary>
    /// Vパーツの交換リスト更新の通信を行う
    /// </summary>
    private void RequestVpartsObtainList(bool useCp, bool resetFilter)
    {
        // On success with a response, the spent CP is also subtracted locally, the new expiry time
        // is saved, and the obtain list is rebuilt from the response. On failure or a null
        // response, the panel keeps its current list.
        m_UpdateConnector.RequestGameTraderArenaPartsList(
            useCp,
            (success) =>
            {
                if (success && m_UpdateConnector.m_responseArenaPartsList != null)
                {
                    if (useCp) UserInfo.Inst.Cp -= m_UpdateConnector.m_responseArenaPartsList.list_cp;

                    TraderInfoMemorizer.SaveUnixTimeUpdateVPartsList(m_UpdateConnector.r_date_ArenaParts);

                    m_panel_v_parts_view.InitObtainList(m_UpdateConnector.m_responseArenaPartsList.parts, m_UpdateConnector.r_date_ArenaParts, resetFilter);
                }
            }
        );
    }
    /// <summary>
    /// Vパーツの強化リストの更新通信を行う
    /// </summary>
    private void RequestVpartsEnforceList()
    {
        m_UpdateConnector.RequestGameTraderInventoryArenaPartsList(
            (success) =>
            {
                if (success && m_UpdateConnector.m_responseInventoryArenaPartsList != null)
                {
                    // UserInfo's VPartsList is replaced by a new list copied from the response,
                    // and the enforce tab is built from the same data.
                    UserInfo.Inst.VPartsList = new List<SSvInventoryArenaParts>(m_UpdateConnector.m_responseInventoryArenaPartsList.list);
                    m_panel_v_parts_view.InitEnforceList(m_UpdateConnector.m_responseInventoryArenaPartsList.list);
                }
            }
        );
    }
    /// <summary>
    /// 交管所Vパーツパネルの交換確認パネルモードと各パネルの表示モードを設定する
    /// </summary>
    public void MoveWindowToVPartsConfirmMode(TraderVPartsItemData parts_item)
    {
        // The V-parts list hides and its right switch is disabled while the confirm panel is up;
        // MoveWindowToVPartsMode enables the switch again.
        HideDialog();

        if (m_panel_v_parts_view != null) {
            m_panel_v_parts_view.SetEnableRightSwitch(false);
            m_panel_v_parts_view.MoveWindowOut(false);
        }

        if (m_panel_v_parts_confirm_view != null) {
            m_panel_v_parts_confirm_view.StartVpartsConfirmMode();
            m_panel_v_parts_confirm_view.InitVPartsInfo(parts_item);
            m_panel_v_parts_confirm_view.OnClickOK = () =>
            {
                // Blocks the trade when the V-parts inventory is full. For example, with VPartsNum
                // 100 and VPartsMax 100, a dialog offers the Sell scene or a limit extension and
                // sends no request.
                var isOverflowVParts = UserInfo.Inst.VPartsNum >= UserInfo.Inst.VPartsMax;
                if (isOverflowVParts)
                {
                    bool isTap = false;
                    var title = Localization.Get("TRADER_PANEL_VPARTS_HAVE_MAX_TITLE");
                    var title_sub = Localization.Get("TRADER_PANEL_VPARTS_HAVE_MAX_TITLE_SUB");
                    var message = string.Format(Localization.Get("TRADER_PANEL_VPARTS_HAVE_MAX_MESSAGE"), UserInfo.Inst.VPartsNum, UserInfo.Inst.VPartsMax);
                    var btnL = Localization.Get("TRADER_PANEL_VPARTS_HAVE_MAX_LEFT");

                    CommonDialog.ShowYesNoSub(title, title_sub, message, ButtonColor.Blue, btnL, () => {
                        // isTap marks that the player chose the Sell scene. The close callback
                        // then leaves the OK button disabled, since the scene is changing.
                        isTap = true;
                        CommonDialog.ClosePeekDialog(true);
                        SceneManager.SceneList nextScene = SceneManager.SceneList.Sell;
                        KeyValuePair<string, object>[] keyValue = new KeyValuePair<string, object>[] {
                            new KeyValuePair<string, object>("tabType", BelongingsList.BelongingsTabType.VPARTS)
                        };
                        SceneManager.ReturnToScene(nextScene, SceneManager.Type.Object, true, 0.3f, true, true, false, true, keyValue);
                    },
                    ButtonColor.Green,
                    Localization.Get("TRADER_PANEL_VPARTS_HAVE_MAX_RIGHT"), () => {
                        CommonDialog.ClosePeekDialog(true);
                        UserInfo.Inst.ExtensionVPartsLimit();
                    }, () => {
                        if (!isTap) {
                            m_panel_v_parts_confirm_view.SetEnableOKButton(true);
                        }
                    });
                }
                else
                {
                    var no = parts_item.vpartsInfo.no;
                    // A negative number is sent as 0.
                    if (no < 0) {
                        no = 0;
                    }
                    m_UpdateConnector.RequestGameExecTraderArenaParts(
                        no,
                        (success) =>
                        {
                            if (success == true)
                            {
                                // The inventory cache is dropped, so the enforce tab fetches again
                                // and includes the new part.
                                m_UpdateConnector.m_responseInventoryArenaPartsList = null;

                                // The cost is stored and then subtracted at once, because the
                                // server has already accepted the trade.
                                m_request_material1 = parts_item.vpartsInfo.ma;
                                m_request_material2 = parts_item.vpartsInfo.mb;
                                m_request_material3 = parts_item.vpartsInfo.mc;
                                m_request_material4 = parts_item.vpartsInfo.md;
                                ExecMaterialMinus();

                                if (m_panel_v_parts_view != null) {
                                    m_panel_v_parts_view.DeleteVpartsFromObtainList(parts_item);
                                }
                                // The local count and list are raised to match the server, so the
                                // next full-inventory check sees the new part without a refetch.
                                UserInfo.Inst.VPartsNum++;
                                UserInfo.Inst.VPartsList.Add(parts_item.vpartsInfo.ConvertToSSvInventoryVPartsData());
                                //パーツの獲得処理
                                VPartsObtainWindow.OpenObtainWindow(parts_item.vpartsInfo.ConvertToSSvInventoryVPartsData(), MoveWindowToVPartsMode);
                            }
                        }
                    );
                }
            };
            m_panel_v_parts_confirm_view.OnClickCancel = () =>
            {
                MoveWindowToVPartsMode();
            };
            m_panel_v_parts_confirm_view.MoveWindowIn(
                false,
                () =>
                {
                }
            );
        }
        // Back from the confirm panel returns to the V-parts list.
        m_back_delegate = MoveWindowToVPartsMode;
    }
    //-----------------------------------------------------------------------
    /// <summary>
    /// 全ウィンドウを画面外へ移動
    /// </summary>
    public void MoveAllWindowOut(bool is_reset_pos)
    {
        HideDialog();

        if ( m_panel_bigbtn_view != null ) m_panel_bigbtn_view.MoveWindowOut( is_reset_pos );
        if (m_panel_ship_view != null) m_panel_ship_view.MoveWindowOut(is_reset_pos, m_panel_ship_view.EndModeShip);
        if (m_panel_parts_view != null) m_panel_parts_view.MoveWindowOut(is_reset_pos, m_panel_parts_view.EndModeParts);
        if (m_panel_parts_confirm_view != null) m_panel_parts_confirm_view.MoveWindowOut(is_reset_pos);
        if (m_panel_v_parts_view != null) m_panel_v_parts_view.MoveWindowOut( is_reset_pos, m_panel_v_parts_view.EndModeVParts);
        if (m_panel_v_parts_confirm_view != null) m_panel_v_parts_confirm_view.MoveWindowOut( is_reset_pos);

        // This view is moved out as well as every sub-panel, and back is cleared, so
        // OnClickBackBtn would leave the scene.
        MoveWindowOut( is_reset_pos, null );

        m_back_delegate	= null;
    }

    //-----------------------------------------------------------------------
    private void RequestPartsTradeExec(SSvTraderParts parts)
    {
        // Same full-inventory guard as V-parts, using PartsNum and PartsMax. The close callback
        // re-enables the confirm panel's Yes and No buttons unless the player chose the Sell
        // scene.
        var isOverflowParts = UserInfo.Inst.PartsNum >= UserInfo.Inst.PartsMax;
        if (isOverflowParts)
        {
            bool isTap = false;
            var title = Localization.Get("TRADER_PANEL_PARTS_HAVE_MAX_TITLE");
            var title_sub = Localization.Get("TRADER_PANEL_PARTS_HAVE_MAX_TITLE_SUB");
            var message = string.Format(Localization.Get("TRADER_PANEL_PARTS_HAVE_MAX_MESSAGE"), UserInfo.Inst.PartsNum, UserInfo.Inst.PartsMax);
            var btnL = Localization.Get("TRADER_PANEL_PARTS_HAVE_MAX_LEFT");

            CommonDialog.ShowYesNoSub(title, title_sub, message, ButtonColor.Blue, btnL, () =>
            {
                isTap = true;
                CommonDialog.ClosePeekDialog(true);
                SceneManager.SceneList nextScene = SceneManager.SceneList.Sell;
                KeyValuePair<string, object>[] keyValue = new KeyValuePair<string, object>[] {
                            new KeyValuePair<string, object>("tabType", BelongingsList.BelongingsTabType.PARTS)
                        };
                SceneManager.ReturnToScene(nextScene, SceneManager.Type.Object, true, 0.3f, true, true, false, true, keyValue);
            },
            ButtonColor.Green,
            Localization.Get("TRADER_PANEL_PARTS_HAVE_MAX_RIGHT"), () =>
            {
                CommonDialog.ClosePeekDialog(true);
                UserInfo.Inst.ExtensionPartsLimit();
            }, () =>
            {
                if (!isTap)
                {
                    m_panel_parts_confirm_view.SetYesBtnActive(true);
                    m_panel_parts_confirm_view.SetNoBtnActive(true);
                }
            });
        }
        else {
            // The cost is stored before the request; callback_WaitRequestGameTraderExecForParts
            // subtracts it on success or zeroes it on failure.
            m_request_material1 = parts.ma;
            m_request_material2 = parts.mb;
            m_request_material3 = parts.mc;
            m_request_material4 = parts.md;
            m_UpdateConnector.RequestGameTraderExecForParts(parts.id, callback_WaitRequestGameTraderExecForParts);
        }
    }

    //-----------------------------------------------------------------------
    private void RequestShipTradeExec(SSvTraderShip ship)
    {
            // The ship cost is stored before the request;
            // callback_WaitRequestGameTraderExecForShip decides how and when it is subtracted.
            m_request_material1= ship.ma;
            m_request_material2= ship.mb;
            m_request_material3= ship.mc;
            m_request_material4= ship.md;

            //交換処理
            m_UpdateConnector.RequestGameTraderExecForShip( ship.id, callback_WaitRequestGameTraderExecForShip );
    }

    //-----------------------------------------------------------------------
    private void ShowTradeResultWindow( int parts_bid )
    {
        // The result window is created inside the "trader" UI group and given the obtained part's
        // id to display.
        UIManager.BeginGroup( "trader" );

        GameObject	obj	= UIManager.Instantiate( PanelType.Dialog, ResourceLoader.Load( m_window_parts_obtain ) );

        TraderPartsResultWindow	result_window	= obj.GetComponent<TraderPartsResultWindow>();
        if ( result_window != null )
        {
            result_window.SetPartsInfo( parts_bid );
        }

        UIManager.EndGroup();
    }

    /// <summary>
    /// The level-up panel plays its animation and the level-up sound. The on_finished action runs
    /// after the animation ends, and only when the panel has an Animation component.
    /// </summary>
    private void ShowShipLevelup( System.Action on_finished = null )
    {
        UIManager.BeginGroup("trader");

        GameObject obj = UIManager.Instantiate(PanelType.Dialog, ResourceLoader.Load(m_panel_ship_levelup));
        Animation anim = obj.GetComponent<Animation>();
        if( anim != null )
        {
            anim.Play();

            SeManager.PlaySE(SECommonDef.UNIT_LEVEL_UP, false);

            if( on_finished != null ) {
                StartCoroutine( "ExecOnLevelupAnimEnd", on_finished );
            }
        }

        UIManager.EndGroup();
    }
    /// <summary>
    /// Finds the panel by its object name, waits while its animation plays, then removes the panel
    /// and runs the action. If the panel or its Animation is missing, it removes and runs at once.
    /// </summary>
    private IEnumerator ExecOnLevelupAnimEnd(System.Action function)
    {
        GameObject window_obj = UIManager.GetUIObject( "panel_trade_levelup" );
        if( window_obj != null ) {
            Animation anim = window_obj.GetComponent<Animation>();
            if( anim != null ) {
                while ( anim.isPlaying == true ) {
                    yield return null;
                }
            }
        }

        UIManager.RemoveUIObject("panel_trade_levelup");

        function();
    }

    //-----------------------------------------------------------------------
    public void OnClickBackBtn()
    {
        // Back is ignored while the level-up animation plays. An open card-obtain panel is closed
        // instead of going back, unless it is still playing.
        GameObject obj_levelup_window = UIManager.GetUIObject("panel_trade_levelup");
        if (obj_levelup_window != null) {
            Animation anim = obj_levelup_window.GetComponent<Animation>();
            if (anim != null) { 
                if (anim.isPlaying == true) return;
            }
        }

        if ( CardObtainView.Inst != null ) {
            if ( CardObtainView.IsPanelPlaying() == true ) return;
            CardObtainView.CloseCardObtainAnimationPanel();
            return;
        }

        // With a back delegate the screen steps up one level; without one, touches are disabled
        // and the previous scene is loaded.
        if ( m_back_delegate != null ) {
            SeManager.PlaySE(SECommonDef.WINDOW_CLOSE, false);
            m_back_delegate();
        }
        else {
            SeManager.PlaySE(SECommonDef.BUTTON_OK, false);
            DisableButtonTouch();
            SceneManager.BackScene();
        }
    }

    /// <summary>
    /// Disables list items and buttons on the ship, parts, big-button and parts-confirm panels that
    /// exist.
    /// </summary>
    public void DisableButtonTouch()
    {
        if (m_panel_ship_view != null) {
            m_panel_ship_view.DisableViewableListItem();
        }
        if (m_panel_parts_view != null) {
            m_panel_parts_view.DisableViewableListItem();
        }
        if (m_panel_bigbtn_view != null) {
            m_panel_bigbtn_view.DisableButtonTouch();
        }
        if (m_panel_parts_confirm_view != null) {
            m_panel_parts_confirm_view.DisableButtonTouch();
        }
    }

    //-----------------------------------------------------------------------
    private void callback_WaitRequestGameTraderForParts(bool success)
    {
        if (success)
        {
            // On success, the server's material counts replace the local ones and the parts list
            // is built.
            if (m_UpdateConnector.m_resGameTraderForParts != null)
            {
                UserInfo.Inst.MaterialAlpha = m_UpdateConnector.m_resGameTraderForParts.ma;
                UserInfo.Inst.MaterialBeta  = m_UpdateConnector.m_resGameTraderForParts.mb;
                UserInfo.Inst.MaterialGamma = m_UpdateConnector.m_resGameTraderForParts.mc;
                UserInfo.Inst.MaterialDelta = m_UpdateConnector.m_resGameTraderForParts.md;

                m_panel_parts_view.InitPartsList( m_UpdateConnector.m_resGameTraderForParts.parts );
            }
        }



        // The finish action runs whether the request succeeded or not, and is cleared afterwards
        // so it runs at most once.
        if ( m_on_finished_connection != null) {
            m_on_finished_connection();
        }
        m_on_finished_connection = null;


        // Labels are set directly, with no counting animation.
        UpdateMatrial();
    }
    private void callback_WaitRequestGameTraderExecForParts(bool success)
    {
        if (success)
        {
            bool show_animation = false;

            if (m_UpdateConnector.m_resGameTraderExecForParts != null)
            {
                // An id above 0 means a part was obtained. Materials count down first, and the
                // result window and return to parts mode run only after all four label animations
                // end (through ExecOnPaymentAnimEnd).
                if ( m_UpdateConnector.m_resGameTraderExecForParts.id > 0 ) {
                    //パーツの獲得処理
                    show_animation = true;
                    System.Action end_func = ()=>{
                        ShowTradeResultWindow( m_UpdateConnector.m_resGameTraderExecForParts.id );
                        MoveWindowToPartsMode();
                    };
                    ExecMaterialMinus( end_func );

                    if (m_panel_parts_view != null) {
                        m_panel_parts_view.PlusPartsOwnedNumber(m_UpdateConnector.m_resGameTraderExecForParts.id);
                        m_panel_parts_view.RefreshViewableListItem_cb();
                    }
                    UserInfo.Inst.PartsNum += 1;
                    SeManager.PlaySE(SECommonDef.QUEST_OPEN, false);
                }
            }
            // With no part id, or no response, the cost is subtracted without waiting and the list
            // is shown again at once.
            if( show_animation == false ) {
                ExecMaterialMinus();
                MoveWindowToPartsMode();
            }
        }
        else
        {
            // On failure, the confirm buttons are enabled again so the player can retry, and the
            // pending cost is dropped.
            if (m_panel_parts_confirm_view != null) {
                m_panel_parts_confirm_view.SetYesBtnActive(true);
                m_panel_parts_confirm_view.SetNoBtnActive(true);
            }
            m_request_material1 = 0;
            m_request_material2 = 0;
            m_request_material3 = 0;
            m_request_material4 = 0;
        }
    }
    private void callback_WaitRequestGameTraderExecForShip(bool success)
    {
        if( success ) {

            if ( m_UpdateConnector.m_resGameTraderExecForShip != null ) {
                if ( m_UpdateConnector.m_resGameTraderExecForShip.id > 0 ) {
                    if (m_panel_ship_view != null) {
                        // The ship list gets the new level and the cost of the next step, so the
                        // list shows the price of the next trade.
                        m_panel_ship_view.PlusShipLevelNumber(m_UpdateConnector.m_resGameTraderExecForShip.id, m_UpdateConnector.m_resGameTraderExecForShip.next_ma, m_UpdateConnector.m_resGameTraderExecForShip.next_mb, m_UpdateConnector.m_resGameTraderExecForShip.next_mc, m_UpdateConnector.m_resGameTraderExecForShip.next_md);
                    }
                    // Default end action: subtract the cost, then return to the ship list. It is
                    // used for a new ship (shown through the card-obtain panel) and for a level of
                    // 10 or more.
                    System.Action animation_end_func = ()=>{
                        ExecMaterialMinus();
                        MoveWindowToShipMode();
                    };

                    if( m_UpdateConnector.m_resGameTraderExecForShip.lv > 1 ) {

                        // For a level above 1 and below 10, the end action takes the cost through
                        // AddItemCount with negated amounts instead of ExecMaterialMinus. It then
                        // reloads the detail holder for the next level-up and enables its buttons,
                        // so the player stays on the detail view. Here the m_request_material
                        // fields are not reset.
                        if (m_UpdateConnector.m_resGameTraderExecForShip.lv < 10)
                        {
                            animation_end_func = () => {
                                UserInfo.Inst.AddItemCount(ItemData.ItemType.TRADER_MATERIAL_ALPHA, m_request_material1 * -1);
                                UserInfo.Inst.AddItemCount(ItemData.ItemType.TRADER_MATERIAL_BETA, m_request_material2 * -1);
                                UserInfo.Inst.AddItemCount(ItemData.ItemType.TRADER_MATERIAL_GAMMA, m_request_material3 * -1);
                                UserInfo.Inst.AddItemCount(ItemData.ItemType.TRADER_MATERIAL_DELTA, m_request_material4 * -1);
                                m_ship_detail_holder.LvUpTraderMode(CallBackMoveWindowToShipDetailMode, MoveWindowToShipMode);
                                m_ship_detail_holder.EnableTraderBtns();
                            };
                        }
                        ShowShipLevelup(animation_end_func);
                    }
                    else {
                        // A level of 1 or less is treated as a new ship: the card-obtain animation
                        // plays and then runs the default end action.
                        CardObtainView.CallCardObtainAnimationPanel(m_UpdateConnector.m_resGameTraderExecForShip.id, null, animation_end_func, false, 4500, false);
                    }
                    UserInfo.Inst.UpdateCardList();
                }
            }
        }
        else
        {
            // On failure, the pending cost is dropped and the detail holder's trade buttons are
            // enabled again.
            m_request_material1= 0;
            m_request_material2= 0;
            m_request_material3= 0;
            m_request_material4= 0;
            if (m_ship_detail_holder != null) {
                m_ship_detail_holder.EnableTraderBtns();
            }
        }
    }

    //-----------------------------------------------------------------------
    private void ExecMaterialMinus( System.Action on_finished = null )
    {
        // For example, with MaterialAlpha 100 and m_request_material1 30, Alpha becomes 70; the
        // label then counts from 100 down to 70.
        UserInfo.Inst.MaterialAlpha -= m_request_material1;
        UserInfo.Inst.MaterialBeta  -= m_request_material2;
        UserInfo.Inst.MaterialGamma -= m_request_material3;
        UserInfo.Inst.MaterialDelta -= m_request_material4;

        UpdateMaterialCountDown();

        // Zeroing the pending cost means a second call subtracts nothing.
        m_request_material1 = 0;
        m_request_material2 = 0;
        m_request_material3 = 0;
        m_request_material4 = 0;

        if( on_finished != null ) {
            StartCoroutine( "ExecOnPaymentAnimEnd", on_finished );
        }
    }

    //-----------------------------------------------------------------------
    //  交易所専門のメソッド
    //-----------------------------------------------------------------------
    public void UpdateMaterialCountDown()
    {
        // Only labels whose shown value differs from UserInfo get a counting animation. For
        // example, if only Alpha changed from 100 to 70, only that label counts down and plays its
        // animation; the purchase sound plays once.
        var anim_container  = new List<Animation>();
        var dictionary      = new Dictionary<UICountdownLabel, int>() {
            { m_txt_material1, UserInfo.Inst.MaterialAlpha },
            { m_txt_material2, UserInfo.Inst.MaterialBeta },
            { m_txt_material3, UserInfo.Inst.MaterialGamma },
            { m_txt_material4, UserInfo.Inst.MaterialDelta },
        };
        foreach(var node in dictionary) {
            if(node.Key.GetValue() == node.Value) continue;
            var anim = node.Key.GetComponent<Animation>();
            anim_container.Add(anim);
            // When counting ends, the start animation stops; the end animation plays only if the
            // label is still scaled above 1.
            node.Key.SetCounter(node.Value, () => {
                anim.Stop();
                if ( node.Key.transform.localScale.x > 1f ) {
                    anim.Play( "trade_material_ed" );
                }
            }, SECommonDef.NONE);
        }
        // With no changed label, no sound and no animation play.
        if(anim_container.Count < 1) return;

        SeManager.PlaySE( SECommonDef.PURCHESE, false );

        foreach ( var anim in anim_container ) {
            anim.Play("trade_material_st");
        }
    }

    /// <summary>
    /// Waits for each label's animation in turn, from the first label to the fourth, and runs the
    /// action only once all four have stopped.
    /// </summary>
    private IEnumerator ExecOnPaymentAnimEnd(System.Action function)
    {
        while (m_txt_material1.GetComponent<Animation>().isPlaying == true) {
            yield return null;
        }
        while (m_txt_material2.GetComponent<Animation>().isPlaying == true) {
            yield return null;
        }
        while (m_txt_material3.GetComponent<Animation>().isPlaying == true) {
            yield return null;
        }
        while (m_txt_material4.GetComponent<Animation>().isPlaying == true) {
            yield return null;
        }

        function();
    }

    /// <summary>
    /// Records the mode for GetReturnToSceneKeyValue and shows the belongings button in every mode
    /// except the top menu.
    /// </summary>
    private void ShowChangeBelongingsButton(TraderMode traderMode)
    {
        nowTraderMode = traderMode;

        if (traderMode == TraderMode.None) {
            m_obj_belongings_btn.SetActive(false);
        }
        else {
            m_obj_belongings_btn.SetActive(true);
        }
    }
}
