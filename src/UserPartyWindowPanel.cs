/*
 * Runs the party formation window: it fetches the user's parties, draws ship, unit and support
 * cards in a scrolling row plus an optional helper column, and lets the player view a party or
 * edit it through card-list pickers before saving it. Init, called after SetPartyId, builds the
 * columns, sends the party request and starts a state machine in m_Proc. That machine waits for
 * outside code to move the mode out of INIT, then swaps per-frame handlers for view or edit mode.
 * Edits go into UserPartyWindowData, and m_isDataChanged, checked against a memo of the saved
 * party, decides whether leaving asks to discard.
 */
#define RECORD_ACTION_LOG

using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

public class UserPartyWindowPanel : ObjectGroupTransformerBaseView
{



    // ペインポインタ
    public enum USER_PARTY_WIN_MODE
    {
        /// <summary>
        /// The window stays in this mode from construction until outside code calls GotoViewMode or
        /// GotoEditMode. OnUpdateWaitModeSelect polls every frame, and while the mode is still INIT
        /// it neither slides the window in nor draws mode-specific parts.
        /// </summary>
        INIT,                   // 初期状態
        VIEW_MODE,              // 確認モード
        EDIT_MODE,              // 編集モード
        /// <summary>
        /// Set only by CloseWindowInstance, which also replaces the per-frame handler with
        /// OnWaitClearInstance, so JudgeModeChange never has to handle it.
        /// </summary>
        WAIT_END,               // 終了待ち
    }



    /// <summary>
    /// UI PARTS
    /// </summary>

    // 操作可能な画面内の矢印
    public GameObject m_objArrowR;
    public GameObject m_objArrowL;

    // パーティ情報
    public GameObject m_objMainTeamMark;                // メインパーティマーク
    public UIEventListener m_btnChangeTeam;
    public UILabel m_txtMainTeam;                       // 画面表示チーム
    public UIEventListener m_btnInfoSwitch;
    // リーダースキル
    public GameObject m_objLeaderSkillPanel;            // リーダースキルパネル
    public UILabel m_txtLeaderSkillDetail;              // リーダースキル解説文
    /// <summary>
    /// Started by UpdateLeaderSkillDraw after the skill text is set. That text is flattened to one
    /// line first, so this scroller moves a single line through the panel.
    /// </summary>
    public AutoScrollWrapContent m_autoscrollLeaderSkillDetail;

    // 出撃情報
    public GameObject m_objSetoffPanel;             // 出撃情報ウィンドウ
    public UISprite m_sprBtlMode;                   // バトルモード
    public UILabel m_txtChapter;                    // 章
    public UILabel m_txtStory;                      // ストーリ
    public UILabel m_txtGeology;                    // 地形表記
    public UILabel m_txtStage;                      // エリア
    public UISprite m_sprSpRule;                    // 特殊ルール

    // 基地エディットモード限定表示
    public GameObject m_objRootEditMode;
    // コスト
    public GameObject m_bgCostNormal;
    public GameObject m_bgCostOver;
    public UILabel m_labelCost;
    public UILabel m_labelCostSlash;
    public UILabel m_txtCurrentCost;
    public UILabel m_txtMaxCost;
    public UILabel m_txtCostUpEndTime;
    /// <summary>
    /// Shown only while the party-list response carries a positive cost bonus whose end time is
    /// still in the future. It counts down to that end time and switches the end-time label to a
    /// time-up text when it runs out.
    /// </summary>
    public LimitTimeCounter m_lmtCostUp;
    // ボタン
    public UIEventListener m_btnAutoTeam;
    public UIEventListener m_btnDecide;

    // 基地確認モード限定表示
    public GameObject m_objRootViewMode;
    // ＡＰ
    public GameObject m_objApPanel;                     // APパネルを制御するルートオブジェクト
    public UIProgressBar m_barAp;                       // プログレスバー
    /// <summary>
    /// Trails m_barAp while AP is being spent. UpdateStaminaDecrease drops the front bar at once to
    /// the post-cost value and lowers this one step by step, so the spent part shows as the gap
    /// between the two bars.
    /// </summary>
    public UIProgressBar m_barApDecrease;               // 裏にあるプログレスバー
    public UILabel m_txtCurrentAp;                      // 現在ＡＰ
    public UILabel m_txtMaxAp;                          // 最大ＡＰ
    public UILabel m_txtApRecTime;                      // ＡＰ回復時間
    // ボタン
    public UIEventListener m_btnFormation;
    public UIEventListener m_btnSetOff;

    // 編成情報(親)
    public UIScrollView m_card_columns_scroll;
    public GameObject m_ItemPrefab;
    /// <summary>
    /// Column items created once by CreateCardColumnPanelItem and kept across later Init calls.
    /// Indices below MAX_CHARA are unit slots, with slot 0 as the leader, and index MAX_CHARA is
    /// the column that DrawCurrentPartyShipInfo draws the ship into.
    /// </summary>
    private List<UserPartyWindowItem> m_card_columns = null;
    /// <summary>
    /// Separate column for a helper or special guest. It is created after m_card_columns and stays
    /// hidden until SetHelperInfo or SetSpGuestInfo passes a non-null value; SetFriendColumeVisible
    /// moves it in and out of the row.
    /// </summary>
    private UserPartyWindowItem m_friend_columns = null;
    // 編成情報(子)のサイズ
    private const float m_item_column_width = 220f;		// 横幅

    // チー切替画面プレハブ
    public GameObject m_TeamSelectWindowPrefab;



    // 閉じる時に呼ぶデリゲート
    public System.Action m_closeAction = null;
    // マイページに戻る時に呼ぶデリゲート
    public System.Action m_mypageAction = null;
    // 出撃ボタンが押されたとき呼ぶデリゲート
    public System.Action m_setoffAction = null;
    /// <summary>
    /// Start reads this to choose the menu bar title, and the save callback reads it to decide
    /// whether a save from the decide button offers to set off. SetSetoffAction therefore has to
    /// run before Start for the title to match.
    /// </summary>
    public bool isSetoffActionExist { get{return (m_setoffAction != null);}}

    // 現在表示しているクエストのタイプ
    private int questType;

    // 決定ボタン押下中フラグ（連続タップ防止）
    private bool m_is_decide_btn_pressed = false;

    // 非表示用カードリストクラス
    public CardCharaNameChecker m_nameChecker = new CardCharaNameChecker();

    // ダメージ率に応じて使えないカードにアイコンを表示するかどうかのフラグ
    public bool isDisableUsedNames = false;

    // データが変更されているかのステータス
    private bool m_isDataChanged = false;
    /// <summary>
    /// Dirty flag for unsaved edits. The exit and party-change dialogs first call
    /// CheckFormationChangeState, which turns it back to false when the party again equals the memo
    /// taken at the last load or save.
    /// </summary>
    public bool IsDataChanged { get{ return m_isDataChanged; } set{ m_isDataChanged = value; } }


    // 現在のウィンドウモード
    private USER_PARTY_WIN_MODE m_windowMode = USER_PARTY_WIN_MODE.INIT;
    public USER_PARTY_WIN_MODE WindowMode { get{return m_windowMode;} }
    // モード遷移可否フラグ
    private bool m_enable_mode_exchange = false;
    /// <summary>
    /// When true, the formation button may switch VIEW_MODE to EDIT_MODE, and closing from
    /// EDIT_MODE returns to VIEW_MODE instead of closing the window.
    /// </summary>
    public bool EnableModeChange
    {
        get { return m_enable_mode_exchange; }
        set { m_enable_mode_exchange = value; }
    }
    // ＡＰ減少演出中かどうか
    private bool m_is_ap_decreasing = false;
    /// <summary>
    /// True from the start of UpdateStaminaDecrease until 0.15 seconds after its count reaches the
    /// post-cost value. Every place that stops the stamina coroutines also clears it.
    /// </summary>
    public bool IsApDecreasing{ get { return m_is_ap_decreasing; } }



    // バトル情報オブジェクト（親）のデータ処理クラス
    private UserPartyWindowData m_data = new UserPartyWindowData();
    /// <summary>
    /// Each Init replaces the underlying object, so a reference fetched before Init keeps pointing
    /// at the discarded data.
    /// </summary>
    public UserPartyWindowData Data{ get{ return m_data; } }

    // 通信クラス
    private BattleFormationConnector m_UpdateConnector = new BattleFormationConnector();
    // 処理プロセス
    private Procedure m_Proc = new Procedure();
    // 通信用処理プロセス
    private Procedure m_ConnectProc = new Procedure();

    // 行動力情報
    private SSvUserStamina m_userStamina;
    // メニューバー
    private MenuBarTopView m_menu_bar;
    // 表示する部隊ID
    private int partyId;

    // 機体背景テクスチャ
    private Texture2D m_robot_bg_tex;
    private Texture2D m_robot_bg_c;
    private Texture2D m_robot_bg_uc;
    private Texture2D m_robot_bg_r;
    private Texture2D m_robot_bg_sr;
    private Texture2D m_robot_bg_ssr;



    // unit_selectからコピー
    // 編成ボタン拡張モード（クエストIDより）
    public StructDefExtentions.SpecificAbilityType SpecificAbilityType
    {
        // Only NEW_CHALLENGE returns NONE. Every other quest type returns CANNOT, including the
        // value 1 that Awake sets before InitSetoffPanel runs; GotoUnitSelectMode passes the
        // result to the unit list.
        get
        {
            if( questType == (int)StructDefExtentions.QuestCategoryPoint.NEW_CHALLENGE )
            {
                return StructDefExtentions.SpecificAbilityType.NONE;
            }
            return StructDefExtentions.SpecificAbilityType.CANNOT;
        }
    }



    #region Handling Log Action
    // ソートアクションログ用
    private const string BATTLE_FORMATION_UNIT_SORT_KEY = "battle_formation_unit_sort_key";
    /// <summary>
    /// Each picker saves and reloads its sort order under its own key, so changing the order in the
    /// ship list leaves the unit and support lists as they were.
    /// </summary>
    private const string BATTLE_FORMATION_SHIP_SORT_KEY = "battle_formation_ship_sort_key";
    private const string BATTLE_FORMATION_SUP_SORT_KEY = "battle_formation_sup_sort_key";
    #endregion

    // コスト超過ウィンドウ
    private const string m_prefabCostOverWindowFile = "Assets/Design/MenuUI/MenuFlow/UserPartyWindow/Prefab/panel_cost_over_pop.prefab";
    /// <summary>
    /// Name that UIManager.RemoveUIObject uses to take the cost-over pop-up down again in
    /// JudgeCostOverWindow's close method.
    /// </summary>
    private const string m_prefabCostOverWindowName = "panel_cost_over_pop";

    // 自身のインスタンス
    private static UserPartyWindowPanel instance = null;
    /// <summary>
    /// Set in Awake. OnDestroy clears it only when it still points at this object, so destroying an
    /// older panel after a newer one has woken leaves the newer one reachable.
    /// </summary>
    public static UserPartyWindowPanel Instance { get { return instance; } }

    // ヘルパー・スペシャルゲストがいる時はtrue
    public bool m_IsHelperExist
    {
        get
        {
            // True whenever Data holds a cached helper unit. DrawWindowPartsForCurrentMode uses it
            // to hide the helper column in edit mode and show it again in view mode.
            if(Data != null)
            {
                return ( Data.CachedHelperUnit != null );
            }
            return false;
        }
    }

    // 通信中かどうか
    public bool IsConnecting
    {
        // True while either the window's own connector or any column item has a request in flight.
        // The column items are checked only when the connector exists.
        get
        {
            if( m_UpdateConnector != null )
            {
                if( m_UpdateConnector.IsConnecting == true )
                {
                    return true;
                }

                if( m_card_columns != null )
                {
                    foreach( UserPartyWindowItem item in m_card_columns )
                    {
                        if( item != null && item.IsConnecting == true )
                        {
                            return true;
                        }
                    }
                }
            }

            return false;
        }
    }

    // ゲストリスト設定通信が成功したか
    private bool m_isSuccessRequestGameUnitGameUnitPartySet = false;
    /// <summary>
    /// Cleared just before each party save request and set only by the save callback on success, so
    /// callers can read it after a save to see whether that save went through.
    /// </summary>
    public bool IsSuccessRequestGameUnitGameUnitPartySet
    {
        get { return m_isSuccessRequestGameUnitGameUnitPartySet; }
    }


    //=====================================================================
    //
    // unity mono behaviour
    //
    //




    private void Awake()
    {
        // questType keeps this value until InitSetoffPanel overrides it, and SpecificAbilityType
        // depends on it. The static instance is taken here, so other code can reach the panel
        // before Start.
        questType = 1;
        instance = this;
    }



