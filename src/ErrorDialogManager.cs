/*
 * Queues error dialog requests and shows them one at a time through the common OK or Yes/No
 * dialog. The public Request methods build a Data record, enqueue it and call Open. Open returns
 * early while a dialog is showing; otherwise it closes any active web view, saves and clears the
 * back-key lock, and shows the next request. Closed is chained onto each request's closed
 * callback, so closing one dialog opens the next queued one. A UI manager initialization empties
 * the queue and resets the flag.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

public class ErrorDialogManager
{
	public enum Dialog : int
	{
		Simple = 0,	// OKボタンのみ
		Confirm,	// OK, Cancelボタン
	}

	public class Data
	{
		public string message;
		public string layer;
		public Action opened;
		public Action closed;
		public Action closeButton;
		public Action okButton;
		public Action cancelButton;
		public string okText;
		public string cancelText;
		public DialogBase.Option option;
		public Dialog dialog;

		public Data(
			string message,
			string layer,
			Action opened,
			Action closed,
			Action closeButton,
			Action okButton,
			Action cancelButton,
			string okText,
			string cancelText,
			DialogBase.Option option,
			Dialog dialog
			)
		{
			this.message = message;
			this.layer = layer;
			this.opened = opened;
			this.closed = closed;
			this.closeButton = closeButton;
			this.okButton = okButton;
			this.cancelButton = cancelButton;
			this.okText = okText;
			this.cancelText = cancelText;
			this.option = option;
			this.dialog = dialog;
		}
	}

	/// <summary>
	/// The back-key lock value saved when a dialog opens and written back by the dialog's final
	/// callback. One slot is enough because only one dialog is open at a time.
	/// </summary>
	private static bool						backStatus = false;
	private static Queue<Data>				m_RequestQueue;
	/// <summary>
	/// True from the moment a request is shown until its closed callback runs. Open does nothing
	/// while it is set.
	/// </summary>
	private static bool						m_Opened;

	static ErrorDialogManager()
	{
		m_RequestQueue = new Queue<Data>();
		// Registers Initialize, so a UI manager initialization drops queued requests and clears
		// the open flag.
		UIManager.InitializedDelegate += Initialize;
	}

	public static void RequestSimple(
		string message,
		string layer,
		Action opened		= null,
		Action closed		= null,
		Action closeButton	= null,
		Action okButton		= null,
		string okText		= "",
		DialogBase.Option opt = DialogBase.Option.None
		)
	{
		Request(
			message,
			layer,
			opened,
			closed,
			closeButton,
			okButton,
			null,
			okText,
			null,
			opt,
			Dialog.Simple
			);
	}

	public static void RequestConfirm(
		string message,
		string layer,
		Action opened		= null,
		Action closed		= null,
		Action closeButton	= null,
		Action okButton		= null,
		Action cancelButton	= null,
		string okText		= "",
		string cancelText	= "",
		DialogBase.Option opt = DialogBase.Option.None
		)
	{
		Request(
			message,
			layer,
			opened,
			closed,
			closeButton,
			okButton,
			cancelButton,
			okText,
			cancelText,
			opt,
			Dialog.Confirm
			);
	}

	private static void Request(
		string message,
		string layer,
		Action opened,
		Action closed,
		Action closeButton,
		Action okButton,
		Action cancelButton,
		string okText,
		string cancelText,
		DialogBase.Option opt,
		Dialog dialog
		)
	{
		Request(
			new Data(
				message,
				layer,
				opened,
				closed,
				closeButton,
				okButton,
				cancelButton,
				okText,
				cancelText,
				opt,
				dialog
				)
			);
	}

	private static void Request( Data req )
	{
		m_RequestQueue.Enqueue( req );
		Open();
	}

	private static void Open()
	{
		// Only one dialog is shown at a time, and later requests wait in the queue until Closed
		// calls Open again. An empty queue, as after the last dialog closes, also stops here.
		if( m_Opened || m_RequestQueue.Count <= 0 )
		{
			return;
		}

		WebViewWin.CloseWebViewIfActive();
		// The current lock is saved before it is cleared. The lambda handed to the dialog restores
		// it afterwards.
		backStatus = StaticManager.BackKeyLock;
		StaticManager.BackKeyLock = false;

		Data req = m_RequestQueue.Dequeue();
		// Appending Closed after the caller's own closed action means closing this dialog releases
		// the flag and shows the next request.
		req.closed += Closed;

		switch ( req.dialog )
		{
		case Dialog.Simple:
			CommonDialog.ShowOKDialog(
				string.Empty,
				req.message,
				req.okText,
				req.okButton,
				req.closed,
				null,
				false,
				() => StaticManager.BackKeyLock = backStatus );
			break;
		case Dialog.Confirm:
			// The confirm dialog is passed okButton and cancelButton, each with its own label.
			CommonDialog.ShowYesNoDialog(
				string.Empty,
				req.message,
				req.okText,
				req.cancelText,
				req.okButton,
				req.cancelButton,
				req.closed,
				null,
				false,
				() => StaticManager.BackKeyLock = backStatus,
				false );
			break;
		}

		m_Opened = true;
	}

	private static void Closed()
	{
		m_Opened = false;
		Open();
	}

	private static void Initialize()
	{
		// Pending requests are dropped without being shown, so none of their callbacks run.
		m_RequestQueue.Clear();
		m_Opened = false;
	}

}

/// <summary>
/// Singleton dialog that shows a URL or an HTML string. It pushes its object onto StaticManager on
/// awake, pops it on destroy, and then runs closeAction.
/// </summary>
public class WebViewWin : SingletonBase<WebViewWin> {
	public const string groupName = "web_view_win";
	/// <summary>
	/// Seconds after a URL load starts before the close button's collider is enabled.
	/// </summary>
	private const float WAIT_TIME = 2f;

	[SerializeField]
	private UILabel				title = null;
	[SerializeField]
	private UIEventListener		closebtn = null;
	[SerializeField]
	private UIWebView			uiwebView = null;
	public System.Action		closeAction = null;
	private float				m_waitTime = 0f;

	public static void CloseWebViewIfActive()
	{
		if( SingletonBase<WebViewWin>.Instance != null )
		{
			// Uses the same path as the back key: it logs the back action, plays the close sound
			// and clears the dialog group.
			SingletonBase<WebViewWin>.Instance.SendMessageBack();
		}
	}

	protected	override void OnSingletonAwake()
	{
		StaticManager.Push( gameObject );
	}
	protected	override void OnSingletonDestroy()
	{
		StaticManager.Pop( gameObject );
		if( this.closeAction != null )
		{
			closeAction();
		}
	}

	public static void Open( string title, string url, System.Action openAction = null, System.Action closeAction = null)
	{
		WebViewWin dialog = UIManager.InstantiateDialog( "Assets/Resources/MenuUI/LoginFlow/LoginNews/Prefab/panel_login_news.prefab", groupName ).GetComponent<WebViewWin>();
		dialog.Init( title, url, openAction, closeAction );
	}
	public static void LoadHTML( string title, string htmlText, System.Action openAction = null, System.Action closeAction = null )
	{
		WebViewWin dialog = UIManager.InstantiateDialog( "Assets/Resources/MenuUI/LoginFlow/LoginNews/Prefab/panel_login_news.prefab", groupName ).GetComponent<WebViewWin>();
		dialog.InitWithHTML( title, htmlText, openAction, closeAction );
	}
	public void Init(string title, string url, System.Action openAction, System.Action closeAction)
	{
		// The close button cannot be clicked until WaitLoadURL has counted down WAIT_TIME, for
		// example 2 seconds of frame deltas.
		closebtn.GetComponent<BoxCollider>().enabled = false;
		closebtn.onClick = delegate( GameObject go ) {
			Heaven.ToolLog.SetLogAction(LogActionDef.COMMON_WEB_CLOSE);
			this.BackAction();
		};
		this.title.text = title;
		uiwebView.OpenRequest( url );
		this.closeAction = closeAction;
		if( openAction != null )
		{
			openAction();
		}
		m_waitTime = WAIT_TIME;
		StartCoroutine( WaitLoadURL() );
	}
	public void InitWithHTML( string title, string htmlText, System.Action openAction, System.Action closeAction )
	{
		// Unlike Init, the HTML path neither touches the collider nor starts the countdown.
		closebtn.onClick = delegate( GameObject go ) {
			Heaven.ToolLog.SetLogAction(LogActionDef.COMMON_WEB_CLOSE);
			this.SendMessageBack();
		};
		this.title.text = title;
		uiwebView.LoadHTML( htmlText );
		this.closeAction = closeAction;
		if( openAction != null )
		{
			openAction();
		}
	}

	private	IEnumerator		WaitLoadURL()
	{
		while( true )
		{
			m_waitTime -= Time.deltaTime;
			if( m_waitTime <= 0f )
			{
				break;
			}
			yield return null;
		}
		m_waitTime = 0f;
		closebtn.GetComponent<BoxCollider>().enabled = true;
	}

	private void SendMessageBack()
	{
		Heaven.ToolLog.SetLogAction(LogActionDef.COMMON_BACK_ESCAPE);
		BackAction();
	}
	
	private void BackAction()
	{
		SeManager.PlaySE( SECommonDef.WINDOW_CLOSE, false );
		UIManager.ClearGroup(groupName);
	}
}
