using System;
using UnityEngine;

public class NotificationsView : ObjectGroupTransformerBaseView
{
	const string LicenseTextAssetPath = "Assets/Resources/Texts/option_license_android.txt";
	private const string m_groupName = "notifications";
	private const string m_prefabWebviewFile = "Assets/Resources/MenuUI/LoginFlow/LoginNews/Prefab/panel_login_news.prefab";
	private const string m_prefabWebviewName = "panel_login_news";

	public System.Action closeAction = null;
	[SerializeField]
	private Transform topMenuParent = null;
	[SerializeField]
	private Transform bottomMenuParent = null;
	[SerializeField]
	private UIEventListener InfoBtn = null;
	[SerializeField]
	private UIEventListener PolicyBtn = null;
	[SerializeField]
	private UIEventListener HomepageBtn = null;
	[SerializeField]
	private UIEventListener CopyrightBtn = null;
	[SerializeField]
	private UIEventListener CreditBtn = null;
	
	// Use this for initialization
	void Start()
	{
		// closeAction is read only here, so it must already be set; NotificationsMain assigns it
		// right after instantiating the panel.
		MenuBarManager.CreateMenuBar( topMenuParent, bottomMenuParent, Localization.Get( "NOTIFICATIONS_TITLE" ), Localization.Get( "TOP_BAR_SUB_MESSAGE_NOTIFICATIONS" ), closeAction, null, 40 );

		InfoBtn.onClick = ( GameObject go ) =>
		{
			// アクションログ.
			Heaven.ToolLog.SetLogAction( LogActionDef.INFORMATION_INFO );
			// The panel moves out before the viewer opens and comes back only through the viewer's
			// close callback.
			MoveWindowOut( false, null );
			// Info, policy, homepage and credit differ only in title key and the NetworkContext
			// URL.
			OpenWebView( Localization.Get( "OPTION_NOTIFICATION_MENU_BTN_TXT_INFO_NEWS" ), NetworkContext.noticeWebURL );
		};

		PolicyBtn.onClick = ( GameObject go ) =>
		{
			// アクションログ.
			Heaven.ToolLog.SetLogAction( LogActionDef.INFORMATION_POLICY );
			MoveWindowOut( false, null );
			OpenWebView( Localization.Get( "OPTION_NOTIFICATION_MENU_BTN_TXT_POLICY" ), NetworkContext.policyWebURL );
		};

		HomepageBtn.onClick = ( GameObject go ) =>
		{
			// アクションログ.
			Heaven.ToolLog.SetLogAction( LogActionDef.INFORMATION_OFFICIALSITE );
			MoveWindowOut( false, null );
			OpenWebView( Localization.Get( "OPTION_NOTIFICATION_MENU_BTN_TXT_OFFICIAL_WEBPAGE" ), NetworkContext.officialPageURL );
		};

		CopyrightBtn.onClick = ( GameObject go ) =>
		{
			// アクションログ.
			Heaven.ToolLog.SetLogAction( LogActionDef.INFORMATION_COPYRIGHT );
			MoveWindowOut( false, null );

			// ロードテキスト.
			TextAsset data = ResourceLoader.Load( LicenseTextAssetPath ) as TextAsset;

			// ロードOK.
			if ( data != null )
			{
				// 著作権情報
				WebViewWin.LoadHTML( Localization.Get( "OPTION_NOTIFICATION_MENU_BTN_TXT_RIGHTS" ), data.text, null, () =>
				                    {
					// ウィンドウ再表示.
					MoveWindowIn( false, null );
				} );
			}
		};

		CreditBtn.onClick = ( GameObject go ) =>
		{
			// アクションログ.
			Heaven.ToolLog.SetLogAction( LogActionDef.INFORMATION_CREDIT );
			MoveWindowOut( false, null );
			OpenWebView( Localization.Get( "OPTION_NOTIFICATION_MENU_BTN_TXT_CREDIT" ), NetworkContext.creditURL );
		};
	}

	/// <summary>
	/// ボタンに対してタッチ操作を禁止するかどうか.
	/// </summary>
	/// <param name="state">If set to <c>true</c> touch.</param>
	public void SetBtnTouchableState( bool state )
	{
		// Both parts are needed: disabling the collider stops taps and the Disabled state gives
		// the disabled look; true restores Normal.
		InfoBtn.GetComponent < BoxCollider >().enabled = state;
		InfoBtn.GetComponent < UIButton >().state = state == true ? UIButtonColor.State.Normal : UIButtonColor.State.Disabled;

		PolicyBtn.GetComponent < BoxCollider >().enabled = state;
		PolicyBtn.GetComponent < UIButton >().state = state == true ? UIButtonColor.State.Normal : UIButtonColor.State.Disabled;

		HomepageBtn.GetComponent < BoxCollider >().enabled = state;
		HomepageBtn.GetComponent < UIButton >().state = state == true ? UIButtonColor.State.Normal : UIButtonColor.State.Disabled;

		CopyrightBtn.GetComponent < BoxCollider >().enabled = state;
		CopyrightBtn.GetComponent < UIButton >().state = state == true ? UIButtonColor.State.Normal : UIButtonColor.State.Disabled;

		CreditBtn.GetComponent < BoxCollider >().enabled = state;
		CreditBtn.GetComponent < UIButton >().state = state == true ? UIButtonColor.State.Normal : UIButtonColor.State.Disabled;
	}

	/// <summary>
	/// Webビュー立ち上げ.
	/// </summary>
	/// <param name="title">Title.</param>
	/// <param name="web_url">Web_url.</param>
	private void OpenWebView( string title, string web_url )
	{
		// Shared by the four URL buttons; the panel returns with MoveWindowIn(true, null) once the
		// viewer closes.
		WebViewWin.Open( title, web_url, null, () =>
		                {
			// ウィンドウ再表示.
			MoveWindowIn( true, null );
		} );
	}
}