    private void Start()
    {
        // Registered here and removed again with StaticManager.Pop in OnDestroy.
        StaticManager.Push( gameObject );

        // マイページ遷移
        var onMypageExec = new System.Action( () =>
        {
            // バトルフォーメーション終了
            CloseWindowInstance();

            if( UserPartyWindowModelController.Inst != null )
            {
                UserPartyWindowModelController.Inst.Destory3DBase();
            }

            // マイページ遷移
            SceneManager.ReturnToScene(
                SceneManager.SceneList.MyPage,
                SceneManager.Type.Object,
                true,
                0.3f,
                true,
                true,
                false,
                true,
                null
            );
        } );

        // Goes through OpenExitDialog only when edits are flagged. There, choosing to discard
        // reverts the party first; onMypageExec then closes this window, drops the 3D base and
        // returns to the My Page scene.
        m_mypageAction = new System.Action( () =>
        {
            // 変更があった場合、確認ダイアログを表示する
            if( m_isDataChanged == true )
            {
                OpenExitDialog( onMypageExec );
            }
            else
            {
                // マイページ遷移
                onMypageExec.Invoke();
            }
        } );

        // UI
        if( isSetoffActionExist == true )
        {
            // With a setoff action the bar shows the team-confirmation title and no subtitle;
            // otherwise it shows the formation title with the party subtitle. Both route the back
            // button through BackAction, which runs m_closeAction.
            m_menu_bar = MenuBarManager.CreateMenuBar(
                trans_controller.m_objs[(int)USER_PARTY_WINDOW_CONTROLLER.OBJECT_INDEX.INFO_ROOT].transform,
                null,
                Localization.Get( "TEAM_CONFIRMATION_TITLE" ),
                string.Empty,
                this.BackAction,
                m_mypageAction,
                22
            );
        }
        else
        {
            m_menu_bar = MenuBarManager.CreateMenuBar(
                trans_controller.m_objs[(int)USER_PARTY_WINDOW_CONTROLLER.OBJECT_INDEX.INFO_ROOT].transform,
                null, Localization.Get( "BATTLE_FORMATION_TITLE" ),
                Localization.Get( "TOP_BAR_SUB_MESSAGE_PARTY" ),
                this.BackAction,
                m_mypageAction,
                29
            );
        }

        m_btnInfoSwitch.onClick = ( GameObject btn ) =>
        {
            // Advances every column, and the helper column, to its next info plate together, so
            // the whole row always shows the same kind of detail.
            ChangeDetailToNextInfoPlate();
        };

        m_btnChangeTeam.onClick = ( GameObject btn ) =>
        {
            // Ignored until the model download has finished. With unsaved edits, the team picker
            // opens only through OpenChangedPartyDialog and only while no save is in flight, so
            // the player first chooses to keep or discard the edits.
            if (UserPartyWindowModelController.IsDownloadLoadFinished() == true &&
                m_TeamSelectWindowPrefab != null &&
                Data != null)
            {
                // 変更があれば、変更破棄確認ダイアログを表示する
                if (m_isDataChanged == true)
                {
                    if (m_UpdateConnector.IsConnecting == false)
                    {
                        SeManager.PlaySE(SECommonDef.BUTTON_OK, false);
                        OpenChangedPartyDialog(OpenPartyChangeWindow);
                    }
                }
                else
                {
                    SeManager.PlaySE(SECommonDef.BUTTON_OK, false);
                    // 部隊切り替え確認ウィンドウを開く
                    OpenPartyChangeWindow();
                }
            }
        };

        m_btnAutoTeam.onClick = ( GameObject btn ) =>
        {
            // After confirmation, AutoFormation runs and the dialog closes. AutoFormation itself
            // does nothing outside EDIT_MODE.
            if( UserPartyWindowModelController.IsDownloadLoadFinished() == true )
            {
                SeManager.PlaySE( SECommonDef.BUTTON_OK, false );

                // 確認ダイアログ
                CommonDialog.ShowYesNoDialog(
                    Localization.Get( "USER_PARTY_WINDOW_AUTO_FORMATION_CONFIRM_TITLE" ),
                    Localization.Get( "USER_PARTY_WINDOW_AUTO_FORMATION_CONFIRM_INFO" ),
                    Localization.Get( "USER_PARTY_WINDOW_AUTO_FORMATION_CONFIRM_NO" ),
                    Localization.Get( "USER_PARTY_WINDOW_AUTO_FORMATION_CONFIRM_YES" ),
                    null,
                    () =>
                    {
                        // 自動クラス決めて
                        AutoFormation();
                        // 閉じる
                        CommonDialog.ClosePeekDialog();
                    }
                );
            }
        };

        m_btnDecide.onClick = ( GameObject btn ) =>
        {
            Heaven.ToolLog.SetLogAction( LogActionDef.TEAMEDIT_DECIDE );

            // m_is_decide_btn_pressed blocks repeated taps until
            // callback_WaitRequestGameUnitGameUnitPartySet resets it, whether the save succeeded
            // or failed. The flag also tells that callback the save came from this button.
            if (WindowMode == USER_PARTY_WIN_MODE.EDIT_MODE &&
                m_is_decide_btn_pressed == false)
            {
                // 連続タップ防止
                m_is_decide_btn_pressed = true;

                // リーダー機体も含め、編成を確定する
                RequestCurrentPartySet( callback_WaitRequestGameUnitGameUnitPartySet );
            }
        };

        m_btnFormation.onClick = ( GameObject btn ) =>
        {
            Heaven.ToolLog.SetLogAction( LogActionDef.QUEST_TEAMSELECT_TEAM_EDIT );

            // Needs both EnableModeChange and VIEW_MODE. OnUpdateViewMode sees the new mode on the
            // next frame and redraws the window for editing.
            if( m_enable_mode_exchange == true && WindowMode == USER_PARTY_WIN_MODE.VIEW_MODE )
            {
                GotoEditMode();
            }
        };

        m_btnSetOff.onClick = ( GameObject btn ) =>
        {
            Heaven.ToolLog.SetLogAction( LogActionDef.QUEST_TEAMSELECT_PLAY_BATTLLE );

            // Any action set by SetSetoffAction runs directly here, without saving first.
            if( m_setoffAction != null )
            {
                m_setoffAction();
            }
        };
    }



    protected override void Update()
    {
        // Three procedures run in order each frame: the base class procedure, the window state
        // machine in m_Proc, and m_ConnectProc.
        pro.Execute();
        m_Proc.Execute();

        // 通信のみ別処理プロセスに排他で走らせる
        m_ConnectProc.Execute();
    }



    protected override void OnDestroy()
    {
        // 行動力の描画処理を落とす
        this.StopCoroutine( "UpdateStaminaTime" );
        // Stopping by name matches how the stamina coroutines are started, so both animations end
        // before the panel goes. Any request still in flight is aborted, the procedures are
        // emptied, and the static instance is released only when it is still this object.
        this.StopCoroutine( "UpdateStaminaDecrease" );
        m_is_ap_decreasing = false;

        m_Proc.Func = null;
        m_ConnectProc.Func = null;

        if( m_UpdateConnector != null && m_UpdateConnector.IsConnecting == true )
        {
            m_UpdateConnector.Abort();
        }

        m_ItemPrefab = null;
        m_TeamSelectWindowPrefab = null;

        StaticManager.Pop( gameObject );

        pro.Func = null;
        _Destroy();
        if( instance == this ) instance = null;
    }



    // 戻るボタン押下
    private void SendMessageBack()
    {
        //log
        Heaven.ToolLog.SetLogAction( LogActionDef.COMMON_BACK_ESCAPE );

        // BackAction plays the OK sound and runs the close chain built by SetCloseAction, which
        // may ask about unsaved changes first.
        BackAction();
    }

    private void BackAction()
    {
        SeManager.PlaySE( SECommonDef.BUTTON_OK, false );

        if (m_closeAction != null)
        {
            m_closeAction();
        }
    }


    //=====================================================================
    //
    // public function
    //
    //
    /// <summary>
    /// ウィンドウ初期化
    /// </summary>
    public void Init()
    {
        // 強制で無し
        UnitCardListDataModel.Instance.MemoState = UnitCardListDataModel.MEMO_STATE.NO_MEMO;

        // A fresh data object on every Init, so earlier party data and memos are dropped. The
        // party-list response later fills it through SetData.
        m_data = new UserPartyWindowData();
        Data.FormatData();

        // Background textures are loaded on each Init, before any column is drawn, because
        // GetRobotBgTex hands them out by rarity.
        InitRobotBgTex();

        // UI描画
        if( m_card_columns == null )
        {
            // Columns are built only on the first Init. The helper column depends on them, so it
            // is created afterwards.
            CreateCardColumnPanelItem();
        }

        // ヘルパー用
        if( m_friend_columns == null )
        {
            CreateFriendColumnPanelItem();
        }

        // テンプレートを動的に生成しているためここで非表示を適用
        SetFriendColumeVisible( false );

        // Installs the default close chain with no extra step. Callers that need one call
        // SetCloseAction again after Init.
        SetCloseAction( null );

        m_card_columns_scroll.onDragFinished = () =>
        {
            // Arrows show there is more row to scroll toward: the right arrow while the bar is
            // below 0.99, the left while it is above 0.01. At 0.5 both show, and at 0.0 only the
            // right one does.
            m_objArrowR.SetActive( m_card_columns_scroll.horizontalScrollBar.value < 0.99f );
            m_objArrowL.SetActive( m_card_columns_scroll.horizontalScrollBar.value > 0.01f );
        };

        // Called once here to set the arrows before any drag has happened.
        m_card_columns_scroll.onDragFinished();

        // 部隊情報を取得する
        m_UpdateConnector.RequestGameUserPartyList( callback_WaitRequestGameUserPartyList, partyId );
        // 通信が終わるまで待機する
        m_Proc.Func = OnUpdateWaitResponse;
    }


    /// <summary>
    /// Fetches the given party number instead of partyId. The shared callback replaces Data's
    /// parties, redraws mode parts and takes a new memo, but leaves m_Proc as it is.
    /// </summary>
    public void RefreshPartyList(int teamNumber)
    {
        // 部隊情報を再取得する
        m_UpdateConnector.RequestGameUserPartyList(callback_WaitRequestGameUserPartyList, teamNumber);
    }


    /// <summary>
    /// ウィンドウ終了
    /// </summary>
    public void CloseWindowInstance()
    {
        // The mode change stops the mode handlers from reacting, and MoveWindowOut starts the
        // slide-out. OnWaitClearInstance destroys the object once sliding and connecting have both
        // ended.
        m_windowMode = USER_PARTY_WIN_MODE.WAIT_END;
        m_Proc.Func = OnWaitClearInstance;
        MoveWindowOut( false );
    }
    #region 行動力表示
    public void StartWindowApDraw()
    {
        // 行動力情報
        m_userStamina = new SSvUserStamina();
        // The UI is updated only in the callback. The check on this uses Unity's destroyed-object
        // comparison, so a panel destroyed before the reply arrives is left alone.
        UserInfo.Inst.UpdateStaminaInfo( null, ( SSvUserStamina res ) =>
        {
            if( this != null )
            {
                m_userStamina = res;

                // Bar fill is current over maximum: for example, 30 of 60 AP gives 0.5. Both bars
                // start equal, so no spending gap shows.
                m_barAp.value = (float)m_userStamina.st / (float)m_userStamina.st_max;
                m_barApDecrease.value = m_barAp.value;

                m_txtMaxAp.text = m_userStamina.st_max.ToString();

                this.StopCoroutine( "UpdateStaminaTime" );
                this.StopCoroutine( "UpdateStaminaDecrease" );
                m_is_ap_decreasing = false;
                // Any running recovery or spending animation is stopped, and its flag cleared,
                // before the recovery display restarts from the fresh values.
                this.StartCoroutine( "UpdateStaminaTime" );
                m_objApPanel.SetActive( true );
            }
        } );
    }
    #endregion 行動力表示

    #region 所持機体数取得関係

    public int GetUnitCount( bool include_helper = true )
    {
        if( Data != null )
        {
            // Counts through Data, with the helper included unless asked otherwise; returns 0 when
            // there is no data.
            return Data.GetUnitCount( include_helper );
        }

        return 0;
    }
    #endregion 所持機体数取得関係

    // ＡＰ表示用コルーチン
    private IEnumerator UpdateStaminaTime()
    {
        // 時間取得
        long startTime = TimeManager.CurrentTime;
        // Recovery is taken to end MaxStaminaTime after now. When that time is zero the two values
        // match, and the bar is drawn full at once.
        long endTime = TimeManager.CurrentTime + UserInfo.Inst.MaxStaminaTime;   // 回復終了時刻

        // 回復不要なら満タン処理
        if( startTime != endTime )
        {
            float increase = 0;       // １フレームごとの増加量
            float increaseBar = 0;    // １フレームごとの増加バーの量
            // Rate per time unit of the missing AP. With MaxStamina 100, CurrentStamina 40 and
            // MaxStaminaTime 1200, increase is 60 × 1000 / 1200 × 0.001 = 0.05 AP. increaseBar is
            // then 0.05 / 100 = 0.0005, so after 600 units the bar has grown by 0.3.
            if( m_userStamina.st_max > 0)
            {
                //current時間x1000した値を時間で割って、さらに1000で割って小数点の秒精度にしている。
                increase = (UserInfo.Inst.MaxStamina - UserInfo.Inst.CurrentStamina) * 1000 / UserInfo.Inst.MaxStaminaTime * 0.001f;
                increaseBar = increase / UserInfo.Inst.MaxStamina;
            }

            float startBar = m_barAp.value;
            while( TimeManager.CurrentTime < endTime )
            {
                long lapseTime = TimeManager.CurrentTime - startTime;

                m_txtCurrentAp.text = UserInfo.Inst.CurrentStamina.ToString();
                // The bar grows linearly from where it stood when the coroutine began and is
                // capped at 1. The AP number shown is read from UserInfo on each pass rather than
                // computed.
                m_barAp.value = Mathf.Min( startBar + ( lapseTime * increaseBar ), 1 );
                m_barApDecrease.value = m_barAp.value;

                long remainTime = endTime - TimeManager.CurrentTime;
                m_txtApRecTime.text = TimeUtil.Time2String( remainTime, TimeUtil.TIME_TYPE.MMSS );

                // One refresh per second; the loop ends once TimeManager reaches the end time, and
                // the bar is then drawn full.
                yield return new WaitForSeconds( 1.0f );
            }

            // バー止まり対策
            m_txtCurrentAp.text = UserInfo.Inst.CurrentStamina.ToString();

            // 満タン処理
            StaminaFull();
        }
        // もうすでに回復している
        else
        {
            // Drawn as full when there is nothing left to recover.
            StaminaFull();
        }

        yield break;
    }

    #region ＡＰ消費演出

    /// <summary>
    /// Stops the recovery display so it cannot redraw the bars while the spending animation runs.
    /// Starting by name lets OnDestroy and the reset methods stop it by the same name.
    /// </summary>
    public void StartWindowApCost( int cost_ap )
    {
        this.StopCoroutine( "UpdateStaminaTime" );
        this.StopCoroutine( "UpdateStaminaDecrease" );
        this.StartCoroutine( "UpdateStaminaDecrease", cost_ap );
    }

    private IEnumerator UpdateStaminaDecrease( int cost_ap )
    {
        // The back bar starts where the front bar was, so the part about to be spent becomes
        // visible as the gap.
        m_barApDecrease.value = m_barAp.value;

        // AP after the cost, clamped between 0 and the larger of st_max and current AP, so stamina
        // above the normal maximum is kept. For example, 50 AP with cost 10 gives 40, and cost 70
        // gives 0.
        int ap_after_decrease = Mathf.Clamp(
            UserInfo.Inst.CurrentStamina - cost_ap,
            0,
            Mathf.Max( m_userStamina.st_max, UserInfo.Inst.CurrentStamina )
        );

        // The front bar jumps straight to the result, held to 0..1, so 40 of 100 gives 0.4 at
        // once.
        m_barAp.value = Mathf.Clamp( (float)ap_after_decrease / (float)m_userStamina.st_max, 0f, 1f );
        m_is_ap_decreasing = true;
        int ap_to_decrease = cost_ap;


        // 時間取得
        long startTime = TimeManager.CurrentTime;
        // Only used to print the remaining recovery time once. Unlike UpdateStaminaTime, this
        // reads st_time_max from the last stamina reply.
        long endTime = TimeManager.CurrentTime + m_userStamina.st_time_max;   // 回復終了時刻

        // 回復不要なら満タン処理
        if( startTime != endTime )
        {
            if( TimeManager.CurrentTime < endTime )
            {
                long remainTime = endTime - TimeManager.CurrentTime;
                m_txtApRecTime.text = TimeUtil.Time2String( remainTime, TimeUtil.TIME_TYPE.MMSS );
            }
        }

        // Counts down one AP per 0.05 seconds. With 50 AP and cost 10, the label shows 49, 48 … 40
        // and the back bar falls from 0.49 to 0.40 over half a second. The loop stops early if
        // either bar object is gone.
        while( m_barApDecrease != null && m_barAp != null )
        {
            if( ap_to_decrease > 0 )
            {
                ap_to_decrease--;

                m_txtCurrentAp.text = GetStaminaText( ap_after_decrease + ap_to_decrease );

                // Above st_max the back bar is left as it was, since a ratio over 1 cannot be
                // drawn. The label still counts down, in yellow while the value is over
                // MaxStamina.
                if( ap_after_decrease + ap_to_decrease < m_userStamina.st_max )
                {
                    m_barApDecrease.value = (float)( ap_after_decrease + ap_to_decrease ) / (float)m_userStamina.st_max;
                }

                yield return new WaitForSeconds( 0.05f );
            }
            else
            {
                break;
            }
        }

        // Short hold so the final state stays visible before IsApDecreasing goes false.
        yield return new WaitForSeconds( 0.15f );

        m_is_ap_decreasing = false;

        yield break;
    }
    #endregion

