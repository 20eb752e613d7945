/*
 * Singleton entry point of the guild-creation scene. On awake it takes creation parameters passed
 * in the scene arguments under "create_param", or else resets its own to defaults. It then runs
 * BuildScene, which waits for the scene manager and for the connect-complete message. After that
 * it creates the background and form panels, hands them the parameters and attaches a controller
 * fed by the guild search response. Back input is ignored while that controller holds BackLock.
 */
using System.Collections;
using System.Collections.Generic;

using UnityEngine;

public class GuildCreateMain : SingletonBase<GuildCreateMain> {
	public const string	Group				= "guildCreate";
	public const string	Layer				= "BackGround";

	public const string	GuildIntroBGPrefabPath			= "Assets/Design/MenuUI/MenuFlow/Guild/Prefabs/panel_guild_intro_bg.prefab";
	public const string	GuildCreatePrefabPath			= "Assets/Design/MenuUI/MenuFlow/Guild/Prefabs/panel_guild_intro_formation.prefab";

	private GuildCreateController		controller;
	private GuildIntroBGView			viewBG;
	private GuildCreateView				view;

	private bool is_connect_done				= false;

	/// <summary>
	/// Settings of the guild being created. After InitParam, approve is 1, the other numbers are 0,
	/// the name is empty and the comment is a localized default, so neither IsGuildNameEntry nor
	/// IsFavoriteEntry holds yet.
	/// </summary>
	public class GuildCreateParam {
		public string	name;
		public int		title;
		public int		condition;
		public int		policy;
		public int		approve;
		public int 		chat_limit;
		public string	comment;

		public void InitParam() {
			name		= string.Empty;
			title		= 0;
			condition	= 0;
			policy		= 0;
			approve		= 1;
			chat_limit	= 0;
			comment		= Localization.Get("GUILD_CREATE_DEFAULT_COMMENT");
		}

		public bool IsGuildNameEntry() {
			bool b = true;
			if (name.IsNullOrEmpty()) { b = false; }
			return b;
		}

		public bool IsFavoriteEntry() {
			return title > 0;
		}
	}
	private GuildCreateParam				guildCreateParam = new GuildCreateParam();

	protected override void OnSingletonAwake() {
		object obj;
		if (SceneManager.CurrentScene.args != null && SceneManager.CurrentScene.args.TryGetValue("create_param", out obj)) {
			guildCreateParam = obj as GuildCreateParam;
		}
		else {
			ResetCreateParam();
		}
		// Started by name so that OnSingletonDestroy can stop it with StopCoroutine using the same
		// string.
		StartCoroutine("BuildScene");
	}

	protected override void OnSingletonDestroy() {
		StopCoroutine("BuildScene");
		UIManager.ClearGroup(Group);
	}

	
	private void SendCompleteFadein() {

	}

	private void SendCompleteConnect() {
		// Releases the second wait loop in BuildScene.
		is_connect_done = true;
	}

	private void SendCompleteAssetBundle() {

	}

	private void SendCompleteFadeout() {

	}

	private void SendMessageBack() {
		if (controller != null && controller.BackLock) { return; }
		Heaven.ToolLog.SetLogAction(LogActionDef.COMMON_BACK_ESCAPE);
		BackAction();
	}

	private void BackAction() {
		// Checked again here because the view's close button calls BackAction directly, without
		// going through SendMessageBack.
		if (controller != null && controller.BackLock) { return; }
		if (view != null) {
			SystemFunction.DisableEvents(view.gameObject);
		}
		SeManager.PlaySE(SECommonDef.BUTTON_OK, false);
		SceneManager.BackScene();
	}

	private IEnumerator BuildScene() {
		Heaven.ToolLog.SetLogAction(LogActionDef.SCENE_GUILD_CREATE);
		while (SceneManager.Instance == null)	{ yield return null; }
		// ネットワーク接続が終わるまで何もしない		
		while (!is_connect_done)				{ yield return null; }

		// prefabを生成
		viewBG = UIManager.InstantiatePanel(GuildIntroBGPrefabPath, Group).GetComponent<GuildIntroBGView>();
		view = UIManager.InstantiatePanel(GuildCreatePrefabPath, Group).GetComponent<GuildCreateView>();
		view.closeAction = BackAction;
		view.Setup(guildCreateParam);

		GameGuildSearchResponse res = ConnectManager.Response<GameGuildSearchResponse>();
		// Controller初期化
		controller = gameObject.AddComponent<GuildCreateController>();
		controller.Setup(res, view);

		view.WindowAllIn();
	}

	private void ResetCreateParam() {
		guildCreateParam.InitParam();
	}
}
