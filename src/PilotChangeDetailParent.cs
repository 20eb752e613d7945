/*
 * Close-button window that registers its object with StaticManager when initialised and removes it
 * on destroy. The back message and the close button share OnClosePressed, whose mode check runs
 * the close callback and Destroy at most once per open.
 */
using UnityEngine;

public class PilotChangeDetailParent : MonoBehaviour
{
	public UIEventListener m_BtnClose;
	
	public System.Action m_OnWindowClose;
	
	public enum WINDOW_MODE
	{
		CLOSE = 0, 	//!< ウィンドウ非表示モード
		OPEN, 		//!< ウィンドウ表示モード
	}
	
	protected WINDOW_MODE m_mode;
	
	// Use this for initialization
	void Start ()
	{
		Init();
	}
	
	private void OnDestroy()
	{
		StaticManager.Pop(gameObject);
	}
	
	private void SendMessageBack()
	{
		OnClosePressed();
	}

	/// <summary>
	/// ウィンドウの閉じるボタンを押した時
	/// </summary>
	/// <param name="go"></param>
	public void OnClosePressed( GameObject go = null )
	{
		if (m_mode == WINDOW_MODE.CLOSE)
		{
			return;
		}
		
		m_mode = WINDOW_MODE.CLOSE;
		
		if(m_OnWindowClose != null)
		{
			m_OnWindowClose();
		}
		
		Destroy(this.gameObject);
	}

	public void Init()
	{
		StaticManager.Push(gameObject);
		
		m_mode = WINDOW_MODE.OPEN;
	}
}
