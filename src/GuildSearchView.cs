/*
 * Shows the guild search form and keeps a shared search parameter object in step with it. Setup
 * stores the object and fills the name label, favorite texture and the four condition labels. The
 * Change methods, called from the controller's picker callbacks, each write one field and refresh
 * its widget, and MakeSearchParam adds the recommend flag and the name just before a request. The
 * window starts hidden in Awake, Start builds the top menu bar, and WindowAllIn and WindowAllOut
 * move the window and play the matching center animation.
 */
using UnityEngine;

public class GuildSearchView : ObjectGroupTransformerBaseView
{
	#region Delegate method
	public delegate void EventDelegate();
	#endregion
	#region	Public Event
	public System.Action	 			closeAction;
	public System.Action				mypageAction;
	public System.Action				recommendDecisionAction;
	public System.Action				nameEntoryAction;
	public System.Action				favoriteAction;
	public System.Action				limitAction;
	public System.Action				policyAction;
	public System.Action				approvalAction;
	public System.Action				chatLimitAction;
	public System.Action				decisionAction;
	/// <summary>
	/// Public listeners let a controller attach onClick handlers; this class never assigns them.
	/// </summary>
	public UIEventListener 				recommendDecisionActionBtn;	//部隊おすすめ検索決定ボタン
	public UIEventListener				nameEntoryActionBtn;		//部隊名称入力ボタン
	public UIEventListener				favoriteActionBtn;			//好きな言葉変更ボタン
	public UIEventListener				limitActionBtn;				//加入条件変更ボタン
	public UIEventListener				policyActionBtn;			//部隊ポリシー変更ボタン
	public UIEventListener				approvalActionBtn;			//加入許可変更ボタン
	public UIEventListener				chatLimitActionBtn;			//チャット制限変更ボタン
	public UIEventListener				decisionActionBtn;			//決定ボタン
	#endregion
	#region Public Variable
	#endregion
	#region Private Variable
	[SerializeField] private Transform 				topMenuParent;				//トップにつけるメニューバーの親
	[SerializeField] private Animation				centerViewAnime;			//真ん中の場所の演出
	
	[SerializeField] private UILabel 				labelRecommendSearchTitle;	//部隊おすすめ検索のタイトルラベル
	[SerializeField] private UILabel 				labelRecommendSearchCaution;//部隊おすすめ検索の補足説明ラベル
	[SerializeField] private UILabel 				labelRecommendDecisionBtn;	//部隊おすすめ検索の決定ボタンに表示するラベル
	[SerializeField] private UILabel 				labelConditionSearchTitle;	//部隊条件検索のタイトルラベル
	[SerializeField] private UILabel 				labelGuildNameBtn;			//部隊名称入力ボタンに表示するラベル
	[SerializeField] private UILabel 				labelFavoriteBtn;			//好きな言葉項目のボタンに表示するラベル
	[SerializeField] private UILabel 				labelLimitBtn;				//加入条件項目のボタンに表示するラベル
	[SerializeField] private UILabel 				labelPolicyBtn;				//部隊ポリシー項目のボタンに表示するラベル
	[SerializeField] private UILabel 				labelApprovalBtn;			//加入許可項目のボタンに表示するラベル
	[SerializeField] private UILabel 				labelChatLimitBtn;			//チャット制限項目のボタンに表示するラベル
	[SerializeField] private UILabel 				labelDecisionBtn;			//決定ボタンに表示するラベル
	
	[SerializeField] private UILabel 				labelGuildName;				//部隊名称入力ボタンに表示するラベル
	[SerializeField] private UITexture 				texFavorite;				//好きな言葉のテクスチャ
	[SerializeField] private UILabel 				labelFavoriteInfo;			//好きな言葉が設定されていないときの情報ラベル
	[SerializeField] private UISprite 				spriteFavoriteBG;			//好きな言葉が設定されているときの背景
	[SerializeField] private UILabel 				labelLimit;					//加入条件内容
	[SerializeField] private UILabel 				labelPolicy;				//部隊ポリシー内容
	[SerializeField] private UILabel 				labelApproval;				//加入許可内容
	[SerializeField] private UILabel 				labelChatLimit;				//チャット制限内容
	
