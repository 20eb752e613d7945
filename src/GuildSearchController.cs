/*
 * Drives a guild search screen on behalf of a GuildSearchView. Setup stores the server's search
 * response and the view, then attaches handlers to the view's buttons. Each picker button builds a
 * list of choices, marks the one matching the view's current value and opens a drumroll window
 * whose callback writes the picked id back through the view. Either decision button sends a search
 * request built from the view's SearchParam. is_Searching blocks overlapping requests and BackLock
 * tells outside code that a request is in flight. A result with guilds opens a result window, and
 * an empty list shows a not-found dialog.
 */
using UnityEngine;
using System.Collections.Generic;

public class GuildSearchController : MonoBehaviour
{
	#region Public Variable
	#endregion
	#region Private Variable
	private GuildSearchView 					searchView			= null;
	/// <summary>
	/// Holds the condition_list used to fill the join-condition picker. It is set by Setup, which
	/// must run before any button handler fires.
	/// </summary>
	private GameGuildSearchResponse				guildSearchResponse = null;
	/// <summary>
	/// True from StartSearch until a result callback arrives; both decision buttons ignore taps
	/// while it is set.
	/// </summary>
	private bool								is_Searching		= false;
	#endregion
	/// <summary>
	/// ボタンで処理中か応答を待っていたら戻るボタンの無効化
	/// </summary>
	public bool BackLock { get; private set; }
	#region MonoBehaviour functions
	/// <summary>
	/// Update messages
	/// </summary>
	void Update () 
	{
	}
	
	/// <summary>
	/// Destroy ..
	/// </summary>
	void OnDestroy () 
	{
	}
	#endregion
	#region Public Function
	/// <summary>
	/// Each button's onClick is replaced rather than added to, so calling Setup again just rebinds
	/// the same handlers.
	/// </summary>
	public void Setup( GameGuildSearchResponse _guildSearchResponse, GuildSearchView _searchView )
	{
		guildSearchResponse			= _guildSearchResponse;
		searchView					= _searchView;
		
		searchView.recommendDecisionActionBtn.onClick	= OnRecommendDecisionActionBtn;
		searchView.favoriteActionBtn.onClick			= OnSelectFavoriteBtn;
		searchView.limitActionBtn.onClick				= OnSelectLimitBtn;
		searchView.policyActionBtn.onClick				= OnSelectPolicyBtn;
		searchView.approvalActionBtn.onClick			= OnSelectApprovalBtn;
		searchView.chatLimitActionBtn.onClick			= OnSelectChatLimitBtn;
		searchView.decisionActionBtn.onClick			= OnDecisionActionBtn;
	}
	
