/*
 * Displays and edits a guild profile parameter object. Setup stores the object and fills the
 * comment label, comment input, favorite texture and the condition, policy, approval and
 * chat-limit labels from it. Each Change method then writes one chosen value into that same shared
 * object and refreshes only its own widget, so the object holds the latest choices for whoever
 * reads ProfileEditParam. The view hides itself in Awake and is shown with WindowAllIn. Setup must
 * run before any Change method or MakeProfileEditParam, because those dereference the stored
 * object without a null check.
 */
using UnityEngine;

public class GuildProfileEditView : ObjectGroupTransformerBaseView
{
	#region Delegate method
	public delegate void EventDelegate();
	#endregion
	#region	Public Event
	public System.Action	 			closeAction;
	public System.Action				mypageAction;
	public System.Action				commentAction;
	public System.Action				favoriteAction;
	public System.Action				limitAction;
	public System.Action				policyAction;
	public System.Action				approvalAction;
	public System.Action				chatLimitAction;
	public System.Action				decisionAction;
	public System.Action				cancelAction;
	/// <summary>
	/// Button listeners are public so that an outside controller can assign their onClick handlers;
	/// this class only holds them.
	/// </summary>
	public UIEventListener				commentActionBtn;			//コメント変更ボタン
	public UIEventListener				favoriteActionBtn;			//好きな言葉変更ボタン
	public UIEventListener				limitActionBtn;				//加入条件変更ボタン
	public UIEventListener				policyActionBtn;			//部隊ポリシー変更ボタン
	public UIEventListener				approvalActionBtn;			//加入許可変更ボタン
	public UIEventListener				chatLimitActionBtn;			//チャット制限変更ボタン
	public UIEventListener				decisionActionBtn;			//決定ボタン
	public UIEventListener				cancelActionBtn;			//キャンセルボタン
	#endregion
	#region Public Variable
	#endregion
	#region Private Variable
	[SerializeField] private Transform 				topMenuParent;				//トップにつけるメニューバーの親
	[SerializeField] private Animation				centerViewAnime;			//真ん中の場所の演出
	
	[SerializeField] private UILabel 				labelCommentBtn;			//コメント項目のボタンに表示するラベル
	[SerializeField] private UILabel 				labelCommentCaution;		//コメント項目の補足説明ラベル
	[SerializeField] private UILabel 				labelFavoriteBtn;			//好きな言葉項目のボタンに表示するラベル
	[SerializeField] private UILabel 				labelLimitBtn;				//加入条件項目のボタンに表示するラベル
	[SerializeField] private UILabel 				labelPolicyBtn;				//部隊ポリシー項目のボタンに表示するラベル
	[SerializeField] private UILabel 				labelApprovalBtn;			//加入許可項目のボタンに表示するラベル
	[SerializeField] private UILabel 				labelChatLimitBtn;			//チャット制限項目のボタンに表示するラベル
	[SerializeField] private UILabel 				labelDecisionBtn;			//決定ボタンに表示するラベル
	[SerializeField] private UILabel 				labelCancelBtn;				//キャンセルボタンに表示するラベル
	
	[SerializeField] private UILabel 				labelComment;				//コメント内容
	[SerializeField] private UIInput 				inputComment;				//部隊検索条件のうちコメント入力ラベル
	[SerializeField] private UITexture 				texFavorite;				//好きな言葉のテクスチャ
	[SerializeField] private UILabel 				labelLimit;					//加入条件内容
	[SerializeField] private UILabel 				labelPolicy;				//部隊ポリシー内容
	[SerializeField] private UILabel 				labelApproval;				//加入許可内容
	[SerializeField] private UILabel 				labelChatLimit;				//チャット制限内容
	
	/// <summary>
	/// Shared profile object set by Setup; the Change methods mutate it in place, so the caller who
	/// passed it in sees every edit.
	/// </summary>
	private GuildProfileEditMain.GuildProfileEditParam			profileEditParam	= null;
	#endregion
	#region Public Function
	/// <summary>
	/// These getters return 0 until Setup has stored a parameter object, so a picker reading them
	/// at that point treats 0 as the current value.
	/// </summary>
	public int FavoriteId { get { return (profileEditParam != null) ?  profileEditParam.title : 0; } }
	public int	Condition { get { return (profileEditParam != null) ?  profileEditParam.condition : 0; } }
	public int Policy { get { return (profileEditParam != null) ? profileEditParam.policy : 0; } }
	public int Approve { get { return (profileEditParam != null) ? profileEditParam.approve : 0; } }
	public int ChatLimit { get { return (profileEditParam != null) ? profileEditParam.chat_limit : 0; } }
	public GuildProfileEditMain.GuildProfileEditParam ProfileEditParam { get { return profileEditParam; } }
	#endregion
	#region Private Variable
	#endregion
	#region MonoBehaviour functions
	/// <summary>
	/// Button captions come from localization keys once at startup, and the window is hidden right
	/// away so it stays invisible until WindowAllIn is called.
	/// </summary>
	void Awake () 
	{
		labelCommentBtn.text		= Localization.Get( "GUILD_CREATE_BTN_COMMENT" );
		labelCommentCaution.text	= Localization.Get( "GUILD_CREATE_INFO_COMMENT_CAUTION" );
		labelFavoriteBtn.text		= Localization.Get( "GUILD_CREATE_BTN_FAVORITE" );
		labelLimitBtn.text			= Localization.Get( "GUILD_CREATE_BTN_LIMIT" );
		labelPolicyBtn.text			= Localization.Get( "GUILD_CREATE_BTN_POLICY" );
		labelApprovalBtn.text		= Localization.Get( "GUILD_CREATE_BTN_APPROVAL" );
		labelChatLimitBtn.text		= Localization.Get( "GUILD_CREATE_BTN_CHAT_LIMIT" );
		labelDecisionBtn.text		= Localization.Get( "GUILD_PROFILE_EDIT_BTN_DECITION" );
		labelCancelBtn.text			= Localization.Get( "GUILD_PROFILE_EDIT_BTN_CANCEL" );

		WindowAllOut();
	}

