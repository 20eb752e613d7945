/*
 * Builds the guild-creation confirmation screen once the scene manager exists, and handles going
 * back from it. On singleton awake, a coroutine creates a background panel and a confirmation
 * panel in one UI group. It reads the creation parameters passed under "create_param" and hands
 * them, with both views, to a newly added controller. BackAction hands the same parameters back to
 * the previous scene under the same key. Destroying the singleton stops the coroutine and clears
 * the group.
 */
using System.Collections;
using System.Collections.Generic;
using Heaven;

public class GuildCreateConfirmationMain : SingletonBase<GuildCreateConfirmationMain> {
    public const string Group = "guildCreateConfirmation";
    public const string Layer = "BackGround";
    public const string GuildIntroBGPrefabPath = "Assets/Design/MenuUI/MenuFlow/Guild/Prefabs/panel_guild_intro_bg.prefab";
    public const string GuildCreatePrefabPath = "Assets/Design/MenuUI/MenuFlow/Guild/Prefabs/panel_guild_intro_formation_confirmation.prefab";

    private GuildCreateConfirmationController controller;
    private GuildIntroBGView viewBG;
    private GuildCreateConfirmationView view;
    private GuildCreateMain.GuildCreateParam guildCreateParam;

    public GuildCreateConfirmationMain() {
    }

    protected override void OnSingletonAwake()
    {
        // Started by name so that StopCoroutine("BuildScene") in OnSingletonDestroy can stop it,
        // so the two strings must stay equal.
        StartCoroutine("BuildScene");
    }

    protected override void OnSingletonDestroy()
    {
        StopCoroutine("BuildScene");
        UIManager.ClearGroup(Group);
    }

    void SendCompleteFadein()
    {
    }

    void SendCompleteConnect()
    {
    }

    void SendCompleteAssetBundle()
    {
    }

    void SendCompleteFadeout()
    {
    }

    void SendMessageBack()
    {
        // The lock is checked here before logging, and again in BackAction, because the view's
        // closeAction calls BackAction directly.
        if (controller != null && controller.BackLock) {
            return;
        }

		ToolLog.SetLogAction(LogActionDef.COMMON_BACK_ESCAPE);
        BackAction();
    }

    void BackAction()
    {
        if (controller != null && controller.BackLock) {
            return;
        }
        // The view is still null when back arrives before BuildScene has created it.
        if (view != null) {
            SystemFunction.DisableEvents(view.gameObject);
        }
        SeManager.PlaySE(SECommonDef.BUTTON_OK, false);
        // Passes the parameters back under "create_param", the same key BuildScene reads from its
        // own args.
        SceneManager.BackScene(new Dictionary<string, object>() {
            { "create_param", guildCreateParam }
        });
    }

    IEnumerator BuildScene()
    {
		ToolLog.SetLogAction(47);
        // CurrentScene is read below, so nothing is built until the scene manager instance exists.
        while (SceneManager.Instance == null) {
            yield return null;
        }

        viewBG = UIManager.InstantiatePanel(GuildIntroBGPrefabPath, Group).GetComponent<GuildIntroBGView>();
		object createPamaraObject;
		// guildCreateParam stays null when there are no args, no "create_param" key, or a value
		// that is not a GuildCreateParam. That null is then passed on to both the view and the
		// controller.
		if (SceneManager.CurrentScene.args != null && SceneManager.CurrentScene.args.TryGetValue("create_param", out createPamaraObject)) {
			guildCreateParam = createPamaraObject as GuildCreateMain.GuildCreateParam;
		}

        view = UIManager.InstantiatePanel(GuildCreatePrefabPath, Group).GetComponent<GuildCreateConfirmationView>();
        // Set before Setup and before the controller exists, so the view's close path reaches
        // BackAction with its BackLock check.
        view.closeAction = BackAction;
        view.Setup(guildCreateParam);

        controller = gameObject.AddComponent<GuildCreateConfirmationController>();
        controller.Setup(guildCreateParam, viewBG, view);

        // The slide-in runs last, once both views and the controller are set up.
        view.WindowAllIn();
    }
}
