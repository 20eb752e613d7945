/*
 * Shows one guild window in either of two modes: pending join requests with accept and refuse
 * buttons, or current members with a detail button. The Open overload chosen picks the matching
 * Init. Rows are cloned from a container prefab under listRoot and tracked in
 * guildMemberContainerList; after a change they are destroyed and rebuilt. Accept, refuse and
 * detail actions talk to the server, then report results to the caller's callback with a numeric
 * code. selectedGuildMemberListContainer and the busy flags are shared between a button callback,
 * its coroutine and the result handler.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// ギルド情報のウィンドウビュー.
/// </summary>
public class GuildRequestListWin : MonoBehaviour
{
	/// <summary>
	/// 開いている.
	/// </summary>
	/// <value><c>true</c> if this instance is opening; otherwise, <c>false</c>.</value>
	public bool Is_Opening { get; set; }
	
	/// <summary>
	/// グループ.
	/// </summary>
	private const string Group = "GuildRequestListWin";
	
	/// <summary>
	/// ウィンドウプレハブパス.
	/// </summary>
	private const string WinPrefabPath = "Assets/Design/MenuUI/MenuFlow/Guild/Prefabs/panel_guild_intro_search_member.prefab";
	
	/// <summary>
	/// スクロールリストの最大.
	/// </summary>
	private const int MaxContainerNum = 50;
	
	/// <summary>
	/// スクロール開始.
	/// </summary>
	private const int ScrollStartContainerNum = 4;
	
	/// <summary>
	/// タイプチェンジボタン.
	/// </summary>
	public UIEventListener changeTypeBtn;
	
	/// <summary>
	/// 閉じるボタン.
	/// </summary>
	public UIEventListener closeBtn;
	
	/// <summary>
	/// ウィンドウ.
	/// </summary>
    [SerializeField]
	private WindowBase winBase;
	
	/// <summary>
	/// ラベルタイトル.
	/// </summary>
    [SerializeField]
	private UILabel labelTitle;
	
	/// <summary>
	/// ラベルメンバータイトル.
	/// </summary>
    [SerializeField]
	private UILabel labelMemberTitle;

	/// <summary>
	/// ラベルメンバー数.
	/// </summary>
    [SerializeField]
	private UILabel labelMemberNum;
	
	/// <summary>
	/// ラベル情報タイプデフォルト.
	/// </summary>
    [SerializeField]
	private UILabel labelInfoTypeDefault;
	
	/// <summary>
	/// テクスチャ情報タイプデフォルト.
	/// </summary>
    [SerializeField]
	private UITexture texInfoTypeDefault;
	
	/// <summary>
	/// ラベル情報タイプサブ１.
	/// </summary>
    [SerializeField]
	private UILabel labelInfoTypeSub1;
	
	/// <summary>
	/// テクスチャ情報タイプサブ１.
	/// </summary>
    [SerializeField]
	private UITexture texInfoTypeSub1;

	/// <summary>
	/// ラベル依頼リスト情報.
	/// </summary>
    [SerializeField]
	private UILabel labelRequestListInfo;
	
	/// <summary>
	/// ギルドメンバー
	/// </summary>
    [SerializeField]
	private GameObject guildMemberListContainerPrefab;
	
	/// <summary>
	/// ギルドメンバーリスト
	/// </summary>
    [SerializeField]
	private List<GuildMemberListContainer> guildMemberContainerList = new List<GuildMemberListContainer>();
	
	/// <summary>
	/// スクロールリスト.
	/// </summary>
	[SerializeField]
	private UIPanel scrollList;
	
	/// <summary>
	/// スクロールリスト座標.
	/// </summary>
	[SerializeField]
	private Transform scrollListPos;
	
	/// <summary>
	/// スクロール範囲.
	/// </summary>
    [SerializeField]
	private Transform scrollRange;

	/// <summary>
	/// リストのルート.
	/// </summary>
    [SerializeField]
	private Transform listRoot;
	
	/// <summary>
	/// グリッド.
	/// </summary>
    [SerializeField]
	private UIGrid grid;
	
	/// <summary>
	/// スクロールビュー.
	/// </summary>
    [SerializeField]
	private UIScrollView scrollView;
	
	/// <summary>
	/// スクロールバー.
	/// </summary>
    [SerializeField]
	private UIScrollBar scrollBar;

	/// <summary>
	/// メンバー情報のルート.
	/// </summary>
    [SerializeField]
	private Transform memberInfoRoot;
	
	/// <summary>
	/// 情報種別.
	/// </summary>
	private GuildMemberListContainer.InfoType infoType;
	
	/// <summary>
	/// 先頭のビュー.
	/// </summary>
	private GuildMemberListContainer topConView;

	/// <summary>
	/// 友達情報リクエスト実施完了.
	/// </summary>
	private bool is_request_friend_info = false;
	
	/// <summary>
	/// 許可中.
	/// </summary>
	private bool is_admissioning = false;
	
	/// <summary>
	/// 拒否中.
	/// </summary>
	private bool is_rejecting = false;

	/// <summary>
	/// 権限.
	/// </summary>
	private int authority = 0;
	
	/// <summary>
	/// 最大ギルドメンバー数.
	/// </summary>
	private int maxMember = 0;

	/// <summary>
	/// 変更されたメンバーリストアクション.
	/// </summary>
	private Action<WindowBase, int, SSvGuildMemberProfileList[]> changeMemberListAction;
	
	/// <summary>
	/// 変更された依頼リストアクション.
	/// </summary>
	private Action<WindowBase, int, SSvGuildJoinRequstList[], SSvGuildMemberProfileList[]> changeJoinRequstListAction;
	
	/// <summary>
	/// 選択されたギルドメンバーリストコンテナ.
	/// </summary>
	private GuildMemberListContainer selectedGuildMemberListContainer;

	/// <summary>
	/// 通信用.
	/// </summary>
	private ConnectBase connecter = new ConnectBase();

	/// <summary>
	/// Awake this instance.
	/// </summary>
	private void Awake()
	{
		// Sets the two fixed column-toggle labels; Init fills in the mode-specific texts.
		labelInfoTypeDefault.text	= Localization.Get( "GUILD_REQUEST_LIST_WIN_INFO_TYPE_DEFAULT_TITLE" );
		labelInfoTypeSub1.text		= Localization.Get( "GUILD_REQUEST_LIST_WIN_INFO_TYPE_SUB1_TITLE" );
	}
	
	/// <summary>
	/// ウィンドウオープン.
	/// </summary>
	/// <param name="_authority">権限.</param>
	/// <param name="_joinRequestList">参加依頼リスト.</param>
	/// <param name="_changeJoinRequstListAction">変更された参加依頼リストアクション.</param>
	public static void Open( int _authority, SSvGuildJoinRequstList[] _joinRequestList, Action<WindowBase, int, SSvGuildJoinRequstList[], SSvGuildMemberProfileList[]> _changeJoinRequstListAction )
	{
		// Request-list mode. Using the Group name lets Close and the closed delegate remove this
		// panel.
		GuildRequestListWin guildRequestListWin = UIManager.InstantiatePanel( WinPrefabPath, Group ).GetComponent<GuildRequestListWin>();
		guildRequestListWin.Init( _authority, _joinRequestList, _changeJoinRequstListAction );
		
		// Closing through winBase, for example via the close button, clears the whole group and so
		// destroys this panel.
		guildRequestListWin.winBase.ClosedDelegate = delegate( WindowBase winBase ) { UIManager.ClearGroup( Group ); };
		
		guildRequestListWin.winBase.Open( SECommonDef.NONE, true );
		// Set after Open; the UpdateVerValue coroutine started in Init waits on this flag, so the
		// scroll reset runs only from here on.
		guildRequestListWin.Is_Opening = true;
	}
	
	/// <summary>
	/// ウィンドウオープン.
	/// </summary>
	/// <param name="_authority">権限.</param>
	/// <param name="_maxMember">最大ギルドメンバー数.</param>
	/// <param name="_memberList">メンバーリスト.</param>
	/// <param name="_changeMemberListAction">変更されたメンバーリストアクション.</param>
	public static void Open( int _authority, int _maxMember, SSvGuildMemberProfileList[] _memberList, Action<WindowBase, int, SSvGuildMemberProfileList[]> _changeMemberListAction )
	{
		// Member-list mode, with the same panel prefab and group as the request overload.
		GuildRequestListWin guildRequestListWin = UIManager.InstantiatePanel( WinPrefabPath, Group ).GetComponent<GuildRequestListWin>();
		guildRequestListWin.Init( _authority, _maxMember, _memberList, _changeMemberListAction );
		
		guildRequestListWin.winBase.ClosedDelegate = delegate( WindowBase winBase ) { UIManager.ClearGroup( Group ); };
		
		guildRequestListWin.winBase.Open( SECommonDef.NONE, true );
		guildRequestListWin.Is_Opening = true;
	}
	
	/// <summary>
	/// ウィンドウをクローズ.
	/// </summary>
	public static void Close()
	{
		// Clears the group directly, without going through winBase's close sequence.
		UIManager.ClearGroup( Group );
	}
	
	/// <summary>
	/// 初期化.
	/// </summary>
	/// <param name="_authority">権限.</param>
	/// <param name="_joinRequestList">参加依頼リスト.</param>
	/// <param name="_changeJoinRequstListAction">変更された参加依頼リストアクション.</param>
	private void Init( int _authority, SSvGuildJoinRequstList[] _joinRequestList, Action<WindowBase, int, SSvGuildJoinRequstList[], SSvGuildMemberProfileList[]> _changeJoinRequstListAction )
	{
		authority = _authority;
		
		changeJoinRequstListAction = _changeJoinRequstListAction;
		
		// The array is read without a null check, so callers must pass one; an empty array builds
		// no rows.
		int joinNum = _joinRequestList.Length;
		
		labelTitle.text					= string.Format( Localization.Get( "GUILD_REQUEST_LIST_WIN_REQUEST_TITLE" ), joinNum );
		// The fixed value 72 is passed as the first format argument of the caution text.
		labelRequestListInfo.text		= string.Format( Localization.Get( "GUILD_REQUEST_LIST_CAUTION_INFO" ), 72 );
		
		// Request mode hides the member header, which only the member-list Init fills in.
		memberInfoRoot.gameObject.SetActive( false );
		
		// One row per request; an empty list builds no rows.
		for ( int i = 0; i < joinNum; ++i )
		{
			// Rows are named by zero-padded index, e.g. i = 7 gives "007" and i = 12 gives "012".
			var guildMemberContainer = SystemFunction.Instantiate( guildMemberListContainerPrefab, listRoot, string.Format( "{0:D3}", i ) ).GetComponent<GuildMemberListContainer>();

			// The first row becomes topConView.
			if ( i == 0 )
			{
				topConView = guildMemberContainer;
			}
			
			// infoType still holds its default here; ChangeType after the loop reapplies the
			// display type to every row.
			guildMemberContainer.Setup( i, infoType, _joinRequestList[i], OnDetailBtn, OnAdmissionBtn, OnRefusalBtn );
			
			// With fewer than ScrollStartContainerNum (4) rows, dragging a row does not scroll: 3
			// requests disable it, 4 keep it.
			if ( joinNum < ScrollStartContainerNum )
			{
				var uiDragScrollView = guildMemberContainer.gameObject.GetComponent<UIDragScrollView>();
				
				uiDragScrollView.enabled = false;
			}
			
			guildMemberContainerList.Add( guildMemberContainer );
		}

		// The scroll range is hidden under the same row-count rule.
		if ( joinNum < ScrollStartContainerNum )
		{
			scrollRange.gameObject.SetActive( false );
		}
		
		// Lays out the new rows first, so the scrollbars are updated to the new content size.
		grid.Reposition();
		
		scrollView.UpdateScrollbars();
		
		// Sets the header textures and pushes the Default type to every row built above.
		ChangeType( GuildMemberListContainer.InfoType.Default );

		// Toggles between Default and Sub1. It is ignored while the window is closing, and any
		// other type is left as it is.
		changeTypeBtn.onClick = delegate( GameObject self )
		{
			if ( winBase.IsClosing )
				return;
			
			switch ( infoType )
			{
				case GuildMemberListContainer.InfoType.Default:
					ChangeType( GuildMemberListContainer.InfoType.Sub1 );
					
					break;
					
				case GuildMemberListContainer.InfoType.Sub1:
					ChangeType( GuildMemberListContainer.InfoType.Default );
					
					break;
					
				default:
					break;
			}
		};
		
		closeBtn.onClick = delegate( GameObject self )
		{
			// Plays the close sound, then closes through winBase so that the ClosedDelegate clears
			// the group.
			SeManager.PlaySE( SECommonDef.WINDOW_CLOSE );
			
			winBase.Close( SECommonDef.NONE, true );
		};
		
		// 閉じるボタンのデリゲーションをクリアしておく.
		winBase.CloseButtonDelegate = delegate( GameObject wb ) {};
		
		// Every caller passes 0, so the list is reset to the top once the window is open.
		StartCoroutine( UpdateVerValue( 0 ) );
	}
	
	/// <summary>
	/// バー位置更新.
	/// </summary>
	/// <returns>The ver value.</returns>
	/// <param name="_verValue">Ver value.</param>
	private IEnumerator UpdateVerValue( float _verValue )
	{
		// Waits until Open has marked the window as opening, then one fixed update more, before
		// moving the scroll view.
		while ( Is_Opening == false )
			yield return null;
		
		yield return new WaitForFixedUpdate();
		
		// The vector passed to MoveRelative is scrollListPos's local position with only y
		// replaced.
		var pos = scrollListPos.localPosition;
		
		pos.y = _verValue;
		
		scrollView.MoveRelative( pos );
		
		scrollView.UpdateScrollbars();
	}

	/// <summary>
	/// 初期化.
	/// </summary>
	/// <param name="_authority">権限.</param>
	/// <param name="_maxMember">最大ギルドメンバー数.</param>
	/// <param name="_memberList">メンバーリスト.</param>
	/// <param name="_changeMemberListAction">変更されたメンバーリストアクション.</param>
	private void Init( int _authority, int _maxMember, SSvGuildMemberProfileList[] _memberList, Action<WindowBase, int, SSvGuildMemberProfileList[]> _changeMemberListAction )
	{
		authority = _authority;
		
		maxMember = _maxMember;
		
		changeMemberListAction = _changeMemberListAction;
		
		// メンバー数.
		int memberNum = _memberList.Length;
		
		// Member mode shows a member header instead of the caution label. The count label is
		// formatted with the member count and the maximum.
		labelTitle.text					= Localization.Get( "GUILD_REQUEST_LIST_WIN_MEMBER_TITLE" );
		labelRequestListInfo.enabled	= false;
		labelMemberTitle.text			= Localization.Get( "GUILD_REQUEST_LIST_MEMBER_TITLE" );
		labelMemberNum.text				= string.Format( Localization.Get( "GUILD_REQUEST_LIST_MEMBER_COUNT" ), memberNum, _maxMember );
		
		for ( int i = 0; i < ( memberNum > 0 ? memberNum : MaxContainerNum ); ++i )
		{
			var guildMemberContainer = SystemFunction.Instantiate( guildMemberListContainerPrefab, listRoot, string.Format( "{0:D3}", i ) ).GetComponent<GuildMemberListContainer>();

			if ( i == 0 )
			{
				topConView = guildMemberContainer;
			}
			
			// Member rows get only the detail callback; accept and refuse are left out.
			guildMemberContainer.Setup( i, infoType, _memberList[i], OnDetailBtn );

			if ( memberNum < ScrollStartContainerNum )
			{
				var uiDragScrollView = guildMemberContainer.gameObject.GetComponent<UIDragScrollView>();
				
				uiDragScrollView.enabled = false;
			}
			
			guildMemberContainerList.Add( guildMemberContainer );
		}

		if ( memberNum < ScrollStartContainerNum )
		{
			scrollRange.gameObject.SetActive( false );
		}
		
		grid.Reposition();
		
		scrollView.UpdateScrollbars();
		
		ChangeType( GuildMemberListContainer.InfoType.Default );

		changeTypeBtn.onClick = delegate( GameObject self )
		{
			if ( winBase.IsClosing )
				return;
			
			switch ( infoType )
			{
				case GuildMemberListContainer.InfoType.Default:
					ChangeType( GuildMemberListContainer.InfoType.Sub1 );
					
					break;
					
				case GuildMemberListContainer.InfoType.Sub1:
					ChangeType( GuildMemberListContainer.InfoType.Default );
					
					break;
					
				default:
					break;
			}
		};
		
		closeBtn.onClick = delegate( GameObject self )
		{
			SeManager.PlaySE( SECommonDef.WINDOW_CLOSE );
			
			winBase.Close( SECommonDef.NONE, true );
		};
		
		// 閉じるボタンのデリゲーションをクリアしておく.
		winBase.CloseButtonDelegate = delegate( GameObject wb ) {};
		
		StartCoroutine( UpdateVerValue( 0 ) );
	}
	
	/// <summary>
	/// タイプ切り替え.
	/// </summary>
	/// <param name="_type">Type.</param>
	private void ChangeType( GuildMemberListContainer.InfoType _type )
	{
		// The texture for the type not currently shown is enabled: Default turns on
		// texInfoTypeSub1 and off texInfoTypeDefault.
		infoType = _type;

		texInfoTypeDefault.enabled = ( infoType == GuildMemberListContainer.InfoType.Sub1 ) ? true : false;
		texInfoTypeSub1.enabled    = ( infoType == GuildMemberListContainer.InfoType.Default ) ? true : false;
		
		foreach ( var _conView in guildMemberContainerList )
		{
			_conView.ChangeDispType( _type );
		}
	}
	
	/// <summary>
	/// 詳細ボタンタップコールバック.
	/// </summary>
	/// <param name="_conView">コンテナビュー.</param>
	private void OnDetailBtn( GuildMemberListContainer _conView )
	{
		// Only member rows react here; a detail tap on a join-request row does nothing.
		if ( winBase.IsClosing )
			return;
		
		if ( _conView.DispListType == GuildMemberListContainer.ListType.MemberList )
		{
			// Blocks repeat taps while a friend-info request is in flight or a detail window is
			// already open.
			if ( is_request_friend_info )
				return;
			
			if ( GuildUserDetailWin.IsOpen )
				return;
			
			is_request_friend_info = true;
			
			// Fetches the tapped user's friend info, then opens the detail window. Its result
			// callback rebuilds this list through ChangeMemberList and closes the detail window.
			connecter.Request(
				GameFriendInfoRequest.Create( _conView.GuildMemberProfileList.user_id ),
				( success, response ) =>
				{
					GameFriendInfoResponse gameFriendInfoResponse = response as GameFriendInfoResponse;
					
					if ( success )
					{
						if ( gameFriendInfoResponse != null )
						{
							GuildUserDetailWin.Open( authority, _conView.GuildMemberProfileList, gameFriendInfoResponse,
								( _winBase, _authority, _user_id, _memberList ) =>
								{
									ChangeMemberList( _authority, _user_id, _memberList );
									
									_winBase.Close( SECommonDef.NONE, true );
								}
							);
						}
					}

					// Cleared on success and on failure alike, so another detail tap is accepted
					// afterwards.
					is_request_friend_info = false;
				}
			);
		}
	}
	
	/// <summary>
	/// メンバーリストを変更.
	/// </summary>
	/// <param name="_authority">権限.</param>
	/// <param name="_user_id">ユーザーID.</param>
	/// <param name="_memberList">メンバーリスト.</param>
	private void ChangeMemberList( int _authority, int _user_id, SSvGuildMemberProfileList[] _memberList )
	{
		// Codes sent to the caller: -1 with a null list when the own user reports authority -1; 2
		// when the own authority changed, or when this user has authority 1 and another user is
		// given 1. Otherwise code 1 is sent and the list is rebuilt here.
		if ( PlayerContext.userID == _user_id )
		{
			// ギルドユーザー詳細から退会選択時は閉じる.
			if ( _authority == -1 )
			{
				changeMemberListAction( winBase, -1, null );
				
				return;
			}
		
			if ( authority != _authority )
			{
				// Stored before notifying, so the new authority is in place by the time the
				// callback runs.
				authority = _authority;
				
				// ギルドユーザー詳細から権限を変更時は閉じる.
				changeMemberListAction( winBase, 2, _memberList );
				
				return;
			}
		}
		else
		{
			if ( ( authority == 1 )
			  && ( _authority == 1 ) )
			{
				// ギルドユーザー詳細からマスター者に権限を譲渡時は閉じる.
				changeMemberListAction( winBase, 2, _memberList );
				
				return;
			}
		}
		
		// 変更通知.
		if ( changeMemberListAction != null )
		{
			changeMemberListAction( winBase, 1, _memberList );
		}
		
		// DestroyImmediate removes the old rows right away, so grid.Reposition below lays out only
		// the new ones. A deferred Destroy would leave them until the end of the frame.
		int containerCount = guildMemberContainerList.Count;
		for ( int i = containerCount -1; i >= 0; --i )
		{
			var conView = guildMemberContainerList[i];
			DestroyImmediate( conView.gameObject );
		}
		
		guildMemberContainerList.Clear();
		
		// ギルドメンバーリスト更新
		int memberNum = _memberList.Length;

		for ( int i = 0; i < ( memberNum > 0 ? memberNum : MaxContainerNum ); ++i )
		{
			var guildMemberContainer = SystemFunction.Instantiate( guildMemberListContainerPrefab, listRoot, string.Format( "{0:D3}", i ) ).GetComponent<GuildMemberListContainer>();
			
			SSvGuildMemberProfileList guildMemberProfileList = _memberList[i];
			
			// topConView becomes the row of the affected user; if that user is absent, it keeps
			// its previous value.
			if ( guildMemberProfileList.user_id == _user_id )
			{
				topConView = guildMemberContainer;
			}
			
			guildMemberContainer.Setup( i, infoType, _memberList[i], OnDetailBtn );
			
			guildMemberContainerList.Add( guildMemberContainer );
		}
		
		grid.Reposition();
		
		scrollView.UpdateScrollbars();
		
		StartCoroutine( UpdateVerValue( 0 ) );
	}
	
	/// <summary>
	/// ギルド依頼リストを変更.
	/// </summary>
	/// <param name="_user_id">ユーザーID.</param>
	/// <param name="_joinRequestList">参加依頼リスト.</param>
	/// <param name="_memberList">参加者リスト.</param>
	private void ChangeJoinRequstList( int _user_id, SSvGuildJoinRequstList[] _joinRequestList, SSvGuildMemberProfileList[] _memberList )
	{
		// Code 1 when requests remain, followed by a rebuild; code 0 when the list is null or
		// empty, ending without a rebuild. Without a callback, the rebuild always runs.
		if ( changeJoinRequstListAction != null )
		{
			// Any request left keeps the window open with code 1; none sends code
			// 0 and stops without a rebuild.
			if ( ( _joinRequestList != null ) && ( _joinRequestList.Length > 0 ) )
			{
				// ギルドリクエストリスト詳細から許可・拒否後、リストがある場合.
				changeJoinRequstListAction( winBase, 1, _joinRequestList, _memberList );
			}
			else
			{
				// ギルドリクエストリスト詳細から許可・拒否後、リストがない場合.
				changeJoinRequstListAction( winBase, 0, _joinRequestList, _memberList );
				
				return;
			}
		}
		
		// Same immediate teardown as in ChangeMemberList, so the rebuilt rows are laid out alone.
		int containerCount = guildMemberContainerList.Count;
		for ( int i = containerCount -1; i >= 0; --i )
		{
			var conView = guildMemberContainerList[i];
			DestroyImmediate( conView.gameObject );
		}
		
		guildMemberContainerList.Clear();
		
		// ギルドリクエストリスト更新.
		int joinNum = _joinRequestList.Length;

		for ( int i = 0; i < joinNum; ++i )
		{
			var guildMemberContainer = SystemFunction.Instantiate( guildMemberListContainerPrefab, listRoot, string.Format( "{0:D3}", i ) ).GetComponent<GuildMemberListContainer>();
			
			SSvGuildJoinRequstList guildJoinRequest = _joinRequestList[i];
			
			// The row of the user just accepted or refused becomes topConView if that user is
			// still listed.
			if ( guildJoinRequest.user_id == _user_id )
			{
				topConView = guildMemberContainer;
			}
			
			// Rebuilt request rows get the same three callbacks as in Init.
			guildMemberContainer.Setup( i, infoType, _joinRequestList[i], OnDetailBtn, OnAdmissionBtn, OnRefusalBtn );
			
			guildMemberContainerList.Add( guildMemberContainer );
		}
		
		grid.Reposition();
		
		scrollView.UpdateScrollbars();
		
		StartCoroutine( UpdateVerValue( 0 ) );
	}
	
	/// <summary>
	/// 許可ボタンタップコールバック.
	/// </summary>
	/// <param name="_conView">コンテナビュー.</param>
	private void OnAdmissionBtn( GuildMemberListContainer _conView )
	{
		if ( winBase.IsClosing )
			return;
		
		// The indicator is hidden either in ResultGuildAdmission or below if the request could not
		// be sent.
		SystemFunction.ShowIndicator( true );
		
		selectedGuildMemberListContainer = _conView;
		
		is_admissioning = true;

		StartCoroutine( AdmissionStart() );
	}
	
	/// <summary>
	/// 許可開始.
	/// </summary>
	/// <returns>The start.</returns>
	private IEnumerator AdmissionStart()
	{
		// Reads the row stored by OnAdmissionBtn; the user id is the only argument sent.
		var req = selectedGuildMemberListContainer.GuildJoinRequstList;

		var args = new Dictionary<string, object>();
		args["user_id"] = req.user_id;
		
		// A false return means the request was not sent, so the state is reset here because no
		// result callback will run.
		if ( ConnectManager.RequestGuildJoinRequestAccept( ResultGuildAdmission, args ) )
		{
			Debug.Log ( "RequestGuildJoinRequestAccept : リクエスト成功" );
		}
		else
		{
			selectedGuildMemberListContainer = null;
			
			is_admissioning = false;

			SystemFunction.ShowIndicator( false );
		}
		
		// Keeps the coroutine alive until is_admissioning clears; on success that happens only
		// after the OK dialog is confirmed.
		while ( is_admissioning )
			yield return null;
	}
	
	/// <summary>
	/// 許可結果.
	/// </summary>
	/// <param name="_success">成功か.</param>
	private void ResultGuildAdmission( bool _success )
	{
		// On success the rebuild and state reset wait for the dialog's OK. The indicator is hidden
		// at the end on both paths, right after the dialog is shown.
		if ( _success )
		{
			var jonReq = selectedGuildMemberListContainer.GuildJoinRequstList;

			// ギルドの受付ダイアログを表示.
			string message = string.Format( Localization.Get( "GUILD_REQUEST_ADMISSION_SUCCESS_MESSAGE" ), jonReq.name );
			
			CommonDialog.ShowOKDialog(
				Localization.Get( "GUILD_REQUEST_ADMISSION_SUCCESS_TITLE" ),
				message,
				Localization.Get( "GUILD_REQUEST_ADMISSION_SUCCESS_DECISION" ),
				null,
				() =>
				{
					// The accept response is read when OK is pressed and gives both the remaining
					// requests and the updated members.
					var jonReqResponse = ConnectManager.Response<GameGuildJoinRequestAcceptResponse>();
					
					ChangeJoinRequstList( jonReq.user_id, jonReqResponse.req_list, jonReqResponse.mem_list );
				
					selectedGuildMemberListContainer = null;
					
					is_admissioning = false;
					
					CommonDialog.ClosePeekDialog( true );
				},
				null
			);
		}
		else
		{
			// エラー発生で当ダイアログ非表示.
			
			selectedGuildMemberListContainer = null;
			
			is_admissioning = false;
		}
		
		SystemFunction.ShowIndicator( false );
	}
	
	/// <summary>
	/// 拒否ボタンタップコールバック.
	/// </summary>
	/// <param name="_conView">コンテナビュー.</param>
	private void OnRefusalBtn( GuildMemberListContainer _conView )
	{
		if ( winBase.IsClosing )
			return;
		
		// Refusing asks for confirmation first; no server request is made until the first dialog
		// action runs.
		var jonReq = _conView.GuildJoinRequstList;

		string title   = Localization.Get( "GUILD_REQUEST_REFUSAL_DIALOG_TITLE" );
		string message = string.Format( Localization.Get( "GUILD_REQUEST_REFUSAL_DIALOG_MESSAGE" ), jonReq.name );
		
		CommonDialog.ShowYesNoDialog(
			title,
			message,
			Localization.Get( "GUILD_REQUEST_REFUSAL_DIALOG_NO" ),
			Localization.Get( "GUILD_REQUEST_REFUSAL_DIALOG_YES" ),
			null,
			() =>
			{
				// The selection and flag are set right before the coroutine, which reads the
				// selection on its first step.
				SystemFunction.ShowIndicator( true );
				is_rejecting = true;
				selectedGuildMemberListContainer = _conView;
				// The second action only closes the confirmation dialog, leaving every state
				// unchanged.
				StartCoroutine( RefusalStart() );
			},
			() =>
			{
				CommonDialog.ClosePeekDialog( false );
			},
			null
		);
	}
	
	/// <summary>
	/// 拒否開始.
	/// </summary>
	/// <returns>The start.</returns>
	private IEnumerator RefusalStart()
	{
		var req = selectedGuildMemberListContainer.GuildJoinRequstList;

		var args = new Dictionary<string, object>();
		args["user_id"] = req.user_id;
		
		// As with accept, a false return resets the state at once because no result callback will
		// follow.
		if ( ConnectManager.RequestGuildJoinRequestReject( ResultGuildRefusal, args ) )
		{
			Debug.Log ( "RequestGuildJoinRequestReject : リクエスト成功" );
		}
		else
		{
			selectedGuildMemberListContainer = null;
			
			is_rejecting = false;

			SystemFunction.ShowIndicator( false );
		}
		
		// The confirmation dialog is closed once the request has been tried, whether or not it was
		// sent.
		CommonDialog.ClosePeekDialog( false );
		
		while ( is_rejecting )
			yield return null;
	}
	
	/// <summary>
	/// 拒否結果.
	/// </summary>
	/// <param name="_success">成功か.</param>
	private void ResultGuildRefusal( bool _success )
	{
		if ( _success )
		{
			var jonReq = selectedGuildMemberListContainer.GuildJoinRequstList;
			
			// The reject response supplies only the remaining requests, so the member list passed
			// on is null.
			var jonReqResponse = ConnectManager.Response<GameGuildJoinRequestRejectResponse>();
			
			ChangeJoinRequstList( jonReq.user_id, jonReqResponse.req_list, null );
			
			Debug.Log ( "ResultGuildRefusal : 拒否成功" );
		}
		
		// Reset on both outcomes, which ends the waiting loop in RefusalStart.
		selectedGuildMemberListContainer = null;
		
		is_rejecting = false;
		
		SystemFunction.ShowIndicator( false );
	}
}
