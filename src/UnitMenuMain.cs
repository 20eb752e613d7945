/*
 * Drives the unit menu scene as a singleton. On awake a coroutine waits for SceneManager and
 * builds the menu panel. It then waits until SendCompleteConnect has flagged the connection as
 * done. After that it passes the server's campaign list and new-item flags to the view and starts
 * the tutorial opener. Going back, by the view's close action or by SendMessageBack, plays a
 * sound, stops input on the panel and returns to MyPage. Destroying the singleton clears the
 * panel's UI group.
 */
using System.Collections;
using Heaven;

public class UnitMenuMain : SingletonBase<UnitMenuMain>
{
    public const string Group = "unit_menu";
    public const string MenuPrefabPath = "Assets/Design/MenuUI/MenuFlow/Unit/UnitMenu/Prefab/panel_unit_menu.prefab";

    private bool isCompleteConnect = false;
    private UnitMenuView unitMenu;

    protected override void OnSingletonAwake()
    {
        // The coroutine is started by name, so this string must match the BuildScene method name
        // exactly.
        StartCoroutine("BuildScene");
    }

    protected override void OnSingletonDestroy()
    {
        UIManager.ClearGroup(Group);
    }

    private void SendCompleteFadein()
    {
    }
    private void SendCompleteConnect()
    {
        // Set true only here; BuildScene's second wait loop does not finish until this has run.
        isCompleteConnect = true;
    }
    private void SendCompleteAssetBundle()
    {
    }
    private void SendCompleteFadeout()
    {
    }

    /// <summary> 戻るボタンを押したときに送られてくる </summary>
    private void SendMessageBack()
    {
        //何時から操作したか
        Heaven.ToolLog.SetLogAction(ActionLog.ID.BACK_BELU_BTN);
        BackAction();
    }

    private void BackAction()
    {
        SeManager.PlaySE(SECommonDef.BUTTON_OK, false);
        // Events on the menu are turned off before the scene change, so further taps on the panel
        // are not handled during the return.
        SystemFunction.DisableEvents(unitMenu.gameObject);
        SceneManager.ReturnToScene(SceneManager.SceneList.MyPage, SceneManager.Type.Object, true, 0.3f, true, true, false, true);
    }

    // 全体を組み立てる
    private IEnumerator BuildScene()
    {
        while (SceneManager.Instance == null)
        {
            yield return null;
        }

        unitMenu = UIManager.InstantiatePanel(MenuPrefabPath, Group).GetComponent<UnitMenuView>();
        // Set right after instantiation and before the view's Start, which reads closeAction when
        // it builds the menu bar.
        unitMenu.closeAction = BackAction;

        //チュートリアルの封印強制情報更新                                                     
        Tutorial.TutorialSealedManager.SealedEnforce();

        // Polls once per frame; without SendCompleteConnect the rest of the build never runs.
        while (!isCompleteConnect)
        {
            yield return null;
        }

        // 何時から操作したか
        Heaven.ToolLog.SetLogAction(ActionLog.ID.TOP_UNIT);

        GameUnitTopResponse res = ConnectManager.Response<GameUnitTopResponse>();
        // If there is no response, the view keeps its Awake state: all new marks hidden and no
        // campaign banners set.
        if (res != null)
        {
            unitMenu.SetCampaign(res.c_list);
            // The server flags are integers, and only the value 1 turns a mark on.
            unitMenu.ChipChanged(res.rc_fg == 1);
            unitMenu.EvolveChanged(res.tac_fg == 1);
            unitMenu.CollectionNew(res.album_fg == 1);
        }

        Tutorial.TutorialOpenMain.StartOperator(Tutorial.TutorialOpenMain.OpenType.UnitTop);
    }
}
