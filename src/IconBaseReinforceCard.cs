/*
 * Runs a tappable reinforce-card icon and the detail and viewer windows it opens, using a small
 * state machine that m_Proc runs every frame. One of the two Init overloads must run first: it
 * shows or hides the icon texture, takes the scene name as the UI group, and attaches the press
 * handler and ready state. A press held past half a second, or a tap on a panel button, sets a
 * flag that the current state function reads on a later Update; the state functions then move
 * m_Proc.Func between ready, detail and viewer. Opening the detail may fetch the card from the
 * server through UserCardDetailConnector, and closing removes the built panels together with their
 * shared parent object.
 */
using UnityEngine;

public class IconBaseReinforceCard : IconTransformBase
{
    public GameObject m_objIconBtn;
    public UISprite m_sprLimitBreak;
    public Transform m_movingObj;

    /// <summary>
    /// Base data that SetIcon looks up from the card's bid; UpdateEnforceParameters fills its
    /// labels only once this is set.
    /// </summary>
    protected SSvReinforceCardBaseData m_icon_reinforcecard_base_data;
    protected int m_rarity;
    /// <summary>
    /// Nothing in this class assigns it. While it is false, a card with a positive uniq id is
    /// fetched from the server each time the detail opens, and InitPanelBG does not fill the
    /// background early.
    /// </summary>
    protected bool m_isDetailRemembered;
    /// <summary>
    /// Data the panels display: set directly by Init when the uniq id is zero or less, and
    /// otherwise by the server reply in MemorizeUnitDetailData.
    /// </summary>
    protected SSvReinforceCard m_reinforcecardDetailData;

    public enum WINDOW_MODE
    {
        CLOSE,
        REINFORCECARD_MAIN,
        REINFORCECARD_VIEWER,
    }

    #region Constant Variables
    private const string m_prefabBgDetailFile = "Assets/Design/MenuUI/Card/Prefab/UnitCardDetail/panel_unit_card_bg_reinforcecard.prefab";
    private const string m_prefabBgDetailName = "panel_unit_card_bg_reinforcecard";
    private const string m_prefabEnforceDetailFile = "Assets/Design/MenuUI/Card/Prefab/UnitCardDetail/panel_unit_card_detail_reinforcecard.prefab";
    private const string m_prefabEnforceDetailName = "panel_unit_card_detail_reinforcecard";
    private const string m_objBtnDetail = "panel_unit_card_bg_reinforcecard/anc_top_right/panel_btns/btn_detail";
    private const string m_objBtnBack = "panel_unit_card_bg_reinforcecard/anc_top_right/panel_btns/btn_back";
    private const string m_objBtnEnforceViewer = "panel_unit_card_bg_reinforcecard/anc_bottom_left/script_characontroller/holder_reinforcecard/null_reinforcecard/tex_reinforcecard";
    #endregion

    #region Private Variables
    //State Variables
    protected Procedure m_Proc = new Procedure();
    /// <summary>
    /// Tap flags that the callbacks set and the state functions read on the next Update;
    /// ResetTouchStates clears all four on each mode change, so a tap from one state cannot fire in
    /// the next.
    /// </summary>
    private bool m_icon_reinforcecard_detail_tapped = false;
    private bool m_icon_close_window_tapped = false;
    private bool m_icon_reinforcecard_viewer_tapped = false;
    private bool m_icon_viewer_close_tapped = false;

    /// <summary>
    /// The window currently shown; CLOSE means only the icon is visible, and GotoModeDetail checks
    /// it to decide whether other panels must slide out.
    /// </summary>
    private WINDOW_MODE m_mode = WINDOW_MODE.CLOSE;
    /// <summary>
    /// Mode to return to when the viewer closes; CloseViewer reopens the detail only when this is
    /// REINFORCECARD_MAIN, then resets it to that value.
    /// </summary>
    private WINDOW_MODE m_mode_memo_before_viewer = WINDOW_MODE.REINFORCECARD_MAIN;
    /// <summary>
    /// UI group, copied from the current scene name in Init, under which the panels are built and
    /// removed.
    /// </summary>
    private string m_groupName = string.Empty;
    /// <summary>
    /// Server-side id of the card; zero or less means no request is made and the locally built data
    /// is shown.
    /// </summary>
    protected long m_uniq_id = -1;
    /// <summary>
    /// Close handler passed to InitPanelBG; BacktoModeReady runs it after the windows are removed.
    /// </summary>
    private System.Action m_on_detail_close;