	/// <summary>
	/// 推奨検索からの検索結果を新しく表示
	/// </summary>
	public void OpenSearchResultBeforeWinow( int _guild_id, float _ver_value, GuildSearchMain.GuildSearchParam _searchParam, GameGuildSearchResultResponse _searchResult )
	{
		// Opens the result window for a result the caller already holds, passing its guild id and
		// value through; the callback only closes the window.
		GuildSearchResultWin.Open( _guild_id, _ver_value, _searchParam, _searchResult,
			( WindowBase _winBase, int _id ) => {
				_winBase.Close( SECommonDef.NONE, true );
			} );
	}
	#endregion
	#region Private Function
	/// <summary>
	/// コールバック：好きな言葉変更ボタンがタッチされた
	/// </summary>
	/// <param name="go">ボタンオブジェクト</param>
	void OnSelectFavoriteBtn( GameObject go )
	{
		List<GuildDrumrollContainer.InitParam> data		= new List<GuildDrumrollContainer.InitParam>();
		SSvGuildRecommendTitleBaseData[] titles			= DataContext.recommend_title;
		// Without any recommended titles the picker is not opened at all.
		if( titles.Length > 0 ) {
			// select tracks the list position of the view's current title, and select_id is both
			// the next position and, after the loop, the item count. Example: titles 5 and 9 with
			// FavoriteId 9 give entries 0, 5 and 9 at positions 0, 1 and 2, so select is 2 and the
			// count is 3.
			int select= 0;
			int select_id = 0;
			{
				// A leading entry with id 0 stands for no title. It is preselected when the view's
				// title is 0, which is also what the view reports before Setup.
				GuildDrumrollContainer.InitParam sendData	= new GuildDrumrollContainer.InitParam();
				sendData.id									= 0;
				if( searchView.FavoriteId == 0 ) {
					select = select_id;
				}
				sendData.name								= Localization.Get( "GUILD_SEARCH_FAVORITE_INFOMATION" );
				sendData.index								= select_id++;
				data.Add( sendData );
			}
			foreach( SSvGuildRecommendTitleBaseData wkTitle in titles )
			{
				GuildDrumrollContainer.InitParam sendData	= new GuildDrumrollContainer.InitParam();
				sendData.id									= wkTitle.title;
				if( searchView.FavoriteId == wkTitle.title ) {
					select = select_id;
				}
				// The display name is looked up in the title table rather than taken from the
				// recommendation entry.
				sendData.name								= DataContext.GetTitleBaseData(wkTitle.title, false).title;
				sendData.index								= select_id++;
				data.Add( sendData );
			}
			GuildDrumrollWin.Open( Localization.Get("GUILD_SEARCH_DIALOG_TITLE_FAVORITE"),Localization.Get("GUILD_SEARCH_DIALOG_FAVORITE"), select, select_id, data,
				( WindowBase _winBase, int _index, int _id, string _name) => {
					// The callback uses the picked id, not the index, so ChangeFavorite receives 0
					// for the leading entry or a real title id.
					searchView.ChangeFavorite( _id );
					_winBase.Close( SECommonDef.NONE, true );
				}, true );
		}
	}
	
	/// <summary>
	/// コールバック：加入条件変更ボタンがタッチされた
	/// </summary>
	/// <param name="go">ボタンオブジェクト</param>
	void OnSelectLimitBtn( GameObject go )
	{
		List<GuildDrumrollContainer.InitParam> data		= new List<GuildDrumrollContainer.InitParam>();
		// Items come from the server-supplied condition_list in its own order; an empty list opens
		// no picker.
		if( guildSearchResponse.condition_list.Length > 0 ) {
			int select= 0;
			int select_id = 0;
			foreach( int wkCondition in guildSearchResponse.condition_list )
			{
				GuildDrumrollContainer.InitParam sendData	= new GuildDrumrollContainer.InitParam();
				sendData.id									= wkCondition;
				// If the view's condition is not in the list, select stays 0 and the first item is
				// preselected.
				if( searchView.Condition == wkCondition ) {
					select = select_id;
				}
				sendData.name								= GuildUtil.GetConditionText( wkCondition );
				sendData.index								= select_id++;
				data.Add( sendData );
			}
			GuildDrumrollWin.Open( Localization.Get("GUILD_SEARCH_DIALOG_TITLE_LIMIT"),Localization.Get("GUILD_SEARCH_DIALOG_LIMIT"), select, select_id, data,
				( WindowBase _winBase, int _index, int _id, string _name ) => {
					searchView.ChangeCondition( _id );
					_winBase.Close( SECommonDef.NONE, true );
				}, false );
		}
	}
	
	/// <summary>
	/// コールバック：部隊ポリシー変更ボタンがタッチされた
	/// </summary>
	/// <param name="go">ボタンオブジェクト</param>
	void OnSelectPolicyBtn( GameObject go )
	{
		List<GuildDrumrollContainer.InitParam> data		= new List<GuildDrumrollContainer.InitParam>();
		int	loopCount = 7;
		if( loopCount > 0 ) {
			int select = 0;
			for( int wkPolicy=0; wkPolicy<loopCount; wkPolicy++ )
			{
				GuildDrumrollContainer.InitParam sendData	= new GuildDrumrollContainer.InitParam();
				// Position p maps to id p - 1, so the seven items carry ids -1 through 5. A
				// current policy of 0, for instance, preselects position 1.
				sendData.id									= wkPolicy - 1;
				if( searchView.Policy == sendData.id ) {
					select = wkPolicy;
				}
				sendData.name								= GuildUtil.GetPolicyText( sendData.id );
				sendData.index								= wkPolicy;
				data.Add( sendData );
			}
			GuildDrumrollWin.Open( Localization.Get("GUILD_SEARCH_DIALOG_TITLE_POLICY"),Localization.Get("GUILD_SEARCH_DIALOG_POLICY"), select, loopCount, data,
				( WindowBase _winBase, int _index, int _id, string _name ) => {
					searchView.ChangePolicy( _id );
					_winBase.Close( SECommonDef.NONE, true );
				}, false );
		}
	}
	
