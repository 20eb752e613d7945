using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Heaven;

/// <summary>
/// ギルドプロフィール編集シーン.
/// </summary>
public class GuildProfileEditMain : SingletonBase<GuildProfileEditMain>
{
	/// <summary>
	/// グループ.
	/// </summary>
	public const string Group = "guildProfileEdit";

	/// <summary>
	/// レイヤー.
	/// </summary>
	public const string Layer = "BackGround";
	
	/// <summary>
	/// プロフィール編集画面プレハブパス.
	/// </summary>
	public const string GuildProfileEditPrefabPath = "Assets/Design/MenuUI/MenuFlow/Guild/Prefabs/panel_guild_profile_edit.prefab";
	
	/// <summary>
	/// プロフィールコントローラ.
	/// </summary>
	private GuildProfileEditController controller = null;
	
	/// <summary>
	/// プロフィールビュー.
	/// </summary>
	private GuildProfileEditView view = null;

	/// <summary>
	/// 通信完了.
	/// </summary>
	private bool is_connect_done = false;

	/// <summary>
	/// ギルド情報ビュー.
	/// </summary>
	private GuildInfoView guildInfoView = null;
	
	/// <summary>
	/// ギルド情報ビュー.
	/// </summary>
	public GuildInfoView InfoView { set { guildInfoView = value; } }
	
	/// <summary>
	/// ギルドレスポンス.
	/// </summary>
	private GameGuildResponse gameGuildResponse = null;
	
	/// <summary>
	/// プロフィール編集用パラム.
	/// </summary>
	private GuildProfileEditParam guildProfileEditParam = new GuildProfileEditParam();
	
	/// <summary>
	/// プロフィールコピー.
	/// </summary>
	private GuildProfileEditParam profileEditParamOld = new GuildProfileEditParam();
	
	/// <summary>
	/// ギルドレスポンス.
	/// </summary>
	public GameGuildResponse GuildResponse
	{
		// Setting the response fills the edit values and then snapshots them, so
		// IsSameProfileEditParam is true until the user changes something.
		set
		{
			gameGuildResponse = value;
			
			guildProfileEditParam.MakeParam( gameGuildResponse );
			
			profileEditParamOld.CopyParam( guildProfileEditParam );
		}
	}

	/// <summary>
	/// プロフィール編集用パラム比較.
	/// </summary>
	/// <value><c>true</c> if this instance is same profile edit parameter; otherwise, <c>false</c>.</value>
	public bool IsSameProfileEditParam{ get{ return( guildProfileEditParam.IsSame( profileEditParamOld ) ); } }
	
	/// <summary>
	/// Raises the singleton awake event.
	/// </summary>
	protected override void OnSingletonAwake()
	{
		// Started by name so OnSingletonDestroy can stop it by the same name.
		StartCoroutine( "BuildScene" );
	}

	/// <summary>
	/// Raises the singleton destroy event.
	/// </summary>
	protected override void OnSingletonDestroy()
	{
		StopCoroutine( "BuildScene" );

		// Destroys every panel made under Group, including the edit view.
		UIManager.ClearGroup( Group );
	}

	/// <summary>
	/// ビュー更新.
	/// </summary>
	/// <param name="_param">プロフィールパラム.</param>
	public void UpdateTopView( GuildProfileEditParam _param )
	{
		// Writes the edited values into the held response and then redraws the info view from it;
		// guildInfoView must be set through InfoView first.
		_param.GetParam( ref gameGuildResponse );
		
		guildInfoView.SetupProfile( gameGuildResponse );
	}

	/// <summary>
	/// SendMessage実行用：シーンのIn演出が完了した.
	/// </summary>
	private void SendCompleteFadein()
	{
	}

	/// <summary>
	/// SendMessage実行用：通信完了.
	/// </summary>
	private void SendCompleteConnect()
	{
		// Either this message or the request callback can release BuildScene.
		is_connect_done = true;
	}
	
	/// <summary>
	/// SendMessage実行用：アセットバンドルの読み込み完了.
	/// </summary>
	private void SendCompleteAssetBundle()
	{
	}

	/// <summary>
	/// SendMessage実行用：シーンのOut演出が完了した.
	/// </summary>
	private void SendCompleteFadeout()
	{
	}
	
	/// <summary>
	/// SendMessage 実行:戻る.
	/// </summary>
	private void SendMessageBack()
	{
		// This same check is repeated in BackAction, so direct calls to BackAction are also
		// blocked while locked.
		if ( ( controller != null )
		  && ( controller.BackLock ) )
			return;// ロック中は何もしない.
		
		ToolLog.SetLogAction(LogActionDef.COMMON_BACK_ESCAPE);// 1003.プロフィール編集画面:戻るボタンを押下
		
		BackAction();
	}
	
	/// <summary>
	/// 戻る処理アクション.
	/// </summary>
	private void BackAction()
	{
		if ( ( controller != null )
		  && ( controller.BackLock ) )
			return;// ロック中は何もしない.
		
		if ( view != null )
		{
			// Input on the view is turned off before the scene change so taps during the
			// transition do nothing.
			SystemFunction.DisableEvents( view.gameObject );
		}
		
		SeManager.PlaySE( SECommonDef.BUTTON_OK );

		SceneManager.BackScene();
	}
	
