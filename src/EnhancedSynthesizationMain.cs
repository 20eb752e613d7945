/*
 * Scene root singleton for the enhanced synthesis screen. Awake starts the BuildScene coroutine.
 * It waits for the SceneManager singleton, creates the main panel and wires its close and back
 * actions, then waits until SendCompleteConnect sets isCompleteConnect. Only then does it build
 * the data model and controller from the GameCardCombineTopResponse. Back handling and gold redraw
 * go through the controller and do nothing until it exists. Destruction stops the coroutine and
 * clears the UI groups and launcher that it set up.
 */
using System.Collections;
using Tutorial;
using UnityEngine;

public class EnhancedSynthesizationMain : SingletonBase<EnhancedSynthesizationMain>
{
	public static readonly string Group = "enhanced";

	private bool isCompleteConnect;

	private EnhancedSynthesizationDatamodel dataModel;
	private EnhancedSynthesizationContorller controller;

	protected override void OnSingletonAwake()
	{
		this.isCompleteConnect = false;

		// The coroutine is started by name so that the StopCoroutine(string) call in
		// OnSingletonDestroy can stop it.
		this.StartCoroutine("BuildScene");
	}

	protected override void OnSingletonDestroy()
	{
		this.StopCoroutine("BuildScene");
		this.isCompleteConnect = false;
		UIManager.ClearGroup(Group);
		UIManager.ClearGroup("unit_result");
        
		Launcher.Manager.Clear();
	}

	public void UpdateGoldDraw()
	{
		if (controller != null)
			controller.UpdateGoldDraw();
	}

	void SendCompleteFadein()
	{

	}

	void SendCompleteConnect()
	{
		// Setting this flag releases BuildScene from its second wait loop.
		this.isCompleteConnect = true;
	}

	void SendCompleteAssetBundle()
	{

	}

	void SendCompleteFadeout()
	{

	}

	private void SendMessageBack()
	{
		// This is the same BackLock check as in BackAction, but here it also gates the log entry.
		if (controller != null && !controller.BackLock)
		{
			Heaven.ToolLog.SetLogAction((int)Heaven.ToolLog.ActionType.TAP_RETURNTOP);
			this.BackAction();
		}
	}

	private void BackAction()
	{
		if (controller != null && !controller.BackLock)
		{
			SeManager.PlaySE(SECommonDef.BUTTON_OK, false);
			controller.OpenBaseCardSelectWin(false);
		}
	}

	private IEnumerator BuildScene()
	{
		while (SingletonBase<SceneManager>.Instance == null)
		{
			yield return null;
		}

		Heaven.ToolLog.SetLogAction((int)Heaven.ToolLog.ActionType.LOAD_START_ENHANCED);

		UIManager.BeginGroup(Group);

		var view = UIManager.Instantiate(PanelType.Main, ResourceLoader.Load("Assets/Design/MenuUI/MenuFlow/Unit/UnitSynthesize/ManageSynthesization/Prefab/panel_manage_synthesization.prefab")).GetComponent<EnhancedSynthesizationView>();

		view.closeAction = () =>
		{
			SeManager.PlaySE(SECommonDef.BUTTON_OK, false);
			SceneManager.BackScene();
		};

		view.backAction = () =>
		{
			this.BackAction();
		};

		UIManager.EndGroup();

		// Waits for SendCompleteConnect before reading the server response.
		while (!this.isCompleteConnect)
		{
			yield return null;
		}

		GameCardCombineTopResponse resopnse = null;

		resopnse = ConnectManager.Response<GameCardCombineTopResponse>();
		// With no response, no model or controller is created, yet the tutorial and launcher below
		// still start.
		if (resopnse != null)
		{
			dataModel = new EnhancedSynthesizationDatamodel(resopnse);

			controller = gameObject.AddComponent<EnhancedSynthesizationContorller>();
			controller.Setup(dataModel, view);
		}

		TutorialOpenMain.StartOperator(TutorialOpenMain.OpenType.PowerUp);

		Launcher.Manager.Setup();
        Launcher.Manager.SetDepth(23);
		Launcher.Manager.SetOpenBtnColliderSize(new Vector3(120f, 190f, 0f), Vector3.zero);
	}
}