	/// <summary>
	/// コールバック：加入許可変更ボタンがタッチされた
	/// </summary>
	/// <param name="go">ボタンオブジェクト</param>
	void OnSelectApprovalBtn( GameObject go )
	{
		List<GuildDrumrollContainer.InitParam> data		= new List<GuildDrumrollContainer.InitParam>();
		int	loopCount = 3;
		if( loopCount > 0 ) {
			int select = 0;
			for( int wkApprove=0; wkApprove<loopCount; wkApprove++ )
			{
				GuildDrumrollContainer.InitParam sendData	= new GuildDrumrollContainer.InitParam();
				// Three items with ids -1, 0 and 1. A current value outside that range leaves
				// position 0 (id -1) preselected.
				sendData.id									= wkApprove - 1;
				if( searchView.Approve == sendData.id ) {
					select = wkApprove;
				}
				sendData.name								= GuildUtil.GetApproveText( sendData.id );
				sendData.index								= wkApprove;
				data.Add( sendData );
			}
			GuildDrumrollWin.Open( Localization.Get("GUILD_SEARCH_DIALOG_TITLE_APPROVAL"),Localization.Get("GUILD_SEARCH_DIALOG_APPROVAL"), select, loopCount, data,
				( WindowBase _winBase, int _index, int _id, string _name ) => {
					searchView.ChangeApprove( _id );
					_winBase.Close( SECommonDef.NONE, true );
				}, false );
		}
	}
	
	/// <summary>
	/// コールバック：チャット制限変更ボタンがタッチされた
	/// </summary>
	/// <param name="go">ボタンオブジェクト</param>
	void OnSelectChatLimitBtn( GameObject go )
	{
		List<GuildDrumrollContainer.InitParam> data		= new List<GuildDrumrollContainer.InitParam>();
		int	loopCount = 3;
		if( loopCount > 0 ) {
			int select = 0;
			for( int wkChatLimit=0; wkChatLimit<loopCount; wkChatLimit++ )
			{
				GuildDrumrollContainer.InitParam sendData	= new GuildDrumrollContainer.InitParam();
				// Same mapping as the approval picker: ids -1, 0 and 1 at positions 0, 1 and 2.
				sendData.id									= wkChatLimit - 1;
				if( searchView.ChatLimit == sendData.id ) {
					select = wkChatLimit;
				}
				sendData.name								= GuildUtil.GetChatLimitText( sendData.id );
				sendData.index								= wkChatLimit;
				data.Add( sendData );
			}
			GuildDrumrollWin.Open( Localization.Get("GUILD_SEARCH_DIALOG_TITLE_CHAT_LIMIT"),Localization.Get("GUILD_SEARCH_DIALOG_CHAT_LIMIT"), select, loopCount, data,
				( WindowBase _winBase, int _index, int _id, string _name ) => {
					searchView.ChangeChatLimit( _id );
					_winBase.Close( SECommonDef.NONE, true );
				}, false );
		}
	}
	
	/// <summary>
	/// コールバック：部隊オススメ検索の決定ボタンがタッチされた
	/// </summary>
	/// <param name="go">ボタンオブジェクト</param>
	void OnRecommendDecisionActionBtn( GameObject go )
	{
		// Taps are ignored while a search is outstanding, so a second tap cannot send a duplicate
		// request.
		if( is_Searching == false ) {
			StartSearch( true );
		}
	}
	
	/// <summary>
	/// コールバック：決定ボタンがタッチされた
	/// </summary>
	/// <param name="go">ボタンオブジェクト</param>
	void OnDecisionActionBtn( GameObject go )
	{
		if( is_Searching == false ) {
			StartSearch( false );
		}
	}
	
