/*
 * Builds the guild screen's top and bottom menu bars from prefabs, attaches them under the given
 * parents, and keeps the latest instance of each in static fields. CreateMenuBar runs the top and
 * bottom builders in turn. The top builder wires the my-page, back and help actions, and tutorial
 * flags override its button settings. SetTitle, SetBottomButton and ShowHelpBtn act on the stored
 * instances, so they only work after a create call has run.
 */
using System;
using UnityEngine;
using Heaven;

/// <summary>
/// ギルドのメニューバーマネージャー.
/// </summary>
public class GuildMenuBarManager : MonoBehaviour
{
	/// <summary>
	/// トップバーのプレハブパス.
	/// </summary>
	private const string TopBarPath = "Assets/Design/MenuUI/MenuFlow/Guild/Prefabs/panel_guild_frame_top.prefab";
	
	/// <summary>
	/// ボトムバーのプレハブパス.
	/// </summary>
	private const string BottomPath = "Assets/Design/MenuUI/MenuFlow/Guild/Prefabs/panel_guild_frame_bottom.prefab";
	
	/// <summary>
	/// トップバーのビューインスタンス.
	/// </summary>
	public static GuildMenuBarTopView menuViewInstance = null;
	
	/// <summary>
	/// ボトムバーのビューインスタンス.
	/// </summary>
	public static GuildMenuBarBottomView menuBottomViewInstance = null;
	
	/// <summary>
	/// メニューバーを作成.
	/// </summary>
	/// <param name="_topParent">トップバー親.</param>
	/// <param name="_bottomParent">ボトムバー親.</param>
	/// <param name="_title">指定するタイトル文字列.</param>
	/// <param name="_backDlg">バック処理.</param>
	/// <param name="_myPageDlg">マイ処理.</param>
	/// <param name="_helpType">ヘルプ種別.</param>
	/// <returns>作成成功時はトップビュー. 失敗時はnull.</returns>
	public static GuildMenuBarTopView CreateMenuBar( Transform _topParent, Transform _bottomParent, string _title, Action _backDlg = null, Action _myPageDlg = null, int _helpType = 0 )
	{
		// The top bar is built first and only its view is returned; the bottom view is reachable
		// only through menuBottomViewInstance.
		GuildMenuBarTopView topView = CreateTopMenuBar( _topParent, _title, _backDlg, _myPageDlg, _helpType );
		CreateBottomMenuBar( _bottomParent );
		return topView;
	}
	
	/// <summary>
	/// メニューバーを作成.
	/// </summary>
	/// <param name="_parent">親.</param>
	/// <param name="_title">指定するタイトル文字列.</param>
	/// <param name="_backDlg">バック処理.</param>
	/// <param name="_myPageDlg">マイ処理.</param>
	/// <param name="_helpType">ヘルプ種別.</param>
	/// <returns>作成成功時はビュー. 失敗時はnull.</returns>
	public static GuildMenuBarTopView CreateTopMenuBar( Transform _parent, string _title, Action _backDlg = null, Action _myPageDlg = null, int _helpType = 0 )
	{
		if ( _parent == null )
			return( null );
		
		// The `as` cast yields null when the loaded asset is not a GameObject, which makes the
		// method return null.
		GameObject instant = Instantiate( ResourceLoader.Load( TopBarPath ) ) as GameObject;
		if ( instant == null )
			return( null );
		
		NGUITools.SetLayer( instant, _parent.gameObject.layer );

		// Setting transform.parent keeps the world pose, so the prefab's local position, rotation
		// and scale are saved first and restored after reparenting.
		Vector3 pos = instant.transform.localPosition;
		Vector3 angle = instant.transform.localEulerAngles;
		Vector3 scale = instant.transform.localScale;

		instant.transform.parent = _parent;

		instant.transform.localPosition = pos;
		instant.transform.localEulerAngles = angle;
		instant.transform.localScale = scale;
		
		GuildMenuBarTopView topView = instant.GetComponent<GuildMenuBarTopView>();
		
		// Must be stored before ShowHelpBtn below, which reads this static field rather than the
		// local.
		menuViewInstance = topView;
		
		topView.Title = _title;
		
		// マイページクリック時の処理.
		topView.myPageAction = delegate() {
			// Logs the tap, then runs the caller's handler if one was given; otherwise it returns
			// to the MyPage scene.
			ToolLog.SetLogAction(LogActionDef.COMMON_MYPAGE);// 1001.ギルドヘッダー:マイページボタンを押下
			//ボタンでマイページへ移動.
			if ( _myPageDlg != null )
			{
				_myPageDlg();
			}
			else
			{
				SceneManager.ReturnToScene(
					SceneManager.SceneList.MyPage, SceneManager.Type.Object,
					true, 0.3f, true, true, false, true );
			}
		};
		
		// バック押下が設定されてる場合は押下可能にしてバック処理を追加.
		topView.HideBackBtn = ( _backDlg != null ) ? true : false;

		// The tap is always logged, but nothing else happens when no back delegate was passed.
		topView.backAction = delegate() {
			ToolLog.SetLogAction(LogActionDef.COMMON_BACK);// 1002.ギルドヘッダー:戻るボタンを押下
			//バックボタンで前の画面へ.
			if ( _backDlg != null )
			{
				_backDlg();
			}
		};
		
		// ヘルプ表示設定.
		ShowHelpBtn( _helpType );
		
		// チュートリアル中なら戻るは封印.
		if ( Tutorial.TutorialManager.IsTutorial )
		{
			// This runs after the earlier assignment, so during a tutorial it overrides the value
			// set from _backDlg.
			topView.HideBackBtn = false;
		}
		
		// 非表示設定されている場合はマイページを表出させない.
		if(Tutorial.TutorialManager.IsHideMyPage){
			// Only writes false; when the flag is off, the view's own value is left as it is.
			topView.HideMyPageBtn = false;
		}
		
		// Same object as topView, since it was assigned just above.
		return( menuViewInstance );
	}
	
