/*
 * Builds the guild mascot overlay that the guild top screen loads additively. BuildScene waits for
 * SceneManager, reads the same GameGuildResponse, and creates the mascot view hidden along with
 * its controller. It then waits for the default face texture and slides the window in only when
 * the response says the player belongs to the guild. Going back just returns to the previous scene
 * unless the controller holds the back lock.
 */
using System.Collections.Generic;
using UnityEngine;
using Heaven;

public class GuildMascotMain : SingletonBase<GuildMascotMain>
{
    public const string Group = "guildMascot";
    public const string Layer = "BackGround";
    public const string GuildMascotPrefabPath = "Assets/Design/MenuUI/MenuFlow/Guild/Prefabs/panel_guild_charactor_olive.prefab";

    /// <summary>
    /// マスコット用表情タイプ
    /// </summary>
    public enum FaceType : int
    {
        Default,
        Anger,
        Sadness,
        Shout,
        Smile,
        Sp,
        Surprise,
        /// <summary>
        /// Max equals 7, the number of faces listed before it.
        /// </summary>
        Max,
    }

    GuildMascotController controller;
    GuildMascotView view;

    //--------------------------------------------------

    protected override void OnSingletonAwake()
    {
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

        // Events are disabled and the OK sound plays before BackScene so the mascot view takes no
        // further taps.
        if (view != null) SystemFunction.DisableEvents(view.gameObject);
        SeManager.PlaySE(SECommonDef.BUTTON_OK);

        SceneManager.BackScene();
	}

    //--------------------------------------------------
    // シーン構築

    private System.Collections.IEnumerator BuildScene()
    {
        ToolLog.SetLogAction((int)ToolLog.Action.SCRN_OPEN_GUILD_MASCOT);

        while (SingletonBase<SceneManager>.Instance == null)
            yield return null;

        Debug.Log("InstantiatePanel : マスコット画面作成");

        // Only is_myguild is read from this response, to decide whether the mascot slides in.
        GameGuildResponse res = ConnectManager.Response<GameGuildResponse>();

        const int mascotId = 13; // 暫定(1体のみに対応)
        view = UIManager.InstantiatePanel(GuildMascotPrefabPath, Group).GetComponent<GuildMascotView>();
        view.Setup(mascotId, FaceType.Default);
        view.WindowOut(); // INするまでは見えなくしておく
        controller = gameObject.AddComponent<GuildMascotController>();
        controller.Setup(mascotId, FaceType.Default, view);

        // テクスチャのロードが完了するまで待つ ※他の画像ロードと同時に見えてしまうの防止
        while (!view.IsLoadedTexture(FaceType.Default))
        {
            yield return null;
        }

        // マスコットINアニメ再生
        // ギルド未所属であれば再生しない
        if (res.is_myguild != 0)
        {
            view.MoveWindowIn(true, null);
        }
    }
}
