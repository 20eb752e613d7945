/// <summary>
/// A radio-style button group. Init tags each button in m_Btns with its index through
/// ObjectParameterMemorizer and subscribes click and press handlers. A click only records the
/// index. ExecModeActive, run each Update through the Procedure, commits it as the selected button,
/// refreshes the UIButton states and calls m_OnBtnClick. m_OnBeforeBtnClick runs first and can
/// cancel by clearing m_isBtnClickCheckOK. Holding a button for over 0.5 s in active mode calls
/// m_OnBtnPress.
/// </summary>
public class SimpleSwitchButton : UnityEngine.MonoBehaviour
{
	public delegate void DelegateCallbackMethod_Void();
	public UnityEngine.GameObject[] m_Btns;
	
	protected Procedure m_Proc = new Procedure();
	
	protected string m_groupName = string.Empty;
	/// <summary>
	/// -1 in m_btn_pressing means no button is selected; -1 in m_btn_pressed means no click is
	/// pending.
	/// </summary>
	protected int m_btn_pressing = -1;
	protected int m_btn_pressed = -1;
	protected bool m_isDisable = false;
	protected bool m_Press;
	protected float m_Time;
	/// <summary>
	/// Nothing here sets this back to true, so once it is false, every click is dropped until other
	/// code resets it.
	/// </summary>
	protected bool m_isBtnClickCheckOK = true;

	protected DelegateCallbackMethod_Void m_OnBtnClick;
	protected DelegateCallbackMethod_Void m_OnBtnPress;
	protected DelegateCallbackMethod_Void m_OnBeforeBtnClick;


	public int ButtonPressing
	{
		get { return m_btn_pressing; }
	}

	protected virtual void Awake()
	{
	}

	protected virtual void Start()
	{
		Init();
	}
	
	protected virtual void Update()
	{
		m_Proc.Execute();
		if(m_Proc.Func == ExecModeActive){
			UpdatePressInfo();
		}
	}
	
	protected virtual void OnDestroy()
	{
		m_Proc = null;
	}

	public void OnBtnClick(UnityEngine.GameObject go)
	{
		// Reads the index that Init stored on the clicked object.
		m_btn_pressed = go.GetComponent<ObjectParameterMemorizer>().m_num;
	}
	
	public void Init()
	{
		// With no array, no handlers are added and the state machine never enters active mode.
		if(m_Btns == null){
			return;
		}
		m_groupName = SceneManager.CurrentScene.name;
		
		ObjectParameterMemorizer pm;
		for(int i = 0; i < m_Btns.Length; i++){
			pm = m_Btns[i].GetComponent<ObjectParameterMemorizer>();
			if(pm == null){
				// Adds the memorizer when it is missing. Each button must already have a
				// UIEventListener.
				pm = m_Btns[i].AddComponent<ObjectParameterMemorizer>();
			}
			pm.m_num = i;
			m_Btns[i].GetComponent<UIEventListener>().onClick += OnBtnClick;
			m_Btns[i].GetComponent<UIEventListener>().onPress += OnBtnPressed;
		}

		GotoModeActive(); // Execute the state machine.
	}

	public void GotoModeModeInactive()
	{
		SetBtnTouchState(false);
		UpdateBtnState();
		m_Proc.Func = ExecModeInactive;
	}
	
	public void GotoModeActive()
	{
		SetBtnTouchState(true);
		UpdateBtnState();
		m_Proc.Func = ExecModeActive;
	}

	public void TouchShowPressMessage_cb(UnityEngine.GameObject go=null)
	{
		
		if(m_Proc.Func == ExecModeActive){
			// Execute the delegate if it exists.
			if(m_OnBtnPress != null ){
				m_OnBtnPress();
			}
		}
	}

	protected void ExecModeActive()
	{
		if(m_btn_pressed > -1){
			// Execute the delegate if it exists.
			if(m_OnBeforeBtnClick != null ){
				m_OnBeforeBtnClick();
			}
			// Switching were aborted if it is a disable.
			if(m_isBtnClickCheckOK == false){
				m_btn_pressed = -1;
				return;
			}
			// Example: clicking index 2 while 0 is selected shows 2 as Disabled and returns 0 to
			// Normal.
			m_btn_pressing = m_btn_pressed;
			m_btn_pressed = -1;
			UpdateBtnState();
			
			// Execute the delegate if it exists.
			if(m_OnBtnClick != null ){
				m_OnBtnClick();
			}
		}
	}
	
	protected void ExecModeInactive()
	{
	}

	protected void UpdateBtnState()
	{
		if(m_Btns == null){
			return;
		}
		
		UIButton tmpUIButton;
		for(int i = 0; i < m_Btns.Length; i++){
			tmpUIButton = m_Btns[i].GetComponent<UIButton>();
			if(tmpUIButton == null){
				tmpUIButton = m_Btns[i].AddComponent<UIButton>();
			}
			// Only the selected button gets the Disabled look; every other button is reset to
			// Normal.
			if(i == m_btn_pressing){
				tmpUIButton.enabled = false;
				tmpUIButton.state = UIButtonColor.State.Disabled;
			}else{
				tmpUIButton.enabled = true;
				tmpUIButton.state = UIButtonColor.State.Normal;
			}
		}
	}

	protected void SetBtnTouchState(bool is_touchable)
	{
		if(m_Btns == null){
			return;
		}
		for(int i = 0; i < m_Btns.Length; i++){
			// Each button must have a Collider. Inactive mode turns these off so taps stop.
			m_Btns[i].GetComponent<UnityEngine.Collider>().enabled = is_touchable;
		}
	}

	protected void OnBtnPressed(UnityEngine.GameObject go, bool is_down)
	{
		// Both press and release reset the timer, so only an unbroken hold counts.
		m_Press = is_down;
		m_Time = 0;
	}
	
	protected void UpdatePressInfo()
	{
		if( m_Press ){
			m_Time += UnityEngine.Time.deltaTime;
			// Fires once per hold, because m_Press is cleared. Time adds up only in active mode,
			// since Update calls this only then.
			if ( m_Time > 0.5 ){
				// Over 0.5 seconds.
				TouchShowPressMessage_cb();
				m_Press = false;
				m_Time = 0;
			}
		}
	}
}
