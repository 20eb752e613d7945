using System;
using System.Collections;
using System.Collections.Generic;
using Tutorial;

public class PvPMenuMain : SingletonBase<PvPMenuMain>
{
    //-------------------------------------------------------------------
    // PvPMenu で、主に利用する[Scene]情報構造体
    //-------------------------------------------------------------------
    public const string menuPrefab = "Assets/Design/MenuUI/MenuFlow/PvP/PvpMenu/Prefab/panel_pvp_main.prefab";
    public static readonly string Group = "pvp_menu";

    private bool isCompleteConnect;

    private PvPMenuView view;                     // PvP画面へ渡すView
    private PvPMenuDatamodel datamodel;           //              データモデル
    private PvPMenuController controller;         //              Controller
    //-------------------------------------------------------------------

    protected override void OnSingletonAwake()
    {
        isCompleteConnect = false;

        StartCoroutine("BuildScene");

#if RECORD_ACTION_LOG
        Heaven.ToolLog.SetLogAction(Heaven.ToolLog.LOG.PVP_TOP);
#endif
    }

    protected override void OnSingletonDestroy()
    {
        StopCoroutine("BuildScene");
        isCompleteConnect = false;

        UIManager.ClearGroup(Group);
    }

    /// <summary>フェードインが完了したらよばれる</summary>
    private void SendCompleteFadein()
    {
    }

    /// <summary>通信データが完了したらよばれる</summary>
    private void SendCompleteConnect()
    {
        isCompleteConnect = true;
    }

    /// <summary>アセットバンドルが完了したらよばれる</summary>
    private void SendCompleteAssetBundle()
    {
    }

    /// <summary>フェードアウトが完了したらよばれる？</summary>
    private void SendCompleteFadeout()
    {
    }

    private void SendMessageBack()
    {
#if RECORD_ACTION_LOG
        Heaven.ToolLog.SetLogAction(Heaven.ToolLog.LOG.PVP_BACK);
#endif
        BackAction();
    }

    private void BackAction()
    {
        //決定音
        SeManager.PlaySE(SECommonDef.BUTTON_OK, false);

        SystemFunction.DisableEvents(view.gameObject);
        SceneManager.ReturnToScene(SceneManager.SceneList.MyPage, SceneManager.Type.Object, true);
    }

    /// <summary>
    /// Sceneの構築
    /// </summary>
    /// <returns></returns>
    private IEnumerator BuildScene()
    {
        while (AssetBundleManager.IsDone == false)
            yield return null;

        //-------------------------------------------------------------------
        // PvP画面で、はじめに表示しておく画面管理の初期値
        PvPMenuView.TabType initTab = PvPMenuView.TabType.Player;
        // BattleVsで利用しているのでマジックナンバー
        int arenaResult = 0;

        if (SceneManager.CurrentScene.args != null)
        {
            object obj;
            if (SceneManager.CurrentScene.args.TryGetValue("tab_type", out obj))
            {
                initTab = (PvPMenuView.TabType)obj;
            }
            if (SceneManager.CurrentScene.args.TryGetValue("result_type", out obj))
            {
                // 次画面で、結果画面が始まらないように、遷移前の結果判定の中から取りだしておく
                arenaResult = (int)obj;
            }
            if (SceneManager.CurrentScene.args.TryGetValue("battle_type", out obj))
            {
                switch ((VsDataManager.VSType)obj)
                {
                    case VsDataManager.VSType.BATTLE:
                        initTab = PvPMenuView.TabType.Player;
                        break;
                    case VsDataManager.VSType.RIVAL:
                        initTab = PvPMenuView.TabType.Rival;
                        break;
                    case VsDataManager.VSType.REVENGE:
                        initTab = PvPMenuView.TabType.Log;
                        break;
                }
            }
        }
        //-------------------------------------------------------------------

        while (SceneManager.Instance == null)
            yield return null;

        while (isCompleteConnect == false)
            yield return null;

        view = UIManager.InstantiatePanel(menuPrefab, Group).GetComponent<PvPMenuView>();
        view.closeAction = BackAction;

        yield return 0;
        //-------------------------------------------------------------------

        var res = ConnectManager.Response<GameArenaTopResponse>();
        if (res != null)
        {
            var tmpDatamodel = new PvPMenuDatamodel(res);   // ここで一時保存しておいてから
            // ここまで来ていれば、通信処理は全部成功であることを確認してから表示させる
            datamodel = tmpDatamodel;

            if (res.rookie_end != 0)
            {
                string msg = res.rookie_end == 1 ? "PVP_MAIN_TOP_POP_WINDOW_ROOKIE_END_WINS_TXT_MSG"  // 規定勝利数をさしている場合
                                        : "PVP_MAIN_TOP_POP_WINDOW_ROOKIE_END_TERM_TXT_MSG";       // 期間が終わっている場合
                bool open = true;
                CommonDialog.ShowOKDialog(Localization.Get("PVP_MAIN_TOP_POP_WINDOW_ROOKIE_END_TITLE"),
                        Localization.Get(msg), Localization.Get("PVP_MAIN_TOP_POP_WINDOW_ROOKIE_END_BTN_OK"),
                        null, () => { open = false; },
                        null, false);

                yield return new UnityEngine.WaitWhile(() => { return open; });
            }

            bool rookie = datamodel.ResponseTop.is_rookie == 1;
            TutorialSealedManager.OpenArenaMain(rookie);

            controller = gameObject.AddComponent<PvPMenuController>();
            controller.Setup(datamodel, view, initTab, arenaResult);

            // ローカルプッシュ情報
            LocalPushManager.UpdateTimeMax(LocalPushManager.PUSH_KEY.PUSH_EN_FULL_RECOVER, res.ep_time_max);
        }
    }
}