    //DataConection
    private UserCardDetailConnector m_UpdateConnector = new UserCardDetailConnector();

    //ScriptObj
    private IconReinforceCardViewBGPanel m_view_bg_panel;
    private IconReinforceCardViewDetailPanel m_view_reinforcecard_panel;

    /// <summary>
    /// Default -1; the lock button is shown only in that case, and the same test is passed as a
    /// flag to the detail panel.
    /// </summary>
    private int m_user_id = -1;

    //Button Press Logic
    private bool m_Press;
    /// <summary>
    /// Long-press state: m_Time adds up while m_Press is true, and m_TouchPos holds the moving
    /// object's position at press start for the swipe check.
    /// </summary>
    private float m_Time;
    private Vector2 m_TouchPos = new Vector2();
    #endregion
    
    #region Parent Object

    /// <summary>
    /// 親生成用のGameObject。対象のScriptの親に持たせる。（ノードの兄弟として存在する）
    /// </summary>
    GameObject detailParentObj = null;

    #endregion

    #region External Interface
    protected virtual void Awake()
    {
    }
   
    protected virtual void Start()
    {
    }

    protected virtual void Update()
    {
        // The press timer runs only in the ready state. A long press found here sets the detail
        // flag, and ExecIconModeReady acts on it during the next frame's Execute.
        m_Proc.Execute();
        // Press Timer
        if (m_Proc.Func == ExecIconModeReady)
            UpdatePressInfo();
    }

    protected virtual void OnDestroy()
    {
        // 通信待ちキャンセル
        if (m_UpdateConnector != null && m_UpdateConnector.IsConnecting)
        {
            // Cancels a detail request still in flight before the icon goes away.
            m_UpdateConnector.Abort();
        }

        if (detailParentObj != null)
        {
            // The parent sits under the UI root, outside this icon's hierarchy, so it has to be
            // destroyed explicitly, and the panels under it go with it.
            Destroy(detailParentObj);
            detailParentObj = null;
        }

        m_Proc = null;
    }

    /// <summary>
    /// アイコンをを押したときのCallback
    /// </summary>
    /// <param name="go"></param>
    /// <param name="is_down"></param>
    public void OnIconPressed(GameObject go, bool is_down)
    {
        // Called with true on press and false on release; each call restarts the timer, so only
        // one continuous hold counts.
        m_Press = is_down;
        m_Time = 0;

        if (null != m_movingObj)
        {
            // Start point for the swipe check; only x and y are kept.
            m_TouchPos = new Vector2(m_movingObj.localPosition.x, m_movingObj.localPosition.y);
        }
    }

    protected void UpdatePressInfo()
    {
        if (m_Press)
        {
            m_Time += Time.deltaTime;

            // Runs before the time test, so a swipe cancels the press within the same frame.
            CheckFingerMoveDistance();

            // アイコンの押下時間を計測し、0.5秒を超えていたらイベントを起こす
            // カード情報の表示、素材として選択状態にする
            if (0.5f >= m_Time)
            {
                return;
            }

            SeManager.PlaySE(SECommonDef.SELECT, false);

            // Uses the same callback as the detail button, which sets the flag only in the ready
            // state.
            TouchIconShowDetail_cb(null);

            m_Press = false;
            m_Time = 0;
        }
    }