	void Start () {
	}

	void OnDestroy () {
	}
	#endregion
	#region Public Function
	/// <summary>
	/// Keeps a reference to the given parameter object rather than a copy, then pushes its current
	/// values into every widget.
	/// </summary>
	public void Setup( GuildProfileEditMain.GuildProfileEditParam _profileEditParam )
	{
		profileEditParam	= _profileEditParam;
		SetupProfileEditParam( _profileEditParam );
	}
	
	/// <summary>
	/// 部隊プロフィール編集情報を自分達に送るPOSTパラメータに作成
	/// </summary>
	public void MakeProfileEditParam()
	{
		// The comment label, the comment field by ref and the 140-character limit are passed to
		// GuildUtil.GetCommentText, which can reassign profileEditParam.comment through the ref.
		// The input field is then reset to whatever the field holds afterwards, so the editor and
		// the object agree.
		GuildUtil.GetCommentText( labelComment, ref profileEditParam.comment, 140 );
		inputComment.value					= profileEditParam.comment;
		inputComment.defaultText			= profileEditParam.comment;
	}
	
	/// <summary>
	/// ウィンドウを隠す
	/// </summary>
	public void WindowAllOut()
	{
		WindowOut();
	}
	
	/// <summary>
	/// ウィンドウを表示
	/// </summary>
	public void WindowAllIn()
	{
		MoveWindowIn( true, null );
	}
	
	/// <summary>
	/// 好きな言葉変更
	/// </summary>
	/// <param name="_title">タイトル</param>
	public void ChangeFavorite( int _title )
	{
		// Stores the id first, then refreshes the texture through ChangeFavoriteLacal, which never
		// touches the parameter object.
		profileEditParam.title		= _title;
		ChangeFavoriteLacal( _title );
	}

	/// <summary>
	/// Texture-only update that shows the collection logo for the title. For example, 7 becomes
	/// basename "007", 123 stays "123" and 1234 stays "1234", while 0 or any negative id selects
	/// "all".
	/// </summary>
	public void ChangeFavoriteLacal( int _title )
	{
		TextureLoader.SetBasename(texFavorite, TextureUtil.Path.COLLECTION_LOGO,
			(_title > 0) ? _title.ToString("D3") : "all");
	}

	/// <summary>
	/// 加入条件変更
	/// </summary>
	/// <param name="_condition">加入条件</param>
	public void ChangeCondition( int _condition )
	{
		// Value and label are updated together so the shown text matches the stored condition; the
		// policy, approval and chat-limit methods below follow the same pattern.
		profileEditParam.condition	= _condition;
		labelLimit.text				= GuildUtil.GetConditionText( _condition );
	}
	
	/// <summary>
	/// 部隊ポリシー変更
	/// </summary>
	/// <param name="_policy">部隊ポリシー</param>
	public void ChangePolicy( int _policy )
	{
		profileEditParam.policy		= _policy;
		labelPolicy.text			= GuildUtil.GetPolicyText( _policy );
	}
	
	/// <summary>
	/// 加入許可変更
	/// </summary>
	/// <param name="_approve">加入許可</param>
	public void ChangeApprove( int _approve )
	{
		profileEditParam.approve	= _approve;
		labelApproval.text			= GuildUtil.GetApproveText( _approve );
	}
	
	/// <summary>
	/// チャット制限変更
	/// </summary>
	/// <param name="_chat_limit">チャット制限</param>
	public void ChangeChatLimit( int _chat_limit )
	{
		profileEditParam.chat_limit = _chat_limit;
		labelChatLimit.text			= GuildUtil.GetChatLimitText( _chat_limit );
	}
	#endregion
	#region Private Function
	/// <summary>
	/// 部隊プロフィール編集パラメータをウィンドウに設定
	/// </summary>
	/// <param name="_profileEditParam">部隊プロフィール編集パラメータ</param>
	private void SetupProfileEditParam( GuildProfileEditMain.GuildProfileEditParam _profileEditParam )
	{
		labelComment.text		= _profileEditParam.comment;
		inputComment.value		= _profileEditParam.comment;
		inputComment.defaultText= _profileEditParam.comment;
		// The input's character limit is 140, the same limit that MakeProfileEditParam passes to
		// GetCommentText.
		inputComment.characterLimit	= 140;
		// Uses the texture-only helper because the title is already stored in this object.
		ChangeFavoriteLacal( _profileEditParam.title );
		labelLimit.text			= GuildUtil.GetConditionText( _profileEditParam.condition );
		labelPolicy.text		= GuildUtil.GetPolicyText( _profileEditParam.policy );
		labelApproval.text		= GuildUtil.GetApproveText( _profileEditParam.approve );
		labelChatLimit.text		= GuildUtil.GetChatLimitText( _profileEditParam.chat_limit );
	}
	#endregion
}