	/// <summary>
	/// Reference to the caller's object. Every Change method and MakeSearchParam mutate it in
	/// place, so the controller reads the finished request through SearchParam.
	/// </summary>
	private GuildSearchMain.GuildSearchParam		searchParam			= null;	//検索をするパラメータ
	#endregion
	#region Public Function
		/// <summary>
		/// Getters fall back to 0 before Setup, which the controller's favorite picker matches to
		/// its leading no-title entry.
		/// </summary>
		public int FavoriteId { get { return (searchParam != null) ? searchParam.title : 0; } }
		public int Condition { get { return (searchParam != null) ? searchParam.condition : 0; } }
		public int Policy { get { return (searchParam != null) ? searchParam.policy : 0; } }
		public int Approve { get { return (searchParam != null) ? searchParam.approve : 0; } }
		public int ChatLimit { get { return (searchParam != null) ? searchParam.chat_limit : 0; } }
		public GuildSearchMain.GuildSearchParam SearchParam { get { return searchParam; } }
		#endregion
		#region Private Variable
		#endregion
		#region MonoBehaviour functions
		/// <summary>
		/// Captions are localized once, and the window is hidden right away so nothing shows before
		/// WindowAllIn.
		/// </summary>
		void Awake () 
		{
			labelRecommendSearchTitle.text	= Localization.Get( "GUILD_SEARCH_RECOMMEND_TITLE" );
			labelRecommendSearchCaution.text	= Localization.Get( "GUILD_SEARCH_RECOMMEND_CAUTION" );
			labelConditionSearchTitle.text	= Localization.Get( "GUILD_SEARCH_CONDITION_TITLE" );
			labelGuildNameBtn.text			= Localization.Get( "GUILD_SEARCH_BTN_NAME_ENTORY" );
			labelFavoriteBtn.text			= Localization.Get( "GUILD_SEARCH_BTN_FAVORITE" );
			labelLimitBtn.text				= Localization.Get( "GUILD_SEARCH_BTN_LIMIT" );
			labelPolicyBtn.text				= Localization.Get( "GUILD_SEARCH_BTN_POLICY" );
			labelApprovalBtn.text			= Localization.Get( "GUILD_SEARCH_BTN_APPROVAL" );
			labelChatLimitBtn.text			= Localization.Get( "GUILD_SEARCH_BTN_CHAT_LIMIT" );
			labelDecisionBtn.text			= Localization.Get( "GUILD_SEARCH_BTN_DECISION" );

			WindowAllOut();
		}

		void Start () {
			// The current values of closeAction and mypageAction are handed to the menu bar here,
			// so they need to be assigned before Start runs; reassigning the fields later does not
			// reach the bar.
			MenuBarManager.CreateMenuBar(topMenuParent, null, Localization.Get( "GUILD_SEARCH_TOP_BAR_TITLE" ), null,
				closeAction, mypageAction, 0 );

			MenuBarManager.ShowHelpBtn(57);

		}

		void OnDestroy () 
		{
		}
		#endregion
		#region Public Function
		/// <summary>
		/// 条件検索パラメータのセットアップ
		/// </summary>
		public void Setup( GuildSearchMain.GuildSearchParam _searchParam )
		{
			searchParam						= _searchParam;
			SetupSearchParam( _searchParam );
		}
		
		/// <summary>
		/// POSTパラメータの作成
		/// </summary>
		public void MakeSearchParam( bool _isRecommend )
		{
			// rec_sch is 1 for the recommended search and 0 for the condition search.
			searchParam.rec_sch				= ( _isRecommend == true ) ? 1 : 0;
			// The name is taken from the label, which Setup filled from the parameter object;
			// string.Copy gives the parameter its own string instance.
			searchParam.name				= string.Copy( labelGuildName.text );
		}
		