    /// <summary>
    /// 必ず最初に呼ぶ Inputdata
    /// </summary>
    public void Init(int reinforcecard_id, long uniq_id = -1,  int user_id = -1, bool is_status_max = false, bool disable_press = false)
    {
        m_user_id = user_id;
        // A negative id means an empty slot: the icon fades to a blank texture and the press
        // handler is removed, while m_Proc stays as it was.
        if (reinforcecard_id < 0)
        {
            SetIconVisible(false);
            m_objIconBtn.GetComponent<UIEventListener>().onPress = null;
            return;
        }
        SetIconVisible(true);

        // With no scene name there is no UI group to build panels under, so the state machine
        // stops and no press handler is attached.
        if (SceneManager.CurrentScene.name == string.Empty)
        {
            m_Proc.Func = null;
            return;
        }
        m_groupName = SceneManager.CurrentScene.name;

        // Only the base id is known here; uid -1 shows that the data is not tied to a user card.
        SSvReinforceCard reinforce_data = new SSvReinforceCard();
        reinforce_data.bid = reinforcecard_id;
        reinforce_data.uid = -1;

        m_uniq_id = uniq_id;
        // With no positive uniq id the detail shows this bare data; otherwise the field keeps its
        // earlier value until the server reply replaces it.
        if (m_uniq_id <= 0)
        {
            m_reinforcecardDetailData = reinforce_data;
        }

        if (m_view_reinforcecard_panel != null)
        {
            // Lock button appears only when a uniq id is given and no user id was passed. Example:
            // uniq_id 0 with user_id -1 shows it; uniq_id 5 with user_id 42 hides it.
            m_view_reinforcecard_panel.m_btn_lock.gameObject.SetActive(m_uniq_id > -1 && m_user_id == -1);
        }

        if (!SetIcon(reinforce_data))
        {
            return;
        }
        if (!disable_press)
        {
            m_objIconBtn.GetComponent<UIEventListener>().onPress = OnIconPressed;
        }

        // With disable_press set, the collider is turned off so the icon gets no presses, yet the
        // state still becomes ready below.
        m_objIconBtn.GetComponent<BoxCollider>().enabled = !disable_press;

        m_Proc.Func = ExecIconModeReady;
    }

    protected void CheckFingerMoveDistance()
    {
        if (null != m_movingObj)
        {
            // Manhattan distance in local units; for example, drifting 5 right and 3 up gives 8,
            // which is over 7 and cancels the press.
            float dist = System.Math.Abs(m_movingObj.localPosition.x - m_TouchPos.x) + System.Math.Abs(m_movingObj.localPosition.y - m_TouchPos.y);
            //どちらかにスワイプしていたら移動させないかつ、ボタン判定をしない
            if (7 < dist)
            {
                m_TouchPos = Vector2.zero;
                m_Press = false;
                m_Time = 0;
            }
        }

        // A finger move reported by the shared helper also cancels, even when m_movingObj is not
        // set.
        if (MenuUIExtentions.IsFingerMoved())
        {
            m_TouchPos = Vector2.zero;
            m_Press = false;
            m_Time = 0;
        }
    }

    /// <summary>
    /// 必ず最初に呼ぶ（ユーザー強化シーンの特例など）
    /// </summary>
    /// <param name="particular_icon_reinforce"></param>
    /// <param name="user_id"></param>
    public void Init(SSvReinforceCard particular_icon_reinforce, int user_id = -1)
    {
        // Same flow as the id overload, but the caller supplies the full data, and its uid decides
        // between showing it as given and fetching it. The press handler is always attached here.
        m_user_id = user_id;
        if (null == particular_icon_reinforce)
        {
            SetIconVisible(false);
            m_objIconBtn.GetComponent<UIEventListener>().onPress = null;
            return;
        }
        SetIconVisible(true);

        if (SceneManager.CurrentScene.name == string.Empty)
        {
            m_Proc.Func = null;
            return;
        }
        m_groupName = SceneManager.CurrentScene.name;

        m_uniq_id = particular_icon_reinforce.uid;
        if (m_uniq_id <= 0)
        {
            m_reinforcecardDetailData = particular_icon_reinforce;
        }

        if (m_view_reinforcecard_panel != null)
        {
            m_view_reinforcecard_panel.m_btn_lock.gameObject.SetActive(m_uniq_id > -1 && m_user_id == -1);
        }

        if (!SetIcon(particular_icon_reinforce))
        {
            return;
        }

        m_objIconBtn.GetComponent<UIEventListener>().onPress = OnIconPressed;
        m_Proc.Func = ExecIconModeReady;
    }