	/// <summary>
	/// 部隊検索開始
	/// </summary>
	private void StartSearch( bool _isRecommend )
	{
		// The indicator is shown and the flag is set before the request, so that the result
		// callbacks can undo both.
		SystemFunction.ShowIndicator( true, true );
		is_Searching									= true;
		// Stamps the recommend flag and the guild name into the view's SearchParam; the other
		// fields were already written by the picker callbacks.
		searchView.MakeSearchParam( _isRecommend );		//検索パラメータ作成
		Dictionary<string, System.Object> request		= new Dictionary<string, System.Object>();
		request["guild_search_param"]					= searchView.SearchParam;
		if( _isRecommend )
		{
			// Both branches call the same request method and differ only in which callback
			// receives the outcome. BackLock is raised only when the request is accepted.
			if( ConnectManager.RequestGuildSearchResult( ResultGuildRecommendSearch, request ) == true )
			{
				Debug.Log( "RequestGuildRecommendSearch : リクエスト成功" );
				BackLock = true;
			}
		}
		else
		{
			if( ConnectManager.RequestGuildSearchResult( ResultGuildSearch, request ) == true )
			{
				Debug.Log( "RequestGuildSearch : リクエスト成功" );
				BackLock = true;
			}
		}
		
	}
	
	/// <summary>
	/// コールバック：部隊オススメ検索
	/// </summary>
	/// <param name="_success">成功/失敗</param>
	private void ResultGuildRecommendSearch( bool _success )
	{
		// On success the response is inspected. On failure the back lock is released here, because
		// CheckSearchResult does not run on that path.
		if( _success == true )
		{
			Debug.Log( "RequestGuildRecommendSearch : 部隊オススメ検索成功" );
			CheckSearchResult();
		}
		else
		{
			BackLock = false;
			Debug.Log( "RequestGuildRecommendSearch : 部隊オススメ検索失敗" );
		}
		// These lines run on both paths, reopening the decision buttons and hiding the indicator
		// shown by StartSearch.
		is_Searching			= false;
		SystemFunction.ShowIndicator( false, true );
	}
	
	/// <summary>
	/// コールバック：部隊検索
	/// </summary>
	/// <param name="_success">成功/失敗</param>
	private void ResultGuildSearch( bool _success )
	{
		if( _success == true )
		{
			Debug.Log( "RequestGuildSearch : 部隊検索成功" );
			CheckSearchResult();
		}
		else
		{
			BackLock = false;
			Debug.Log( "RequestGuildSearch : 部隊検索失敗" );
		}
		is_Searching			= false;
		SystemFunction.ShowIndicator( false, true );
	}
	
	/// <summary>
	/// 検索結果のチェック
	/// </summary>
	private void CheckSearchResult()
	{
		// The response is read from ConnectManager after the callback. BackLock is released only
		// when a response object is present.
		GameGuildSearchResultResponse searchResult = ConnectManager.Response<GameGuildSearchResultResponse>();
		if( searchResult != null )
		{
			BackLock = false;
			// An empty guild list shows an OK dialog instead of an empty result window; the
			// dialog's button closes the topmost dialog.
			if( searchResult.guild_list.Length > 0 )
			{
				OpenSearchResultWinow( searchResult );
			}
			else
			{
				//検索結果見つからずのエラー表示
				CommonDialog.ShowOKDialog(
					Localization.Get("GUILD_SEARCH_RESULT_CAUTION_TITLE"),
					Localization.Get("GUILD_SEARCH_RESULT_CAUTION_NOT_FOUNDE"),
					Localization.Get("GUILD_SEARCH_RESULT_CAUTION_DECISION"), null,
					() => {
						CommonDialog.ClosePeekDialog(true);
					});
			}
		}
	}
	
	/// <summary>
	/// 部隊検索結果画面の表示
	/// </summary>
	private void OpenSearchResultWinow( GameGuildSearchResultResponse _searchResult )
	{
		// Guild id and value are passed as 0 here, whereas OpenSearchResultBeforeWinow forwards
		// the caller's values.
		GuildSearchResultWin.Open( 0, 0, searchView.SearchParam, _searchResult,
			( WindowBase _winBase, int _id ) => {
				_winBase.Close( SECommonDef.NONE, true );
			} );
	}
	#endregion
}
