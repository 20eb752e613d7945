/// <summary>
/// ストーリー自動再生するかスイッチ
/// </summary>
public class StoryNoPlaySwitchButton : SimpleSwitchButton {

	protected override void Awake()
	{

		
	}
	
	// Use this for initialization
	protected override void Start()
	{
		// Switch index 1 means the story plays and 0 means it does not; this must be set before
		// Init.
		m_btn_pressing = OptionContext.isStoryPlay ? 1 : 0;
		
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
		OptionContext.isStoryPlay = (m_btn_pressing == 1);
	}
}