    /// <summary>
    /// ＡＰ満タン時の描画更新
    /// </summary>
    public void StaminaFull()
    {
        // Also stops the recovery coroutine when called from inside it, which is how
        // UpdateStaminaTime ends its run. The time label is set to zero.
        this.StopCoroutine( "UpdateStaminaTime" );

        m_barAp.value = 1f;
        m_txtCurrentAp.text = GetStaminaText( UserInfo.Inst.CurrentStamina );
        m_txtApRecTime.text = TimeUtil.Time2String( 0, TimeUtil.TIME_TYPE.MMSS );
    }

    public void SetBtnTouchable( bool is_touchable )
    {
        // Toggles the colliders rather than the buttons, so the buttons stay visible but ignore
        // touches. AutoFormation turns them off until the auto-formation callback.
        m_btnChangeTeam.GetComponent<BoxCollider>().enabled = is_touchable;
        m_btnAutoTeam.GetComponent<BoxCollider>().enabled = is_touchable;
        m_btnDecide.GetComponent<BoxCollider>().enabled = is_touchable;
        m_btnFormation.GetComponent<BoxCollider>().enabled = is_touchable;
        m_btnSetOff.GetComponent<BoxCollider>().enabled = is_touchable;
    }

    public void SetCloseAction( System.Action on_close )
    {
        // Close chain. In EDIT_MODE with mode changes enabled, closing only returns to VIEW_MODE
        // and on_close is not run. Otherwise on_close runs first and then the window closes.
        System.Action onCloseExec = () =>
        {
            // バトルフォーメーション確認から戻る場合
            if( m_windowMode == USER_PARTY_WIN_MODE.EDIT_MODE &&
                m_enable_mode_exchange == true )
            {
                GotoViewMode();
            }
            // 出撃確認の事前確認として呼ばれた場合
            else
            {
                if( on_close != null )
                {
                    on_close();
                }

                CloseWindowInstance();
            }
        };

        // Unsaved edits send the close through OpenExitDialog. There, choosing to discard reverts
        // the party and continues, and choosing to stay does nothing.
        m_closeAction = () =>
        {
            // データが書き換わっている
            if( m_isDataChanged == true )
            {
                OpenExitDialog( onCloseExec );
            }
            else
            {
                onCloseExec.Invoke();
            }
        };
    }

    public void SetSetoffAction( System.Action on_setoff )
    {
        // Has to be set before Start for the menu bar title, and before a decide-button save for
        // the setoff confirmation to appear.
        m_setoffAction = on_setoff;
    }

    /// <summary>
    /// 全てのアイテムのクリック判定を一律で操作する
    /// </summary>
    /// <param name="isActive"></param>
    public void SetActiveAllBtnAction( bool isActive )
    {
        // Iterates m_card_columns without a null check, so it has to run after Init has built the
        // columns.
        foreach( UserPartyWindowItem item in m_card_columns )
        {
            if( item != null )
            {
                item.SetActiveBtnCollider( isActive );
            }
        }

        if( m_friend_columns != null )
        {
            m_friend_columns.SetActiveBtnCollider( isActive );
        }
    }

    // 遷移可能ならば編集モードに遷移する
    public void GotoEditMode()
    {
        // Sets the mode without checks; callers such as the formation button check
        // EnableModeChange themselves. The m_Proc handler redraws the window for the new mode on
        // the next frame.
        m_windowMode = USER_PARTY_WIN_MODE.EDIT_MODE;
    }

    // 遷移可能ならば確認モードに遷移する
    public void GotoViewMode()
    {
        m_windowMode = USER_PARTY_WIN_MODE.VIEW_MODE;
    }

    /// <summary>
    /// 選択チーム切り替え
    /// </summary>
    /// <param name="party_to_focus"></param>
    public void ChangeCurrentFocusParty( int party_to_focus  )
    {
        if(Data != null )
        {
            // Clears the cost meter and leader skill, then force-clears each unit column's model
            // before the new party's cards are drawn.
            ClearCurrentPartyInfo();

            // 改めて３パーティ情報をセットする
            for( int i=0; i<(int)UserPartyWindowData.ePartyConstant.MAX_CHARA; i++)
            {
                m_card_columns[i].ForceClearColumnModel();
            }

            // The focus changes before drawing and the memo is retaken afterwards, so the newly
            // shown party becomes the baseline for unsaved-change checks.
            Data.SetCurrentFocusParty( party_to_focus );

            DrawCurrentPartyInfo();

            Data.MemoCurrentParty();

            // Plates are refreshed last, so they show the new party's values.
            RenewDetailToNextInfoPlate();
        }
    }

    public void ChangeMainParty( int party_to_set_main, System.Action on_success )
    {
        // Ignored while a request is in flight. On success, on_success runs first; then Data
        // records the new main party and the main-team mark is updated for the focused party.
        if( m_UpdateConnector.IsConnecting == false )
        {
            System.Action<bool> dlg = ( bool success ) =>
            {
                if( success == true )
                {
                    if( on_success != null )
                    {
                        on_success();
                    }

                    if(Data != null )
                    {
                        Data.SetMainParty( party_to_set_main );

                        // 選択チームがメインチームならアバターを表示する
                        if( Data.IsCurrentPartyExist() == true )
                        {
                            m_objMainTeamMark.SetActive( Data.IsCurrenFocusPartyMainParty );
                        }
                    }
                }
            };

            m_UpdateConnector.RequestGameMainPartySet( dlg, party_to_set_main );
        }
    }

    /// <summary>
    /// カードインスタンスから現在のパーティのユニットクラスを取得する
    /// </summary>
    /// <param name="unit_card"></param>
    /// <returns></returns>
    public SSvUnit GetCurrentTeamCachedUnit( SSvCard unit_card )
    {
        if( Data != null )
        {
            return Data.GetCurrentFocusPartyCachedUnit( unit_card );
        }
        return null;
    }
    /// <summary>
    /// 現在のパーティのユニットクラスをセットする
    /// </summary>
    /// <param name="unit"></param>
    public void SetCurrentTeamCachedUnit( SSvUnit unit )
    {
        if( Data != null )
        {
            Data.SetCurrentFocusPartyCachedUnit( unit );
        }
    }
    /// <summary>
    /// ヘルパーユニットのキャッシュをセットする
    /// </summary>
    public void CacheHelperUnit( SSvUnit unit )
    {
        if( Data != null )
        {
            Data.CacheHelperUnit( unit );
        }
    }
    /// <summary>
    /// サポーターメカのキャッシュをセットする
    /// </summary>
    public void CacheHelperSupport( params SSvSupport[] support )
    {
        if( Data != null )
        {
            Data.CacheHelperSupport( support );
        }
    }

    /// <summary>
    /// 艦の編成を外す
    /// </summary>
    public void ClearCurrentTeamShip()
    {
        if( Data != null )
        {
            Data.SetCurrentFocusPartyShip( null, false );
        }
    }
    /// <summary>
    /// ユニットの編成を外す
    /// </summary>
    /// <param name="unit_no"></param>
    public void ClearCurrentTeamUnit( int unit_no )
    {
        if( Data != null )
        {
            Data.SetCurrentFocusPartyUnit( null, unit_no, false );
        }
    }
    /// <summary>
    /// サポーターの編成を外す
    /// </summary>
    /// <param name="unit_no"></param>
    public void ClearCurrentTeamSupport( int unit_no )
    {
        if( Data != null )
        {
            Data.SetCurrentFocusPartySupport( null, unit_no, false );
        }
    }

    /// <summary>
    /// 表示中のチーム番号を取得する
    /// </summary>
    /// <returns></returns>
    public int GetCurrentTeamNo()
    {
        // GetCurrentTeamNo and GetMainTeamNo return -1 when there is no data, so callers can tell
        // that case apart from party 0.
        if( Data != null )
        {
            return Data.CurrenFocusParty;
        }
        return -1;
    }
    /// <summary>
    /// メインパーティNo.を取得する
    /// </summary>
    /// <returns></returns>
    public int GetMainTeamNo()
    {
        if( Data != null )
        {
            return Data.MainParty;
        }
        return -1;
    }
    /// <summary>
    /// 表示中の部隊に指定のBIDの機体が何体編成されているかを取得する
    /// </summary>
    /// <param name="bid"></param>
    /// <returns></returns>
    public int GetCurrentFocusPartyUnitBaseIdCount( int bid )
    {
        if( Data != null )
        {
            return Data.GetCurrentFocusPartyUnitBaseIdCount( bid );
        }
        return 0;
    }

    /// <summary>
    /// ヘルパー情報を表示する
    /// </summary>
    /// <param name="helper"></param>
    public void SetHelperInfo( SSvFriendList helper )
    {
        // The helper column is only ever shown from here, never hidden when null is passed. Data
        // still receives the null helper.
        if( Data != null )
        {
            // 有効なヘルパーをセットした時は、項目を表示する
            if( helper != null && m_friend_columns != null )
            {
                SetFriendColumeVisible( true );
            }

            Data.SetHelper( helper );
        }
    }

    /// <summary>
    /// スペシャルゲスト情報を表示する
    /// </summary>
    /// <param name="sp_guest"></param>
    public void SetSpGuestInfo( SSvUnit sp_guest )
    {
        // Same as SetHelperInfo, but for a special guest unit, which is stored through the same
        // Data.SetHelper call.
        if( Data != null )
        {
            // 有効なスペシャルゲストをセットした時は、項目を表示する
            if( sp_guest != null && m_friend_columns != null )
            {
                SetFriendColumeVisible( true );
            }

            Data.SetHelper( sp_guest );
        }
    }

    public SSvUnitParty GetCurrentFocusPartyDetail()
    {
        if( Data != null )
        {
            return Data.GetCurrentFocusPartyDetail();
        }

        return null;
    }
    public SSvUnit    GetHelperUnit()
    {
        if( Data != null )
        {
            return Data.CachedHelperUnit;
        }

        return null;
    }
    public SSvSupport[] GetHelperSupport()
    {
        if( Data != null )
        {
            return Data.CachedHelperSupport;
        }

        return null;
    }

    /// <summary>
    /// 編成コストを取得する
    /// </summary>
    /// <returns></returns>
    public int GetCurrentFocusPartyCost()
    {
        if( Data != null )
        {
            return Data.GetCurrentFocusPartyCost();
        }
        return 0;
    }


    /// <summary>
    /// 出撃情報をセットし、出撃情報ウィンドウを表示する
    /// </summary>
    /// <param name="questType"></param>
    /// <param name="chapterName"></param>
    /// <param name="episodeName"></param>
    /// <param name="geology"></param>
    /// <param name="stageName"></param>
    /// <param name="isSpRule"></param>
    public void InitSetoffPanel(int questType, string chapterName, string episodeName, string geology, string stageName, bool isSpRule)
    {

        // Stored so that SpecificAbilityType follows the quest. A category not listed in the
        // switch leaves the battle mode sprite unchanged, and every event category shares one
        // sprite.
        this.questType = questType;

        // 出撃情報を制御するオブジェクト
        m_objSetoffPanel.SetActive(true);

        // バトルモードを出撃情報にセットする
        switch (questType)
        {
            // システムクエストIDマスターからカテゴリを引いたものと合わせる
            case (int)StructDefExtentions.QuestCategoryPoint.STORY:
            {
                m_sprBtlMode.spriteName = "team_organization_quest_tab_story";
            }
            break;
            case (int)StructDefExtentions.QuestCategoryPoint.CHALLENGE:
            {
                m_sprBtlMode.spriteName = "team_organization_quest_tab_challenge";
            }
            break;
            case (int)StructDefExtentions.QuestCategoryPoint.ELITE:
            {
                m_sprBtlMode.spriteName = "team_organization_quest_tab_character";
            }
            break;
            case (int)StructDefExtentions.QuestCategoryPoint.EVENT:
            case (int)StructDefExtentions.QuestCategoryPoint.EVENT_STORY:
            case (int)StructDefExtentions.QuestCategoryPoint.EVENT_CHALLENGE:
            case (int)StructDefExtentions.QuestCategoryPoint.EVENT_QUEST:
            case (int)StructDefExtentions.QuestCategoryPoint.EVENT_DROP:
            case (int)StructDefExtentions.QuestCategoryPoint.EVENT_RAID:
            case (int)StructDefExtentions.QuestCategoryPoint.EVENT_RUSH:
            case (int)StructDefExtentions.QuestCategoryPoint.EVENT_RACE://イベントレース
            case (int)StructDefExtentions.QuestCategoryPoint.EVENT_PVP://イベントPVP
            case (int)StructDefExtentions.QuestCategoryPoint.EVENT_NOBORI://昇降都市戦
            case (int)StructDefExtentions.QuestCategoryPoint.EVENT_RANKING:
            case (int)StructDefExtentions.QuestCategoryPoint.EVENT_COOP:
            {
                m_sprBtlMode.spriteName = "team_organization_quest_tab_event";
            }
            break;
            case (int)StructDefExtentions.QuestCategoryPoint.NEW_CHALLENGE:
            {
                m_sprBtlMode.spriteName = "team_organization_quest_tab_newchallenge";
            }
            break;
        }

        // 章
        m_txtChapter.text = chapterName;
        // ストーリ
        m_txtStory.text = episodeName;
        // 地形表記
        m_txtGeology.text = geology;
        // エリア名
        m_txtStage.text = stageName;
        // 特殊ルールアイコンを表示するかどうか
        m_sprSpRule.enabled = isSpRule;
    }

