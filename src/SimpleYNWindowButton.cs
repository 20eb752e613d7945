/*
 * Extends the OK window button with a NO button. InitWindowPanel wires the back, YES and NO
 * clicks, and each click callback only sets a tap flag while the window is opening. The next
 * opening step reads those flags and changes mode. ExecChangeMode clears the flags, sets m_mode
 * and fires the matching callback. The Goto methods move m_Proc to the new mode's step only when
 * that change took effect.
 */
using UnityEngine;

public abstract class SimpleYNWindowButton : SimpleOKWindowButton
{
	protected bool m_is_no_btn_tapped;

	public SimpleWindowButton.DelegateCallbackMethod_Void m_OnWindowNO;

	protected string m_WindowBtnNO = "閉じるボタンはまだ指定していない、指定してください";

	/// <summary>
	/// Empty overrides with no base calls, so the base class setup does not run for this type.
	/// </summary>
	protected override void Awake()
	{
	}

	protected override void Start()
	{
	}

	protected override void Update()
	{
		m_Proc.Execute();
		// Press info is polled only while the procedure is in the ready state.
		if (m_Proc.Func == ExecModeReady)
		{
			UpdatePressInfo();
		}
	}

	protected override void OnDestroy()
	{
		m_Proc = null;
	}

	public override void InitWindowPanel()
	{
		UIManager.BeginGroup(m_groupName);
		UIManager.Instantiate(PanelType.Dialog, ResourceLoader.Load(m_prefabWindowFile));
		UIManager.GetUIObject(m_WindowBtnBack).GetComponent<UIEventListener>().onClick += TouchIconCloseWindow_cb;
		UIManager.GetUIObject(m_WindowBtnYES).GetComponent<UIEventListener>().onClick += TouchIconYESWindow_cb;
		// m_WindowBtnNO must hold the NO button's object name, just as the back and YES names
		// must.
		UIManager.GetUIObject(m_WindowBtnNO).GetComponent<UIEventListener>().onClick += TouchIconNOWindow_cb;
		UIManager.EndGroup();
	}

	public void TouchIconNOWindow_cb(GameObject go = null)
	{
		// Taps in any other state are ignored.
		if (m_Proc.Func == ExecModeWindowOpening)
		{
			m_is_no_btn_tapped = true;
		}
	}

	protected override void ResetTouchStates()
	{
		m_is_close_btn_tapped = false;
		m_is_caller_btn_tapped = false;
		m_is_yes_btn_tapped = false;
		m_is_no_btn_tapped = false;
	}

	protected override bool ExecChangeMode(SimpleWindowButton.WINDOW_MODE target_mode)
	{
		ResetTouchStates();
		if (target_mode == SimpleWindowButton.WINDOW_MODE.OPEN)
		{
			// The window is built only when its object is not found. If it already exists, m_mode
			// is left unchanged, so the return value depends on the earlier mode.
			if (UIManager.GetUIObject(m_prefabWindowName) == null)
			{
				InitWindowPanel();
				m_mode = SimpleWindowButton.WINDOW_MODE.OPEN;
			}
			if (m_OnWindowOpen != null)
			{
				m_OnWindowOpen();
			}
		}
		else if (target_mode == SimpleWindowButton.WINDOW_MODE.CLOSE)
		{
			ResetTouchStates();
			RemoveInstantiatedWindows();
			m_mode = SimpleWindowButton.WINDOW_MODE.CLOSE;
			if (m_OnWindowClose != null)
			{
				m_OnWindowClose();
			}
		}
		else if (target_mode == SimpleWindowButton.WINDOW_MODE.YES)
		{
			m_mode = SimpleWindowButton.WINDOW_MODE.YES;
			if (m_OnWindowYES != null)
			{
				m_OnWindowYES();
			}
		}
		else if (target_mode == SimpleWindowButton.WINDOW_MODE.NO)
		{
			m_mode = SimpleWindowButton.WINDOW_MODE.NO;
			if (m_OnWindowNO != null)
			{
				m_OnWindowNO();
			}
		}
		return target_mode == m_mode;
	}

	protected void GotoModeWindowNO()
	{
		if (ExecChangeMode(SimpleWindowButton.WINDOW_MODE.NO))
		{
			m_Proc.Func = ExecModeWindowNO;
		}
	}

	protected override void ExecModeWindowOpening()
	{
		// Flags are checked in the order close, YES, NO, so a close tap wins when several flags
		// are set before one step.
		if (m_is_close_btn_tapped)
		{
			BacktoModeReady();
		}
		else if (m_is_yes_btn_tapped)
		{
			GotoModeWindowYES();
		}
		else if (m_is_no_btn_tapped)
		{
			GotoModeWindowNO();
		}
	}

	/// <summary>
	/// Per-frame hook for the NO state; it is empty here for subclasses to override.
	/// </summary>
	protected virtual void ExecModeWindowNO()
	{
	}
}
