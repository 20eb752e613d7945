/*
 * Shows one slot of a formation screen: a card icon (the main unit card or the support sub card)
 * plus leader, boss, helper and guardian markers, with drag-to-swap and long-press-for-detail
 * handling built on UIDragDropItem. UpdateIconDraw rebuilds the icon under m_IconParent, then
 * InitPress wires the long-press handler and ResetIconDepth orders the layers. Drag callbacks ask
 * the parent panel for the nearest slot and call SwitchIconPos or SwitchIconSupport, which swap
 * entries in m_panel.m_formation_right and exchange the movers' rest transforms. The leader and
 * boss mark objects are reparented under whichever icon shows them, and clearing a mark reads its
 * current parent to reset that icon's flag. Child objects named "panel…" are cycled as info pages;
 * clicks and drags act only while page 0 is shown, and SetParentPanel must run before depth, swap
 * and drag logic does anything.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class PvpFormationCardIcon : UIDragDropItem
{
    [SerializeField]
    ObjectTransformer m_ObjMover;
    [SerializeField]
    UIEventListener m_BtnIcon;
    [SerializeField]
    Transform m_IconParent;
    [SerializeField]
    GameObject m_ObjIconPrefab;
    [SerializeField]
    UISprite m_SprBaseFrame;
    [SerializeField]
    GameObject m_ObjUnitSelectMark;
    [SerializeField]
    GameObject m_ObjLeaderMark;
    /// <summary>
    /// Counter shared by every instance of this class. SetLeaderMark raises it only when this icon
    /// was not already leader, ClearLeaderMark lowers it only when this icon's flag is set, and
    /// LeaderCntClear zeroes it. IsLeaderExist reads it only when no leader mark object is
    /// assigned.
    /// </summary>
    static int leaderCnt = 0;
    [SerializeField]
    GameObject m_ObjBossMark;
    [SerializeField]
    GameObject m_ObjHelperMark;
    [SerializeField]
    GameObject m_ObjFocusCursor;
    [SerializeField]
    PvpFormationPanelLeaderSkillColumn m_leader_skill_column;
    [SerializeField]
    GameObject m_ObjGuardianParent;
    [SerializeField]
    UITexture m_ObjGuardianMark;
    [SerializeField]
    UISprite m_ObjGuardianBase;
    [SerializeField]
    GameObject m_ObjGuardianSelectMark;
    [SerializeField]
    PvpCaptainSkillList m_CaptainSkillList;
    /// <summary>
    /// Kept so that a slot swap can exchange the captain skill data between two icons and reapply
    /// it through _SetCaptainSkill.
    /// </summary>
    List<SSvSkillCaptainArenaBaseData> setCaptainSkillList = null;
    PvpCaptainSkillManager setSkillManager = null;

    // アイコン種別
    private PVP_FORMATION_ICON_TYPE m_icon_type = PVP_FORMATION_ICON_TYPE.PVP_ALLY;
    public enum PVP_FORMATION_ICON_TYPE { PVP_ALLY, PVP_ENEMY };
    // アイコン状態
    private PVP_FORMATION_ICON_STATUS m_icon_status = PVP_FORMATION_ICON_STATUS.PVP_ICON_UNIT_MODE_EMPTY;
    /// <summary>
    /// The first three values are unit-slot states and the last three support-slot states;
    /// UpdateIconDraw draws m_main_card for the unit states and m_sub_card for the support states.
    /// </summary>
    public enum PVP_FORMATION_ICON_STATUS
    {
        PVP_ICON_UNIT_MODE_EMPTY,
        PVP_ICON_UNIT_MODE_OCCUPIED,
        PVP_ICON_UNIT_MODE_WAIT_SELECT,
        PVP_ICON_SUPPORT_MODE_EMPTY,
        PVP_ICON_SUPPORT_MODE_OCCUPIED,
        PVP_ICON_SUPPORT_MODE_WAIT_SELECT,
    };
    public bool IsShip { get { return m_is_ship; } }
    public PVP_FORMATION_ICON_TYPE IconType { get { return m_icon_type; } }
    /// <summary>
    /// The select mark shows only for PVP_ICON_UNIT_MODE_WAIT_SELECT. Unit states redraw the frame
    /// through SetColorMode with the stored color mode, so the frame still follows ally or enemy
    /// type; support states swap between an off and an on plate sprite.
    /// </summary>
    public PVP_FORMATION_ICON_STATUS IconStatus
    {
        get { return m_icon_status; }
        set {
            if(m_ObjUnitSelectMark != null) { m_ObjUnitSelectMark.SetActive(value == PVP_FORMATION_ICON_STATUS.PVP_ICON_UNIT_MODE_WAIT_SELECT); }
            switch(value)
            {
                case PVP_FORMATION_ICON_STATUS.PVP_ICON_UNIT_MODE_EMPTY:
                case PVP_FORMATION_ICON_STATUS.PVP_ICON_UNIT_MODE_OCCUPIED:
                case PVP_FORMATION_ICON_STATUS.PVP_ICON_UNIT_MODE_WAIT_SELECT:
                    SetColorMode(m_color_mode);
                break;
                case PVP_FORMATION_ICON_STATUS.PVP_ICON_SUPPORT_MODE_EMPTY:
                case PVP_FORMATION_ICON_STATUS.PVP_ICON_SUPPORT_MODE_OCCUPIED:
                    m_SprBaseFrame.spriteName = "pvp_setting_support_plate_off";
                break;
                case PVP_FORMATION_ICON_STATUS.PVP_ICON_SUPPORT_MODE_WAIT_SELECT:
                    m_SprBaseFrame.spriteName = "pvp_setting_support_plate_on";
                break;
            }
            m_icon_status = value;
        }
    }
    // カラーモード
    public int m_user_id = -1;
    /// <summary>
    /// Read by SetColorMode as 1 to 4; other values are stored but leave the frame sprite
    /// untouched.
    /// </summary>
    int m_color_mode = 2;
    public int ColorMode { get { return m_color_mode; } }
    // ボス
    bool m_is_boss = false;
    /// <summary>
    /// With a Unit card, the mark is placed only on a false-to-true change, so setting true twice
    /// does not re-place it; turning the flag off here only changes the flag and depth, and hiding
    /// the mark goes through ClearBossMark. A card of any other type leaves everything as is. With
    /// no card, the mark is cleared and the flag forced false.
    /// </summary>
    public bool IsBoss
    {
        get { return m_is_boss; }
        set
        {
            if(m_main_card != null)
            {
                if(m_main_card.type == eCardType.Unit)
                {
                    if(value && !m_is_boss)
                    {
                        SetBossMark();
                    }
                    m_is_boss = value;
                    ResetIconDepth();
                }
            }
            else
            {
                ClearBossMark();
                m_is_boss = false;
                ResetIconDepth();
            }
        }
    }
    bool m_is_leader = false;
    /// <summary>
    /// Same rules as IsBoss. SetLeaderMark runs before m_is_leader is assigned, so it still sees
    /// false and increments leaderCnt once per promotion. With no card, ClearLeaderMark decrements
    /// the counter if this icon was leader, then the flag is forced false.
    /// </summary>
    public bool IsLeader
    {
        get { return m_is_leader; }
        set
        {
            if(m_main_card != null)
            {
                if(m_main_card.type == eCardType.Unit)
                {
                    if(value && !m_is_leader)
                    {
                        SetLeaderMark();
                    }
                    m_is_leader = value;
                    ResetIconDepth();
                }
            }
            else
            {
                ClearLeaderMark();
                m_is_leader = false;
                ResetIconDepth();
            }
        }
    }
    public bool LeaderMark
    {
        // True whenever the mark object is active; otherwise it also needs more than one child
        // with child 1, the flag object, active. The setter turns the mark and that child on or
        // off together.
        get { if (IsLeaderExist) return true; return m_ObjLeaderMark.GetChildCount() > 1 && m_ObjLeaderMark.GetChildGameObject(LEADER_FLG_OBJECT_INDEX).activeSelf; }
        set { m_ObjLeaderMark.SetActive(value); if(m_ObjLeaderMark.GetChildCount() > 1) { m_ObjLeaderMark.GetChildGameObject(LEADER_FLG_OBJECT_INDEX).SetActive(value); } }
    }
    public bool IsLeaderExist { get { if(m_ObjLeaderMark != null) { return m_ObjLeaderMark.activeSelf; } return leaderCnt > 0; } }
    private const int LEADER_FLG_OBJECT_INDEX = 1;

    // ガーディアン
    public bool m_is_guardian = false;
    // 戦艦
    private bool m_is_ship = false;

    // 表示カード情報
    public SSvCard m_main_card = null;
    public SSvInventoryPilotChip m_main_pilot = null;
    public SSvCard m_sub_card = null;
    public SSvCaptain m_enemy_ship = null;
    public SSvUnit m_enemy_unit = null;
    public SSvSupport m_enemy_support = null;

    // ボタン押下時処理
    public Action<PvpFormationCardIcon> m_onBtnClick = null;
    private PvpFormationPanel m_panel;
    private bool m_is_my_card = false;

    // 援助表示中
    public bool m_is_help_card = false;

    // 情報切り替え表示
    private List<GameObject> panelList = null;
    /// <summary>
    /// -1 means no page has been shown yet; Start's NextPanel moves it to 0.
    /// </summary>
    private int curPanelIndex = -1;
    public bool isPanelTopFix;
    // クリック抑制
    private bool isDisableBtnClick = true;
    // 指定ユニット可否
    public bool isDesignated = false;

    // 長押し
    public static float m_long_press_time = 0.5f;
    /// <summary>
    /// Executed each frame by Update; its Func holds the long-press timer delegate while a press is
    /// in progress and null otherwise.
    /// </summary>
    private Procedure m_press_proc = new Procedure();
    private float m_press_time_counter = 0.0f;
    private bool m_is_pressing = false;
    // ドラッグ状態
    private bool m_is_dragging = false;
    // ドラッグ先アイコン保持
    private PvpFormationCardIcon m_drag_nearest_icon = null;
    // 移動更新用カウンター
    private int m_move_update_counter = 4;
    private int m_move_update_counter_wait = 3;


    /// <summary>
    /// Collects the direct children whose names start with "panel", in transform order, and hides
    /// them all; the list position becomes the page index used by ChgPanel, and index 0 is the page
    /// that holds the icon.
    /// </summary>
    private void Awake()
    {
        // panelInfo取得
        isDisableBtnClick = true;
        isPanelTopFix = false;
        curPanelIndex = -1;
        panelList = new List<GameObject>();
        foreach( Transform child in this.transform)
        {
            if(!child.name.StartsWith("panel"))
            {
                continue;
            }
            child.gameObject.SetActive(false);
            this.panelList.Add(child.gameObject);
        }
    }

    /// <summary>
    /// OnFingerUp joins a static event here and leaves it in OnDestroy. NextPanel moves from -1 to
    /// page 0. A click is forwarded only while page 0 is shown and DisableOnClick has not been
    /// called.
    /// </summary>
    void Start()
    {
        // FingerGestures -> 指離し状態検知用
        FingerGestures.OnFingerUp += OnFingerUp;

        NextPanel();

        m_BtnIcon.onClick = delegate (GameObject btn) {
            if(m_onBtnClick != null && this.isDisableBtnClick && (this.curPanelIndex == 0))
            {
                m_onBtnClick(this);
            }
        };
    }

    /// <summary>
    /// パネル表示切替
    /// </summary>
    public void NextPanel()
    {
        if(this.panelList == null || this.panelList.Count < 1)
        {
            return;
        }


        // Advances with wrap-around: with three pages, index 2 becomes 3, which exceeds 2 and
        // wraps to 0; the initial -1 becomes 0.
        int nextPanelIndex = this.curPanelIndex;
        if(++nextPanelIndex > (this.panelList.Count - 1))
        {
            nextPanelIndex = 0;
        }
        this.ChgPanel(nextPanelIndex);
    }


    public void SetLogMode()
    {
        // Switches the slot to plain display: the select mark and guardian display are hidden and
        // the base frame is shown again.
        m_ObjUnitSelectMark.SetActive(false);
        // ガーディアンデータ非表示
        m_ObjGuardianParent.SetActive(false);
        m_SprBaseFrame.gameObject.SetActive(true);
    }


    /// <summary>
    /// パネル非表示
    /// </summary>
    /// <param name="panelIndex"></param>
    private void HidePanel(int panelIndex)
    {
        // Out-of-range or negative indexes, including the initial -1, are ignored.
        if(this.panelList == null || panelIndex < 0 || this.panelList.Count <= panelIndex)
        {
            return;
        }
        this.panelList[panelIndex].SetActive(false);
    }

    /// <summary>
    /// IconBase取得
    /// </summary>
    /// <returns></returns>
    private IconBaseManager GetIconBase()
    {
        if(this.m_IconParent == null)
        {
            return null;
        }
        // Searches all descendants, unlike GetIconShowing, which only checks the first direct
        // child.
        return this.m_IconParent.GetComponentInChildren<IconBaseManager>();
    }

    /// <summary>
    /// クリック抑制
    /// </summary>
    public void DisableOnClick()
    {
        this.isDisableBtnClick = false;
    }

    /// <summary>
    /// アイコングレーアウト
    /// </summary>
    public void SetGlayColor()
    {
        IconBaseManager iconBase = this.GetIconShowing();
        if (iconBase == null)
        {
            return;
        }
        // Same tint UpdateIconDraw uses to darken an opponent's card.
        iconBase.ChangeIconColor(new Color(0.8f, 0.7f, 0.7f));
    }

    /// <summary>
    ///  リーダーカウンタークリア
    /// </summary>                     
    public static void LeaderCntClear()
    {
        leaderCnt = 0;
    }

    /// <summary>
    /// パネル切随時表示/非表示
    /// </summary>
    /// <param name="panelIndex"></param>
    public void ChgPanel(int? panelIndex = null)
    {
        // A null argument re-applies the current page, and isPanelTopFix forces page 0. Only page
        // 0 shows the icon and this icon's leader, boss and helper marks; any other page hides
        // them. The finally block records the requested index as current on every exit path,
        // including the early returns.
        bool isShow = false;
        try
        {
            if (!panelIndex.HasValue)
            {
                panelIndex = this.curPanelIndex;
            }
            if (this.panelList == null || this.panelList.Count < 1)
            {
                return;
            }
            if(isPanelTopFix)
            {
                panelIndex = 0;
            }
            isShow = (panelIndex == 0);
            if (panelIndex < 0 || !(panelList.Count > panelIndex))
            {
                return;
            }
            // The page shown before the change is hidden first, using the index from before this
            // call.
            if (this.curPanelIndex > -1)
            {
                this.panelList[this.curPanelIndex].SetActive(false);
            }
            IconBaseManager iconBase = this.GetIconShowing();
            if (iconBase != null)
            {
                iconBase.gameObject.SetActive(isShow);
            }
            // Guarded by this icon's own flags because the shared mark objects may be parented
            // under another icon.
            if (this.m_is_leader)
            {
                this.m_ObjLeaderMark.gameObject.SetActive(isShow);
            }
            if (this.m_is_boss && this.m_ObjBossMark != null)
            {
                this.m_ObjBossMark.gameObject.SetActive(isShow);
            }
            if(this.m_is_help_card)
            {
                this.SetHelpMarkChild(isShow);
            }
            this.panelList[panelIndex.Value].SetActive(true);
        }
        finally
        {
            this.curPanelIndex = panelIndex.Value;
        }
    }

    private GameObject GetTopPanel()
    {
        if (this.panelList == null || this.panelList.Count < 1)
        {
            return null;
        }
        return this.panelList[0];
    }

    private void Update()
    {
        // Drives the long-press timer set by InitPress once per frame.
        if(m_press_proc != null)
        {
            m_press_proc.Execute();
        }
    }


    void OnDestroy()
    {
        // FingerGestures.OnFingerUp is static, so without removing the handler a destroyed icon
        // would still be called on every finger lift.
        FingerGestures.OnFingerUp -= OnFingerUp;

        if (m_press_proc != null)
        {
            m_press_proc.Func = null;
        }
    }

    /// <summary>
    /// アイコン再描画（アニメ適用：選択不可状態）
    /// </summary>
    public void UpdateIconDrawUnselectable()
    {
        // Picks the five-parameter overload: animated, stored user id, not dark, drawn as
        // unselectable.
        UpdateIconDraw(true, m_user_id, false, true);
    }

    /// <summary>
    /// アイコン再描画
    /// </summary>
    /// <param name="is_anim">Is animation.</param>
    public void UpdateIconDraw(bool is_anim = true, int user_id = -1, bool show_enemy_vcost = true)
    {
        if (user_id == -1)
        {
            user_id = m_user_id;
        }
        UpdateIconDraw(is_anim, user_id, false, false, show_enemy_vcost);
    }
    /// <summary>
    /// Destroys every child of m_IconParent and builds a new icon from scratch. The animation is
    /// skipped when there is no card to show or when the new card's uniq_id matches the removed
    /// icon. Animation is done by deactivating m_IconParent during the rebuild and reactivating it
    /// afterwards, so components on it run their enable logic again. ChgPanel runs at the end even
    /// without m_IconParent.
    /// </summary>
    public void UpdateIconDraw(bool is_anim, int user_id, bool dark, bool unselect = false, bool show_enemy_vcost = true)
    {
        if (m_IconParent != null)
        {

            // IconをDestroyする

            // CardUIDで、以前からずっと存在しているアイコンをチェックする
            long cardUID = -1;
            int childCount = m_IconParent.childCount;
            Transform childObj = null;

            // Loops from the last child down so DestroyImmediate, which removes a child at once,
            // does not shift the indexes still to visit. Because the loop ends at index 0, cardUID
            // ends up as the UID of the lowest-index child that has an IconBaseManager.
            for (int cnt = childCount - 1; cnt >= 0; cnt--)
            {

                childObj = m_IconParent.GetChild(cnt);
                // IconBaseManagerがついているかどうかをチェックする
                IconBaseManager baseIcon = childObj.GetComponent<IconBaseManager>();
                if (baseIcon != null)
                {
                    cardUID = baseIcon.CardUID;
                }
                GameObject.DestroyImmediate(childObj.gameObject);
            }

            // 「以前からずっと存在しているアイコン」がある場合はアニメーション不要
            // （UIAnimationにて、OnDisable時にDestroy、OnEnable時にCreateになるケースがある）
            if (m_icon_status == PVP_FORMATION_ICON_STATUS.PVP_ICON_UNIT_MODE_EMPTY ||
                    m_icon_status == PVP_FORMATION_ICON_STATUS.PVP_ICON_UNIT_MODE_OCCUPIED ||
                    m_icon_status == PVP_FORMATION_ICON_STATUS.PVP_ICON_UNIT_MODE_WAIT_SELECT)
            {
                if (m_main_card == null)
                {
                    // 画像がないので、アニメ不要
                    is_anim = false;
                }
                else if (m_main_card.uniq_id == cardUID)
                {
                    // 以前と同じカードなので、アニメ不要
                    is_anim = false;
                }
            }
            else if (m_icon_status == PVP_FORMATION_ICON_STATUS.PVP_ICON_SUPPORT_MODE_EMPTY ||
                    m_icon_status == PVP_FORMATION_ICON_STATUS.PVP_ICON_SUPPORT_MODE_OCCUPIED ||
                    m_icon_status == PVP_FORMATION_ICON_STATUS.PVP_ICON_SUPPORT_MODE_WAIT_SELECT)
            {
                if (m_sub_card == null)
                {
                    // 画像がないので、アニメ不要
                    is_anim = false;
                }
                else if (m_sub_card.uniq_id == cardUID)
                {
                    // 以前と同じカードなので、アニメ不要
                    is_anim = false;
                }
            }

            if (is_anim)
            {
                m_IconParent.gameObject.SetActive(false);
            }

            // Support states draw the sub card and all other states the main card; a null choice
            // leaves the slot without an icon.
            SSvCard data = m_main_card;
            if (m_icon_status == PVP_FORMATION_ICON_STATUS.PVP_ICON_SUPPORT_MODE_EMPTY ||
                    m_icon_status == PVP_FORMATION_ICON_STATUS.PVP_ICON_SUPPORT_MODE_OCCUPIED ||
                    m_icon_status == PVP_FORMATION_ICON_STATUS.PVP_ICON_SUPPORT_MODE_WAIT_SELECT)
            {
                data = m_sub_card;
            }

            if (data != null)
            {
                // 新規Icon生成
                GameObject objIcon = SystemFunction.InstantiateRefTransform(m_ObjIconPrefab, m_IconParent, null);

                if (objIcon != null)
                {
                    // Iconのセットアップ
                    IconBaseManager iconBase = objIcon.GetComponent<IconBaseManager>();
                    if (iconBase != null)
                    {
                        // 親画像のサイズに合わせて調整
                        objIcon.transform.localScale = new Vector3(0.8f, 0.8f, 1.0f);

                        ///////////////////////////
                        // カードの表示情報設定
                        iconBase.Setup(data, userId: user_id, pilotChip_: m_main_pilot);

                        // 指定ユニット
                        if(isDesignated)
                        {
                            iconBase.UpdateDesignatedEffect(true);
                        }
                        
                        // ■ ソート・フィルタ
                        iconBase.SetSortInfo(data, SortAndFilterDef.UnitSortType.LV_HIGH);
                        // Guardian and help cards show a cost of 0; all others get the unit's cost
                        // adjusted by the pilot chip's rank bonus. SetVcost's second argument is
                        // true only for a help card drawn with a negative user id.
                        int tmpVCost = 0;
                        if(!m_is_guardian && !m_is_help_card)
                        {
                            tmpVCost = DataContext.GetUnitVCostReflectedPilotRankBonus(data.bid, m_main_pilot);
                        }
                        if(show_enemy_vcost)
                        {
                            iconBase.SetVcost(tmpVCost, m_is_help_card && user_id < 0);
                        }

                        // 長押し処理
                        InitPress();

                        // ■ 描画色の設定
                        if (unselect)
                        {
                            iconBase.SetIconType(IconBaseManager.IconType.Unselectable, true);
                        }
                        else if (!m_is_my_card)
                        {
                            // 相手カードは、ちょっと暗くする
                            iconBase.ChangeIconColor(new Color(0.8f, 0.7f, 0.7f));
                        }
                        if(dark)
                        {
                            iconBase.SetIconDark();
                        }

                        // Needs the new icon in place, since ResetIconDepth sets its depth through
                        // GetIconShowing.
                        ResetIconDepth();

                        // ■ リーダー・ボスの場合、リーダースキル欄に表示させる
                        if (IsLeader || IsBoss)
                        {
                            // A leader or boss slot fills the leader skill column from the card's
                            // pilot chip; a p_chip_bid of 0 or below, or missing chip data, leaves
                            // the column as it was.
                            if (m_leader_skill_column != null && data.p_chip_bid > 0)
                            {
                                SSvPilotChipBaseData chipBaseData = DataContext.GetPilotChipBaseData(m_main_card.p_chip_bid);
                                if (chipBaseData != null)
                                {
                                    m_leader_skill_column.SetLeaderSkill(chipBaseData.l_skill_id);
                                }
                            }
                        }

                    }
                    else
                    {
                        GameObject.DestroyImmediate(objIcon);
                    }
                }
            }

            if (is_anim)
            {
                m_IconParent.gameObject.SetActive(true);
            }
        }
        // Re-applies the current page so a freshly built icon is hidden again when a page other
        // than 0 is showing.
        this.ChgPanel();
    }

    public IconBaseManager GetIconShowing()
    {
        // Relies on the icon being child 0, which holds after UpdateIconDraw because it removes
        // every other child first.
        if (m_IconParent.childCount > 0)
        {
            IconBaseManager iconBase = m_IconParent.GetChild(0).GetComponent<IconBaseManager>();
            return iconBase;
        }
        return null;
    }

    /// <summary>
    /// This component is enabled or disabled only when the button has a BoxCollider; the UIWidget
    /// follows the flag whenever it exists.
    /// </summary>
    public void SetCollider(bool isEnable)
    {
        if (m_BtnIcon != null)
        {
            BoxCollider collider = m_BtnIcon.GetComponent<BoxCollider>();
            UIWidget widget = this.GetComponent<UIWidget>();
            if (collider != null)
            {
                collider.enabled = isEnable;
                this.enabled = isEnable;
            }
            if ((bool)widget)
            {
                widget.enabled = isEnable;
            }
        }
    }

    /// <summary>
    /// ユニット スロット
    /// </summary>
    public void DisableColliderIfEmpty()
    {
        // Only turns the collider off for an empty slot; nothing here turns it back on.
        if( m_BtnIcon != null && m_main_card == null)
        {
            BoxCollider collider = m_BtnIcon.GetComponent<BoxCollider>();
            if(collider != null)
            {
                collider.enabled = false;
                this.enabled = false;
            }
        }
    }

    /// <summary>
    /// ベースマークとアイコンの深度レイヤーを再なセットする
    /// </summary>
    public void ResetIconDepth()
    {
        // Worked example: the base frame gets 22 and the select mark sprites 23. For the player's
        // own card in memo slot 2 of a six-entry formation, icon depth is 60 + 10 + 2 × 10 = 90;
        // markers are passed 90 + 55 = 145, and each setter adds 1, giving 146. An opponent card
        // stays at icon depth 60, with markers at 116. The icon and marker part runs only after
        // SetParentPanel.
        m_SprBaseFrame.depth = 22;

        // 選択枠の深度変更
        if (m_ObjUnitSelectMark != null)
        {
            UISprite spr = m_ObjUnitSelectMark.GetComponent<UISprite>();
            if (spr != null)
            {
                spr.depth = m_SprBaseFrame.depth + 1;
            }
            int count = m_ObjUnitSelectMark.GetChildCount();
            GameObject obj = null;
            if (count > 0)
            {
                for (int i = 0; i < count; i++)
                {
                    obj = m_ObjUnitSelectMark.GetChildGameObject(i);
                    if (obj != null)
                    {
                        spr = obj.GetComponent<UISprite>();
                        if (spr != null)
                        {
                            spr.depth = m_SprBaseFrame.depth + 1;
                        }
                    }
                }
            }
        }

        if (m_panel != null)
        {
            IconBaseManager iconBase = GetIconShowing();
            if (iconBase != null)
            {
                int depth = 60;
                if (m_is_my_card)
                {
                    depth += 10;
                    int memo = ObjectParameterMemorizer.GetMemo(this.gameObject);
                    // The memo offset applies only when the memo is a valid index into the
                    // formation list.
                    if (memo < m_panel.m_formation_right.Count)
                    {
                        depth += (memo * 10);
                    }
                }

                int depAdd = 55;

                if (IsLeader)
                {
                    this.SetLeadermarkDepth((int)depth + depAdd);
                }

                if (IsBoss)
                {
                    this.SetBossMarkDepth((int)depth + depAdd);
                }

                // ガーディアンこの上乗せ
                if (m_is_guardian)
                {
                    this.SetGuardianmarkDepth((int)depth + depAdd);
                }
                // ヘルパーの上乗せ
                if (m_is_help_card)
                {
                    this.SetHelpermarkDepth((int)depth + depAdd);
                }

                iconBase.SetIconDepth(depth);
            }
        }
    }

    /// <summary>
    /// Raises a slot above the others while it is pressed or dragged. Called with 340: base frame
    /// 338, select mark 339, icon 340, markers passed 345 and ending at 346. It returns early when
    /// the base frame already sits at force_depth - 2, so repeated calls during a drag do no work.
    /// </summary>
    public void ForceIconDepth(int force_depth)
    {
        if (m_SprBaseFrame.depth == force_depth - 2)
        {
            return;
        }

        m_SprBaseFrame.depth = force_depth - 2;

        // 選択枠の深度変更
        if (m_ObjUnitSelectMark != null)
        {
            UISprite spr = m_ObjUnitSelectMark.GetComponent<UISprite>();
            if (spr != null)
            {
                spr.depth = force_depth - 1;
            }
            int count = m_ObjUnitSelectMark.GetChildCount();
            GameObject obj = null;
            if (count > 0)
            {
                for (int i = 0; i < count; i++)
                {
                    obj = m_ObjUnitSelectMark.GetChildGameObject(i);
                    if (obj != null)
                    {
                        spr = obj.GetComponent<UISprite>();
                        if (spr != null)
                        {
                            spr.depth = force_depth - 1;
                        }
                    }
                }
            }
        }

        if (m_panel != null)
        {
            IconBaseManager iconBase = GetIconShowing();
            if (iconBase != null)
            {
                if (IsLeader)
                {
                    this.SetLeadermarkDepth((int)force_depth + 5);
                }

                if (IsBoss)
                {
                    this.SetBossMarkDepth((int)force_depth + 5);
                }

                if (m_is_guardian)
                {
                    this.SetGuardianmarkDepth((int)force_depth + 5);
                }
                if (m_is_help_card)
                {
                    this.SetHelpermarkDepth((int)force_depth + 5);
                }


                iconBase.SetIconDepth(force_depth);
            }
        }
    }

    /// <summary>
    /// ボスマーク深度変更
    /// </summary>
    /// <param name="depth"></param>
    public void SetBossMarkDepth(int depth)
    {
        // Only the UITexture on the mark's first child is re-layered, one above the given depth.
        if (m_ObjBossMark != null && m_ObjBossMark.GetChildCount() > 0)
        {
            GameObject objGuardMark = m_ObjBossMark.GetChildGameObject(0);
            if (objGuardMark != null)
            {
                UITexture texGuardMark = objGuardMark.GetComponent<UITexture>();
                if (texGuardMark != null)
                {
                    texGuardMark.depth = depth + 1;
                }
            }
        }
    }

    /// <summary>
    /// リーダーマーク深度変更
    /// </summary>
    /// <param name="depth"></param>
    public void SetLeadermarkDepth(int depth)
    {
        if (m_ObjLeaderMark != null && m_ObjLeaderMark.GetChildCount() > 0)
        {
            GameObject objGuardMark = m_ObjLeaderMark.GetChildGameObject(0);
            if (objGuardMark != null)
            {
                UITexture texGuardMark = objGuardMark.GetComponent<UITexture>();
                if (texGuardMark != null)
                {
                    texGuardMark.depth = depth + 1;
                }
            }
        }
    }

    /// <summary>
    /// Toggles the helper mark's children, not the mark itself, so the mark's own active state set
    /// by SetHelperMark is kept while pages change.
    /// </summary>
    public void SetHelpMarkChild(bool activeSelf)
    {
        if(this.m_ObjHelperMark == null)
        {
            return;
        }
        var childObjects = this.m_ObjHelperMark.GetChildList();
        for(int index = 0; index < childObjects.Count; index++)
        {
            childObjects[index].SetActive(activeSelf);
        }
    }

    /// <summary>
    /// サポート専用HELPマーク深度変更
    /// </summary>
    /// <param name="depth"></param>
    public void SetHelpermarkDepth(int depth)
    {
        if (m_ObjHelperMark != null && m_ObjHelperMark.GetChildCount() > 0)
        {
            GameObject objGuardMark = m_ObjHelperMark.GetChildGameObject(0);
            if (objGuardMark != null)
            {
                UITexture texGuardMark = objGuardMark.GetComponent<UITexture>();
                if (texGuardMark != null)
                {
                    texGuardMark.depth = depth + 1;
                }
            }
        }
    }

    /// <summary>
    /// ガーディアンマーク深度変更
    /// </summary>
    /// <param name="depth"></param>
    public void SetGuardianmarkDepth(int depth)
    {
        // 現在、後ろ側に配置しているので、前に持ってくる。
        if (m_ObjGuardianMark != null)
        {
            // The guardian base takes the base frame's depth so it layers with the slot frame,
            // while the mark sits just above the markers' given depth.
            m_ObjGuardianMark.depth = depth + 1;
        }
        if (m_ObjGuardianBase != null)
        {
            m_ObjGuardianBase.depth = m_SprBaseFrame.depth;
        }
    }

    /// <summary>
    /// Required before ResetIconDepth touches the icon and before any swap or drag works;
    /// is_my_card also decides tinting and whether presses and drags respond.
    /// </summary>
    public void SetParentPanel(PvpFormationPanel panel, bool is_my_card)
    {
        m_panel = panel;
        m_is_my_card = is_my_card;
    }

    /// <summary>
    /// アイコンタイプ設定
    /// </summary>
    /// <param name="tgt_type"></param>
    public void SetIconType(PVP_FORMATION_ICON_TYPE tgt_type)
    {
        m_icon_type = tgt_type;
    }

    /// <summary>
    /// カラーモード設定
    /// </summary>
    public void SetColorMode(int tgt_color)
    {
        // For allies, modes 1, 2 and 4 use the same empty plate and mode 3 uses the enemy-style
        // plate. For enemies, mode 1 also sets isPanelTopFix, which locks ChgPanel to page 0;
        // nothing here clears it. An icon type outside both values keeps its sprite, and the mode
        // is stored in every case.
        if (m_icon_type == PVP_FORMATION_ICON_TYPE.PVP_ALLY)
        {
            switch (tgt_color)
            {
                case 1:                                                                         // サポート選択
                    m_SprBaseFrame.spriteName = "pvp_setting_empty_plate_base_blue";
                break;
                case 2:
                case 4:
                    m_SprBaseFrame.spriteName = "pvp_setting_empty_plate_base_blue";
                break;
                case 3:                                                                         // ガード枠選択
                    m_SprBaseFrame.spriteName = "pvp_setting_enemy_plate_base_blue";            // 敵色
                break;
            }
        }
        else if(m_icon_type == PVP_FORMATION_ICON_TYPE.PVP_ENEMY)
        {
            switch (tgt_color)
            {
                case 1:                                                                         // サポート選択
                    m_SprBaseFrame.spriteName = "pvp_setting_enemy_plate_base_red2";
                    this.isPanelTopFix = true;
                break;
                case 2:
                case 3:
                case 4:
                    m_SprBaseFrame.spriteName = "pvp_setting_enemy_plate_base_red";
                break;
            }
        }
        else
        {
        }
        m_color_mode = tgt_color;
    }

    /// <summary>
    /// ボスマークセット
    /// </summary>
    private void SetBossMark()
    {
        // ClearBossMark runs first so the previous holder loses its boss flag and the skill column
        // is reset. The mark takes this icon's local position while still under the shared parent,
        // so it lands on this slot; reparenting then keeps its world position.
        if (m_ObjBossMark != null)
        {
            // ボスマーク初期化
            ClearBossMark();

            // ボスマーク表示
            m_ObjBossMark.transform.localPosition = this.transform.localPosition;
            m_ObjBossMark.transform.parent = this.transform;

            // リーダースキル欄更新
            if (m_leader_skill_column != null && m_main_card != null && m_main_card.p_chip_bid > 0)
            {
                SSvPilotChipBaseData chipBaseData = DataContext.GetPilotChipBaseData(m_main_card.p_chip_bid);
                if (chipBaseData != null)
                {
                    m_leader_skill_column.SetLeaderSkill(chipBaseData.l_skill_id);
                }
            }
            m_ObjBossMark.SetActive(true);
        }
    }

    /// <summary>
    /// ボスマーククリア
    /// </summary>
    public void ClearBossMark()
    {
        // The skill column is reset only when the mark had a parent. The mark always returns to
        // this icon's parent and is hidden.
        if (m_ObjBossMark != null)
        {
            if (m_ObjBossMark.transform.parent != null)
            {
                PvpFormationCardIcon icon = m_ObjBossMark.transform.parent.GetComponent<PvpFormationCardIcon>();
                if (icon != null)
                {
                    // This resets m_is_boss on whichever icon held the boss mark; the leader flag
                    // is left unchanged.
                    icon.m_is_boss = false;
                }
                if (m_leader_skill_column != null)
                {
                    m_leader_skill_column.SetLeaderSkill();
                }
            }
            m_ObjBossMark.transform.parent = this.transform.parent;
            m_ObjBossMark.SetActive(false);
        }
    }

    /// <summary>
    /// リーダーマークセット
    /// </summary>
    private void SetLeaderMark()
    {
        // Checks the flag that the IsLeader setter has not yet assigned, so each promotion raises
        // the counter once. The mark is placed like the boss mark, and LeaderMark = true shows the
        // mark with its flag child.
        if (!m_is_leader)
        {
            leaderCnt++;
        }
        if (m_ObjLeaderMark != null)
        {
 
            // リーダーマーク初期化
            ClearLeaderMark();

            // リーダーマーク表示
            m_ObjLeaderMark.transform.localPosition = this.transform.localPosition;
 
            GameObject topPanel = GetTopPanel();
            if(topPanel == null)
            {
                topPanel = this.gameObject;
            }
            m_ObjLeaderMark.transform.parent = this.transform;

            // リーダースキル欄更新
            if (m_leader_skill_column != null && m_main_card != null && m_main_card.p_chip_bid > 0)
            {
                SSvPilotChipBaseData chipBaseData = DataContext.GetPilotChipBaseData(m_main_card.p_chip_bid);
                if (chipBaseData != null)
                {
                    m_leader_skill_column.SetLeaderSkill(chipBaseData.l_skill_id);
                }
            }
            LeaderMark = true;
        }
    }

    /// <summary>
    /// リーダーマーククリア
    /// </summary>
    public void ClearLeaderMark()
    {
        // The counter drops only when this icon's own flag is set. The prior holder's flag is
        // reset through the mark's parent lookup before the mark is moved to this icon's parent
        // and hidden.
        if (m_is_leader)
        {
            leaderCnt--;
        }
        if (m_ObjLeaderMark != null)
        {
            if (m_ObjLeaderMark.transform.parent != null)
            {
                PvpFormationCardIcon icon = m_ObjLeaderMark.transform.parent.GetComponent<PvpFormationCardIcon>();
                if (icon != null)
                {
                    icon.m_is_leader = false;
                }
                if (m_leader_skill_column != null)
                {
                    m_leader_skill_column.SetLeaderSkill();
                }
            }

            m_ObjLeaderMark.transform.parent = this.transform.parent;
            LeaderMark = false;
        }
    }

    /// <summary>
    /// ヘルパーマークセット
    /// </summary>
    public void SetHelperMark()
    {
        // Moves the helper mark onto this slot the same way as the boss mark, without any flag or
        // counter bookkeeping.
        if (m_ObjHelperMark != null)
        {
            // ヘルパーマーク表示
            m_ObjHelperMark.transform.localPosition = this.transform.localPosition;
            m_ObjHelperMark.transform.parent = this.transform;
            m_ObjHelperMark.SetActive(true);
        }
    }

    /// <summary>
    /// ヘルパーマーククリア
    /// </summary>
    public void ClearHelperMark()
    {
        if (m_ObjHelperMark != null)
        {
            m_ObjHelperMark.transform.parent = this.transform.parent;
            m_ObjHelperMark.SetActive(false);
        }
    }

    /// <summary>
    /// フォーカス表示（強調枠）
    /// </summary>
    public void SetFocusLight(bool is_lightup = true)
    {
        if (m_ObjFocusCursor != null)
        {
            // Places the cursor at the mover's rest position, not the icon's current dragged
            // position; with is_lightup false it only repositions an already visible cursor.
            m_ObjFocusCursor.transform.localPosition = m_ObjMover.m_trans_default.localPosition;
            if(is_lightup)
            {
                m_ObjFocusCursor.SetActive(true);
            }
        }
    }

    /// <summary>
    /// フォーカス解除（強調枠）
    /// </summary>
    public void ClearFocusLight()
    {
        if (m_ObjFocusCursor != null)
        {
            m_ObjFocusCursor.SetActive(false);
        }
    }
    public bool IsFocusLighting()
    {
        if(m_ObjFocusCursor != null)
        {
            return m_ObjFocusCursor.activeSelf;
        }
        return false;
    }

    /// <summary>
    /// キャプテンスキル更新
    /// </summary>
    /// <param name="skillManager"></param>
    /// <param name="captainSkillList"></param>
    public void SetCaptainSkill(PvpCaptainSkillManager skillManager, List<SSvSkillCaptainArenaBaseData> captainSkillList )
    {
        // Stores the inputs so a later swap can hand them to another icon; _SetCaptainSkill
        // applies them only when the list widget, manager and skill list are all set.
        this.setSkillManager = skillManager;
        this.setCaptainSkillList = captainSkillList;
        _SetCaptainSkill();
    }
    private void _SetCaptainSkill()
    {
        if (m_CaptainSkillList == null || this.setSkillManager == null || this.setCaptainSkillList == null)
        {
            return;
        }

        m_CaptainSkillList.Setup(this.setSkillManager, this.setCaptainSkillList);        
    }

    /// <summary>
    /// ガード枠選択モード設定
    /// </summary>
    /// <param name="is_guardian_mode"></param>
    public void SetGuardianMode(bool is_guardian_mode, bool is_ship_mode)
    {
        // Guardian or ship mode moves the guardian display under page 0 at its origin, copies the
        // select state from the unit select mark and hides the base frame. The mark shows only in
        // that mode with a card present; otherwise it is hidden only when the icon was already a
        // guardian. Both flags are assigned last because the hide check reads the old
        // m_is_guardian.
        bool is_guardian_action = (is_guardian_mode || is_ship_mode);
     
        if(m_ObjGuardianParent != null)
        {
            if(is_guardian_action)
            {
                GameObject topPanel = GetTopPanel();
                if(topPanel == null)
                {
                    topPanel = this.gameObject;
                }

                m_ObjGuardianParent.transform.parent = topPanel.transform;
                m_ObjGuardianParent.transform.localPosition = Vector3.zero;

                // 選択中マークをユニット側の選択状態にあわせる
                if (m_ObjGuardianSelectMark != null && m_ObjUnitSelectMark != null)
                {
                    m_ObjGuardianSelectMark.SetActive(m_ObjUnitSelectMark.activeSelf);
                }

                // スロット側を隠す
                m_SprBaseFrame.gameObject.SetActive(false);
            }
            else
            {
                m_SprBaseFrame.gameObject.SetActive(true);
            }

            if (m_ObjGuardianMark != null)
            {
                // ガーディアンマークを非表示にする

                // ガーディアンスキルがなくなった場合、
                // もしくは
                // スロット変更によりガーディアンではなくなった場合、
                // もしくは
                // カード選択がなくなった場合、

                bool willUpdateMark = is_guardian_action && m_main_card != null;
                if(willUpdateMark)
                {
                    m_ObjGuardianMark.gameObject.SetActive(true);
                }
                else if (m_is_guardian && m_ObjGuardianMark.gameObject.activeSelf)
                {
                    m_ObjGuardianMark.gameObject.SetActive(false);
                }

            }

        }
 
        // ガーディアンフラグをセットする
        m_is_guardian = is_guardian_mode;
        m_is_ship = is_ship_mode;
    }

    /// <summary>
    /// アイコン移動中か
    /// </summary>
    /// <returns></returns>
    public bool IsIconMoving()
    {
        return m_ObjMover.IsTransforming();
    }

    /// <summary>
    /// 右側の見えない位置に移動させる
    /// </summary>
    public void SetPosToOutsideWindow()
    {
        m_ObjMover.SetPosToTarget2_cb();
    }

    /// <summary>
    /// 見える位置に移動させる
    /// </summary>
    public void MovePosToDefault()
    {
        m_ObjMover.TransformToDefault_cb();
    }
            
    /// <summary>
    /// フォーメーション順切り替え
    /// </summary>
    /// <param name="tgt_icon"></param>
    public void SwitchIconPos(PvpFormationCardIcon tgt_icon)
    {
        // Requires a parent panel and neither icon being a ship. Memo values index into
        // m_formation_right. When the last slot swaps with an empty one, the swap is allowed only
        // below five allies: with six slots, this icon at memo 5, an empty target and five allies,
        // the swap is refused. The movers' rest transforms are exchanged so each icon animates at
        // speed 12 to the other's spot.
        if (m_panel != null && tgt_icon != null && tgt_icon.m_ObjMover != null && !tgt_icon.IsShip && !IsShip)
        {
            int this_id = ObjectParameterMemorizer.GetMemo(this.gameObject);
            int tgt_id = ObjectParameterMemorizer.GetMemo(tgt_icon.gameObject);
            bool is_change_ok = true;
            int ally_unit_count = m_panel.GetAllyUnitCount();

            // 最下部とのチェンジで最下部以外が空室だったら変更禁止
            if (((this_id == m_panel.m_formation_right.Count-1) && tgt_icon.m_main_card == null) ||
                ((tgt_id == m_panel.m_formation_right.Count - 1) && m_main_card == null))
            {
                is_change_ok = ally_unit_count < 5;
            }
            if(is_change_ok)
            {
                // 入れ替え
                PvpFormationCardIcon tmpIcon = m_panel.m_formation_right[this_id];
                m_panel.m_formation_right[this_id] = m_panel.m_formation_right[tgt_id];
                m_panel.m_formation_right[tgt_id] = tmpIcon;

                var tmpTransformDefault = this.m_ObjMover.m_trans_default;

                this.m_ObjMover.m_trans_default = this.m_ObjMover.m_trans_target = tgt_icon.m_ObjMover.m_trans_default;
                tgt_icon.m_ObjMover.m_trans_default = tgt_icon.m_ObjMover.m_trans_target = tmpTransformDefault;
                this.m_ObjMover.m_speed_x = 12.0f;
                tgt_icon.m_ObjMover.m_speed_x = 12.0f;

                // リーダーチェック
                if (this_id == m_panel.m_formation_right.Count - 1 ||
                    tgt_id == m_panel.m_formation_right.Count - 1)
                {
                    if (this.IsLeader)
                    {
                        tgt_icon.IsLeader = true;
                    }
                    else if(tgt_icon.IsLeader)
                    {
                        this.IsLeader = true;
                    }
                }

                // キャプテンスキルの入れ替え
                var tmpCaptainSkillList = tgt_icon.setCaptainSkillList;
                var tmpSkillManager = tgt_icon.setSkillManager;
                tgt_icon.setCaptainSkillList = this.setCaptainSkillList;
                tgt_icon.setSkillManager = this.setSkillManager;
                this.setCaptainSkillList = tmpCaptainSkillList;
                this.setSkillManager = tmpSkillManager;

                this._SetCaptainSkill();
                tgt_icon._SetCaptainSkill();

                // memo更新
                m_panel.UpdateAllyIconMemo();

                // アイコン状態設定（memo情報 -> OBJ）
                m_panel.UpdateIconStatus();

                // リーダーがいなければ投票
                m_panel.VoteLeaderIfNotExist();
            }

            // 情報パネル切り替え
            int wkChgPanelChkIndex = this.curPanelIndex;
            this.HidePanel(this.curPanelIndex);
            tgt_icon.HidePanel(tgt_icon.curPanelIndex);
            this.ChgPanel(tgt_icon.curPanelIndex);
            tgt_icon.ChgPanel(wkChgPanelChkIndex);
            
            // 無条件で、移動
            SeManager.PlaySE(SECommonDef.SWIPE, false);
            m_ObjMover.TransformToDefault_cb();
            tgt_icon.m_ObjMover.TransformToDefault_cb();
        }
    }

    /// <summary>
    /// サポート欄のみ入れ替え
    /// </summary>
    /// <param name="tgt_icon"></param>
    public void SwitchIconSupport(PvpFormationCardIcon tgt_icon)
    {
        // Exchanges the main cards and the leader flag between the two icons, then runs
        // SwitchIconPos for the movement, page and skill exchange. A leader move calls the
        // target's IsLeader setter, whose SetLeaderMark clears this icon's flag through the mark's
        // parent lookup.
        if (m_panel != null && tgt_icon != null && tgt_icon.m_ObjMover != null)
        {
            int this_id = ObjectParameterMemorizer.GetMemo(this.gameObject);
            int tgt_id = ObjectParameterMemorizer.GetMemo(tgt_icon.gameObject);

            // 入れ替え
            PvpFormationCardIcon tmpIcon = m_panel.m_formation_right[this_id];
            m_panel.m_formation_right[this_id] = m_panel.m_formation_right[tgt_id];
            m_panel.m_formation_right[tgt_id] = tmpIcon;

            // カード入れ替え
            SSvCard tempCard = m_main_card;
            m_main_card = tgt_icon.m_main_card;
            tgt_icon.m_main_card = tempCard;

            // リーダーチェック
            if (this.IsLeader)
            {
                tgt_icon.IsLeader = true;
            }
            else if (tgt_icon.IsLeader)
            {
                this.IsLeader = true;
            }

            // ポジション・状態入れ替え
            this.SwitchIconPos(tgt_icon);

            // memo更新
            m_panel.UpdateAllyIconMemo();
        }
    }
    /// <summary>
    /// スロットの長押し処理
    /// </summary>
    private void InitPress()
    {
        // The handler is installed only while an icon is shown; an empty slot loses it and any
        // running timer is cleared.
        if (m_BtnIcon != null)
        {
            if (GetIconShowing() != null)
            {
                // Presses on the opponent's cards are ignored. A press raises the icon to depth
                // 340 and starts a per-frame timer in m_press_proc.
                m_BtnIcon.onPress = delegate (GameObject self, bool isPressed) {
                    if (!m_is_my_card)
                    {
                        return;
                    }
                    
                    if (isPressed)
                    {
                        // 押された時
                        Vector3 cardPos = this.transform.position;

                        if (m_is_my_card)
                        {
                            this.ForceIconDepth(340);
                        }

                        m_is_pressing = true;
                        m_press_proc.Func = delegate () {
                            // The press is cancelled when the icon moves more than 0.01 from where
                            // it was pressed or the finger moves, which lets a drag take over from
                            // a long press.
                            if (Vector3.Distance(this.transform.position, cardPos) > 0.01f || MenuUIExtentions.IsFingerMoved())
                            {
                                m_press_proc.Func = null;
                                m_press_time_counter = 0.0f;
                                m_is_pressing = false;
                            }

                            // After more than m_long_press_time seconds the detail view opens: a
                            // help card shows the guest unit when one exists, otherwise the icon
                            // opens its own detail. The icon then returns to its rest position and
                            // Func is cleared so the detail opens only once per press.
                            if ((this.m_press_time_counter += Time.deltaTime) > m_long_press_time)
                            {
                                IconBaseManager  iconBase = GetIconShowing();
                                if (iconBase != null)
                                {
                                    if (m_is_my_card)
                                    {
                                        var unit = (SingletonBase<PvpFormationMain>.Instance != null) ? SingletonBase<PvpFormationMain>.Instance.SpGuestUnit : null;
                                        if(this.m_is_help_card && unit != null)
                                        {
                                            CardDetailManager.ShowCardDetailUnit(unit, false, null, null, true);
                                            SeManager.PlaySE(SECommonDef.SELECT, false);
                                        }
                                        else
                                        {
                                            iconBase.OpenDetail();
                                        }
                                    }
                                    else
                                    {
                                        bool isSeSelect = false;
                                        if (m_enemy_ship != null && iconBase.CardBID == m_enemy_ship.bid)
                                        {
                                            CardDetailManager.ShowCardDetailCaptain(m_enemy_ship, false);
                                            isSeSelect = true;
                                        }

                                        if (!isSeSelect && m_enemy_unit != null && iconBase.CardBID == m_enemy_unit.bid)
                                        {
                                            CardDetailManager.ShowCardDetailUnit(m_enemy_unit, false, null, null, false);
                                            isSeSelect = true;
                                        }

                                        if (!isSeSelect && m_enemy_support != null && iconBase.CardBID == m_enemy_support.bid)
                                        {
                                            CardDetailManager.ShowCardDetailSupport(m_enemy_support);
                                            isSeSelect = true;
                                        }

                                        if (isSeSelect)
                                        {
                                            SeManager.PlaySE(SECommonDef.SELECT, false);
                                        }
                                    }
                                }

                                m_ObjMover.TransformToDefault_cb();
                                this.ResetIconDepth();

                                m_press_time_counter = 0.0f;
                                m_press_proc.Func = null;
                            }
                        };
                    }
                    else
                    {
                        // Releasing before the hold time ends cancels the timer and returns the
                        // icon to its rest position and normal depth.
                        m_press_proc.Func = null;
                        m_press_time_counter = 0.0f;
                        m_is_pressing = false;

                        m_ObjMover.TransformToDefault_cb();
                        this.ResetIconDepth();
                    }
                };
            }
            else
            {
                m_BtnIcon.onPress = null;
                m_press_time_counter = 0.0f;
                m_press_proc.Func = null;
                m_is_pressing = false;
                this.ResetIconDepth();
            }
        }
    }

    /// <summary>
    /// A drag that is also a long press does not count as dragging.
    /// </summary>
    public bool IsDragging { get { return m_is_dragging && !m_is_pressing; } }

    /// <summary>
    /// Dragging starts only for the player's own non-ship cards, with a parent panel and page 0
    /// shown. Every other slot first drops its press timer and snap target and is released, so only
    /// one icon is in motion. m_is_dragging is set even when the story-mode guardian slot blocks
    /// the base drag.
    /// </summary>
    protected override void OnDragDropStart()
    {
        if (m_panel == null)
        {
            return;
        }

        if (!m_is_my_card)
        {
            return;
        }

        if(m_is_ship)
        {
            return;
        }

        if(curPanelIndex != 0)
        {
            return;
        }

        // ドラッグ開始時に他のアイコンの状態を解除しておく
        foreach (PvpFormationCardIcon icon in m_panel.m_formation_right)
        {
            if (icon != null && icon != this)
            {
                icon.m_press_proc.Func = null;
                icon.m_press_time_counter = 0.0f;
                icon.m_is_pressing = false;
                icon.m_drag_nearest_icon = null;
                icon.OnDragDropRelease(null);
            }
        }

        // ドラッグ中のタッチイベント発生抑制のため、特殊値に置いとく
        m_move_update_counter = m_move_update_counter_wait + 1;


        m_drag_nearest_icon = null;
        m_is_dragging = true;
        if (m_panel != null && m_is_my_card)
        {
            // ガーディアン最大時はドラッグしない
            bool is_guardian_empty = true;
            if (m_panel.SceneMode == (int)PvpDefine.BATTLE_MODE.STORY &&
                ObjectParameterMemorizer.GetMemo(this.gameObject) == (int)m_panel.GuardianPosi)
            {
                is_guardian_empty = false;
            }

            if (is_guardian_empty)
            {
                // The collider stays off while the icon is dragged and OnDragDropRelease turns it
                // back on.
                mTrans = this.transform;
                this.gameObject.GetComponent<BoxCollider>().enabled = false;
                ClearFocusLight();
                base.OnDragDropStart();
            }
        }
    }

    /// <summary>
    /// Follows the pointer on every move event but does the depth raise and nearest-slot search
    /// only on every fourth one. The nearest slot, excluding this icon's own memo, gets the focus
    /// cursor; when there is none or it is a ship, the cursor marks this icon's own rest position.
    /// </summary>
    protected override void OnDragDropMove(Vector3 delta)
    {
        if(curPanelIndex != 0)
        {
            return;
        }
        base.OnDragDropMove(delta);
        if (!m_is_pressing)
        {
            m_move_update_counter++;
            if(m_move_update_counter > m_move_update_counter_wait)
            {
                m_move_update_counter = 0;
                if (m_panel != null)
                {
                    // ドラッグ中最前面にするための処理
                    if (m_is_my_card)
                    {
                        this.ForceIconDepth(340);
                    }

                    m_drag_nearest_icon = m_panel.FindNearestIcon(mTrans.localPosition, ObjectParameterMemorizer.GetMemo(this.gameObject));
                    if (m_drag_nearest_icon != null && !m_drag_nearest_icon.m_is_ship)
                    {
                        m_drag_nearest_icon.SetFocusLight();
                    }
                    else
                    {
                        SetFocusLight();
                    }
                }
            }
        }
    }

    /// <summary>
    /// Depth and collider are restored first. A long press or a ship target never swaps. In a
    /// support state the swap needs both slots to hold main cards and at least one to hold a sub
    /// card; the other states swap positions whenever a target was found.
    /// </summary>
    protected override void OnDragDropRelease(GameObject surface)
    {
        this.ResetIconDepth();
        this.gameObject.GetComponent<BoxCollider>().enabled = true;
        bool is_shift = false;

        if (m_is_pressing)
        {
        }
        else if (m_drag_nearest_icon == null || !m_drag_nearest_icon.IsShip)
        {
            if (m_drag_nearest_icon != null)
            {
                if(this.IconStatus == PVP_FORMATION_ICON_STATUS.PVP_ICON_SUPPORT_MODE_OCCUPIED ||
                    this.IconStatus == PVP_FORMATION_ICON_STATUS.PVP_ICON_SUPPORT_MODE_WAIT_SELECT)
                {
                    // サポートスロットのみ
                    if(this.m_main_card != null && m_drag_nearest_icon.m_main_card != null)
                    {
                        // サポートが片方でも空でないなら入れ替え！(そうしないとサポートが空の状態を作れない)
                        if(this.m_sub_card != null || m_drag_nearest_icon.m_sub_card != null)
                        {
                            this.SwitchIconSupport(m_drag_nearest_icon);
                            is_shift = true;
                        }
                    }
                }
                else
                {
                    this.SwitchIconPos(m_drag_nearest_icon);
                    is_shift = true;
                }
            }
        }

        // With no swap the icon goes home, animated when no card detail manager instance exists
        // and placed directly when one does. The focus cursor then returns to the slot that opened
        // the panel window, if any.
        if (is_shift)
        {
            ClearFocusLight();
            if (m_panel.IsWindowOpening && m_panel.m_window_caller != null)
            {
                m_panel.m_window_caller.SetFocusLight();
            }
        }
        else
        {
            if(SingletonBase<CardDetailManager>.Instance == null)
            {
                m_ObjMover.TransformToDefault_cb();
            }
            else
            {
                m_ObjMover.SetPosToDefault_cb();
            }
            ClearFocusLight();
            if(m_panel != null && m_panel.IsWindowOpening && m_panel.m_window_caller != null)
            {
                m_panel.m_window_caller.SetFocusLight();
            }
            if (surface != null && !m_is_pressing && mTrans != null && (SingletonBase<CardDetailManager>.Instance == null))
            {
                // CalcDistance returns a squared distance, so 4 means 2 units: an icon left 3
                // units from home gives 9 and plays the swipe sound.
                if(CalcDistance(mTrans.localPosition) > 4)
                {
                    SeManager.PlaySE(SECommonDef.SWIPE, false);
                }
            }
        }
        m_is_dragging = false;
    }
    /// <summary>
    /// The handler sits on a static event, so every icon receives each lift. Only the first finger
    /// counts, and the lift ends any press or drag and runs the release logic on this icon.
    /// </summary>
    public void OnFingerUp(int fingerIndex, Vector2 fingerPos, float timeHeldDown)
    {
        if (fingerIndex > 0)
        {
            return;
        }

        m_press_proc.Func = null;
        m_press_time_counter = 0.0f;
        m_is_pressing = false;
        m_drag_nearest_icon = null;
        this.OnDragDropRelease(null);
    }

    /// <summary>
    /// Returns the squared distance from the rest position, with each axis difference truncated to
    /// an integer: a rest point at (10.7, 5) and a position of (8, 2) give diff_x 2 and diff_y 3,
    /// for 4 + 9 = 13. Without a mover or rest transform it returns 16,000,000, which is above any
    /// threshold used.
    /// </summary>
    public int CalcDistance(Vector3 from_pos)
    {
        if (m_ObjMover != null && m_ObjMover.m_trans_default != null)
        {
            int diff_x = (int)(m_ObjMover.m_trans_default.localPosition.x - from_pos.x);
            int diff_y = (int)(m_ObjMover.m_trans_default.localPosition.y - from_pos.y);
            return (diff_x * diff_x) + (diff_y * diff_y);
        }
        return 4000 * 4000;    // 値が大きければ何でもいい
    }
}