    public void InitPanelBG(System.Action back_delegate = null)
    {
        // Objects built between BeginGroup and EndGroup belong to the scene's group, which
        // RemoveInstantiatedWindows later clears.
        UIManager.BeginGroup(m_groupName);

        GameObject obj = UIManager.Instantiate(PanelType.Dialog, ResourceLoader.Load(m_prefabBgDetailFile));
        // The parent is created on first use, so only the delegate from that first call is
        // captured for its external close; later calls reuse the existing parent.
        obj.transform.parent = GetDetailParentObj(back_delegate).transform;

        UIManager.GetUIObject(m_objBtnBack).GetComponent<UIEventListener>().onClick += TouchIconCloseWindow_cb;
        // BacktoModeReady runs this delegate after the windows are removed.
        m_on_detail_close = back_delegate;

        UIManager.GetUIObject(m_objBtnDetail).GetComponent<UIEventListener>().onClick += TouchIconShowDetail_cb;
        UIManager.GetUIObject(m_objBtnEnforceViewer).GetComponent<UIEventListener>().onClick += TouchIconShowViewer_cb;

        m_view_bg_panel = obj.GetComponent<IconReinforceCardViewBGPanel>();

        // Fills the background early only when data is present and marked as remembered; otherwise
        // UpdateExistPanels fills it later.
        if (m_reinforcecardDetailData != null && m_isDetailRemembered)
            m_view_bg_panel.UpdatePanelnfo(m_reinforcecardDetailData, false);

        UIManager.EndGroup();
    }

    /// <summary>
    /// Opens the detail directly, without a tap flag, and shows the current data at once; unlike
    /// the tap path it never makes a server request.
    /// </summary>
    public void OpenDetailWindow(bool disable_right_panel=false)
    {
        GotoModeDetail();

        UpdateExistPanels(disable_right_panel);
    }


    /// <summary>
    /// Returns false only for a negative bid, leaving the earlier base data and texture in place;
    /// otherwise it stores the base data and loads the icon texture by bid.
    /// </summary>
    public bool SetIcon(SSvReinforceCard reinforcecard_data)
    {
        if (reinforcecard_data.bid < 0)
        {
            return false;
        }

        SSvReinforceCardBaseData info
                = DataContext.GetReinforceCardBaseData(reinforcecard_data.bid, false);
        m_icon_reinforcecard_base_data = info;

        UITexture textureIcon = m_objIconBtn.GetComponent<UITexture>();
        if (textureIcon != null)
        {
            // 画像
            TextureLoader.SetID(textureIcon, TextureUtil.Path.REINFORCE_ICON, reinforcecard_data.bid, null, true);
        }

        return true;
    }

    public bool IsThisIconWindowOpening()
    {
        // True only in the detail state; the viewer state returns false.
        if (m_Proc.Func == ExecIconModeEnforceDetail)
            return true;

        return false;
    }

    /// <summary>
    /// Static, so it checks for any icon's detail panel by its shared object name, not only this
    /// icon's panel.
    /// </summary>
    public static bool IsAnyIconWindowOpening()
    {
        GameObject detail_window = UIManager.GetUIObject(m_prefabEnforceDetailName);
        if (detail_window != null && detail_window.activeSelf)
            return true;

        return false;
    }
    #endregion

    #region IF
    // ■拡大ウィンドウ「閉じる」ボタン
    public void TouchIconCloseWindow_cb(GameObject go = null)
    {
        // Acts on whichever state is current: in the detail it leads back to ready, in the viewer
        // back toward the detail. A null go, as sent by the external close delegate, skips the
        // sound.
        if (m_Proc.Func == ExecIconModeEnforceDetail)
        {
            if (go != null)
                SeManager.PlaySE(SECommonDef.WINDOW_CLOSE, false);
            m_icon_close_window_tapped = true;
        }

        else if (m_Proc.Func == ExecIconModeEnforceViewer)
        {
            if (go != null)
                SeManager.PlaySE(SECommonDef.WINDOW_CLOSE, false);
            m_icon_viewer_close_tapped = true;
       
        }
    }

    // ■拡大ウィンドウ表示
    public void TouchIconShowDetail_cb(GameObject go = null)
    {
        // Ignored outside the ready state, so long presses or button taps while a window is open
        // do nothing.
        if (m_Proc.Func == ExecIconModeReady)
        {
            m_icon_reinforcecard_detail_tapped = true;
        }
    }

    // ■ビュワー表示
    public void TouchIconShowViewer_cb(GameObject go = null)
    {
        // Only the detail state can open the viewer.
        if (m_Proc.Func == ExecIconModeEnforceDetail)
        {
            m_icon_reinforcecard_viewer_tapped = true;
        }
    } 
    #endregion

