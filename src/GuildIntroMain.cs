/*
 * Drives the guild introduction scene: on awake it starts BGM_F01 and the BuildScene coroutine,
 * which waits until the SceneManager singleton exists and until SendCompleteConnect flags the
 * connection as done, then reads the guild-get response. A player who already has a guild is sent
 * straight to the guild menu. Otherwise the background and intro panels, the controller and the
 * launcher are built. Back requests from the back key and from the view's close action both end in
 * BackAction, which respects the controller's BackLock.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class GuildIntroMain : SingletonBase<GuildIntroMain>
{
#region constant
	/// UI用のグループ名.
	public const string Group = "guildIntro";
	/// UI用のレイヤー名.
	public const string Layer = "BackGround";
	/// 背景パネルのプレハブへのパス
	public const string GuildIntroBGPrefabPath	= "Assets/Design/MenuUI/MenuFlow/Guild/Prefabs/panel_guild_intro_bg.prefab";
	/// パネルのプレハブへのパス
	public const string GuildIntroPrefabPath	= "Assets/Design/MenuUI/MenuFlow/Guild/Prefabs/panel_guild_introduction.prefab";
#endregion
	/// コントローラー.
	private GuildIntroController controller = null;
	/// ビュー.
	private GuildIntroBGView viewBG = null;
	private GuildIntroView view = null;
	private bool	is_connect_done = false;


	/// 初期化.
	protected override void OnSingletonAwake()
	{
		BgmManager.StartByType( BGMType.BGM_F01 );
		// Started by name so that OnSingletonDestroy can stop it with the same string.
		StartCoroutine("BuildScene");
	}

	/// 破棄.
	protected override void OnSingletonDestroy()
	{
		// Stops BuildScene before the group's panels and the launcher are cleared.
		StopCoroutine( "BuildScene" );
		// UIマネージャーのクリア.
		UIManager.ClearGroup(Group);
		Launcher.Manager.Clear();
	}

	/// フェードインの終了通知のデリゲート.
	private void SendCompleteFadein()
	{
	}

	// 通信完了コールバック
	private void SendCompleteConnect()
	{
		// This flag is the only thing that releases the wait loop in BuildScene; until it is set,
		// no panel is created.
		is_connect_done = true;
	}

	/// アセットバンドル読み込みの終了通知のデリゲート.
	private void SendCompleteAssetBundle()
	{
	}

	/// フェードアウトの終了通知のデリゲート.
	private void SendCompleteFadeout()
	{
		// 現状で当処理に来る可能性は無いが、書いておく.
	}

	private void SendMessageBack()
	{
		// While the controller holds BackLock, the back key is ignored entirely, including the log
		// below.
		if( controller != null && controller.BackLock ){
			return;
		}
		// The escape action is logged here only. BackAction repeats the lock check because the
		// view's closeAction also calls it directly, without this log.
		Heaven.ToolLog.SetLogAction( LogActionDef.COMMON_BACK_ESCAPE );
		BackAction();
	}

	private void BackAction()
	{
		if( controller != null && controller.BackLock ){
			return;
		}

		if( view != null ){
			// Turns off the panel's input so that further taps cannot fire while the scene is
			// changing.
			SystemFunction.DisableEvents( view.gameObject );
		}

		SeManager.PlaySE( SECommonDef.BUTTON_OK, false );
		// Restores BGM_M01 before leaving, the same track OnSceneChangeDelegate starts for
		// launcher moves.
		BgmManager.StartByType( BGMType.BGM_M01 );

		SceneManager.BackScene();
	}

	private IEnumerator BuildScene()
	{
		Heaven.ToolLog.SetLogAction( LogActionDef.SCENE_GUILD_INTRO );

		//// シーンマネージャの初期化.
		while( SingletonBase<SceneManager>.Instance == null ){
			yield return null;
		}

		//// 通信中ならまつ.
		while( is_connect_done == false ){
			yield return null;
		}
		GameGuildGetResponse	res = ConnectManager.Response<GameGuildGetResponse>();

		// A nonzero guild_id means the player already belongs to a guild. The id is passed to
		// GuildMenu as the "guild_id" parameter, and the coroutine ends before any panel exists,
		// so view and controller stay null.
		if( res.guild_id != 0 ){
			// すでにギルドに加入してたら返してメニューに戻す.
			KeyValuePair<string, object>[] param = new KeyValuePair<string, object>[]{ new KeyValuePair<string, object>( "guild_id", res.guild_id ) };
			SceneManager.ReturnToScene( SceneManager.SceneList.GuildMenu, SceneManager.Type.Object, true, 0.3f, true, true, false, true, param );
			yield break;
		}

		// 背景パネルの生成.
		this.viewBG = UIManager.InstantiatePanel(GuildIntroMain.GuildIntroBGPrefabPath, Group).GetComponent<GuildIntroBGView>();
		// パネルの生成.
		this.view = UIManager.InstantiatePanel(GuildIntroMain.GuildIntroPrefabPath, Group).GetComponent<GuildIntroView>();
		// Closing the panel takes the same path as the back key, minus the log.
		this.view.closeAction = new System.Action( this.BackAction );
		// コントローラーの生成.
		this.controller = this.gameObject.AddComponent<GuildIntroController>();
		// 初期化.
		this.controller.Setup(res, this.view);

		this.view.WindowAllIn();

		Launcher.Manager.Setup();
		// Every launcher-driven scene change restores BGM_M01 and is allowed, because the delegate
		// always returns true.
		Launcher.Manager.SetDepth( 23 );
		Launcher.Manager.SetCheckMoveSceneDelegate(
			new Launcher.Manager.CheckMoveSceneDelegate( OnSceneChangeDelegate )
		);
	}
	
	private bool OnSceneChangeDelegate( string sceneName_ )
	{
		BgmManager.StartByType( BGMType.BGM_M01 );
		return true;
	}
}