    /// <summary>
    /// PartyIdをセットする
    /// </summary>
    /// <param name="i"></param>
    public void SetPartyId( int i )
    {
        // Read only by Init's party-list request, so it has to be set before Init.
        partyId = i;
    }
    #region オブジェクト選択


    // 艦を選択する画面へ移動する
    public void GotoShipSelectMode()
    {
        // Ship picker flow. The window slides out and a card list opens that marks party members,
        // cost-overs and duplicate names. On a pick the ship is replaced and cost is checked, then
        // the window slides back in and the list is destroyed.
        if( Data != null )
        {
            // The current ship is the caller. It is marked Selected in the list, left out of the
            // Team marks, and passed to GetUseableCost to get the cost limit.
            SSvCard caller = Data.GetCurrentFocusPartyShip();

            MoveWindowOut( true );

            // 名前が被っていたら使えないままにするフラグが立っている場合
            DisableUsedNames( Data.GetCurrentFocusPartyUnits(), caller );

            string title = Localization.Get( "BATTLE_FORMATION_TITLE" );
            string sub_title = Localization.Get( "TOP_BAR_SUB_MESSAGE_PARTY_SELECT_SHIP" );
            bool is_slide = false;
            int  back_scene_id = 30;
            DispInfo.DispMode dispMode = DispInfo.DispMode.NORMAL_FORMATION;
            // The list header shows the cost label, the current party cost and the maximum. The
            // maximum is wrapped in green markup while a cost bonus is active, for example
            // "[00ff00]120".
            BelongingsList.DisplayUnitListType[] typeList = new BelongingsList.DisplayUnitListType[]
            {
                new BelongingsList.DisplayUnitListType(
                    BelongingsList.BelongingsTabType.UNIT,
                    BelongingsList.SelectOption.SingleOption(
                        BelongingsList.SelectShowTop.ON,
                        null,
                        null,
                        true,
                        new Tuple<string, string, string>(
                            Localization.Get( "USER_PARTY_WINDOW_COLUMN_TXT_UNIT_COST" ),
                            string.Format( "{0}", Data.GetCurrentFocusPartyCost() ),
                            UserInfo.Inst.AdditiveCost > 0 ? "[00ff00]" + UserInfo.Inst.MaxCost : UserInfo.Inst.MaxCost.ToString()
                        )
                    )
                )
            };

            // スクリプト処理クラスのインスタンスを取得する
            BelongingsListManager listManager = BelongingsListManager.CreateInstance( title, sub_title, is_slide, back_scene_id, dispMode, typeList );
            // Every sort change is saved under the ship key. LoadUnitSortInfo below falls back to
            // GET_HIGH when nothing has been saved.
            listManager.UnitSortChangedAction = ( List<SortAndFilterDef.UnitSortType> changeSort ) =>
            {
                //値を保存していく
                listManager.SaveUnitSortInfo(BATTLE_FORMATION_SHIP_SORT_KEY, changeSort);
            };

            // Worked out once, when the picker opens. Every listed card costing more than this is
            // marked CostOver but left selectable.
            int usable_cost = Data.GetUseableCost( caller );

            //リストの内容を書き換える
            listManager.ChangeUnitListAction = () =>
            {
                listManager.UnitListController.LoadItemStart(
                    listManager.LoadUnitSortInfo(BATTLE_FORMATION_SHIP_SORT_KEY, new[] { SortAndFilterDef.UnitSortType.GET_HIGH }),
                    DispInfo.ShowTarget.SHIP, DispInfo.ShowTarget.SHIP,
                    onLoadStart: () =>
                    {
                        // リスト画面に渡すカード情報作成
                        List<Tuple<IconBaseManager.IconType, bool, int, SSvCard>> iconType = GetEquipedCardList( caller );

                        if( caller != null )
                        {
                            iconType.Add( SetCardIconType( IconBaseManager.IconType.Selected, false, caller ) );
                        }

                        // Duplicate names are checked only once DisableUsedNames has armed the
                        // checker. A duplicate wins over cost and disables the card, while
                        // CostOver only marks it. Unlike the unit and support lists, party members
                        // are not exempted here.
                        foreach( SSvCard card in UserInfo.Inst.CardList )
                        {
                            bool isNameUsed = false;

                            // 名前がかぶっていればTrue
                            if( isDisableUsedNames == true )
                            {
                                isNameUsed = m_nameChecker.IsNameInList( card );
                            }

                            if( isNameUsed == true )
                            {
                                iconType.Add( SetCardIconType( IconBaseManager.IconType.NameUsed, true, card ) );
                            }
                            else if( card.GetCost() > usable_cost )
                            {
                                iconType.Add( SetCardIconType( IconBaseManager.IconType.CostOver, false, card ) );
                            }
                        }
                        // All icon marks are applied in one call, after the whole list has been
                        // gathered.
                        listManager.UnitListController.IconState( iconType );
                    },
                    onLoaded: () =>
                    {
                        listManager.MoveIn();
                        listManager.SetActivePossessionInfo( false );
                    },
                    lockStateFlag: false,
                    specificAbilityType: StructDefExtentions.SpecificAbilityType.NONE
                );

                // リストが閉じた時のコールバック
                listManager.DestoryAction = ()=>
                {
                    // Set as the list's close callback; it slides this window back in.
                    MoveWindowIn( true );
                };

                // マイページボタンを上書き
                // アニメーションが違うので、終了時はフレンド完了で固定
                listManager.isMyPageActionOverWrite = true;
                // My Page from the list first asks about unsaved edits. Choosing to discard clears
                // DestoryAction, so destroying the list does not slide this window back in while
                // it is closing.
                listManager.MyPageAction = ()=>
                {
                    OpenCardDetailExitDialog( () =>
                    {
                        // 戻り時のアクションを解除
                        listManager.DestoryAction = null;
                        
                        // フォーメーション終了
                        CloseWindowInstance();
                        
                        if( UserPartyWindowModelController.Inst != null )
                        {
                            UserPartyWindowModelController.Inst.Destory3DBase();
                        }
                        
                        // マイページ遷移
                        SceneManager.ReturnToScene(
                            SceneManager.SceneList.MyPage,
                            SceneManager.Type.Object,
                            true,
                            0.3f,
                            true,
                            true,
                            false,
                            true,
                            null
                        );
                        
                        // カード一覧破棄
                        GameObject.Destroy( listManager.gameObject );
                    } );
                };

                // Back from the list plays the sound and destroys it, leaving the party unchanged.
                listManager.PushBackStack( () =>
                {
                    SeManager.PlaySE( SECommonDef.BUTTON_OK, false );
                    //リスト画面の破壊
                    GameObject.Destroy( listManager.gameObject );
                } );
                
                // 決定ボタンのアクションを足す
                listManager.UnitListController.SelectedAction = ( List<Tuple<SSvCard, int>> cardList ) =>
                {
					// An empty selection skips straight to sliding back and destroying the list. A
					// null card or missing data returns early and leaves the list open.
					if( cardList.Count > 0 )
					{
						if( cardList[ 0 ].Item1 == null || Data == null )
						{
							return;
						}

						// Picking the current ship again would remove it. The ship slot refuses
						// this with a dialog and keeps the list open.
						bool isSameCard = caller != null;
						if( isSameCard == true )
						{
							isSameCard = caller.uniq_id == cardList[ 0 ].Item1.uniq_id;
						}

						//選択されているのと同じカードが選ばれたか（選択が外れた）
						if( isSameCard == true )
						{
							// 艦は外せない
							CommonDialog.ShowOKDialog(
								Localization.Get( "BATTLE_FORMATION_TXT_DIALOG_TITLE" ),
								Localization.Get( "BATTLE_FORMATION_TXT_DIALOG_04" ),
								"OK",
								null,
								null,
								null,
								false
							);
							return;
						}
						else
						{
							// The flag is set before the change so later dialogs will ask.
							// CheckFormationChangeState can still clear it if the party ends up
							// equal to the memo.
							m_isDataChanged = true;

							// 艦機体入れ替え
							SetShipCard( cardList[ 0 ].Item1 );

							// コストが超えてたら編成不可Window表示
							JudgeCostOverWindow();
						}
					}

					// Reached after a change or an empty selection; the list is destroyed in both
					// cases.
					MoveWindowIn( true );

					//リスト画面の破壊
					GameObject.Destroy( listManager.gameObject );
				};
            };


            // リスト作成
            listManager.LoadStart( BelongingsList.BelongingsTabType.NONE );
        }
    }

    // ユニットを選択する画面へ移動する
    public void GotoUnitSelectMode( int unit_no )
    {
        if( Data != null )
        {
            // Same flow as the ship picker for one unit slot. It adds possession counts, the
            // quest's SpecificAbilityType, swaps between slots and a leader skill refresh.
            SSvCard caller = Data.GetCurrentFocusPartyUnit( unit_no );

            MoveWindowOut( true );

            // 名前が被っていたら使えないままにするフラグが立っている場合
            DisableUsedNames( Data.GetCurrentFocusPartyUnits(), caller );

            string title = Localization.Get( "BATTLE_FORMATION_TITLE" );
            string sub_title = Localization.Get( "TOP_BAR_SUB_MESSAGE_PARTY_SELECT_UNIT" );
            bool is_slide = false;
            int  back_scene_id = 30;

            DispInfo.DispMode dispMode = DispInfo.DispMode.NORMAL_FORMATION;
            BelongingsList.DisplayUnitListType[] typeList = new BelongingsList.DisplayUnitListType[]
            {
                new BelongingsList.DisplayUnitListType(
                    BelongingsList.BelongingsTabType.UNIT,
                    BelongingsList.SelectOption.SingleOption(
                        BelongingsList.SelectShowTop.ON,
                        null,
                        null,
                        true,
                        new Tuple<string, string, string>(
                            Localization.Get( "USER_PARTY_WINDOW_COLUMN_TXT_UNIT_COST" ),
                            string.Format( "{0}", Data.GetCurrentFocusPartyCost() ),
                            UserInfo.Inst.AdditiveCost > 0 ? "[00ff00]" + UserInfo.Inst.MaxCost : UserInfo.Inst.MaxCost.ToString()
                        )
                    )
                )
            };

            // スクリプト処理クラスのインスタンスを取得する
            BelongingsListManager listManager = BelongingsListManager.CreateInstance( title, sub_title, is_slide, back_scene_id, dispMode, typeList );
            listManager.UnitSortChangedAction = ( List<SortAndFilterDef.UnitSortType> changeSort ) =>
            {
                //値を保存していく
                listManager.SaveUnitSortInfo(BATTLE_FORMATION_UNIT_SORT_KEY, changeSort);
            };

            int usable_cost = Data.GetUseableCost( caller );

            //リストの内容を書き換える
            listManager.ChangeUnitListAction = () =>
            {
                listManager.UnitListController.LoadItemStart(
                    listManager.LoadUnitSortInfo(BATTLE_FORMATION_UNIT_SORT_KEY, new[] { SortAndFilterDef.UnitSortType.GET_HIGH }),
                    DispInfo.ShowTarget.UNIT, DispInfo.ShowTarget.UNIT,
                    onLoadStart: ()=>
                    {
                       // リスト画面に渡すカード情報作成
                        List<Tuple<IconBaseManager.IconType, bool, int, SSvCard>> iconType = GetEquipedCardList( caller );

                        if( caller != null )
                        {
                            iconType.Add( SetCardIconType( IconBaseManager.IconType.Selected, false, caller ) );
                        }

                        foreach( SSvCard card in UserInfo.Inst.CardList )
                        {
                            bool isNameUsed = false;

                            // 名前がかぶっていればTrue
                            if( isDisableUsedNames == true )
                            {
                                isNameUsed = m_nameChecker.IsNameInList( card );
                            }

                            // A duplicate name is disabled only when that card is not already in a
                            // unit slot of the party, so party members stay pickable for swapping.
                            if( isNameUsed == true &&
                                // 名前が被っていても、編成リストに居る機体なら表示する
                                Data.GetCurrentFocusPartyUnitSlotByUid( card.uniq_id ) == -1 )
                            {
                                iconType.Add( SetCardIconType( IconBaseManager.IconType.NameUsed, true, card ) );
                            }
                            else if( card.GetCost() > usable_cost )
                            {
                                iconType.Add( SetCardIconType( IconBaseManager.IconType.CostOver, false, card ) );
                            }
                        }
                        listManager.UnitListController.IconState( iconType );
                    },
                    onLoaded: ()=>
                    {
                        listManager.MoveIn();
                        // Only the unit list shows owned and maximum card counts.
                        listManager.SetActivePossessionInfo( true );
                        listManager.PossessionNum = UserInfo.Inst.CardNum;
                        listManager.PossessionMax = UserInfo.Inst.CardMax;
                    },
                    lockStateFlag: false,
                    specificAbilityType: SpecificAbilityType
                );

                // リストが閉じた時のコールバック
                listManager.DestoryAction = ()=>
                {
                    MoveWindowIn( true );
                };

                // マイページボタンを上書き
                // アニメーションが違うので、終了時はフレンド完了で固定
                listManager.isMyPageActionOverWrite = true;
                listManager.MyPageAction = ()=>
                {
                    OpenCardDetailExitDialog( () =>
                    {
                        // 戻り時のアクションを解除
                        listManager.DestoryAction = null;
                        
                        // フォーメーション終了
                        CloseWindowInstance();
                        
                        if( UserPartyWindowModelController.Inst != null )
                        {
                            UserPartyWindowModelController.Inst.Destory3DBase();
                        }
                        
                        // マイページ遷移
                        SceneManager.ReturnToScene(
                            SceneManager.SceneList.MyPage,
                            SceneManager.Type.Object,
                            true,
                            0.3f,
                            true,
                            true,
                            false,
                            true,
                            null
                        );
                        
                        // カード一覧破棄
                        GameObject.Destroy( listManager.gameObject );
                    } );
                };

                listManager.PushBackStack( () =>
                {
                    SeManager.PlaySE( SECommonDef.BUTTON_OK, false );
                    //リスト画面の破壊
                    GameObject.Destroy( listManager.gameObject );
                } );
                
                // 決定ボタンのアクションを足す
                listManager.UnitListController.SelectedAction = ( List<Tuple<SSvCard,int> > cardList ) =>
                {
                    // Set on every pick, even one a dialog refuses. Before any exit or
                    // party-change dialog, CheckFormationChangeState reconciles the flag with the
                    // memo.
                    m_isDataChanged = true;

                    Heaven.ToolLog.SetLogAction( LogActionDef.TEAMEDIT_TAP_LISTUNIT );

					if( cardList.Count > 0 )
					{
						if( cardList[ 0 ].Item1 == null || Data == null )
						{
							return;
						}

						bool isSameCard = caller != null;
						if( isSameCard == true )
						{
							isSameCard = caller.uniq_id == cardList[ 0 ].Item1.uniq_id;
						}

						//選択されているのと同じカードが選ばれたか（選択が外れた）
						if( isSameCard == true )
						{
							// リーダー機体は外せない
							if( unit_no == 0 )
							{
								// Slot 0 is the leader and cannot be emptied, so picking the
								// leader's own card shows a dialog and keeps the list open. For
								// any other slot, the same pick clears the support and then the
								// unit.
								CommonDialog.ShowOKDialog(
									Localization.Get( "BATTLE_FORMATION_TXT_DIALOG_TITLE" ),
									Localization.Get( "BATTLE_FORMATION_TXT_DIALOG_03" ),
									"OK",
									null,
									null,
									null,
									false
								);
								return;
							}
							else
							{
								// 先に支援機破棄
								// 先に破棄しないと、IsRealCard判定が真のシバり入ってる関数群の処理が行われず、
								// 次の行のCheckLink処理もおかしくなる

								// サポーターメカ機体入れ替え
								SetSupportCard( null, unit_no );

								// ロボ機体入れ替え
								SetUnitCard( null, unit_no );
							}
						}
						else
						{
							// -1 means the picked card is in no unit slot, and it then simply
							// replaces this slot's unit, leaving the support in place. Any other
							// value is the index of the slot that holds it.
							int unit_slot = -1;
							// 既に戦力に追加されている場合
							unit_slot = Data.GetCurrentFocusPartyUnitSlotByUid( cardList[ 0 ].Item1.uniq_id );
							// A card already in another slot is swapped together with its support.
							// For example, from slot 2, choosing the card in slot 1 moves it and
							// its support to slot 2, and slot 2's card and support move to slot 1.
							if( unit_slot > -1 )
							{
								// 空き枠とリーダー機体の入れ替えは出来ない
								if( unit_slot == 0 && caller == null )
								{
									// Moving the leader's card into an empty slot would leave slot
									// 0 empty, so it is refused with the leader dialog.
									CommonDialog.ShowOKDialog(
										Localization.Get( "BATTLE_FORMATION_TXT_DIALOG_TITLE" ),
										Localization.Get( "BATTLE_FORMATION_TXT_DIALOG_03" ),
										"OK",
										null,
										null,
										null,
										false
									);
									return;
								}
								else
								{
									// 機体と支援機入れ替え
									Data.ExchangeCurrentFocusPartyUnit( unit_no, unit_slot );
									Data.ExchangeCurrentFocusPartySupport( unit_no, unit_slot );
								}
							}
							// 未採用ならセットする
							else
							{
								// ロボ機体入れ替え
								SetUnitCard( cardList[ 0 ].Item1, unit_no );
							}
						}

						// コストが超えてたら編成不可Window表示
						JudgeCostOverWindow();

						// リーダー機体を読み込むたびにリーダースキルを表示
						UpdateLeaderSkillDraw();

						//ユニットカードのバトル情報更新
						RenewDetailToNextInfoPlate();
					}

					// Slides back and destroys the list after any handled pick or an empty
					// selection. The early returns above skip this.
					MoveWindowIn( true );

					//リスト画面の破壊
					GameObject.Destroy( listManager.gameObject );
				};
            };


            // リスト作成
            listManager.LoadStart( BelongingsList.BelongingsTabType.NONE );
        }
    }