	/// <summary>
	/// メニューバーを作成.
	/// </summary>
	/// <param name="parent">親.</param>
	public static void CreateBottomMenuBar( Transform parent )
	{
		if ( parent == null )
			return;
		
		// If instantiation fails, menuBottomViewInstance keeps whatever an earlier call stored.
		GameObject instant = Instantiate( ResourceLoader.Load( BottomPath ) ) as GameObject;
		if ( instant != null )
		{
			// ボトムバーはここのみ反応できるように.
			menuBottomViewInstance = instant.GetComponent<GuildMenuBarBottomView>();
			NGUITools.SetLayer( instant, parent.gameObject.layer );

			Vector3 pos = instant.transform.localPosition;
			Vector3 angle = instant.transform.localEulerAngles;
			Vector3 scale = instant.transform.localScale;

			instant.transform.parent = parent;

			instant.transform.localPosition = pos;
			instant.transform.localEulerAngles = angle;
			instant.transform.localScale = scale;
		}
	}

	/// <summary>
	/// タイトルを指定.
	/// </summary>
	/// <param name="title">タイトル.</param>
	public static bool SetTitle(
		string title )
	{
		// Returns false until CreateTopMenuBar has stored a view.
		if ( menuViewInstance != null )
		{
			menuViewInstance.Title = title;
			
			return( true );
		}
		
		return( false );
	}
	
	/// <summary>
	/// ボタンセット.
	/// </summary>
	/// <param name="_gameGuildResponse">レスポンス.</param>
	public static bool SetBottomButton(
		GameGuildResponse _gameGuildResponse )
	{
		if ( menuBottomViewInstance != null )
		{
			// The response is forwarded as is; the call returns false when no bottom bar exists
			// yet.
			menuBottomViewInstance.SetExistButton( _gameGuildResponse );
			
			return( true );
		}
		
		return( false );
	}
	
	/// <summary>
	/// ヘルプ表示.
	/// </summary>
	/// <returns><c>true</c>, if help btn was shown, <c>false</c> otherwise.</returns>
	/// <param name="helpType">ヘルプ種別.</param>
	public static bool ShowHelpBtn( int helpType )
	{
		// Type 0 gives false with no lookup. Any other type gives true unless the help data is
		// missing or has an empty message. When no top view exists, any nonzero type returns true
		// without a lookup.
		bool isHideHelpBtn = ( helpType == 0 ) ? false : true;
		
		if ( menuViewInstance != null )
		{
			string keyHelpText = string.Empty;
			
			if ( isHideHelpBtn )
			{
				// ヘルプ基本情報を取得.
				SSvHelpBaseData helpBaseData = DataContext.GetHelpBaseData( helpType, true );
				
				if ( helpBaseData == null )
				{
					isHideHelpBtn         = false;
				}
				else
				{
					keyHelpText = helpBaseData.message;
					
					isHideHelpBtn = string.IsNullOrEmpty( keyHelpText ) ? false : true;
				}
			}
			
			menuViewInstance.HideHelpBtn = isHideHelpBtn;
			// The closure captures keyHelpText, so a tap with empty text only logs.
			menuViewInstance.helpAction = delegate() {
				ToolLog.SetLogAction(LogActionDef.COMMON_HELP);// 1004.ギルドヘッダー:ヘルプボタンを押下
				if(!string.IsNullOrEmpty( keyHelpText ))
				{
					HelpWindow.OpenHelpWindow_HelpKey( keyHelpText, null );
					SeManager.PlaySE( SECommonDef.BUTTON_OK );
				}
			};
		}
		
		return( isHideHelpBtn );
	}
}
