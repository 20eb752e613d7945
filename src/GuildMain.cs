/*
 * Runs the guild top screen as a singleton scene. BuildScene reads the scene args, shows the
 * background, waits until SendCompleteConnect sets is_connect_done, then builds the top view,
 * controller, chat view, mascot scene and launcher from the GameGuildResponse. is_myguild from
 * that response decides where back leads. From another guild's page it returns to the search
 * screen with the saved search state, or to the previous scene with a friend count. From one's own
 * guild it unwinds past the intro, create and search scenes.
 */
using System.Collections.Generic;
using UnityEngine;
using Heaven;

public class GuildMain : SingletonBase<GuildMain>
{
    public const string Group = "guild";
    public const string Layer = "BackGround";
    public const string GuildTopBGPrefabPath = "Assets/Design/MenuUI/MenuFlow/Guild/Prefabs/panel_guild_bg.prefab";
    public const string GuildTopPrefabPath = "Assets/Design/MenuUI/MenuFlow/Guild/Prefabs/panel_guild_top.prefab";

    private GuildController controller;
    private GuildTopBGView viewBG;
    private GuildTopView view;
    bool is_connect_done = false;
    /// <summary>
    /// Starts true and is cleared in BuildScene when the response's is_myguild is 0.
    /// </summary>
    bool is_myguild = true;

    public enum ChangeSearchResultFlagType
    {
        None,
        JoinReq,
        Follow
    }

    int search_guild_id;	// 検索からのみ有効
	float search_ver_value;	// 検索からのみ有効
    /// <summary>
    /// searchParam and searchResult come in through the scene args and go back unchanged, so the
    /// search screen can restore its inputs and results.
    /// </summary>
    GuildSearchMain.GuildSearchParam searchParam;
    GameGuildSearchResultResponse searchResult;

    //--------------------------------------------------

    protected override void OnSingletonAwake()
    {
        BgmManager.StartByType(BGMType.BGM_F01);

        StartCoroutine("BuildScene");
    }

    protected override void OnSingletonDestroy()
    {
        StopCoroutine("BuildScene");

        UIManager.ClearGroup(Group);

        Launcher.Manager.Clear();
    }

    //--------------------------------------------------

    // 画面再構築時にクライアントキャッシュを変更する為の処理
    public void ChangeSearchResultResponse(ChangeSearchResultFlagType _type, int _guild_id, int _flag)
    {
        // Stops at the first entry with the given guild id; a null result or list, an unknown id
        // or the None type changes nothing. This result object is the one passed back to the
        // search screen, so a join request or follow made here shows there.
        if (searchResult != null && searchResult.guild_list != null) {
            int count = searchResult.guild_list.Length;
            for (int i = 0; i < count; i++) {
                SSvGuildList _guild = searchResult.guild_list[i];
                if (_guild.guild_id == _guild_id) {
                    switch (_type) {
                    case ChangeSearchResultFlagType.JoinReq:
                        _guild.en_join_req = _flag;
                        break;
                    case ChangeSearchResultFlagType.Follow:
                        _guild.en_flw = _flag;
                        break;
                    default:
                        break;
                    }
                    break;
                }
            }
        }
    }

    //--------------------------------------------------

    private void SendCompleteFadein()
    {
    }

    private void SendCompleteConnect()
    {
        is_connect_done = true;
    }

	private void SendFailedConnect()
	{
		// Returns with the same keys as BackAction's search branch, so the search screen can
		// reopen where the user left.
		SceneManager.BackScene(new Dictionary<string, object>(){
			{"guild_id", search_guild_id},
			{"ver_value", search_ver_value},
            {"search_param", searchParam},
            {"search_result", searchResult},
        });
	}

	private void SendCompleteAssetBundle()
    {
    }

    private void SendCompleteFadeout()
    {
    }

    private void SendMessageBack()
    {
		if (controller != null && controller.BackLock)
		{
			return;
		}
        ToolLog.SetLogAction((int)ToolLog.Action.SCRN_CLOSE_B);
		this.BackAction();
    }
    private void BackAction()
    {
        // Checked again here because the view's closeAction calls BackAction directly, without
        // going through SendMessageBack.
        if (controller != null && controller.BackLock)
        {
            return;
        }

        // Events are disabled before leaving so further taps on the view cannot start a second
        // back.
        if (view != null) SystemFunction.DisableEvents(view.gameObject);
        SeManager.PlaySE(SECommonDef.BUTTON_OK);

        if (!is_myguild) {
            if (searchParam != null) {
                SceneManager.BackScene(new Dictionary<string, object>(){
                    {"guild_id", search_guild_id},
                    {"ver_value", search_ver_value},
                    {"search_param", searchParam},
                    {"search_result", searchResult},
                });
            }
            else {
                ConnectBase connect = new ConnectBase();
                // When the page was opened without search state, the friend offer count is fetched
                // and passed back as friend_notification. If the request fails or the response has
                // another type, the screen stays.
                connect.Request(GameFriendOfferedCntRequest.Create(), (bool success, ServerWebResponse response) => {
                    if (success) {
                        var res = response as GameFriendOfferedCntResponse;
                        if (res != null) {
                            SceneManager.BackScene(new Dictionary<string, object> { { "friend_notification", res.cnt }, { "from_guild_top", 1 } });
                            BgmManager.StartByType(BGMType.BGM_M01);
                        }
                    }
                });
            }
        }
        else {
			// Drops the intro, create, confirmation and search scenes from the history so back
			// from one's own guild skips the joining flow, falling back to MyPage when the stack
			// is empty.
			SceneManager.SkipScene(SceneManager.SceneList.GuildIntro);
			SceneManager.SkipScene(SceneManager.SceneList.GuildCreate);
			SceneManager.SkipScene(SceneManager.SceneList.GuildCreateConfirmation);
			SceneManager.SkipScene(SceneManager.SceneList.GuildSearch);
			if (SceneManager.IsStack)
			{
				SceneManager.BackScene();
			}
			else
			{
                ToolLog.SetLogAction((int)ToolLog.Action.SCRN_OPEN_MYPAGE);
                SceneManager.ReturnToScene(SceneManager.SceneList.MyPage, SceneManager.Type.Object, true, 0.3f, true, true);
			}
        }
    }

