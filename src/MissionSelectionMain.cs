/*
 * Builds the mission selection screen. Awake starts the BuildScene coroutine. BuildScene waits for
 * the SceneManager instance and for asset bundle downloads, creates the panel view, then waits
 * until SendCompleteConnect raises isCompleteConnect before it reads the quest list response. When
 * a response exists, the datamodel and controller are created only inside the consume-list update
 * callback, so both stay null until that callback runs. BackAction is given to the view and is
 * also reached through SendMessageBack. Destroy stops the coroutine, closes GetRewardWin and
 * clears the load group and dialogs.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

public class MissionSelectionMain : SingletonBase<MissionSelectionMain>
{
	/// <summary>シーン戻りの多重実行防止</summary>
	private bool push_back_scene = false;

	/// <summary>Datamodel</summary>
	private MissionSelectionDatamodel datamodel;
	/// <summary>Controller</summary>
	private MissionSelectionController controller;		
	/// <summary>View（UI）</summary>
	private MissionSelectionView view;

	/// <summary>ロードグループ</summary>
	public const string Group = "mission_selection";
	/// <summary> プレハブパス </summary>
	public const string MissionPanelPrefabPath = "Assets/Design/MenuUI/MenuFlow/Map/MissionSelection/Prefab/panel_mission_selection.prefab";
	
	/// <summary>
	/// Set only by SendCompleteConnect and polled by BuildScene, which reads the server response
	/// only after it turns true.
	/// </summary>
	private bool	isCompleteConnect = false;
	//====================================================================================================
	protected override void OnSingletonAwake()
	{
		this.isCompleteConnect = false;
		base.StartCoroutine("BuildScene");
	}

	protected override void OnSingletonDestroy()
	{
		//ビルドシーンの終了
		base.StopCoroutine("BuildScene");
		this.isCompleteConnect = false;
		GetRewardWin.Close();
		//ロードグループに登録されている物の破棄
		UIManager.ClearGroup(Group);

		//モーダルダイアログの破棄
		ModalDialog.ClearAllDialog();
	}

	private void SendCompleteFadein()
	{
	}

	/// <summary>
	/// The only Send hook here with an effect: it releases BuildScene's wait for the quest list
	/// response.
	/// </summary>
	private void SendCompleteConnect()
	{
		this.isCompleteConnect = true;
	}

	private void SendCompleteAssetBundle()
	{
	}

	private void SendCompleteFadeout()
	{
	}

	private void SendMessageBack()
	{
		Heaven.ToolLog.SetLogAction(LogActionDef.COMMON_BACK_ESCAPE);
		this.BackAction();
	}

	private void BackAction()
	{
		// This class never clears the flag, so once a back transition has been queued, later back
		// requests are ignored for the life of this object.
		if(push_back_scene == true)
		{
			return;
		}

		//コントローラが存在しなければ戻れない
		if (this.controller == null)
		{
			// The controller is created only in BuildScene's consume-list callback, so back does
			// nothing until the data has loaded.
			return;
		}

		if (this.controller.BackLock)
		{
			return;
		}
		//ピックアップガシャ紹介表示中は戻れない
		if (PickupGashaIntroduction.m_Instance != null)
		{
			return;
		}

		SeManager.PlaySE(SECommonDef.BUTTON_OK, false);
		//子供たちのボタンを押せなくしてからシーンを戻る
		SystemFunction.DisableEvents(this.view.gameObject);

		SceneManager.BackScene();

		// The flag is raised only if BackScene queued a next scene, so a press that found no scene
		// to go to can be retried.
		if(SceneManager.NextScene != null)
		{
			push_back_scene = true;
		}
	}

	private IEnumerator BuildScene()
	{
		Heaven.ToolLog.SetLogAction(LogActionDef.SCENE_QUEST_SELECT);
		//SceneManagerの生成を待つ
		while (SingletonBase<SceneManager>.Instance == null)
		{
			yield return null;
		}

		//全てのアセットバンドルのDLが終わるまで待つ
		while (!AssetBundleManager.IsDone)
		{
			yield return null;
		}

		//ビューインスタンスの生成
		this.view = UIManager.InstantiatePanel(MissionPanelPrefabPath, Group).GetComponent<MissionSelectionView>();
		// Assigned before the data arrives; early presses are absorbed by the null-controller
		// check in BackAction.
		this.view.backAction = this.BackAction;//戻る時のコールバック設定

		//Datamodelを作る前に通信しておく

		//サーバから値を取る
		while (!this.isCompleteConnect)
		{
			yield return null;
		}

		//レスポンスを取る
		GameQuestListResponse packet = ConnectManager.Response<GameQuestListResponse>();
		if (packet != null)
		{
			if (this.view != null)
			{
				this.view.startUpCampaignEndTime = packet.c_time;
			}

			object reload_flag = false;
			// Example: if args holds clear_equal_scene = true and the peeked stack entry has this
			// scene's name, that entry is removed so going back does not reopen this same screen.
			if (SceneManager.CurrentScene.args != null && SceneManager.CurrentScene.args.TryGetValue("clear_equal_scene", out reload_flag)&& (bool)reload_flag && SceneManager.PeekScene.name.Equals(SceneManager.CurrentScene.name))
			{
				SceneManager.RemoveLastStack();
			}

			//消費アイテムステータスの更新
			UserInfo.Inst.UpdateConsumeList((success) =>
				{
					// The callback can run after this screen is destroyed; checking the singleton
					// stops it from building onto a dead object.
					if (SingletonBase<MissionSelectionMain>.Instance != null)
					{
						//Datamodelを作る
						this.datamodel = new MissionSelectionDatamodel(packet);

						//Controllerを作る
						this.controller = this.gameObject.AddComponent<MissionSelectionController>();
						this.controller.Setup(this.datamodel, this.view);
					}
				});

			LocalPushManager.UpdateUserStatus(packet.user);
		}

		// Runs whether or not a quest list response was received.
		DebugMenu.QuestAging.SetUp();

		//チュートリアル上のおまけを起動するためのフック
		Tutorial.TutorialGashaMain.StartOperator();
		Tutorial.TutorialNameInput.StartOperator();
	}
}
