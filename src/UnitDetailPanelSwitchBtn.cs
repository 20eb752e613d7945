/*
 * Toggles a unit detail view between its normal and PvP panels. Init, run from Start, makes each
 * button click flip m_current_type, redraw, raise onChangePanel and play a sound, and
 * DrawPanelMode can also be called directly to force a mode. Each redraw swaps the button sprite,
 * labels, panels and cost objects, tells the brief panel whether PvP is shown, and refreshes the
 * range mark. The range mark is visible only in normal mode while SetShotRange is true.
 */
using UnityEngine;
using System.Collections.Generic;
/// <summary>
/// Normalモード↔Pvpモード変更ボタン
/// <summary>
public class UnitDetailPanelSwitchBtn : MonoBehaviour
{
    public enum PANEL_TYPE{
        NORMAL,
        PVP
    }

    /// <summary>
    /// Maps each mode to the sprite the button shows while that mode is active.
    /// </summary>
    public static Dictionary<PANEL_TYPE,string> btnSpriteList = new Dictionary<PANEL_TYPE, string>{
        {PANEL_TYPE.NORMAL,"btn_vs_battle"},
        {PANEL_TYPE.PVP,"btn_nomal"}
    };

    /// <summary> ボタンスプライト </summary>
    [SerializeField] private UISprite m_spr_btn;
    /// <summary>
    /// Write-only; setting it redraws the range mark at once, using the current mode.
    /// </summary>
    public bool SetShotRange
    {
        set { m_is_shotrange = value; UpdateShotRangeMark(); }
    }

    /// <summary>
    /// スイッチボタンリスナー
    /// <summary>
    [SerializeField]
    private UIEventListener m_scr_btn;
    /// <summary> ノーマルラベル </summary>
    [SerializeField] private UILabel m_txt_label_nomal;
    /// <summary> PVPラベル </summary>
    [SerializeField] private UILabel m_txt_label_pvp;
    /// <summary>
    /// ノーマルパネル
    /// <summary>
    [SerializeField]
    private GameObject m_parent_panel_normal;
    /// <summary>
    /// pvpパネル
    /// <summary>
    [SerializeField]
    private GameObject m_parent_panel_pvp;
    /// <summary> 攻撃範囲フラグ </summary>
    [SerializeField] private UISprite m_spr_shotRange;
    /// <summary>
    /// アイコンコスト
    /// </summary>
    [SerializeField]
    private GameObject m_null_cost_normal;

    [SerializeField]
    private GameObject m_null_cost_pvp;
    [SerializeField] private IconUnitViewBriefPanel m_panel;
    /// <summary>
    /// パネルが変更された際のイベント
    /// <summary>
    [SerializeField]
    private UnityEngine.Events.UnityEvent onChangePanel;

    /// <summary>
    /// 現状のパネルタイプ
    /// <summary>
    private PANEL_TYPE m_current_type;
    /// <summary> 真なら、選択中のユニットの攻撃範囲をパネルに表示する </summary>
    private bool m_is_shotrange;
    /// <summary>
    /// When true, every switch into PvP opens the tutorial's pilot designation, whether it comes
    /// from a click or a direct call.
    /// </summary>
    public bool IsTutorialPilotDesignated { get; set; }

    /// <summary>
    /// Awake.
    /// </summary>
    protected virtual void Awake()
    {
    }

    /// <summary>
    /// Start this instance.
    /// </summary>
    protected virtual void Start()
    {
        Init();
    }

    /// <summary>
    /// Update this instance.
    /// </summary>
    protected virtual void Update()
    {

    }

    /// <summary>
    /// Raises the destroy event.
    /// </summary>
    protected virtual void OnDestroy()
    {
    }

    /// <summary>
    /// Init this instance.
    /// </summary>
    public void Init()
    {
        if(m_scr_btn != null){
            m_scr_btn.onClick = (btn)=>{
            // m_current_type starts as NORMAL, so if no mode was drawn before, the first click
            // goes to PvP.
            if(m_current_type == PANEL_TYPE.NORMAL){
                m_current_type = PANEL_TYPE.PVP;
            }else{
                m_current_type = PANEL_TYPE.NORMAL;
            }

            DrawPanelMode(m_current_type);
            // onChangePanel fires only for clicks; direct DrawPanelMode calls do not raise it.
            if (onChangePanel != null)
            {
                onChangePanel.Invoke();
            }
            SeManager.PlaySE(SECommonDef.BUTTON_OK, false);
            };
        }
    }

    /// <summary>
    /// DrawPanelMode.
    /// </summary>
    /// <param name="tgt_mode">draw mode</param>
    public void DrawPanelMode(PANEL_TYPE tgt_mode){
        m_current_type = tgt_mode;
        string spriteName = string.Empty;
        // A mode missing from the table makes TryGetValue set spriteName to null.
        btnSpriteList.TryGetValue(m_current_type,out spriteName);
        m_spr_btn.spriteName = spriteName;
        // The labels and both panels are used without null checks and must be assigned, while the
        // cost objects and m_panel are optional.
        m_txt_label_nomal.gameObject.SetActive(m_current_type == PANEL_TYPE.NORMAL);
        m_txt_label_pvp.gameObject.SetActive(m_current_type == PANEL_TYPE.PVP);
        m_parent_panel_normal.SetActive(m_current_type == PANEL_TYPE.NORMAL);
        m_parent_panel_pvp.SetActive(m_current_type == PANEL_TYPE.PVP);
        if (m_null_cost_normal != null)
        {
            m_null_cost_normal.SetActive(m_current_type == PANEL_TYPE.NORMAL);
        }

        if (m_null_cost_pvp != null)
        {
            m_null_cost_pvp.SetActive(m_current_type == PANEL_TYPE.PVP);
        }

        if (m_panel != null)
        {
            m_panel.SetSppecificIcon(m_current_type == PANEL_TYPE.PVP);
        }

        // Runs after m_current_type is updated, so entering PvP hides the mark.
        UpdateShotRangeMark();

        if (tgt_mode == PANEL_TYPE.PVP && IsTutorialPilotDesignated)
        {
            Tutorial.TutorialSealedManager.OpenPilotDesignated();
        }
    }
    /// <summary> 攻撃範囲の表示更新 </summary>
    private void UpdateShotRangeMark()
    {
        if (m_spr_shotRange != null)
        {
            // For example, SetShotRange = true shows the mark in normal mode but not in PvP, and
            // switching back to normal shows it again.
            m_spr_shotRange.gameObject.SetActive(m_is_shotrange && m_current_type == PANEL_TYPE.NORMAL);
        }
    }
}