    //--------------------------------------------------
    // シーン構築

    private System.Collections.IEnumerator BuildScene()
    {
        ToolLog.SetLogAction((int)ToolLog.Action.SCRN_OPEN_GUILD);

        while (SingletonBase<SceneManager>.Instance == null)
            yield return null;

        if (SceneManager.CurrentScene.args != null) {
            object _obj;
            if(SceneManager.CurrentScene.args.TryGetValue("guild_id", out _obj)){
                // The casts need a boxed int and a boxed float under these keys.
                search_guild_id = (int)_obj;
            }

            if(SceneManager.CurrentScene.args.TryGetValue("ver_value", out _obj)){
                search_ver_value = (float)_obj;
            }

            if (SceneManager.CurrentScene.args.TryGetValue("search_param", out _obj)) {
                searchParam = _obj as GuildSearchMain.GuildSearchParam;
            }

            if (SceneManager.CurrentScene.args.TryGetValue("search_result", out _obj)) {
                searchResult = _obj as GameGuildSearchResultResponse;
            }
        }

        // Created before the connect wait so the background shows while guild data loads; its
        // layer is the one GuildTopBGView's camera adds to its culling mask.
        viewBG = UIManager.InstantiatePanel(GuildTopBGPrefabPath, Group).GetComponent<GuildTopBGView>();
        NGUITools.SetLayer(viewBG.gameObject, LayerMask.NameToLayer(Layer));

        while (!is_connect_done)
        {
            yield return null;
        }

        var res = ConnectManager.Response<GameGuildResponse>();
        view = UIManager.InstantiatePanel(GuildTopPrefabPath, Group).GetComponent<GuildTopView>();
        if (res.is_myguild == 0) {
            view.closeAction = BackAction;
            is_myguild = false;
        }

        view.chatTopView.gameObject.SetActive(false);

        // The controller is set up only once the menu bar's bottom view exists.
        while (GuildMenuBarManager.menuBottomViewInstance == null)
        {
            yield return null;
        }

        controller = gameObject.AddComponent<GuildController>();
        controller.Setup(res, view);

        if (is_myguild) {
            // For one's own guild the request carries the member list and is not awaited; for
            // another guild it uses -1, and the coroutine waits for it before creating the chat
            // view.
            ChatManager.Instance.RequestGuildInfo(res.guild_id, res.mem_list);
        }
        else {
            ChatManager.Instance.RequestGuildInfo(-1);
            while (ChatManager.Instance.IsGuildInfoRequesting)
            {
                yield return null;
            }
        }

        ChatViewControllMain chatScene = ChatManager.Instance.CreateChatView(GuildMain.Group, view.chatTopView, res.guild_id, res.c_limit);
        // Depth 12 here and 13 for the launcher below keep the launcher drawn above the chat.
        chatScene.ChangePanelDepth(12);

        if (!SceneManager.IsExistScene(SceneManager.SceneList.GuildMascot))
        {
            GuildMascotMain guildMascotMain = SceneManager.LoadAdditiveWithAttachCurrentScene(SceneManager.SceneList.GuildMascot).GetComponent<GuildMascotMain>();
        }

        if (res.is_grade_lvup == 1) {
            controller.GradeUp();
            // Clearing the flag on the stored response keeps a rebuild that reads the same
            // response from playing the grade-up again.
            res.is_grade_lvup = 0;  // 一度だけ実行する
        }

        Launcher.Manager.Setup();
        Launcher.Manager.SetDepth(13);
        Launcher.Manager.SetCheckMoveSceneDelegate(OnSceneChangeDelegate);
    }

    /// <summary>
    /// Before the launcher changes scene, switches the BGM back to BGM_M01 and always allows the
    /// move by returning true.
    /// </summary>
    bool OnSceneChangeDelegate(string sceneName_)
    {
        BgmManager.StartByType(BGMType.BGM_M01);
		return true;
    }
    //--------------------------------------------------

}
