/*
 * Extends the window-button flow with a YES button. InitWindowPanel also wires that button. While
 * the window is open, a YES tap fires m_OnWindowYES and moves the Procedure to ExecModeWindowYES,
 * which is empty here for subclasses to fill. Start is empty, so the state machine starts only
 * when Init is called.
 */
using System;
using UnityEngine;

public abstract class SimpleOKWindowButton : SimpleWindowButton {
	/// <summary>
	/// A separate field from the base class's windowObj; InitWindowPanel here stores into this one.
	/// </summary>
	protected GameObject windowObj;
	/// <summary>
	/// Object name used to look up the YES button. A subclass assigns the real name.
	/// </summary>
	protected string m_WindowBtnYES = "閉じるボタンはまだ指定していない、指定してください";
	protected bool m_is_yes_btn_tapped = false;
	
	public DelegateCallbackMethod_Void m_OnWindowYES;
	
	protected override void Awake()
	{
	}
	
	protected override void Start()
	{
	}
	
	protected override void Update()
	{
		m_Proc.Execute();
		if(m_Proc.Func == ExecModeReady){
			UpdatePressInfo();
		}
	}
	
	protected override void OnDestroy()
	{
		m_Proc = null;
	}

	public override void InitWindowPanel(){
		UIManager.BeginGroup(m_groupName);
		windowObj = UIManager.Instantiate(PanelType.Dialog, ResourceLoader.Load(m_prefabWindowFile));
		StaticManager.Push(windowObj);
		// Here the back button is optional; the YES button below is looked up without a check.
		GameObject backbtn = (GameObject)UIManager.GetUIObject(m_WindowBtnBack);
		if(backbtn != null){
			UIEventListener back = backbtn.GetComponent<UIEventListener>();
			if(back != null){
				back.onClick+= TouchIconCloseWindow_cb;
			}
		}
		UIEventListener yes = ((GameObject)UIManager.GetUIObject(m_WindowBtnYES)).GetComponent<UIEventListener>();
		yes.onClick+= TouchIconYESWindow_cb;
		UIManager.EndGroup();
	}

	public void TouchIconYESWindow_cb(GameObject go=null)
	{
		// A YES tap counts only while the window is open, like the close tap.
		if(m_Proc.Func == ExecModeWindowOpening){
			m_is_yes_btn_tapped = true;
		}
	}

	protected override void ResetTouchStates()
	{
		m_is_close_btn_tapped = false;
		m_is_caller_btn_tapped = false;
		m_is_yes_btn_tapped = false;
	}

	protected override bool ExecChangeMode(WINDOW_MODE target_mode)
	{
		ResetTouchStates();
		
		if(target_mode == WINDOW_MODE.OPEN){
			GameObject obj = (GameObject)UIManager.GetUIObject(m_prefabWindowName);
			if(obj == null){
				InitWindowPanel();
				// m_mode changes only when a new window is created. If one already exists, the
				// return is true only if m_mode was already OPEN.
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
			
		}else if(target_mode == WINDOW_MODE.YES){
			// YES always sets m_mode, so GotoModeWindowYES always switches state.
			m_mode = WINDOW_MODE.YES;
			
			if(m_OnWindowYES != null){
				m_OnWindowYES();
			}
		}
		
		return target_mode == m_mode;
	}

	protected void GotoModeWindowYES()
	{
		if( ExecChangeMode(WINDOW_MODE.YES) ){
			m_Proc.Func = ExecModeWindowYES;
		}
	}

	protected override void ExecModeWindowOpening()
	{
		// Close is checked first, so if both buttons are tapped in one frame, the window closes.
		if(m_is_close_btn_tapped){
			BacktoModeReady();
		}else if(m_is_yes_btn_tapped){
			GotoModeWindowYES();
		}
	}

	protected virtual void ExecModeWindowYES()
	{}
	

}