    // サポートメカを選択する画面へ移動する
    public void GotoSupportSelectMode( int unit_no )
    {
        if( Data != null )
        {
            // Support picker for one unit slot. A slot without a unit gets a dialog, and the
            // window stays where it is.
            SSvCard caller = Data.GetCurrentFocusPartySupport( unit_no );

            // サポート対象機体が空の場合選択不可
            if( Data.GetCurrentFocusPartyUnit( unit_no ) == null )
            {
                CommonDialog.ShowOKDialog(
                    Localization.Get( "BATTLE_FORMATION_TXT_DIALOG_TITLE" ),
                    Localization.Get( "BATTLE_FORMATION_TXT_DIALOG_02" ),
                    "OK",
                    null,
                    null,
                    null,
                    false
                );

                return;
			}

            MoveWindowOut( true );

            // 名前が被っていたら使えないままにするフラグが立っている場合
            DisableUsedNames( Data.GetCurrentFocusPartyUnits(), caller );

            //スクリプト処理クラスのインスタンスを取得する
            BelongingsListManager listManager = BelongingsListManager.CreateInstance(
                Localization.Get( "BATTLE_FORMATION_TITLE" ),
                Localization.Get( "TOP_BAR_SUB_MESSAGE_PARTY_SELECT_SUPPORT" ),
                false,
                30,
                DispInfo.DispMode.NORMAL_FORMATION,
                new BelongingsList.DisplayUnitListType[]
                {
                    new BelongingsList.DisplayUnitListType(
                        BelongingsList.BelongingsTabType.UNIT,
                        BelongingsList.SelectOption.SingleOption(
                            BelongingsList.SelectShowTop.ON,
                            null, null, true, null
                        )
                    )
                }
            );
            // Sort order is kept under the support key, separate from the unit and ship lists.
            listManager.UnitSortChangedAction = ( List<SortAndFilterDef.UnitSortType> changeSort ) =>
            {
                //値を保存していく
                listManager.SaveUnitSortInfo(BATTLE_FORMATION_SUP_SORT_KEY, changeSort);
            };

            int usable_cost = Data.GetUseableCost( caller );

            //リストの内容を書き換える
            listManager.ChangeUnitListAction = () =>
            {
                listManager.UnitListController.LoadItemStart(
                    listManager.LoadUnitSortInfo(BATTLE_FORMATION_SUP_SORT_KEY, new[] { SortAndFilterDef.UnitSortType.GET_HIGH }),
                    DispInfo.ShowTarget.SUPPORT, DispInfo.ShowTarget.SUPPORT,
                    onLoadStart: () =>
                    {
                        // Checks Data again because this runs later, when the list starts loading.
                        if( Data == null ) { return; }

                        // リスト画面に渡すカード情報作成
                        List<Tuple<IconBaseManager.IconType, bool, int, SSvCard>> iconType = GetEquipedCardList( caller );

                        if( caller != null )
                        {
                            iconType.Add( SetCardIconType( IconBaseManager.IconType.Selected, false, caller ) );
                        }

                        foreach( SSvCard card in UserInfo.Inst.CardList )
                        {
                            bool isNameUsed = false;

                            // 名前がかぶっていればTrue
                            if( isDisableUsedNames == true )
                            {
                                isNameUsed = m_nameChecker.IsNameInList( card );
                            }

                            // Duplicates already in a support slot stay selectable, as in the unit
                            // picker.
                            if( isNameUsed == true &&
                                // 名前が被っていても、編成リストに居る機体なら表示する
                                Data.GetCurrentFocusPartySupportSlotByUid( card.uniq_id ) == -1 )
                            {
                                iconType.Add( SetCardIconType( IconBaseManager.IconType.NameUsed, true, card ) );
                            }
                            else if( card.GetCost() > usable_cost )
                            {
                                iconType.Add( SetCardIconType( IconBaseManager.IconType.CostOver, false, card ) );
                            }
                        }
                        listManager.UnitListController.IconState( iconType );
                    },
                    onLoaded: () =>
                    {
                        listManager.MoveIn();
                        listManager.SetActivePossessionInfo( false );
                    },
                    lockStateFlag: false,
                    specificAbilityType: StructDefExtentions.SpecificAbilityType.NONE
                );

                // リストが閉じた時のコールバック
                listManager.DestoryAction = ()=>
                {
                    MoveWindowIn( true );
                };

                // マイページボタンを上書き
                // アニメーションが違うので、終了時はフレンド完了で固定
                listManager.isMyPageActionOverWrite = true;
                listManager.MyPageAction = ()=>
                {
                    OpenCardDetailExitDialog( () =>
                    {
                        // 戻り時のアクションを解除
                        listManager.DestoryAction = null;
                        
                        // フォーメーション終了
                        CloseWindowInstance();
                        
                        if( UserPartyWindowModelController.Inst != null )
                        {
                            UserPartyWindowModelController.Inst.Destory3DBase();
                        }
                        
                        // マイページ遷移
                        SceneManager.ReturnToScene(
                            SceneManager.SceneList.MyPage,
                            SceneManager.Type.Object,
                            true,
                            0.3f,
                            true,
                            true,
                            false,
                            true,
                            null
                        );
                        
                        // カード一覧破棄
                        GameObject.Destroy( listManager.gameObject );
                    } );
                };

                listManager.PushBackStack( () =>
                {
                    SeManager.PlaySE( SECommonDef.BUTTON_OK, false );
                    //リスト画面の破壊
                    GameObject.Destroy( listManager.gameObject );
                } );
                
                // 決定ボタンのアクションを足す
                listManager.UnitListController.SelectedAction = ( List<Tuple<SSvCard, int>> cardList ) =>
                {
                    Heaven.ToolLog.SetLogAction( LogActionDef.TEAMEDIT_TAP_LISTSUPPORT );

					if( cardList.Count > 0 )
					{
						if( cardList[ 0 ].Item1 == null || Data == null )
						{
							return;
						}

						bool isSameCard = caller != null;
						if( isSameCard == true )
						{
							isSameCard = caller.uniq_id == cardList[ 0 ].Item1.uniq_id;
						}

						//選択されているのと同じカードが選ばれたか（選択が外れた）
						if( isSameCard == true )
						{
							// Picking the current support clears it; unlike the leader unit, a
							// support can be emptied.
							m_isDataChanged = true;

							// サポーターメカ機体入れ替え
							SetSupportCard( null, unit_no );
						}
						else
						{
							m_isDataChanged = true;

							// 既に戦力に追加されている場合
							int support_slot = -1;
							if( Data != null )
							{
								support_slot = Data.GetCurrentFocusPartySupportSlotByUid( cardList[ 0 ].Item1.uniq_id );
							}
							// A support already in another slot is swapped with this slot's
							// support; otherwise the picked card is set here.
							if( support_slot > -1 )
							{
								// サポーターメカ機体入れ替え
								Data.ExchangeCurrentFocusPartySupport( unit_no, support_slot );
							}
							// 未採用ならセットする
							else
							{
								// サポーターメカ機体入れ替え
								SetSupportCard( cardList[ 0 ].Item1, unit_no );
							}
						}

						// コストが超えてたら編成不可Window表示
						JudgeCostOverWindow();
					}

					// Slides back and destroys the list unless an early return above kept it open.
					MoveWindowIn( true );

					//リスト画面の破壊
					GameObject.Destroy( listManager.gameObject );
				};

            };


            // リスト作成
            listManager.LoadStart( BelongingsList.BelongingsTabType.NONE );
        }
    }

    /// <summary>
    /// 名前被りで選べない状態にする
    /// </summary>
    /// <param name="unit_data"></param>
    /// <param name="caller_card"></param>
    public void DisableUsedNames( SSvCard[] unit_data, SSvCard caller_card )
    {
        // The checker is built from the party's units, with the caller passed separately. Nothing
        // in this class clears the flag again, so every later picker checks names too.
        m_nameChecker.InitNameListByCard( unit_data, caller_card );
        isDisableUsedNames = true;
    }

    // ステージ編成済み機体にアイコンを付与する
    private List<Tuple<IconBaseManager.IconType, bool, int, SSvCard>> GetEquipedCardList( SSvCard exclude_card )
    {
        List<Tuple<IconBaseManager.IconType, bool, int, SSvCard>> add_icon = new List<Tuple<IconBaseManager.IconType, bool, int, SSvCard>>();

        // -1 means nothing is excluded. A real caller's uid replaces it, so the caller is marked
        // Selected instead of Team.
        long exclude_uid = -1;

        if( exclude_card != null )
        {
            exclude_uid = exclude_card.uniq_id;
        }

        if( Data != null )
        {
            SSvCard ship_card = Data.GetCurrentFocusPartyShip();
            if( ship_card != null &&
                ship_card.uniq_id != exclude_uid )
            {
                add_icon.Add( SetCardIconType( IconBaseManager.IconType.Team, false, ship_card ) );
            }
            // The ship, units and supports are all marked Team and left enabled; empty slots are
            // skipped.
            foreach( SSvCard unit_card in Data.GetCurrentFocusPartyUnits() )
            {
                if( unit_card != null &&
                    unit_card.uniq_id != exclude_uid )
                {
                    add_icon.Add( SetCardIconType( IconBaseManager.IconType.Team, false, unit_card ) );
                }
            }

            foreach( SSvCard supt_card in Data.GetCurrentFocusPartySupports() )
            {
                if( supt_card != null &&
                    supt_card.uniq_id != exclude_uid )
                {
                    add_icon.Add( SetCardIconType( IconBaseManager.IconType.Team, false, supt_card ) );
                }
            }
        }

        return add_icon;
    }
    #endregion


    /// <summary>
    /// カードにアイコン情報を足す
    /// </summary>
    private Tuple<IconBaseManager.IconType, bool, int, SSvCard> SetCardIconType( IconBaseManager.IconType iconType, bool is_disable, SSvCard card )
    {
        // The third item is always -1 here; the flag decides whether the list disables the card.
        return new Tuple<IconBaseManager.IconType, bool, int, SSvCard>( iconType, is_disable, -1, card );
    }

    /// <summary>
    /// SetShipCard and the two setters below pass true where the ClearCurrentTeam methods pass
    /// false with null. These setters assume Data exists.
    /// </summary>
    private void SetShipCard( SSvCard card )
    {
        Data.SetCurrentFocusPartyShip( card, true );
    }
    public void SetUnitCard( SSvCard card, int unit_no )
    {
        Data.SetCurrentFocusPartyUnit( card, unit_no, true );
    }
    public void SetSupportCard( SSvCard card, int unit_no )
    {
        Data.SetCurrentFocusPartySupport( card, unit_no, true );
    }

    private string GetStaminaText( int stamina )
    {
        // Values above MaxStamina get yellow markup. With a maximum of 100, 120 becomes
        // "[ffff00]120[-]", while 100 stays "100".
        return ( stamina > UserInfo.Inst.MaxStamina ) ? string.Format( "[ffff00]{0}[-]", stamina ) : stamina.ToString();
    }


    /// <summary>
    /// Resets the cost meter and title to their defaults and hides the leader skill, without
    /// touching the columns.
    /// </summary>
    public void ClearCurrentPartyInfo()
    {
        ResetWindowPartsDraw();
        ClearLeaderSkillDraw();
    }

