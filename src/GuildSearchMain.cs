/*
 * Runs the guild search screen as a singleton scene. On awake it restores the search conditions
 * and selected guild id from scene args when the guild top screen sent them back, or else resets
 * them to defaults. BuildScene then waits for SceneManager and the connect-complete message,
 * creates the background and search panels, and sets up the controller with the search response.
 * If a previous result came back in the args, it reopens that result window.
 */
using System.Collections.Generic;
using UnityEngine;
using Heaven;

public class GuildSearchMain : SingletonBase<GuildSearchMain>
{
    public const string Group = "guildSearch";
    public const string Layer = "BackGround";
    public const string GuildIntroBGPrefabPath = "Assets/Design/MenuUI/MenuFlow/Guild/Prefabs/panel_guild_intro_bg.prefab";
    public const string GuildSearchPrefabPath = "Assets/Design/MenuUI/MenuFlow/Guild/Prefabs/panel_guild_intro_search.prefab";

    /// <summary>
    /// Sent to and back from the guild top screen under "search_param", so the entered conditions
    /// survive the trip.
    /// </summary>
    public class GuildSearchParam
    {
        public string name; // ギルド名
        public int title; // 称号ID
        public int condition; // ギルド参加条件
        public int policy; // ギルド方針
        public int approve; // ギルド参加許可設定
        public int chat_limit; // チャットの公開設定
        public int start; // ソート順番号(開始)
        public int end; // ソート順番号(終了)
        public int rec_sch; // オススメチェック

        // 初期化
        public void InitParam()
        {
            // Defaults: empty name, title and condition 0, policy, approve and chat_limit -1, the
            // sort range 0 to 50, and the recommend check on (1).
            name = string.Empty;
            title = 0;
            condition = 0;
            policy = -1;
            approve = -1;
            chat_limit = -1;
            start = 0;
            end = 50;
            rec_sch = 1;
        }
    }

    GuildSearchController controller;
    GuildIntroBGView viewBG;
    GuildSearchView view;
    bool is_connect_done = false;

    int selected_guild_id;
    /// <summary>
    /// Created here so ResetSearchParam has an object to fill when no args were passed.
    /// </summary>
    GuildSearchParam guildSearchParam = new GuildSearchParam();

    //--------------------------------------------------

    protected override void OnSingletonAwake()
    {
        BgmManager.StartByType(BGMType.BGM_F01);
        object _obj;
        if (SceneManager.CurrentScene.args != null && SceneManager.CurrentScene.args.TryGetValue("search_param", out _obj)) {
            guildSearchParam = _obj as GuildSearchParam;

            // guild_id is read whenever search_param is present; the cast needs a boxed int.
            SceneManager.CurrentScene.args.TryGetValue("guild_id", out _obj);
            selected_guild_id = (int)_obj;
        }
        else {
            selected_guild_id = 0;

            ResetSearchParam();
        }

        StartCoroutine("BuildScene");
    }

    protected override void OnSingletonDestroy()
    {
        StopCoroutine("BuildScene");

        UIManager.ClearGroup(Group);
    }

    //--------------------------------------------------

    private void SendCompleteFadein()
    {
    }

    private void SendCompleteConnect()
    {
        // BuildScene waits for this flag before building any panel.
        is_connect_done = true;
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
        if (controller != null && controller.BackLock)
        {
            return;
        }

        if (view != null) SystemFunction.DisableEvents(view.gameObject);
        SeManager.PlaySE(SECommonDef.BUTTON_OK);

        SceneManager.BackScene();
    }

    //--------------------------------------------------
    // シーン構築

    private System.Collections.IEnumerator BuildScene()
    {
        ToolLog.SetLogAction((int)ToolLog.Action.SCRN_OPEN_GUILD_SEARCH);

        while (SingletonBase<SceneManager>.Instance == null)
            yield return null;

        while (!is_connect_done) {
            yield return null;
        }

        viewBG = UIManager.InstantiatePanel(GuildIntroBGPrefabPath, Group).GetComponent<GuildIntroBGView>();
        view = UIManager.InstantiatePanel(GuildSearchPrefabPath, Group).GetComponent<GuildSearchView>();

        view.closeAction = BackAction;

        // The view gets the conditions before the controller is set up with the search response;
        // then all windows slide in.
        view.Setup(guildSearchParam);

        GameGuildSearchResponse res = ConnectManager.Response<GameGuildSearchResponse>();

        controller = gameObject.AddComponent<GuildSearchController>();
        controller.Setup(res, view);

        view.WindowAllIn();

        if (SceneManager.CurrentScene.args != null) {
            object _obj;
            if (SceneManager.CurrentScene.args.TryGetValue("search_result", out _obj)){
                GameGuildSearchResultResponse result = _obj as GameGuildSearchResultResponse;
                if (result != null) {
                    object _verObj;
                    // ver_value falls back to 0 if the key is absent. Together with the guild id
                    // and conditions, it reopens the result window the user left for the guild top
                    // screen.
                    float ver_value = 0f;
                    if (SceneManager.CurrentScene.args.TryGetValue("ver_value", out _verObj)){
                        ver_value = (float)_verObj;
                    }
                    controller.OpenSearchResultBeforeWinow(selected_guild_id, ver_value, guildSearchParam, result);
                }
            }
        }
    }

    private void ResetSearchParam()
    {
        guildSearchParam.InitParam();
    }
}