    #region Private Functions
    private void ResetTouchStates()
    {
        m_icon_reinforcecard_detail_tapped = false;
        m_icon_close_window_tapped = false;
        m_icon_reinforcecard_viewer_tapped = false;
        m_icon_viewer_close_tapped = false;
    }

    private void SetWindowVisibleState(bool is_show_detail_window)
    {
        GameObject detail_window = UIManager.GetUIObject(m_prefabEnforceDetailName);

        if (detail_window != null)
        {
            // Refreshes the labels only when the window is being shown.
            detail_window.SetActive(is_show_detail_window);

            if (is_show_detail_window)
                UpdateEnforceParameters();
        }
    }

    /// <summary>
    /// Removes the detail panel if asked, and removes the background and shared parent only when no
    /// detail panel remains. Example: with detail_window false and a detail panel present, nothing
    /// is removed.
    /// </summary>
    private void RemoveInstantiatedWindows(bool detail_window = true, bool robot_window = true, bool pilot_window = true)
    {
        UIManager.BeginGroup(m_groupName);

        bool is_allow_remove = true;

        GameObject detail_window_obj = UIManager.GetUIObject(m_prefabEnforceDetailName);
        if (detail_window_obj != null)
        {
            if (detail_window)
                UIManager.RemoveUIObject(m_prefabEnforceDetailName);
            else
                is_allow_remove = false;
        }

        if (is_allow_remove)
        {
            //BGを消せることが確定したら親も消す
            GameObject bg_detail_window_obj = UIManager.GetUIObject(m_prefabBgDetailName);
            if (bg_detail_window_obj != null)
            {
                UIManager.RemoveUIObject(m_prefabBgDetailName);
                // Destroying the parent also removes any children still under it.
                Destroy(detailParentObj);
                detailParentObj = null;
            }
        }

        UIManager.EndGroup();
    }

    private void UpdateEnforceParameters()
    {
        // Left untouched when SetIcon never stored base data.
        if (m_icon_reinforcecard_base_data != null)
        {
            GameObject label_user_link_level = UIManager.GetUIObject("panel_unit_card_detail_reinforcecard/anc_center/null_unit_card_detail/null_values/txt_val_skill_lv");
            label_user_link_level.GetComponent<UILabel>().text = "Lv." + "10";

            GameObject label_leader_skill = UIManager.GetUIObject("panel_unit_card_detail_reinforcecard/anc_center/null_unit_card_detail/null_names/txt_name_pilot");
            label_leader_skill.GetComponent<UILabel>().text = m_icon_reinforcecard_base_data.name;

            GameObject label_pilot = UIManager.GetUIObject("panel_unit_card_detail_reinforcecard/anc_center/null_unit_card_detail/null_names/txt_name_leader_skill");
            label_pilot.GetComponent<UILabel>().text = "NONE";
        }
    }

    private void QuitCurrentWindow()
    {
        // Plays the detail panel's exit animation only while the detail is the current mode;
        // ExecChangeMode calls this before entering either mode.
        if (m_mode == WINDOW_MODE.REINFORCECARD_MAIN)
        {
            GameObject obj = UIManager.GetUIObject(m_prefabEnforceDetailName);
            if (obj != null)
                obj.GetComponent<CardDetailPanelReinforceCard>().WindowOut();
        }
    }