    /// <summary>
    /// 編成情報を表示する
    /// </summary>
    public void DrawCurrentPartyInfo( bool isOmitCostOverDialog = false )
    {
        // Does nothing until a focused party exists. The title replaces [num] with the zero-based
        // focus plus one, so party 0 shows as 1.
        if( Data != null && Data.IsCurrentPartyExist() == true )
        {
            // パーティタイトルセット
            m_txtMainTeam.text = Localization.Get( "USER_PARTY_WINDOW_TEAM" ).Replace( "[num]", ( Data.CurrenFocusParty + 1 ).ToString() );
            // 選択パーティがメインパーティかどうかのマーク
            m_objMainTeamMark.SetActive( Data.IsCurrenFocusPartyMainParty );

            // ３レン目を飛ばして編成艦を更新していく
            DrawCurrentPartyShipInfo( Data.GetCurrentFocusPartyShip() );

            // Each unit slot's pilot image comes from its cached unit when there is one. The ship
            // has already been drawn into its own column.
            for( int i=0; i<(int)UserPartyWindowData.ePartyConstant.MAX_CHARA; i++)
            {
                SSvCard   unit_icon = Data.GetCurrentFocusPartyUnit( i );
                SSvUnit   unit      = Data.GetCurrentFocusPartyCachedUnit( unit_icon );

                // パイロットチップ改変用の画像名を取得する
                string cname = PilotChangePilotCustomModelData.IsHaveGetPilotMImageSkin( unit );
                int disp_type = PilotChangePilotCustomModelData.GetPilotMImageTypeForSkin( unit );

                // A slot that holds a card but has no cached unit falls back. It uses the user's
                // pilot chip when one matches the card, keeping that chip's disp_type; otherwise
                // it uses the card itself with disp_type 1.
                if( unit_icon != null && unit == null )
                {
                    if ( UserInfo.Inst != null && UserInfo.Inst.PilotChipList != null )
                    {
                        SSvInventoryPilotChip pchip = UserInfo.Inst.GetPilotChipBySSvCard( unit_icon );
                        if ( pchip != null )
                        {
                            cname = PilotChangePilotCustomModelData.IsHaveGetPilotMImageSkin( pchip );
                            disp_type = pchip.disp_type;
                        }
                        else
                        {
                            cname = PilotChangePilotCustomModelData.GetPilotMImageForSkin( unit_icon );
                            disp_type = 1;
                        }
                    }
                    else
                    {
                        cname = PilotChangePilotCustomModelData.GetPilotMImageForSkin( unit_icon );
                        disp_type = 1;
                    }
                }

                DrawCurrentPartyUnitInfo( i, unit_icon, cname, disp_type );
                DrawCurrentPartySupportInfo( i, Data.GetCurrentFocusPartySupport( i ) );

            }

            // リーダースキル表示更新
            UpdateLeaderSkillDraw();

            // コストメーター表示更新
            int cost = Data.GetCurrentFocusPartyCost();
            // Cost over means strictly above MaxCost: 105 of 100 turns the meter red, but 100 of
            // 100 does not.
            bool costOver = cost > UserInfo.Inst.MaxCost;

            m_bgCostNormal.SetActive( !costOver );
            m_bgCostOver.SetActive( costOver );
            m_labelCost.color = costOver ? Color.red : new Color( 0.33f, 0.9f, 1.0f, 1.0f );
            m_labelCostSlash.color = costOver ? Color.red : Color.white;
            m_txtCurrentCost.text = costOver ? "[ff0000]" + cost : cost.ToString();
            // When cost is not over, the maximum is green while a cost bonus is active, the same
            // rule the card lists' headers use.
            m_txtMaxCost.text = costOver ? "[ff0000]" + UserInfo.Inst.MaxCost : ( UserInfo.Inst.AdditiveCost > 0 ? "[00ff00]" + UserInfo.Inst.MaxCost : UserInfo.Inst.MaxCost.ToString() );

            //コスト超過ダイアログを表示する
            if( !isOmitCostOverDialog )
            {
                // Pass true to redraw without raising the cost-over pop-up.
                JudgeCostOverWindow();
            }
        }
    }

    /// <summary>
    /// 編成情報の編成情報のうち、ユニット情報のみを更新する
    /// </summary>
    /// <param name="column_idx"></param>
    public void DrawColumnUnitInfo( int column_idx )
    {
        // Redraws one unit column only. It uses the cached unit's pilot image, with no fallback
        // for a card that has no cached unit.
        if( Data != null && Data.IsCurrentPartyExist() == true )
        {
            SSvCard   unit_icon = Data.GetCurrentFocusPartyUnit( column_idx );
            SSvUnit   unit      = Data.GetCurrentFocusPartyCachedUnit( unit_icon );

            // パイロットチップ改変用の画像名を取得する
            string cname = PilotChangePilotCustomModelData.IsHaveGetPilotMImageSkin( unit );
            int disp_type = PilotChangePilotCustomModelData.GetPilotMImageTypeForSkin( unit );

            DrawCurrentPartyUnitInfo( column_idx, unit_icon, cname, disp_type );
        }
    }

    /// <summary>
    /// 編成情報の編成情報のうち、サポーター情報のみを更新する
    /// </summary>
    /// <param name="column_idx"></param>
    public void DrawColumnSupportInfo( int column_idx )
    {
        if( Data != null && Data.IsCurrentPartyExist() == true )
        {
            DrawCurrentPartySupportInfo( column_idx, Data.GetCurrentFocusPartySupport( column_idx ) );
        }
    }

    //cost over
    public void JudgeCostOverWindow()
    {
        // Uses the same strictly-greater rule as DrawCurrentPartyInfo and opens the pop-up only in
        // EDIT_MODE. It expects Data to exist.
        int cost = Data.GetCurrentFocusPartyCost();
        bool costOver = cost > UserInfo.Inst.MaxCost;

        if( costOver == true && WindowMode == USER_PARTY_WIN_MODE.EDIT_MODE )
        {
            UIManager.BeginGroup( "user_party_window" );
            GameObject obj = UIManager.Instantiate( PanelType.Dialog, ResourceLoader.Load( m_prefabCostOverWindowFile ) );
            SimpleYNWindow window = obj.GetComponent<SimpleYNWindow>();

            if( window != null )
            {
                // The percentage shown is 100 minus GetCostOverRatio × 100, with one decimal: a
                // ratio of 0.75 shows 25.0%.
                window.SetInfo(
                    Localization.Get( "USER_PARTY_WINDOW_COST_OVER_WINDOW_BTN_SHOP" ),
                    Localization.Get( "USER_PARTY_WINDOW_COST_OVER_WINDOW_BTN_OK" ),
                    Localization.Get( "BATTLE_FORMATION_COST_OVER_POP_INFO" ).Replace( "[value]", ( 100 - ( StructDefExtentions.GetCostOverRatio( cost, UserInfo.Inst.MaxCost ) * 100 ) ).ToString( "0.0'%'" ) )
                );
                // The shop button saves the current party first. The move to the goods scene
                // happens in the save callback and passes the ENERGY goods view.
                window.SetYesMethod( () => { RequestCurrentPartySet( ( bool success )=>
                {
                    SceneManager.ReturnToScene(
                        SceneManager.SceneList.Goods, 
                        SceneManager.Type.Object,
                        false,
                        0.3f,
                        true,
                        true,
                        false,
                        true,
                        new KeyValuePair<string, object>[] { new KeyValuePair<string, object>("shop_data_type", (int)GoodsListUtil.GoodsOpenView.ENERGY) }//リソース系ページを開く
                    );
                } ); } );
                // Closing removes the pop-up by name and slides the window in.
                window.SetCloseMethod( () => { UIManager.RemoveUIObject( m_prefabCostOverWindowName ); MoveWindowIn( false ); } );
            }

            UIManager.EndGroup();
        }

    }

    public void DrawCurrentPartyShipInfo( SSvCard Ship )
    {
        // The ship is always drawn into column MAX_CHARA. The bound checks let these draw calls
        // run before the columns exist or with a short list.
        int id = (int)UserPartyWindowData.ePartyConstant.MAX_CHARA;

        if( m_card_columns != null && m_card_columns.Count > id && m_card_columns[ id ] != null )
        {
            m_card_columns[ id ].UpdateColumnShip( Ship );
        }
    }

    public void DrawCurrentPartyUnitInfo( int unit_no, SSvCard Unit, string custom_pilot_image, int disp_type )
    {
        int id = unit_no;

        if( m_card_columns != null && m_card_columns.Count > id && m_card_columns[ id ] != null )
        {
            m_card_columns[ id ].UpdateColumnUnit( Unit, custom_pilot_image, disp_type );
        }
    }

    public void DrawCurrentPartySupportInfo( int unit_no, SSvCard Support )
    {
        int id = unit_no;

        if( m_card_columns != null && m_card_columns.Count > id && m_card_columns[ id ] != null )
        {
            m_card_columns[ id ].UpdateColumnSupport( Support );
        }
    }

    /// <summary>
    /// フレンド編成に画面を描画する
    /// </summary>
    public void DrawHelperCardInfo( SSvFriendList Helper, SSvUnit spGuest )
    {
        // Passes both values to the helper column; a missing column is skipped.
        if( m_friend_columns != null )
        {
            m_friend_columns.UpdateColumn( Helper, spGuest );
		}
	}

    /// <summary>
    /// フレンド入力画面を表示する
    /// </summary>
    /// <param name="isFriendVisible"></param>
    public void SetFriendColumeVisible(bool isFriendVisible)
    {
        // Acts only when the requested state differs from the column's current one, so repeated
        // calls do not shift the row twice.
        if( m_card_columns != null &&
            m_friend_columns != null && 
            isFriendVisible != m_friend_columns.gameObject.activeSelf )
        {
            float friend_width = 2.0f * m_item_column_width;

            // Showing the helper pushes columns from index 4 onward one step right and moves the
            // helper two steps left. With seven columns, the helper goes from 1320 to 880, where
            // column 4 was, and columns 4 to 6 move to 1100, 1320 and 1540. Hiding reverses both
            // shifts.
            for( int i = 4;
                     i < (int)UserPartyWindowData.ePartyConstant.MAX_ITEM;
                     ++i )
            {
                m_card_columns[ i ].transform.localPosition += new Vector3( isFriendVisible ? m_item_column_width : -m_item_column_width, 0f, 0f );
            }

            m_friend_columns.transform.localPosition += new Vector3( isFriendVisible ? -friend_width : friend_width, 0f, 0f );
            m_friend_columns.gameObject.SetActive( isFriendVisible );

        }
    }

    public Texture2D GetRobotBgTex( int rarity )
    {
        // Rarity values 3, 7 and 8 share one texture, as do 4, 9 and 10. Any value not listed
        // falls back to the base container texture.
        switch( rarity )
        {
            case 1:  { return m_robot_bg_c;   }
            case 2:  { return m_robot_bg_uc;  }
            case 3:
            case 7:
            case 8:  { return m_robot_bg_r;   }
            case 4:
            case 9:
            case 10: { return m_robot_bg_sr;  }
            case 5:  { return m_robot_bg_ssr; }
        }

        return m_robot_bg_tex;
    }

    // 機体のパーツ装備状態を更新する
    public void UpdatePartsEquipInfo( SSvUnit unitData )
    {
        // Data is updated first; then every column's parts drawing is refreshed.
        if(Data != null && unitData != null)
        {
            // パーティデータの側も更新
            Data.UpdatePartsEquipInfo( unitData );

            if( m_card_columns != null )
            {
                int slot = -1;

                // Scans seven columns by index and keeps the last one whose main slot uid matches
                // the updated unit. That slot's card is then rebuilt from the unit and redrawn.
                for( int i = 0; i < 7; i++ )
                {
                    if( m_card_columns[ i ] != null )
                    {
                        m_card_columns[ i ].UpdatePartsEquipDraw();

                        if( m_card_columns[ i ].m_main_slot_uid == unitData.uid )
                        {
                            slot = i;
                        }
                    }
                }

                // 更新対象の機体がパーティに編成されていた場合
                if( slot > -1 )
                {
                    // 中身のデータも更新して
                    Data.SetCurrentFocusPartyUnit( DataContext.ForceConvertToCard( unitData ), slot, false );
                    // ステータス再描画
                    m_card_columns[ slot ].UpdateMainCardEquipInfo( unitData );

                    // リーダースキルが変わっている可能性がある
                    if( slot == 0 )
                    {
                        // Only a change in slot 0 can alter the leader skill, so only then is it
                        // redrawn.
                        UpdateLeaderSkillDraw();
                    }
                }
            }
        }
    }

    //パイロットチップの変更をセットする
    public void PilotChipCustom( SSvUnit unitData )
    {
        if ( Data != null && unitData != null )
        {
            Data.PilotChipCustom(unitData);
        }
    }

    //パイロットチップの変更を強制的にセットする
    public void ForceRubPilotChip( long uid_unit_been_robbed )
    {
        // Only positive uids are handled. If Data returns the unit the chip was taken from, that
        // unit is redrawn through UpdatePartsEquipInfo.
        if( Data != null && uid_unit_been_robbed > 0 )
        {
            SSvUnit unit = Data.ForceRubPilotChip(uid_unit_been_robbed);
            if( unit != null )
            {
                UpdatePartsEquipInfo( unit );
            }
        }
    }