		/// <summary>
		/// ウィンドウを隠す
		/// </summary>
		public void WindowAllOut()
		{
			WindowOut();
			// Besides the base slide-out, the center panel plays its own out animation;
			// WindowAllIn plays the matching in animation.
			centerViewAnime.Play( "guild_intro_window_slide_out" );
		}
		
		/// <summary>
		/// ウィンドウを表示
		/// </summary>
		public void WindowAllIn()
		{
			MoveWindowIn( true, null );
			centerViewAnime.Play( "guild_intro_window_slide_in" );
		}
		
		/// <summary>
		/// 好きな言葉変更
		/// </summary>
		/// <param name="_title">タイトル</param>
		public void ChangeFavorite( int _title )
		{
			// Stores the id before refreshing the visuals; ChangeFavoriteLacal on its own changes
			// only what is shown.
			searchParam.title				= _title;
			ChangeFavoriteLacal( _title );
		}

		public void ChangeFavoriteLacal( int _title )
		{
			// The logo basename is the id padded to three digits (for example, 7 gives "007") or
			// "all" for 0 and below.
			TextureLoader.SetBasename(texFavorite, TextureUtil.Path.COLLECTION_LOGO,
				(_title > 0) ? _title.ToString("D3") : "all");
			// With a title set, the info text is blanked to a single space and the background is
			// shown. With no title, the localized hint text appears and the background is hidden.
			if( _title > 0 ) {
				labelFavoriteInfo.text			= " ";
				spriteFavoriteBG.enabled		= true;
			} else {
				labelFavoriteInfo.text			= Localization.Get("GUILD_SEARCH_FAVORITE_INFOMATION");
				spriteFavoriteBG.enabled		= false;
			}
		}
		
		/// <summary>
		/// 加入条件変更
		/// </summary>
		/// <param name="_condition">加入条件</param>
		public void ChangeCondition( int _condition )
		{
			// Like the other Change methods, this needs Setup first, because searchParam is used
			// without a null check.
			searchParam.condition			= _condition;
			labelLimit.text					= GuildUtil.GetConditionText( _condition );
		}
		
		/// <summary>
		/// 部隊ポリシー変更
		/// </summary>
		/// <param name="_policy">部隊ポリシー</param>
		public void ChangePolicy( int _policy )
		{
			searchParam.policy				= _policy;
			labelPolicy.text				= GuildUtil.GetPolicyText( _policy );
		}
		
		/// <summary>
		/// 加入許可変更
		/// </summary>
		/// <param name="_approve">加入許可</param>
		public void ChangeApprove( int _approve )
		{
			searchParam.approve				= _approve;
			labelApproval.text				= GuildUtil.GetApproveText( _approve );
		}
		
		/// <summary>
		/// チャット制限変更
		/// </summary>
		/// <param name="_chat_limit">チャット制限</param>
		public void ChangeChatLimit( int _chat_limit )
		{
			searchParam.chat_limit			= _chat_limit;
			labelChatLimit.text				= GuildUtil.GetChatLimitText( _chat_limit );
		}
		#endregion
		#region Private Function
		/// <summary>
		/// 条件検索パラメータをウィンドウに設定
		/// </summary>
		/// <param name="_searchParam">条件検索パラメータ</param>
		private void SetupSearchParam( GuildSearchMain.GuildSearchParam _searchParam )
		{
			// Fills every widget from the object. The title goes through the display-only helper
			// because it is already stored.
			labelGuildName.text				= _searchParam.name;
			ChangeFavoriteLacal( _searchParam.title );
			labelLimit.text					= GuildUtil.GetConditionText( _searchParam.condition );
			labelPolicy.text				= GuildUtil.GetPolicyText( _searchParam.policy );
			labelApproval.text				= GuildUtil.GetApproveText( _searchParam.approve );
			labelChatLimit.text				= GuildUtil.GetChatLimitText( _searchParam.chat_limit );
		}
		
		#endregion
}