	/// <summary>
	/// 編集用パラム.
	/// </summary>
	public class GuildProfileEditParam
	{
		/// <summary>
		/// 称号ID.
		/// </summary>
		public int title;
		
		/// <summary>
		/// 募集設定.
		/// </summary>
		public int condition;
		
		/// <summary>
		/// ギルドポリシー.
		/// </summary>
		public int policy;
		
		/// <summary>
		/// 参加受付.
		/// </summary>
		public int approve;
		
		/// <summary>
		/// チャット入力制限値.
		/// </summary>
		public int chat_limit;
		
		/// <summary>
		/// ギルドコメント.
		/// </summary>
		public string comment;

		/// <summary>
		/// コンストラクタ.
		/// </summary>
		public GuildProfileEditParam()
		{
		}

		/// <summary>
		/// プロフィールを設定.
		/// </summary>
		/// <param name="_param">レスポンスパラメータ.</param>
		public void MakeParam( GameGuildResponse _param )
		{
			title        = _param.title;
			condition    = _param.condition;
			policy       = _param.policy;
			approve      = _param.approve;
			chat_limit   = _param.c_limit;
			// string.Copy throws on a null comment, so the response must always carry a string.
			comment      = string.Copy( _param.comment );
		}
		
		/// <summary>
		/// プロフィールを取得.
		/// </summary>
		/// <param name="_param">レスポンスパラメータ参照.</param>
		public void GetParam( ref GameGuildResponse _param )
		{
			_param.title        = title;
			_param.condition    = condition;
			_param.policy       = policy;
			_param.approve      = approve;
			_param.c_limit      = chat_limit;
			_param.comment      = string.Copy( comment );
		}
		
		/// <summary>
		/// プロフィールを設定.
		/// </summary>
		/// <param name="_param">レスポンスパラメータ.</param>
		public void CopyParam( GuildProfileEditParam _param )
		{
			title        = _param.title;
			condition    = _param.condition;
			policy       = _param.policy;
			approve      = _param.approve;
			chat_limit   = _param.chat_limit;
			comment      = string.Copy( _param.comment );
		}
		
		/// <summary>
		/// 保存して無い事をチェック.
		/// </summary>
		/// <param name="_param">レスポンスパラメータ.</param>
		public bool IsSame( GuildProfileEditParam _param )
		{
			// Returns true only when all six fields match; any difference returns false at once.
			bool is_apply = false;
			
			if ( title != _param.title )
				return is_apply;
			
			if ( condition != _param.condition )
				return is_apply;
			
			if ( policy != _param.policy )
				return is_apply;
			
			if ( approve != _param.approve )
				return is_apply;
			
			if ( chat_limit != _param.chat_limit )
				return is_apply;
			
			// comment must not be null, or Equals throws.
			if ( comment.Equals( _param.comment ) == false )
				return is_apply;
			
			is_apply = true;
			
			return is_apply;
		}
		
		/// <summary>
		/// プロフィールパラメータ初期化.
		/// </summary>
		public void InitParam()
		{
			title           = 0;
			condition       = 0;
			policy          = 0;
			// A fresh profile starts with approve set to 1 and every other number at 0.
			approve         = 1;
			chat_limit      = 0;
			comment         = string.Empty;
		}
		
		/// <summary>
		/// ギルドプロフィール称号設定されているか.
		/// </summary>
		/// <returns><c>true</c>, if favorite entry was ised, <c>false</c> otherwise.</returns>
		public bool IsFavoriteEntry()
		{
			// Title ids above 0 count as set; 0 and negatives do not.
			return( this.title > 0 );
		}
	}

	/// <summary>
	/// Builds the scene.
	/// </summary>
	/// <returns>The scene.</returns>
	private IEnumerator BuildScene()
	{
		ToolLog.SetLogAction(LogActionDef.SCENE_GUILD_PROFILE_EDIT);
		// The scene manager singleton must exist before the request can be made.
		while(SingletonBase<SceneManager>.Instance==null){
			yield return null;
		}
		// プロフィール作成に必要な情報取得要求.
		ConnectManager.RequestGuildCreateSearch( RequestGuildCreateSearchFinished, null );
		
		// A failed request never sets the flag, so the coroutine waits here forever.
		while( is_connect_done==false ){
			yield return null;
		}
		
		// The search response has to be read before any other request replaces it.
		GameGuildSearchResponse res = ConnectManager.Response<GameGuildSearchResponse>();
		
		Debug.Log ( "InstantiatePanel : プロフィール編集画面作成" );
		
		// プロフィール編集画面作成.
		view = UIManager.InstantiatePanel( GuildProfileEditPrefabPath, Group ).GetComponent<GuildProfileEditView>();
		// The view is set up from guildProfileEditParam, so GuildResponse has to be set before
		// this point.
		view.Setup( guildProfileEditParam );
		
		controller = gameObject.AddComponent<GuildProfileEditController>();		
		controller.Setup( res, view );
		
		view.WindowAllIn();
	}
	

	/// <summary>
	/// コールバック.
	/// </summary>
	/// <param name="_success">成功か.</param>
	private void RequestGuildCreateSearchFinished( bool _success )
	{
		// On failure the flag stays false and BuildScene does not go on.
		if ( _success == false )
			return;

		is_connect_done = true;
	}
}
