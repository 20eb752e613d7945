/*
 * Abstract base for a button that opens a dialog window, run by a Procedure state machine. Init
 * subscribes the caller button and enters ExecModeReady. A tap there sets a flag that
 * ExecModeReady turns into GotoModeWindowOpen: the prefab is instantiated through UIManager and
 * the state becomes ExecModeWindowOpening. A close tap there runs BacktoModeReady, which removes
 * the window and returns to ready. Taps count only in their matching state, and every mode change
 * clears the flags.
 */
using System;

public abstract class SimpleWindowButton : UnityEngine.MonoBehaviour
{
	public enum WINDOW_MODE{
		CLOSE,
		OPEN,
		YES,
		NO,
	}
	public delegate void DelegateCallbackMethod_Void();

	public UIEventListener m_BtnCaller;
	protected UnityEngine.GameObject windowObj;
	protected string m_groupName = string.Empty;
	/// <summary>
	/// These strings are the lookup keys for the prefab file, the window object and its back
	/// button. Subclasses assign the real values.
	/// </summary>
	protected string m_prefabWindowFile = "プレハブはまだ指定していない、指定してください";
	protected string m_prefabWindowName = "名称はまだ設定していない、設定してください";
	protected string m_WindowBtnBack = "閉じるボタンはまだ指定していない、指定してください";

	protected bool m_is_caller_btn_tapped = false;
	protected bool m_is_close_btn_tapped = false;

	public DelegateCallbackMethod_Void m_OnWindowOpen;
	public DelegateCallbackMethod_Void m_OnWindowClose;

	/// <summary>
	/// Records which mode the window last reached, separate from m_Proc.Func. ExecChangeMode
	/// compares the two to decide whether to switch state.
	/// </summary>
	protected WINDOW_MODE m_mode = WINDOW_MODE.CLOSE;

	protected bool m_Press;
	protected float m_Time;
	
	protected Procedure m_Proc = new Procedure();

	protected virtual void Awake()
	{
	}
	
	protected virtual void Start()
	{
	}
	
	protected virtual void Update()
	{
		m_Proc.Execute();
		if(m_Proc.Func == ExecModeReady){
			UpdatePressInfo();
		}
	}
	
	protected virtual void OnDestroy()
	{
		m_Proc = null;
	}
	
	public void OnIconPressed(UnityEngine.GameObject go, bool is_down)
	{
		m_Press = is_down;
		m_Time = 0;
	}
	
	protected void UpdatePressInfo()
	{
		if( m_Press ){
			m_Time += UnityEngine.Time.deltaTime;
			// Holding the caller button for over 0.5 s acts as a tap. It is counted only while
			// ready, since Update calls this only then.
			if ( m_Time > 0.5 ){
				// Over 0.5 seconds.
				TouchShowWindow_cb();
				m_Press = false;
				m_Time = 0;
			}
		}
	}

	public virtual void Init()
	{
		// The scene name becomes the group that brackets UIManager calls, so both creating and
		// removing the window use the same group.
		m_groupName = SceneManager.CurrentScene.name;
		if (m_BtnCaller != null){
			m_BtnCaller.onClick += TouchShowWindow_cb;
		}
		m_Proc.Func = ExecModeReady; // Execute the state machine.
	}
	
	
	public virtual void InitWindowPanel(){
		UIManager.BeginGroup(m_groupName);
		UnityEngine.GameObject windowTutorial = UIManager.Instantiate(PanelType.Dialog, ResourceLoader.Load(m_prefabWindowFile));
		StaticManager.Push(windowTutorial);
		// The back button must exist in the window; its click is routed to
		// TouchIconCloseWindow_cb.
		UIManager.GetUIObject(m_WindowBtnBack).GetComponent<UIEventListener>().onClick+= TouchIconCloseWindow_cb;
		UIManager.EndGroup();
	}
	
	public bool IsWindowOpening()
	{
		if(m_Proc.Func == ExecModeWindowOpening){
			return true;
		}
		return false;
	}
	
	public void TouchShowWindow_cb (UnityEngine.GameObject go=null)
	{
		if(m_Proc.Func == ExecModeReady){
			m_is_caller_btn_tapped = true;
		}
	}
	public void TouchIconCloseWindow_cb(UnityEngine.GameObject go=null)
	{
		if(m_Proc.Func == ExecModeWindowOpening){
			m_is_close_btn_tapped = true;
		}
	}

	protected virtual void ResetTouchStates()
	{
		m_is_close_btn_tapped = false;
		m_is_caller_btn_tapped = false;
	}

	protected void SetWindowVisibleState(bool is_visible)
	{
		UnityEngine.GameObject obj = (UnityEngine.GameObject)UIManager.GetUIObject(m_prefabWindowName);
		if(obj != null){
			obj.SetActive(is_visible);
		}
	}
	
	protected void RemoveInstantiatedWindows(bool detail_window=true)
	{
		UIManager.BeginGroup(m_groupName);
		UnityEngine.GameObject obj = (UnityEngine.GameObject)UIManager.GetUIObject(m_prefabWindowName);
		// Pop is called even when no window was found. The UI object is removed only when it
		// exists and detail_window is true.
		StaticManager.Pop(obj);
		if(obj != null && detail_window==true){
			UIManager.RemoveUIObject(m_prefabWindowName);
		}
		
		UIManager.EndGroup();
	}

	protected void QuitCurrentWindow()
	{
		if(m_mode == WINDOW_MODE.OPEN){
			UnityEngine.GameObject obj = (UnityEngine.GameObject)UIManager.GetUIObject(m_prefabWindowName);
			if(obj != null){
				// Acts only in OPEN mode and needs a CardDetailPanelUnitBrief component on the
				// window.
				obj.GetComponent<CardDetailPanelUnitBrief>().WindowOut();
			}
		}
	}

	protected virtual bool ExecChangeMode(WINDOW_MODE target_mode)
	{
		ResetTouchStates();
		
		if(target_mode == WINDOW_MODE.OPEN){
			UnityEngine.GameObject obj = (UnityEngine.GameObject)UIManager.GetUIObject(m_prefabWindowName);
			// If the window already exists, nothing is created and m_mode stays as it was, but
			// m_OnWindowOpen still fires.
			if(obj == null){
				InitWindowPanel();
				m_mode = WINDOW_MODE.OPEN;
			}
			
			if(m_OnWindowOpen != null){
				m_OnWindowOpen();
			}
			
		}else if(target_mode == WINDOW_MODE.CLOSE){
			ResetTouchStates();
			RemoveInstantiatedWindows();
			m_mode = WINDOW_MODE.CLOSE;
			
			if(m_OnWindowClose != null){
				m_OnWindowClose();
			}
		}
		
		// True only when the requested mode was reached. Callers switch the Procedure only in that
		// case, otherwise they stay in the current state.
		return target_mode == m_mode;
	}
	
	protected void GotoModeWindowOpen()
	{
		if( ExecChangeMode(WINDOW_MODE.OPEN) ){
			m_Proc.Func = ExecModeWindowOpening;
		}
	}
	
	protected void BacktoModeReady()
	{
		if( ExecChangeMode(WINDOW_MODE.CLOSE) ){
			m_Proc.Func = ExecModeReady;
		}
	}
	
	protected virtual void ExecModeReady()
	{
		if(m_is_caller_btn_tapped){
			GotoModeWindowOpen();
		}
	}
	
	protected virtual void ExecModeWindowOpening()
	{
		// Stays in this state until the close button is tapped, then removes the window and
		// returns to ready.
		if(m_is_close_btn_tapped){
			BacktoModeReady();
		}
	}
	

	
}