    private void ExecChangeMode(WINDOW_MODE target_mode)
    {
        // Clearing the flags first means a tap made in the previous mode cannot trigger the new
        // one.
        ResetTouchStates();

        GameObject view_bg_panel = UIManager.GetUIObject(m_prefabBgDetailName);
        if (view_bg_panel == null)
        {
            // A missing background is rebuilt with no delegate, so the external close then runs
            // only the close callback.
            InitPanelBG(null);
        }

        GameObject obj_btn_detail = UIManager.GetUIObject(m_objBtnDetail);

        if (target_mode == WINDOW_MODE.REINFORCECARD_MAIN)
        {
            QuitCurrentWindow();

            GameObject view_detail_window = UIManager.GetUIObject(m_prefabEnforceDetailName);
            // The detail panel is built only when absent and is reused while it exists.
            if (view_detail_window == null)
            {
                UIManager.BeginGroup(m_groupName);
                view_detail_window = UIManager.Instantiate(PanelType.Dialog, ResourceLoader.Load(m_prefabEnforceDetailFile));
                view_detail_window.transform.parent = GetDetailParentObj().transform;
                m_view_reinforcecard_panel = view_detail_window.GetComponent<IconReinforceCardViewDetailPanel>();
                UIManager.EndGroup();
            }

            if (view_detail_window != null)
            {
                // Snapping out before animating in means each entry starts from the off-screen
                // position.
                view_detail_window.GetComponent<CardDetailPanelReinforceCard>().WindowSetPosOut();
                view_detail_window.GetComponent<CardDetailPanelReinforceCard>().WindowIn();
            }
            obj_btn_detail.SetActive(false);

            TransformEnforceDetailMode();
            m_mode = WINDOW_MODE.REINFORCECARD_MAIN;
        }
        else if (target_mode == WINDOW_MODE.REINFORCECARD_VIEWER)
        {
            QuitCurrentWindow();
            if(m_mode != WINDOW_MODE.REINFORCECARD_VIEWER)
            {
                // The select sound plays only when entering the viewer, not when already in it.
                SeManager.PlaySE(SECommonDef.SELECT, false);
            }
            
            obj_btn_detail.SetActive(false);
           
            TransformEnforceCenterMode();
            m_mode = WINDOW_MODE.REINFORCECARD_VIEWER;
        }
    }

    private void GotoModeDetail()
    {
        // Other panels slide out only when coming from CLOSE; from the viewer they are already
        // out.
        if (m_mode == WINDOW_MODE.CLOSE)
            MoveOtherPanelOut();

        ExecChangeMode(WINDOW_MODE.REINFORCECARD_MAIN);
        // Set after the mode change, so the next Update runs the detail state.
        m_Proc.Func = ExecIconModeEnforceDetail;
    }

    private ObjectGroupTransformer GetCharaController()
    {
        GameObject charaController = UIManager.GetUIObject("panel_unit_card_bg_reinforcecard/anc_bottom_left/script_characontroller");
        if (charaController != null)
        {
            return charaController.GetComponent<ObjectGroupTransformer>();
        }
        return null;
    }

    private void TransformEnforceDetailMode()
    {
        ObjectGroupTransformer ctrl = GetCharaController();
        if (ctrl != null)
        {
            // Only the first object of the group moves: to its default transform for the detail
            // and to its target transform for the viewer.
            ctrl.m_objs[0].gameObject.SetActive(true);
            ctrl.m_objs[0].TransformToDefault_cb(false);
        }
    }

    private void TransformEnforceCenterMode()
    {
        ObjectGroupTransformer ctrl = GetCharaController();
        if (ctrl != null)
        {
            ctrl.m_objs[0].gameObject.SetActive(true);
            ctrl.m_objs[0].TransformToTarget_cb(false);
        }
    }

    private void GotoModeViewer()
    {
        MemorizeCurrentMode();
        ExecChangeMode(WINDOW_MODE.REINFORCECARD_VIEWER);
        m_Proc.Func = ExecIconModeEnforceViewer;
    }

    private void MemorizeCurrentMode()
    {
        // Returning early while in the viewer keeps the mode from before it, so a second viewer
        // entry does not overwrite it with VIEWER.
        if (m_mode == WINDOW_MODE.REINFORCECARD_VIEWER)
            return;

        m_mode_memo_before_viewer = m_mode;
    }

    private void ResetMemorizedMode()
    {
        m_mode_memo_before_viewer = WINDOW_MODE.REINFORCECARD_MAIN;
    }

    /// <summary>
    /// 親を生成し、ノード外で管理されるオブジェクトを親としてペアレント化したオブジェクトを返す。
    /// </summary>
    /// <returns>親生成用のGameObject</returns>
    private GameObject GetDetailParentObj(System.Action back_delegate = null)
    {
        if (detailParentObj == null)
        {
            // Parented to the default 2D UI root with unit scale, so the panels placed under it
            // keep their own layout.
            detailParentObj = new GameObject("panel_detial_parent");
            detailParentObj.transform.parent = UIManager.DefaultUIRoot2D.transform;
            detailParentObj.transform.localScale = Vector3.one;

            // CardDetailManager receives the close closure below, which captures this icon and the
            // back delegate from the first call.
            CardDetailManager view = detailParentObj.AddComponentOnce<CardDetailManager>();

            // External close runs the caller's delegate, unless the detail close path will run it,
            // and then the same close path as the back button.
            view.CloseDelegate = () =>
            {
                if (back_delegate != null && m_Proc.Func != ExecIconModeEnforceDetail)
                    back_delegate.Invoke();
                TouchIconCloseWindow_cb();
            };
        }

        return detailParentObj;
    }

