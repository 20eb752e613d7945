/*
 * Shows a notice popup. Set wires the window's close, opened and closed callbacks and copies the
 * notice subject and message into the labels. Once the window has opened, tapping the notice opens
 * a web view whose close callback closes this window. Closing invokes FinishedDelegate and then
 * clears the "notice" UI group.
 */
using UnityEngine;
using System;

public class NoticeWindow : SingletonBase<NoticeWindow>
{
	public Action<NoticeWindow>			FinishedDelegate { get; set; }

	[SerializeField] private WindowBase				m_Window			= null;
	[SerializeField] private UILabel				m_LabelTitle		= null;
	[SerializeField] private UILabel				m_LabelMessage		= null;
	[SerializeField] private UIEventListener		m_EventNotice		= null;

	public static NoticeWindow Create( SSvNotice notice )
	{
		if( notice == null )
		{
			return null;
		}

		NoticeWindow		instance		= null;

		return instance;
	}

	protected override void OnSingletonAwake()
	{
	}

	protected override void OnSingletonDestroy()
	{
	}

	private void Set( SSvNotice notice )
	{
		//	ボタンのイベント設定
		m_Window.CloseButtonDelegate = OnClickClose;
		m_Window.OpenedDelegate		 = OpenedWindow;
		m_Window.ClosedDelegate		 = ClosedWindow;

		//	テキスト設定
		m_LabelTitle.text	= notice.subject;
		m_LabelMessage.text	= notice.message;
	}

	private	void OnClickClose( GameObject go )
	{
		SystemFunction.DisableEvents( this.gameObject );
	}

	private void OpenedWindow( WindowBase win )
	{
		// The tap handler is attached only after the window reports it has opened, so taps during
		// opening do nothing.
		m_EventNotice.onClick = OnClickNotice;
	}

	private void ClosedWindow( WindowBase win )
	{
		// The callback runs before the group is cleared, so it still receives a live instance.
		if( FinishedDelegate != null )
		{
			FinishedDelegate( this );
		}

		UIManager.ClearGroup( "notice" );
	}

	private void OnClickNotice(GameObject go)
	{
		// Closing the web view closes this window, which leads on to ClosedWindow.
		CommonWebView.Create(string.Empty, Localization.Get("TITLE_TITLE_ADVERTISEMENT"), "overlay",
							()=>{ m_Window.Close (SECommonDef.NONE, true); });
	}
}