    // メカカラムのプレハブ生成
    private void CreateCardColumnPanelItem()
    {
        GameObject item = null;
        m_card_columns = new List<UserPartyWindowItem>();

        // Builds MAX_ITEM columns. Each is named, tagged with its index through
        // ObjectParameterMemorizer and moved 220 × index to the right. Nothing is added while the
        // prefab is missing.
        for( int i = 0; i < (int)UserPartyWindowData.ePartyConstant.MAX_ITEM; i++ )
        {
            if( m_ItemPrefab != null )
            {
                item = SystemFunction.Instantiate( m_ItemPrefab, m_card_columns_scroll.transform, string.Format( "item_card_column_{0:D2}", i ) );
                ObjectParameterMemorizer.SetMemo( ref item, i );

                m_card_columns.Add( item.GetComponent<UserPartyWindowItem>() );
                m_card_columns[ i ].transform.localPosition += new Vector3( m_item_column_width * i, 0f, 0f );

                // Indices 0 to 3 are main unit slots and 4 to 5 are sub unit slots. Both kinds use
                // the UNIT_MAIN type and open the unit and support pickers with their index, and
                // each label key ends in the index.
                if( i < 4 )
                {
                    m_card_columns[ i ].gameObject.name = string.Format( "item_unit_main_{0:D2}", i + 1 );
                    m_card_columns[ i ].SetSlotType( (int)UserPartyWindowItem.eSlotType.UNIT_MAIN );
                    m_card_columns[ i ].SetSlotName( Localization.Get( "USER_PARTY_WINDOW_COLUMN_TXT_UNIT_LABEL" + i.ToString() ) );
                    m_card_columns[ i ].SetBtnAction( GotoUnitSelectMode, GotoSupportSelectMode );
				}
				else if( i < 6 )
				{
					m_card_columns[ i ].gameObject.name = string.Format( "item_unit_sub_{0:D2}", i - 4 + 1 );
					m_card_columns[ i ].SetSlotType( (int)UserPartyWindowItem.eSlotType.UNIT_MAIN );
					m_card_columns[ i ].SetSlotName( Localization.Get( "USER_PARTY_WINDOW_COLUMN_TXT_UNIT_LABEL" + i.ToString() ) );
					m_card_columns[ i ].SetBtnAction( GotoUnitSelectMode, GotoSupportSelectMode );
				}
				else if( i < 7 )
				{
					// Index 6 is the ship column. Its button ignores the id and opens the ship
					// picker, and it has no support button.
					m_card_columns[ i ].gameObject.name = string.Format( "item_ship_{0:D2}", i - 6 + 1 );
					m_card_columns[ i ].SetSlotType( (int)UserPartyWindowItem.eSlotType.SHIP );
					m_card_columns[ i ].SetSlotName( Localization.Get( "USER_PARTY_WINDOW_COLUMN_TXT_SHIP_LABEL" ) );
					m_card_columns[ i ].SetBtnAction( ( int id ) => GotoShipSelectMode(), null );
				}
                // 意味が無いせいか、ビルドが稀にエラーを発生させるので、記述
                else
                {
                    m_card_columns[ i ].gameObject.name = string.Format( "item_undefined_[{0:D2}]", i );
				}

                // Every column shares the row's scroll view and starts on its first info plate.
                // Only column 0 gets the coloured leader skill sprite.
                m_card_columns[ i ].SetScrollView( m_card_columns_scroll );
                m_card_columns[ i ].ShowFirstInfoPlate();

                // 過渡期のために、2行目はリーダー以外、リーダースキルの文字を隠す
                m_card_columns[ i ].m_sprLeaderSkill.spriteName = (i == 0 ) ? "user_patry_window_item_leader_skill" : "user_patry_window_item_leader_skill_bw";
            }
        }
    }


    // フレンド情報プレハブ生成
    private void CreateFriendColumnPanelItem()
    {
        // Needs m_card_columns first, because the helper's start is one step short of the last
        // column. With seven columns it starts at 6 × 220 = 1320, hidden until
        // SetFriendColumeVisible moves it in. It has no button actions.
        if( m_card_columns != null && m_ItemPrefab != null )
        {
            GameObject item = SystemFunction.Instantiate( m_ItemPrefab, m_card_columns_scroll.transform, string.Format( "item_unit_friend" ) );
            m_friend_columns = item.GetComponent<UserPartyWindowItem>();

            m_friend_columns.gameObject.SetActive( false );

            int column_count = m_card_columns.Count - 1;   // n = 艦は除外してオフセットを加算する
            m_friend_columns.transform.localPosition += new Vector3( m_item_column_width * (float)column_count, 0f, 0f );
            m_friend_columns.SetSlotType( (int)UserPartyWindowItem.eSlotType.UNIT_MAIN );
            m_friend_columns.SetSlotName( Localization.Get( "USER_PARTY_WINDOW_COLUMN_TXT_UNIT_LABEL_FRIEND" ) );	// フレンド編成の文字を入れる
            m_friend_columns.SetBtnAction( null, null );
            m_friend_columns.SetScrollView( m_card_columns_scroll );
            m_friend_columns.ShowFirstInfoPlate();
        }
    }

    /// <summary>
    /// Advances every column's plate. RenewDetailToNextInfoPlate below redraws the current plate
    /// without advancing.
    /// </summary>
    private void ChangeDetailToNextInfoPlate()
    {
        if( m_card_columns != null )
        {
            for( int i = 0; i < (int)UserPartyWindowData.ePartyConstant.MAX_ITEM; i++ )
            {
                m_card_columns[ i ].ShowNextInfoPlate();
            }
        }

        if( m_friend_columns != null )
        {
            m_friend_columns.ShowNextInfoPlate();
        }
    }

    /// <summary>
    /// Redraws each column's current plate in place, for use after party contents change.
    /// </summary>
    private void RenewDetailToNextInfoPlate()
    {
        if( m_card_columns != null )
        {
            for( int i = 0; i < (int)UserPartyWindowData.ePartyConstant.MAX_ITEM; i++ )
            {
                m_card_columns[ i ].RenewInfoPlate();
            }
        }

        if( m_friend_columns != null )
        {
            m_friend_columns.RenewInfoPlate();
        }
    }

    // パーツの描画を行う
    private void DrawWindowPartsForCurrentMode()
    {
        // Edit parts show only in EDIT_MODE and view parts only in VIEW_MODE. Edit mode hides the
        // helper column, view mode shows it again when a helper is cached, and both reset the
        // scroll.
        m_objRootEditMode.SetActive( m_windowMode == USER_PARTY_WIN_MODE.EDIT_MODE );
        if( m_objRootEditMode.activeSelf == true )
        {
            if(m_IsHelperExist)
            {
                SetFriendColumeVisible( false );
            }

            m_card_columns_scroll.ResetPosition();
        }

        m_objRootViewMode.SetActive( m_windowMode == USER_PARTY_WIN_MODE.VIEW_MODE );
        if( m_objRootViewMode.activeSelf == true )
        {
            // ヘルパーがセットされていたら、項目を表示する
            if( m_IsHelperExist )
            {
                SetFriendColumeVisible(true);
            }

            m_card_columns_scroll.ResetPosition();
        }


        // The menu bar title follows the mode; INIT and WAIT_END leave it as Start set it.
        if( m_menu_bar != null )
        {
            // バー上のタイトル
            if( m_windowMode == USER_PARTY_WIN_MODE.EDIT_MODE )
            {
                m_menu_bar.Title = Localization.Get( "BATTLE_FORMATION_TITLE" );
            }
            else if( m_windowMode == USER_PARTY_WIN_MODE.VIEW_MODE )
            {
                m_menu_bar.Title = Localization.Get( "TEAM_CONFIRMATION_TITLE" );
            }
        }

        // カラム情報
        if( m_card_columns != null )
        {
            // Each column refreshes its mode-dependent parts, so a mode change redraws the whole
            // row.
            for( int i = 0; i < (int)UserPartyWindowData.ePartyConstant.MAX_ITEM; i++ )
            {
                m_card_columns[ i ].UpdateOnChangeMode();
            }
        }

        if( m_friend_columns != null )
        {
            m_friend_columns.UpdateOnChangeMode();
        }
    }

    // UI情報破棄
    private void ResetWindowPartsInfo()
    {
        // Clears the drawn values and AP, hides both mode roots and unbinds the button handlers
        // that Start set.
        ResetWindowPartsDraw();
        ResetWindowApDraw();

        m_btnChangeTeam.onClick = null;
        m_btnInfoSwitch.onClick = null;

        m_objRootEditMode.SetActive( false );
        m_btnAutoTeam.onClick = null;
        m_btnDecide.onClick = null;

        m_objRootViewMode.SetActive( false );
        m_btnFormation.onClick = null;
        m_btnSetOff.onClick = null;
    }

    /// <summary>
    /// Default look of the cost meter: normal background, cyan label, white slash and empty
    /// numbers. These are the colours DrawCurrentPartyInfo uses when cost is not over.
    /// </summary>
    private void ResetWindowPartsDraw()
    {
        // 初期情報

        // 選択チーム番号
        m_txtMainTeam.text = "-";
        m_objMainTeamMark.SetActive( false );
        m_bgCostNormal.SetActive( true );
        m_bgCostOver.SetActive( false );
        m_labelCost.color = new Color( 0.33f, 0.9f, 1.0f, 1.0f );
        m_labelCostSlash.color = Color.white;
        m_txtCurrentCost.text = string.Empty;
        m_txtMaxCost.text = string.Empty;
    }

    /// <summary>
    /// Hides the AP panel and stops both stamina coroutines by name. It also clears the spending
    /// flag, which the stopped coroutine would otherwise have cleared.
    /// </summary>
    private void ResetWindowApDraw()
    {
        //行動力
        m_objApPanel.SetActive( false );
        this.StopCoroutine( "UpdateStaminaTime" );
        this.StopCoroutine( "UpdateStaminaDecrease" );
        m_is_ap_decreasing = false;
        m_barAp.value = 0;
        m_txtCurrentAp.text = string.Empty;
        m_txtMaxAp.text = string.Empty;
        m_txtApRecTime.text = string.Empty;
    }