    private void CloseViewer()
    {
        if (m_mode_memo_before_viewer == WINDOW_MODE.REINFORCECARD_MAIN)
        {
            GotoModeDetail();
        }

        // The memo goes back to REINFORCECARD_MAIN after every close, ready for the next viewer
        // entry.
        ResetMemorizedMode();
    }

    private void BacktoModeReady()
    {
        ResetTouchStates();

        if (m_view_reinforcecard_panel != null)
        {
            // Hides the lock button before the panels are removed, so a reused panel starts
            // without it.
            m_view_reinforcecard_panel.m_btn_lock.gameObject.SetActive(false);
        }

        RemoveInstantiatedWindows();

        // Other panels slide back in before the caller's close handler runs.
        MoveOtherPanelIn();
        m_mode = WINDOW_MODE.CLOSE;

        if (m_on_detail_close != null)
            m_on_detail_close();
        
        // Set last, so any state change made in m_on_detail_close is replaced by ready.
        m_Proc.Func = ExecIconModeReady;
    }

    private void ExecIconModeReady()
    {
        bool request_detail = false;

        // Once a tapped detail opens, data comes locally when the uniq id is zero or less, from
        // the server when not remembered, and otherwise the panels keep what they hold.
        if (m_icon_reinforcecard_detail_tapped)
        {
            GotoModeDetail();
            request_detail = true;
        }

        if (request_detail)
        {
            if (m_uniq_id <= 0)
            {
                UpdateExistPanels();
            }
            else if (!m_isDetailRemembered)
            {
                // The panels fill in callback_WaitRequestUserCardDetail once the reply arrives.
                m_UpdateConnector.RequestUserCardDetail(callback_WaitRequestUserCardDetail, m_uniq_id, m_user_id);
            }
        }
    }

    private void ExecIconModeEnforceDetail()
    {
        // A close tap wins over a viewer tap made in the same frame.
        if (m_icon_close_window_tapped)
        {
            BacktoModeReady();
        }
        else if (m_icon_reinforcecard_viewer_tapped)
        {
            GotoModeViewer();
        }
    }

    private void ExecIconModeEnforceViewer()
    {
        if(m_icon_viewer_close_tapped)
        {
            CloseViewer();
        }
    }

    private void callback_WaitRequestUserCardDetail(bool success)
    {
        // On failure or an empty reply, the open window keeps whatever it last showed.
        if (success)
        {
            if (m_UpdateConnector.m_resUserCardDetail != null)
            {
                MemorizeUnitDetailData();
                UpdateExistPanels();
            }
        }
    }

    private void MemorizeUnitDetailData()
    {
        // Keeps only the reinforce-card part of the reply for the panels.
        m_reinforcecardDetailData = m_UpdateConnector.m_resUserCardDetail.rein;
    }

    private void UpdateExistPanels(bool disable_right_panel = false)
    {
        // Does nothing until detail data exists; disable_right_panel goes to both panels.
        if (m_reinforcecardDetailData != null)
        {
            if (m_view_bg_panel != null)
                m_view_bg_panel.UpdatePanelnfo(m_reinforcecardDetailData,disable_right_panel);

            if (m_view_reinforcecard_panel != null)
                m_view_reinforcecard_panel.UpdatePanelnfo(m_reinforcecardDetailData, m_user_id == -1, disable_right_panel);
        }
    }

    private void SetIconVisible(bool is_visible)
    {
        UITexture textureIcon = m_objIconBtn.GetComponent<UITexture>();

        if (textureIcon != null)
        {
            if (!is_visible)
            {
                //無地画像に差し替え
                textureIcon.mainTexture = ResourceLoader.Load("Assets/Resources/MenuUI/system/Texture/system_null") as Texture2D;
                // A near-zero alpha over a blank texture leaves the object active but effectively
                // invisible.
                textureIcon.alpha = 0.005f;
            }
            else
            {
                textureIcon.alpha = 1.0f;
            }
        }
    }
    #endregion
}
