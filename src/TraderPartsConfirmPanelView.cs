/*
 * Shows the confirmation panel for exchanging one trader parts entry. Init fills the owned count,
 * parts detail and four material costs, marks each unaffordable cost in red, and sets the Yes
 * button and help text from the shortage result. Pressing Yes logs, disables both buttons, shows
 * the result dialog through the main TraderView and passes the stored parts info to the requester.
 * Pressing No logs and defers to the main view's back handling, while Update and OnDestroy drive
 * both the base procedure and this panel's own one.
 */
using UnityEngine;
using System;

public class TraderPartsConfirmPanelView : ObjectGroupTransformerBaseView 
{
    public TraderView m_main_view;
    public UILabel m_txt_Detail;
    public EquipPartsContainerView m_parts_detail_draw;

    public UILabel m_txt_OwnedNum;
    public UILabel m_txt_RequireMat1;
    public UILabel m_txt_RequireMat2;
    public UILabel m_txt_RequireMat3;
    public UILabel m_txt_RequireMat4;
    public UILabel m_txt_HelpText;

    public UIEventListener m_btn_yes;
    public UIEventListener m_btn_no;

    private Action<SSvTraderParts> m_trade_requester;
    private SSvTraderParts m_parts_info = null;

    private Procedure m_proc = new Procedure();

    protected void Start()
    {
        m_btn_yes.onClick = (UnityEngine.GameObject yes_btn_obj) =>
        {
            // Both are set only when Init found base data for a positive id, so Yes does nothing
            // otherwise.
            if (m_trade_requester != null && m_parts_info != null) {
                Heaven.ToolLog.SetLogAction (LogActionDef.MTRADER_PARTS_CHANGE_EXEC);
                // Both buttons are deactivated before the request so repeated taps do not send a
                // second exchange.
                SetYesBtnActive(false);
                SetNoBtnActive(false);
                if(m_main_view != null) m_main_view.ShowDialog(Localization.Get("TRADER_DIALOG_PARTS_RESULT_01"));
                m_trade_requester (m_parts_info);
            }
        };
        m_btn_no.onClick = (UnityEngine.GameObject no_btn_obj) =>
        {
            if (m_main_view != null) {
                Heaven.ToolLog.SetLogAction (LogActionDef.MTRADER_PARTS_CHANGE_CANCEL);
                m_main_view.OnClickBackBtn ();
            }
        };
    }

    protected void Awake()
    {
    }

    protected override void Update()
    {
        //---------------------
        // Procedure
        //---------------------
        this.pro.Execute();
        m_proc.Execute();
    }

    protected override void OnDestroy()
    {
        this.pro.Func = null;
        // Both procedures are cleared before _Destroy so no step runs on a destroyed object.
        m_proc.Func = null;
        _Destroy();
    }
	
	// --------------------------------------
	// いろいろ
	// --------------------------------------
    public void Init(TraderPartsItemData item_data, Action<SSvTraderParts> request_parts_trade)
    {
        // Reset first so a panel reused for an entry without base data cannot trade the previous
        // entry.
        this.m_trade_requester = null;
        this.m_parts_info = null;

        this.m_txt_OwnedNum.text = item_data.partsInfo.num.ToString();
        if (item_data.partsInfo.id > 0) {
            SSvPartsBaseData data = DataContext.GetPowerUpBaseData(item_data.partsInfo.id);
            if (data != null) {
                m_txt_Detail.text = data.detail;
                this.m_parts_detail_draw.SetTouchState (false);
                this.m_parts_detail_draw.SetData (data);
                this.m_trade_requester = request_parts_trade;
                this.m_parts_info = item_data.partsInfo;
            }
        }

        // A cost is a shortage only when it exceeds the held amount; equal is enough. Example: ma
        // 500 with MaterialAlpha 300 shows [FF0000]500[-] in red and disables Yes, while ma 300
        // stays plain.
        bool is_shortage = false;
        this.m_txt_RequireMat1.text = item_data.partsInfo.ma.ToString();
        if (item_data.partsInfo.ma > UserInfo.Inst.MaterialAlpha) {
            is_shortage = true;
            this.m_txt_RequireMat1.text = "[FF0000]" + this.m_txt_RequireMat1.text + "[-]";
        }
        this.m_txt_RequireMat2.text = item_data.partsInfo.mb.ToString();
        if (item_data.partsInfo.mb > UserInfo.Inst.MaterialBeta) {
            is_shortage = true;
            this.m_txt_RequireMat2.text = "[FF0000]" + this.m_txt_RequireMat2.text + "[-]";
        }
        this.m_txt_RequireMat3.text = item_data.partsInfo.mc.ToString();
        if (item_data.partsInfo.mc > UserInfo.Inst.MaterialGamma) {
            is_shortage = true;
            this.m_txt_RequireMat3.text = "[FF0000]" + this.m_txt_RequireMat3.text + "[-]";
        }
        this.m_txt_RequireMat4.text = item_data.partsInfo.md.ToString();
        if (item_data.partsInfo.md > UserInfo.Inst.MaterialDelta) {
            is_shortage = true;
            this.m_txt_RequireMat4.text = "[FF0000]" + this.m_txt_RequireMat4.text + "[-]";
        }
        // Yes follows the shortage check; No is re-enabled on every Init, which also undoes the
        // disabling done by an earlier Yes.
        SetYesBtnActive(!is_shortage);
        SetNoBtnActive(true);
        if (is_shortage)
        {
            this.m_txt_HelpText.text = Localization.Get("TRADER_PANEL_PARTS_CONFIRM_TXT_HELP_INSUFFICIENT_MATERIAL");
        }
        else {
            this.m_txt_HelpText.text = string.Empty;
        }
    }

    /// <summary>
    /// Only the NGUIWidgetSwitch state changes; a missing button or switch is skipped silently.
    /// </summary>
    public void SetYesBtnActive(bool is_active)
    {
        if (this.m_btn_yes != null) {
            NGUIWidgetSwitch sw = this.m_btn_yes.GetComponent<NGUIWidgetSwitch>();
            if (sw != null) {
                sw.SetActive(is_active, false);
            }
        }
    }

    public void SetNoBtnActive(bool is_active)
    {
        if (this.m_btn_no != null) {
            NGUIWidgetSwitch sw = this.m_btn_no.GetComponent<NGUIWidgetSwitch>();
            if (sw != null) {
                sw.SetActive(is_active, false);
            }
        }
    }

    /// <summary>
    /// Turns off the colliders so neither button receives touches; the widget switch look stays as
    /// it is.
    /// </summary>
    public void DisableButtonTouch()
    {
        BoxCollider collider = null;
        if (this.m_btn_yes != null) {
            collider = this.m_btn_yes.GetComponent<BoxCollider>();
            if (collider != null) {
                (collider as Collider).enabled = false;
            }
        }
        collider = null;
        if (this.m_btn_no != null) {
            collider = this.m_btn_no.GetComponent<BoxCollider>();
            if (collider != null) {
                (collider as Collider).enabled = false;
            }
        }
    }
}
