/*
 * Builds the present box scene as a singleton. Awake starts BuildScene, which waits for
 * SceneManager, creates the box panel, then waits until SendCompleteConnect sets isCompleteConnect
 * before reading the present list response and wiring a datamodel and a PresentBoxController to
 * the view, then setting up Launcher.Manager. Back requests come from SendMessageBack or the
 * view's backAction and are ignored while the controller locks back or a PickupGashaIntroduction
 * is open. Destroy stops the build coroutine and clears the UI group, dialogs and launcher state.
 */
using System.Collections;
using UnityEngine;
using Launcher;

/// <summary>
/// プレゼントボックスシーンメイン
/// </summary>
public class PresentBoxMain : SingletonBase<PresentBoxMain>
{
	private const string PresentBoxPrefabPath = "Assets/Design/MenuUI/MenuFlow/PresentBox/Prefab/panel_present_box.prefab";
	private const string Group = "present_box";

	private bool isCompleteConnect = false;
	PresentBoxController controller;
	PresentBoxDatamodel datamodel;
	PresentBoxView view;


	//初期化
	override protected void OnSingletonAwake()
	{
		isCompleteConnect = false;
		StartCoroutine("BuildScene");
	}

	//破棄
	protected override void OnSingletonDestroy()
	{
		//コルーチンが起動した状態でロジックが起動した場合、遷移時にエラーになることがあるので
		//必ず終了時にコルーチン終了
		StopCoroutine("BuildScene");

		isCompleteConnect = false;
		UIManager.ClearGroup(Group);
		ModalDialog.ClearAllDialog();
		Manager.Clear();
	}


	// メッセージ ---------------------------------------------
	void SendCompleteFadein()
	{
	}
	void SendCompleteConnect()
	{
		// Of these message handlers only this one has an effect: it releases the wait in
		// BuildScene.
		isCompleteConnect = true;
	}
	void SendCompleteAssetBundle()
	{
	}

	void SendCompleteFadeout()
	{
	}

	//アクションボタンフレーム
	void SendMessageBack()
	{
		// Checked here as well as in BackAction so that a locked back press writes no log entry.
		if (controller != null && controller.LockBack)
		{//戻る処理をロック
			return;
		}
		//本来は ManagerItemAction から渡すが、あっちはあっちでまだ処理中の処理があるので、
		//とりあえずこちらでログを出しておく（暫定）
		Heaven.ToolLog.SetLogAction(LogActionDef.COMMON_BACK_ESCAPE);

		BackAction();
	}
	private void BackAction()
	{
		// Checked again because the view calls BackAction directly without going through
		// SendMessageBack.
		if (controller != null && controller.LockBack)
		{//戻る処理をロック
			return;
		}
		//ピックアップガシャをボックスから開いている場合、
		//閉じるまで戻れないようにする
		if( PickupGashaIntroduction.m_Instance != null){ return; }

		// Input on the view is turned off so no further taps act during the scene change.
		SystemFunction.DisableEvents(view.gameObject);
		SeManager.PlaySE(SECommonDef.BUTTON_OK);
		SceneManager.BackScene();
	}
	// --------------------------------------------- メッセージ

	/// <summary>
	/// シーンに必要なオブジェクトをコードで組み立てる
	/// </summary>
	IEnumerator BuildScene()
	{
		//ボックスシーン
		Heaven.ToolLog.SetLogAction(LogActionDef.SCENE_PRESENT_BOX);

		//シーンマネージャーの初期化は必ず済ませる
		while( SceneManager.Instance == null ){ yield return null; }

		//プレハブからボックスオブジェクトを生成
		var PanelPresentBox = UIManager.InstantiatePanel(PresentBoxPrefabPath, Group);
		view = PanelPresentBox.GetComponent<PresentBoxView>();
		// The view's back button goes through the same lock checks as the hardware back message.
		view.backAction = BackAction;

		//通信完了を待つ
		while (isCompleteConnect == false)
		{
			// Polls once per frame until the connection message arrives.
			yield return null;
		}

		//レスポンスを初見
		GamePresentListResponse response = ConnectManager.Response<GamePresentListResponse>();

		// A missing response leaves controller and datamodel null, so the scene shows the empty
		// panel and back is never locked.
		if (response != null)
		{
			//データモデル生成
			datamodel = new PresentBoxDatamodel(response);

			//コントローラを処理を行うゲームオブジェクトにアタッチして用意する
			controller = gameObject.AddComponent<PresentBoxController>();
			controller.Setup(view, datamodel);

			//プレゼント管理マネージャーに必須データを渡す
			Launcher.Manager.Setup(null);


			//プレゼント受取時のランチャー表示階層
			Launcher.Manager.SetDepth(14);
			// Sets the collider of the launcher's open button to 120 by 190 with no offset.
			Launcher.Manager.SetOpenBtnColliderSize(new Vector3(120f, 190f, 0f), Vector3.zero);
		}
	}
}