    // リーダースキルの描画処理を纏めた処理
    private void UpdateLeaderSkillDraw()
    {
        // Starts from a cleared state, so any missing link in the lookup leaves the panel hidden.
        ClearLeaderSkillDraw();

        if(Data != null)
        {
            // リーダー機体からチップIDとスキルIDを取得して表示する
            SSvCard unit_card = Data.GetCurrentFocusPartyUnit(0);

            // The skill is found through two master lookups: the leader card's pilot chip base id
            // gives the chip data, and that chip's leader skill id gives the skill text.
            if(unit_card != null)
            {
                // マスターデータを取得
                SSvPilotChipBaseData chip_master_data = DataContext.GetPilotChipBaseData(unit_card.p_chip_bid, true);

                if(chip_master_data != null)
                {
                    SSvSkillLeaderBaseData skill_master_data = DataContext.GetSkillLeaderBaseData( chip_master_data.l_skill_id, true );

                    // Line breaks written as <BR>, <br> or newline characters are removed before
                    // scrolling, so a text such as A<BR>B shows as AB.
                    if(skill_master_data != null)
                    {
                        // リーダー情報
                        m_txtLeaderSkillDetail.text = skill_master_data.detail.Replace( "<BR>", string.Empty ).Replace( "<br>", string.Empty ).Replace( "\n", string.Empty );
                        m_objLeaderSkillPanel.SetActive( true );
                        m_autoscrollLeaderSkillDetail.StartAutoScroll();

                        // 機体１欄から、リーダースキル表記を浮かび上がらせる
                        if( m_card_columns != null && m_card_columns.Count > 0 && m_card_columns[ 0 ] != null )
                        {
                            m_card_columns[ 0 ].m_sprLeaderSkill.gameObject.SetActive( true );
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Hides the leader skill mark in column 0 and the panel, and empties the text.
    /// </summary>
    private void ClearLeaderSkillDraw()
    {
        if( m_card_columns != null && m_card_columns.Count > 0 && m_card_columns[ 0 ] != null )
        {
            m_card_columns[ 0 ].m_sprLeaderSkill.gameObject.SetActive( false );
        }

        m_objLeaderSkillPanel.SetActive( false );
        m_txtLeaderSkillDetail.text = string.Empty;
    }

    /// <summary>
    /// First step of m_Proc after Init. It moves on to mode selection as soon as Data exists; the
    /// party data itself arrives separately through callback_WaitRequestGameUserPartyList.
    /// </summary>
    private void OnUpdateWaitResponse()
    {
        if(Data != null)
        {
            // 送られてきたものでモードを決定
            m_Proc.Func = OnUpdateWaitModeSelect;
        }
    }
    /// <summary>
    /// Waits for outside code to leave INIT, then slides the window in and installs the handler for
    /// the chosen mode.
    /// </summary>
    private void OnUpdateWaitModeSelect()
    {
        // モードが変化したらべつのモードに飛ぶ
        if( m_windowMode != USER_PARTY_WIN_MODE.INIT )
        {
            // トランジションIN
            MoveWindowIn( false );

            JudgeModeChange();
        }
    }

    /// <summary>
    /// Redraws the parts for the current mode and picks the m_Proc handler; any mode not listed
    /// keeps the current handler.
    /// </summary>
    private void JudgeModeChange()
    {
        DrawWindowPartsForCurrentMode();

        switch( m_windowMode )
        {
            case USER_PARTY_WIN_MODE.INIT:
            {
                m_Proc.Func = OnUpdateWaitModeSelect;
                break;
            }
            case USER_PARTY_WIN_MODE.EDIT_MODE:
            {
                m_Proc.Func = OnUpdateEditMode;
                break;
            }
            case USER_PARTY_WIN_MODE.VIEW_MODE:
            {
                m_Proc.Func = OnUpdateViewMode;
                break;
            }
        }
    }
    /// <summary>
    /// Each mode handler only watches for a different mode. GotoEditMode or GotoViewMode therefore
    /// takes effect on the next frame, through JudgeModeChange.
    /// </summary>
    private void OnUpdateEditMode()
    {
        // モードが移動していたら
        if( m_windowMode != USER_PARTY_WIN_MODE.EDIT_MODE )
        {
            JudgeModeChange();
        }
    }
    private void OnUpdateViewMode()
    {
        // モードが移動していたら
        if( m_windowMode != USER_PARTY_WIN_MODE.VIEW_MODE )
        {
            JudgeModeChange();
        }
    }

    private void OnWaitClearInstance()
    {
        // DestroyImmediate runs only once the slide-out has finished and no request is in flight.
        // OnDestroy then stops the coroutines and pops the panel.
        if( IsMoving() == false && m_UpdateConnector.IsConnecting == false )
        {
            DestroyImmediate( gameObject );
        }
    }

    /// <summary>
    /// Six textures are loaded; GetRobotBgTex returns one of the five rarity textures or the base
    /// one.
    /// </summary>
    private void InitRobotBgTex()
    {
        m_robot_bg_tex = ResourceLoader.Instantiate("Assets/Design/MenuUI/MenuFlow/UserPartyWindow/Texture/user_party_window_container_base_c.png") as Texture2D;
        m_robot_bg_c   = ResourceLoader.Instantiate("Assets/Design/MenuUI/MenuFlow/UserPartyWindow/Texture/user_party_window_container_rarity_c.png") as Texture2D;
        m_robot_bg_uc  = ResourceLoader.Instantiate("Assets/Design/MenuUI/MenuFlow/UserPartyWindow/Texture/user_party_window_container_rarity_uc.png") as Texture2D;
        m_robot_bg_r   = ResourceLoader.Instantiate("Assets/Design/MenuUI/MenuFlow/UserPartyWindow/Texture/user_party_window_container_rarity_r.png") as Texture2D;
        m_robot_bg_sr  = ResourceLoader.Instantiate("Assets/Design/MenuUI/MenuFlow/UserPartyWindow/Texture/user_party_window_container_rarity_sr.png") as Texture2D;
        m_robot_bg_ssr = ResourceLoader.Instantiate("Assets/Design/MenuUI/MenuFlow/UserPartyWindow/Texture/user_party_window_container_rarity_ssr.png") as Texture2D;
    }


    //=====================================================================
    //
    // ダイアログ
    //
    //
    /// <summary>
    /// 部隊切り替え確認ウィンドウを開く
    /// </summary>
    private void OpenPartyChangeWindow()
    {
        // プレハブを生成し、必要情報をセットする
        GameObject window = SystemFunction.Instantiate( m_TeamSelectWindowPrefab, transform.parent, string.Empty );

        // The team picker is created next to this panel and given the focus and main party
        // setters. The launcher is closed and its depth changed while the picker is open; the
        // picker's close callback reopens the launcher and sets its depth again.
        if( window != null )
        {
            window.SetLayer( "ui_main" );

            // 情報セット
            UserPartyWindowTeamChangeWindow scr = window.GetComponent<UserPartyWindowTeamChangeWindow>();
            if( scr != null )
            {
                scr.InitWindowInfo( ChangeCurrentFocusParty, ( int val, System.Action callback ) => { ChangeMainParty( val, callback ); }, Data.CurrenFocusParty, Data.MainParty, () =>
                {
                    //別部隊主力に変更するポップアップが閉じた時の処理
                    Launcher.Manager.SetOpenEnable( true );
                    Launcher.Manager.SetDepth( 23 );
                } );
            }

            //ピックアウト処理
            Launcher.Manager.SetOpenEnable( false );
            //一桁落としておく
            Launcher.Manager.SetDepth( 7 );
        }

    }

    /// <summary>
    /// 部隊変更時に表示されるダイアログ
    /// </summary>
    private void OpenChangedPartyDialog( System.Action nextAction )
    {
        // The three dialog helpers share this shape. Each wraps nextAction, builds a discard
        // action that reverts to the memo, rechecks the dirty flag, and skips the dialog when
        // nothing has really changed.
        var execNextAction = new System.Action( () =>
        {
            if( nextAction != null )
            {
                nextAction.Invoke();
            }
        } );

        // 変更を破棄して次へ進む
        System.Action doDenyProc = () =>
        {
            // Discarding reverts the focused party to its memo and clears the flag, then closes
            // the dialog and continues.
            if( Data != null )
            {
                Data.RevertCurrentParty();
                m_isDataChanged = false;
            }

            CommonDialog.ClosePeekDialog();

            execNextAction.Invoke();
        };

        // リーダー機体も含め、編成を確定する
        System.Action doRequestSetParty = () =>
        {
            // Keeping the edits starts the save and continues at once, without waiting for the
            // response. On success, the save callback later clears the flag and retakes the memo.
            RequestCurrentPartySet( callback_WaitRequestGameUnitGameUnitPartySet );

            CommonDialog.ClosePeekDialog();

            execNextAction.Invoke();
        };

        // 艦情報の変更を防ぐ
        CheckFormationChangeState();

        // Checked after CheckFormationChangeState, so edits that were undone by hand continue
        // without a dialog.
        if( m_isDataChanged == true )
        {
            // 確認ダイアログ
            CommonDialog.ShowYesNoDialog(
                Localization.Get( "USER_PARTY_WINDOW_PARTY_CHANGED_CONFIRM_TITLE" ),
                Localization.Get( "USER_PARTY_WINDOW_PARTY_CHANGED_CONFIRM_INFO" ),
                Localization.Get( "USER_PARTY_WINDOW_PARTY_CHANGED_CONFIRM_BTN_NO" ),
                Localization.Get( "USER_PARTY_WINDOW_PARTY_CHANGED_CONFIRM_BTN_YES" ),
                doDenyProc, doRequestSetParty
            );
        }
        else
        {
            execNextAction.Invoke();
        }
    }

    /// <summary>
    /// 終了時ダイアログ描画処理
    /// </summary>
    public void OpenExitDialog( System.Action nextAction )
    {
        var execNextAction = new System.Action( () =>
        {
            if( nextAction != null )
            {
                nextAction.Invoke();
            }
        } );

        // 変更を破棄して次へ進む
        System.Action doDenyProc = () =>
        {
            if( Data != null )
            {
                Data.RevertCurrentParty();
                m_isDataChanged = false;
            }

            CommonDialog.ClosePeekDialog();

            execNextAction.Invoke();
        };

        // 艦情報の変更を防ぐ
        CheckFormationChangeState();

        // In this dialog the green button discards the edits and continues. The red one does
        // nothing, so the player stays on the window with the edits intact.
        if( m_isDataChanged == true )
        {
            string title = Localization.Get( "USER_PARTY_WINDOW_PARTY_EXIT_CONFIRM_TITLE" );
            string info  = Localization.Get( "USER_PARTY_WINDOW_PARTY_EXIT_CONFIRM_INFO" );
            string yes_  = Localization.Get( "USER_PARTY_WINDOW_PARTY_EXIT_CONFIRM_BTN_YES" );

            // 確認ダイアログ
            CommonDialog.ShowYesNo(
                 title,
                 info,
                 ButtonColor.Green, yes_, doDenyProc,
                 ButtonColor.Red, Localization.Get( "USER_PARTY_WINDOW_PARTY_EXIT_CONFIRM_BTN_NO" ), null, null,
                 null, false, false
            );

        }
        else
        {
            execNextAction.Invoke();
        }
    }

    /// <summary>
    /// フレンドカード一覧で終了時ダイアログ描画処理
    /// </summary>
    public void OpenCardDetailExitDialog( System.Action nextAction )
    {
        var execNextAction = new System.Action( () =>
        {
            if( nextAction != null )
            {
                nextAction.Invoke();
            }
        } );

        // 変更を破棄して次へ進む
        System.Action doDenyProc = () =>
        {
            if( Data != null )
            {
                Data.RevertCurrentParty();
                m_isDataChanged = false;
            }

            CommonDialog.ClosePeekDialog();

            execNextAction.Invoke();
        };

        // 艦情報の変更を防ぐ
        CheckFormationChangeState();

        // Same choice as OpenExitDialog, with the card-list texts; the pickers' My Page override
        // uses it.
        if( m_isDataChanged == true )
        {
            string title = Localization.Get( "USER_PARTY_WINDOW_PARTY_CARD_DETAIL_EXIT_CONFIRM_TITLE" );
            string info  = Localization.Get( "USER_PARTY_WINDOW_PARTY_CARD_DETAIL_EXIT_CONFIRM_INFO" );
            string yes_  = Localization.Get( "USER_PARTY_WINDOW_PARTY_CARD_DETAIL_EXIT_CONFIRM_BTN_YES" );

            // 確認ダイアログ
            CommonDialog.ShowYesNo(
                 title,
                 info,
                 ButtonColor.Green, yes_, doDenyProc,
                 ButtonColor.Red, Localization.Get( "USER_PARTY_WINDOW_PARTY_CARD_DETAIL_EXIT_CONFIRM_BTN_NO" ), null, null,
                 null, false, false
            );

        }
        else
        {
            execNextAction.Invoke();
        }
    }


    public List<SSvCard> GetSetingCardList( bool friend = false )
    {
        List<SSvCard> cardList = new List<SSvCard>();

        if( m_card_columns != null )
        {
            // Collects the main-slot card of every column, so the ship column's card is included
            // with the units. The helper is added only when requested.
            foreach( UserPartyWindowItem item in m_card_columns )
            {
                if( item.MainSlotCard != null )
                {
                    cardList.Add( item.MainSlotCard );
                }
            }
        }

        if( friend && m_friend_columns != null && m_friend_columns.MainSlotCard != null )
        {
            cardList.Add( m_friend_columns.MainSlotCard );
        }

        return cardList;
    }


    /// <summary>
    /// 部隊の状態が、マスタと比較してどうなっているか判定し、その状態を更新する
    /// </summary>
    private void CheckFormationChangeState()
    {
        if( m_isDataChanged == true && Data != null )
        {
            // Can only turn the flag from true to false. For example, changing a slot and then
            // putting the same card back makes the party equal the memo again, and the flag
            // clears.
            m_isDataChanged = ! Data.IsCurrentPartyEqualsMemoedParty();
        }
    }


    //
    //
    // 編成系関数
    //
    //
    /// <summary>
    /// 自動編成実行コマンド
    /// </summary>
    private void AutoFormation()
    {
        if( Data != null &&
            WindowMode == USER_PARTY_WIN_MODE.EDIT_MODE )
        {
            // Buttons stay untouchable until Data reports the auto formation has finished, which
            // prevents a second request or a save while it runs.
            SetBtnTouchable( false );

            m_isDataChanged = true;

            Data.SetAutoFormation(
                ()=>
                {
                    SetBtnTouchable( true );
                }
            );
        }
    }

    /// <summary>
    /// パーティ情報取得通信成功時
    /// </summary>
    /// <param name="success"></param>
    private void callback_WaitRequestGameUserPartyList( bool success )
    {
        // On success, the response sets the cost bonus in UserInfo, loads the parties into Data,
        // redraws the mode parts and memos the loaded party as the unchanged baseline. A failed
        // request closes the window.
        if( success == true )
        {
            if( m_UpdateConnector.m_resGameUserPartyList != null )
            {
                // A bonus counts only with a positive cost and an end time still in the future.
                // Otherwise UserInfo's bonus and end time are reset to 0, which also turns off the
                // green maximum in the cost displays.
                if( m_UpdateConnector.m_resGameUserPartyList.cost > 0 &&
                    m_UpdateConnector.m_resGameUserPartyList.end_time > TimeManager.CurrentTime )
                {
                    m_lmtCostUp.gameObject.SetActive( true );
                    UserInfo.Inst.AdditiveCost = m_UpdateConnector.m_resGameUserPartyList.cost;
                    UserInfo.Inst.CostAdditiveEndTime = m_UpdateConnector.m_resGameUserPartyList.end_time;
                    m_lmtCostUp.SetTimeFormatter( string.Empty, string.Empty, string.Empty, string.Empty );
                    m_lmtCostUp.SetTimeDisplayFormat(
                        Localization.Get( "LIMIT_TIME_COUNTER_USER_PARTY_WINDOW_COSTUP_DISPLAY_FORMAT_MORE_THAN_A_DAY" ),
                        Localization.Get( "LIMIT_TIME_COUNTER_USER_PARTY_WINDOW_COSTUP_DISPLAY_FORMAT_MORE_THAN_AN_HOUR" ),
                        Localization.Get( "LIMIT_TIME_COUNTER_USER_PARTY_WINDOW_COSTUP_DISPLAY_FORMAT_LESS_THAN_AN_HOUR" )
                    );
                    // The end time is multiplied by 1000 to give the counter's deadline.
                    m_lmtCostUp.SetTimeByDeadend( m_UpdateConnector.m_resGameUserPartyList.end_time * 1000, () => {
                        m_txtCostUpEndTime.text = Localization.Get( "LIMIT_TIME_COUNTER_USER_PARTY_WINDOW_COSTUP_DISPLAY_TIMEUP" );
                    } );
                }
                else
                {
                    m_lmtCostUp.gameObject.SetActive( false );
                    UserInfo.Inst.AdditiveCost = 0;
                    UserInfo.Inst.CostAdditiveEndTime = 0;
                }

                // パーティ情報セット
                Data.SetData(
                    m_UpdateConnector.m_resGameUserPartyList.party,
                    m_UpdateConnector.m_resGameUserPartyList.main_pt,
                    m_UpdateConnector.m_resGameUserPartyList.disp_party_no
                );

                // ここで情報を使って再編成
                DrawWindowPartsForCurrentMode();

                // 最初の状態をメモする
                Data.MemoCurrentParty();

            }
        }
        else
        {
            CloseWindowInstance();
        }
    }

    /// <summary>
    /// 部隊編成・主力パーティ設定通信
    /// </summary>
    private void RequestCurrentPartySet( System.Action<bool> dlg )
    {
        if( Data != null )
        {
            List<long> unit_ids = new List<long>();
            List<long> supt_ids = new List<long>();

            // Slot order is kept by sending 0 for each empty unit or support slot. For example, a
            // party with slots 0 and 2 filled sends id0, 0, id2 and so on.
            foreach( SSvCard c in Data.GetCurrentFocusPartyUnits() )
            {
                if(c != null)
                    unit_ids.Add( c.uniq_id );
                else
                    unit_ids.Add( 0 );
            }
            foreach( SSvCard c in Data.GetCurrentFocusPartySupports() )
            {
                if(c != null)
                    supt_ids.Add( c.uniq_id );
                else
                    supt_ids.Add( 0 );
            }

            // 0 likewise stands for no ship.
            long ship_id = 0;
            if( Data.GetCurrentFocusPartyShip() != null )
            {
                ship_id = Data.GetCurrentFocusPartyShip().uniq_id;
            }


            // ゲストリストの設定通信は成功状態を保存
            m_isSuccessRequestGameUnitGameUnitPartySet = false;

            // The focus index and whether it is the main party are sent with the slot ids. The
            // success flag was cleared just before, so it reflects only this request.
            m_UpdateConnector.RequestGameUnitPartySet( dlg, ship_id, unit_ids, supt_ids, Data.CurrenFocusParty, Data.IsCurrenFocusPartyMainParty );
        }
    }

	/// <summary>
	/// Handles every save. On success the dirty flag clears and the saved party becomes the memo.
	/// Only a save started by the decide button goes further: with a setoff action it asks to set
	/// off, and without one it goes back a scene when the current scene is user_party_window.
	/// </summary>
	void callback_WaitRequestGameUnitGameUnitPartySet( bool success )
    {
        if( success == true )
        {
            m_isSuccessRequestGameUnitGameUnitPartySet = true;

            m_isDataChanged = false;

            if( Data != null )
            {
                Data.MemoCurrentParty();
            }

            //真ん中ボタンでのみ出撃確認に進む
            if( isSetoffActionExist == true && m_is_decide_btn_pressed == true )
            {
                CommonDialog.ShowYesNoDialog(
                    Localization.Get( "USER_PARTY_WINDOW_AUTO_SETOFF_CONFIRM_TITLE" ),
                    Localization.Get( "USER_PARTY_WINDOW_AUTO_SETOFF_CONFIRM_INFO" ),
                    Localization.Get( "USER_PARTY_WINDOW_AUTO_SETOFF_CONFIRM_NO" ),
                    Localization.Get( "USER_PARTY_WINDOW_AUTO_SETOFF_CONFIRM_YES" ),
                    null,
                    () =>
                    {
                        CommonDialog.ClosePeekDialog();

                        if( m_setoffAction != null )
                        {
                            m_setoffAction();
                        }
                    }
                );
            }
            else if( ( isSetoffActionExist == false ) && ( m_is_decide_btn_pressed == true ) && ( SceneManager.CurrentScene.name == "user_party_window" ) )
            {
                SceneManager.BackScene();
            }
        }

        // Cleared on success and failure alike, so the decide button works again after any reply.
        m_is_decide_btn_pressed = false;
    }


    public SSvUnit[] GetCachedCurrentTeam()
    {
        // Returns the cached units of the focused party straight from Data.
        return Data.GetCachedCurrentFocusParty();
    }
}
