/*
 * Shows the confirmation panel for exchanging one VParts trader entry and exposes OK and Cancel as
 * Action fields for the owner to fill. InitVPartsInfo draws the entry, writes four material costs
 * with red marking for shortages, and disables OK. It decides OK and the help text only once
 * UserInfo's VParts list exists, loading the list first when it is null.
 */
using UnityEngine;
using System;

public class TraderVPartsConfirmPanelView : ObjectGroupTransformerBaseView
{
	public System.Action OnClickCancel;
	public System.Action OnClickOK;
	public TraderView m_main_view;
	public VPartsDetailView m_param_view;

	/// <summary>
	/// Serializable so title and value labels can be paired in the inspector.
	/// </summary>
	[Serializable]
	public class ParamInfo
	{
		public UILabel paramTitle;
		public UILabel paramValue;
	}
	
	public ParamInfo paramMain;
	public ParamInfo[] paramSub;

	public UILabel m_txt_RequireMat1;
	public UILabel m_txt_RequireMat2;
	public UILabel m_txt_RequireMat3;
	public UILabel m_txt_RequireMat4;

	public UIEventListener m_btnOK;
	public UIEventListener m_btnCancel;

    public UILabel txtLackMaterial;
	
	// --------------------------------------
	// Procedure
	// --------------------------------------
	private Procedure m_proc = new Procedure();
	
	// --------------------------------------
	// Unity
	// --------------------------------------
	protected void Start()
	{
		// When present, OK logs, then disables its collider and look before OnClickOK runs, so one
		// tap triggers one exchange.
		if(m_btnOK != null)
			m_btnOK.onClick = (GameObject go) => {
				Heaven.ToolLog.SetLogAction (LogActionDef.MTRADER_VPARTS_CHANGE_EXEC);
				m_btnOK.GetComponent<BoxCollider>().enabled = false;
				m_btnOK.GetComponent<NGUIWidgetSwitch>().SetActive(false);
				if(OnClickOK != null) OnClickOK();
			};
		
		if(m_btnCancel != null)
			m_btnCancel.onClick = (GameObject go) => {
				Heaven.ToolLog.SetLogAction (LogActionDef.MTRADER_VPARTS_CHANGE_CANCEL);
				if(OnClickCancel != null) OnClickCancel();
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
		pro.Execute();
		m_proc.Execute();
	}
	
	protected override void OnDestroy()
	{
		pro.Func = null;
		m_proc.Func = null;
		
		this._Destroy();
	}
	
	// --------------------------------------
	// いろいろ
	// --------------------------------------
	public void SetEnableOKButton(bool isEnable)
	{
		// Requires m_btnOK to carry both a BoxCollider and an NGUIWidgetSwitch; neither lookup is
		// null-checked.
		m_btnOK.GetComponent<BoxCollider>().enabled = isEnable;
		m_btnOK.GetComponent<NGUIWidgetSwitch>().SetActive(isEnable);
		
	}

	public void StartVpartsConfirmMode()
	{
	}
	
	public void InitVPartsInfo(TraderVPartsItemData item_data)
	{
        this.m_param_view.DrawVPartsInfo(item_data.vpartsInfo.ConvertToSSvInventoryVPartsData());

        bool is_shortage = false;
        this.m_txt_RequireMat1.text = item_data.vpartsInfo.ma.ToString();
        if (item_data.vpartsInfo.ma > UserInfo.Inst.MaterialAlpha)
        {
            is_shortage = true;
            this.m_txt_RequireMat1.text = "[FF0000]" + this.m_txt_RequireMat1.text + "[-]";
        }
        this.m_txt_RequireMat2.text = item_data.vpartsInfo.mb.ToString();
        if (item_data.vpartsInfo.mb > UserInfo.Inst.MaterialBeta)
        {
            is_shortage = true;
            this.m_txt_RequireMat2.text = "[FF0000]" + this.m_txt_RequireMat2.text + "[-]";
        }
        this.m_txt_RequireMat3.text = item_data.vpartsInfo.mc.ToString();
        if (item_data.vpartsInfo.mc > UserInfo.Inst.MaterialGamma)
        {
            is_shortage = true;
            this.m_txt_RequireMat3.text = "[FF0000]" + this.m_txt_RequireMat3.text + "[-]";
        }
        this.m_txt_RequireMat4.text = item_data.vpartsInfo.md.ToString();
        if (item_data.vpartsInfo.md > UserInfo.Inst.MaterialDelta)
        {
            is_shortage = true;
            this.m_txt_RequireMat4.text = "[FF0000]" + this.m_txt_RequireMat4.text + "[-]";
        }

        // OK stays disabled until JudgeBtn runs, which can be after an asynchronous list load.
        SetEnableOKButton(false);

        // Captures is_shortage computed above; a cost equal to the held amount is not a shortage.
        System.Action JudgeBtn = () =>
        {
            if (is_shortage)
            {
                txtLackMaterial.text = Localization.Get("TRADER_PANEL_VPARTS_CONFIRM_TXT_HELP_INSUFFICIENT_MATERIAL");
            }
            else
            {
                txtLackMaterial.text = string.Empty;
            }
            SetEnableOKButton(!is_shortage);
        };

        if (UserInfo.Inst.VPartsList == null)
        {
            // JudgeBtn runs whatever success is reported, so the button state does not depend on
            // the load result.
            UserInfo.Inst.UpdateVPartsList((bool success) =>
            {
                JudgeBtn();
            });
        }
        else
        {
            JudgeBtn();
        }
	}
}
