/// <summary>
/// カットインを使用するかスイッチ
/// </summary>
public class CaptainCutinNoPlaySwitchButton : SimpleSwitchButton{

	protected override void Awake()
	{

		
	}
	
	// Use this for initialization
	protected override void Start()
	{
		// Switch index 1 means the cut-in is on and 0 means off; this must be set before Init so
		// the switch starts in the saved state.
		m_btn_pressing = (OptionContext.enableCaptainCutin) ? 1 : 0;
		
		m_OnBtnClick = OnBtnClickSuccess;
		
		Init();

	}
	
	// Update is called once per frame
	protected override void Update()
	{
		m_Proc.Execute();
	}
	
	protected override void OnDestroy()
	{
		m_Proc = null;
	}
	
	// ボタンが押された
	protected void OnBtnClickSuccess()
	{
		// The option is written back on every click from the same 1/0 mapping.
		OptionContext.enableCaptainCutin = (m_btn_pressing == 1);
	}
}
