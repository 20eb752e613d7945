using System.Collections.Generic;

/// <summary>
/// システム・オプション設定画面
/// パネル・スイッチ・ボタン
/// </summary>
public class SystemOptionPanelSwitchButton : SimpleSwitchButton {
	
	int		m_current_panel;											// 現在のパネル

	

	public List<ObjectTransformer>	m_panel_trans	= new List<ObjectTransformer>();				// パネル
	
	protected override void Awake()
	{
		// 削除
		if(SystemContext.TWITTER_SEALED || SystemContext.CHAT_SEALED){
			// Buttons are matched by GameObject name, so renaming them in the scene stops them
			// from being hidden.
			foreach(var o in m_Btns){
				if( o.name == "spr_button_twitter" ){
					o.SetActive( !SystemContext.TWITTER_SEALED );
				}else if( o.name == "spr_button_chat" ){
					o.SetActive( !SystemContext.CHAT_SEALED );
				}
			}
		}

	}
	
	/// <summary>
	/// Use this for initialization
	/// </summary>
	protected override void Start()
	{
		m_btn_pressing = 0;												// 押した状態を従難スイッチと共通処理にするため
		// Panel 0 counts as already shown, so selecting tab 0 first does not run its transform.
		m_current_panel = 0;											// 初期化時は表示しないように
		
		// スイッチ切り替え画面遷移
		m_OnBtnClick = OnBtnClickSuccess;

	
		Init();
	}
	
	/// <summary>
	/// Update is called once per frame
	/// </summary>
	protected override void Update()
	{
		m_Proc.Execute();
	}

	protected override void OnDestroy()
	{
		m_Proc = null;
	}
	
	/// <summary>
	/// スイッチが切り替えられると呼ばれる
	/// </summary>
	protected void OnBtnClickSuccess()
	{
		MovePanelIn(m_btn_pressing);
	}
	
	/// <summary>
	/// スイッチに対応したパネルを表示
	/// </summary>
	/// <param name="panel_idx"></param>
	private void MovePanelIn(int panel_idx)
	{

		// パネルの表示切替
		if(m_panel_trans != null && panel_idx != m_current_panel)
		{
			// 現在の表示をOFF
			if(m_current_panel >= 0  && m_current_panel < m_panel_trans.Count &&  m_panel_trans[m_current_panel] != null)
			{
				m_panel_trans[m_current_panel].TransformToDefault_cb(false);
				// Set to -1 so that if the new index is out of range, no panel is recorded as
				// shown.
				m_current_panel = -1;
			}
			
			// トグルスイッチのタブの方を表示する
			if(panel_idx >= 0 && panel_idx < m_panel_trans.Count && m_panel_trans[panel_idx] != null)
			{
				m_panel_trans[panel_idx].TransformToTarget_cb(false);
				m_current_panel = panel_idx;
			}
		}
	}
}
