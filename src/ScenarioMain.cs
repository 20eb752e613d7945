/*
 * Runs the scenario selection scene. On singleton awake it starts BuildScene, a coroutine that
 * waits for SceneManager to exist and for SendCompleteConnect to set the connect flag. It then
 * instantiates the view, builds a ScenarioDatamodel from the stored response, and attaches a
 * ScenarioController wired to both. Back requests go through the controller, which decides whether
 * the scene may be left.
 */
using System.Collections;
using UnityEngine;
using Heaven;

/// <summary>
/// 500501(GMMGAL)のロジック部分(Controller)
/// </summary>
public class ScenarioMain : SingletonBase<ScenarioMain>
{
	#region 定数
	//グループ名
	public const string Group = "scenario_main";
    //プレハブ名
    public const string PrefabPath = "Assets/Design/MenuUI/MenuFlow/Option/ScenarioSelection/Prefab/panel_scenario_selection.prefab";
	#endregion

	#region フィールド
	private bool isCompleteConnect;//通信が終わったかのフラグ

	//Controller
	private ScenarioController controller;
	//Datamodel
	private ScenarioDatamodel datamodel; 
	#endregion

	#region Privateメソッド
	//シーン処理
	private IEnumerator BuildScene()
	{
        Heaven.ToolLog.SetLogAction(LogActionDef.SCENE_SCENARIO);
		//SceneManagerの準備を待つ
		while (SceneManager.Instance == null)
        {
			yield return null;
		}

		//通信が終了するまで待つ
		while (!this.isCompleteConnect)
        {
			yield return null;
		}

		//画面の生成
        var view = UIManager.InstantiatePanel(PrefabPath, Group).GetComponent<ScenarioView>();
        // Assigned right after instantiation, so the view's Start, which hands this to the menu
        // bar, already sees it.
        view.backAtion = BackAction;
		
		//modelの生成
		var res = ConnectManager.Response<GameMenuAlbumSenarioResponse>();
		// With no response, neither model nor controller is created, and BackAction then leaves
		// the scene unchanged.
		if(res != null)
		{
			this.datamodel = new ScenarioDatamodel(res);
		
			//Controller付与
			this.controller = this.gameObject.AddComponent<ScenarioController>();

			//ビューとモデルをコントローラーにセット
			this.controller.Setup(view, this.datamodel);
		}
	}
	#endregion


    #region コールバック
    //シナリオ
    private void SendCompleteConnect()
    {
        //通信終了フラグ
        this.isCompleteConnect = true;
    }
	#endregion

    #region 基本
    protected override void OnSingletonAwake()
    {
        // Started by name so that OnSingletonDestroy can stop it with the same string.
        this.StartCoroutine("BuildScene");
    }

    protected override void OnSingletonDestroy()
    {
        this.StopCoroutine("BuildScene");

        UIManager.ClearGroup(Group);
    }

    private void SendMessageBack()
    {
        Heaven.ToolLog.SetLogAction(LogActionDef.COMMON_BACK_ESCAPE);
        BackAction();
	}
    #endregion

    /// <summary>
    /// 戻るボタン処理
    /// </summary>
    private void BackAction()
    {
        //controllerで戻って良いか確認する
        if (this.controller != null && this.controller.BackAction())
        {
            SceneManager.BackScene();
        }
    }
}
