/*
 * Builds the inheritance-ID screen from a coroutine: OnSingletonAwake starts BuildScene, which
 * instantiates the CreateInheritIDView panel inside the create_inherit_id group and points its
 * closeAction at BackAction. Back requests from the view or from SendMessageBack go through
 * BackAction, which lets the view confirm before leaving. OnSingletonDestroy stops the coroutine
 * and clears both the UI group and all modal dialogs.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 引き継ぎ作成
/// </summary>
public class CreateInheritIDMain2 : SingletonBase<CreateInheritIDMain2>
{
	public const string groupName = "create_inherit_id";
	public const string createInheritIDPrefab = "Assets/Design/MenuUI/MenuFlow/Option/CreateInheritID/Prefab/panel_create_inherit_id.prefab";

	private CreateInheritIDView view;

	protected override void OnSingletonAwake()
	{
		// Started by name so that the string overload of StopCoroutine in OnSingletonDestroy can
		// stop it if the object is destroyed mid-build.
		StartCoroutine("BuildScene");
	}

	protected override void OnSingletonDestroy()
	{
		StopCoroutine("BuildScene");
		//-----------------------
		UIManager.ClearGroup(groupName);
		ModalDialog.ClearAllDialog();
	}

	/// <summary>
	// フェード入場完了メッセージ
	/// </summary>
	void SendCompleteFadein()
	{
	}

	/// <summary>
	/// 通信終了メッセージ
	/// </summary>
	void SendCompleteConnect()
	{
	}

	/// <summary>
	/// アセットバンドルロード完了メッセージ
	/// </summary>
	void SendCompleteAssetBundle()
	{
	}

	/// <summary>
	// フェードアウト完了メッセージ
	/// </summary>
	void SendCompleteFadeout()
	{
	}

	//! 一つ前の処理に戻るメッセージ
	void SendMessageBack()
	{
		// Logs the back/escape action, then takes the same path as the view's close button.
		Heaven.ToolLog.SetLogAction(LogActionDef.COMMON_BACK_ESCAPE);

		BackAction();
	}

	void BackAction()
	{
		// Once BuildScene has run, leaving goes through ChangeSceneWarning, which prompts only if
		// a password field holds text; before that the scene goes back at once.
		if (view != null)
		{
			SeManager.PlaySE (SECommonDef.BUTTON_OK, false);
			view.ChangeSceneWarning(delegate
			{
				SceneManager.BackScene();
			});
		}
		else
		{
			SeManager.PlaySE (SECommonDef.BUTTON_OK, false);
			SceneManager.BackScene();
		}
	}

	System.Collections.IEnumerator BuildScene()
	{
		Heaven.ToolLog.SetLogAction(LogActionDef.SCENE_INHERIT_ID);
		// This waits a single frame; if SceneManager.Instance is still null afterwards, the build
		// goes on anyway.
		if (SceneManager.Instance == null)
		{
			yield return null;
		}

		UIManager.BeginGroup(groupName);
		// GetComponent searches only the instantiated root, so the view must sit on the prefab's
		// root object.
		view = UIManager.Instantiate(PanelType.Main, (GameObject)ResourceLoader.Load(createInheritIDPrefab)).GetComponent<CreateInheritIDView>();

		// 戻るボタンのアクションを設定
		view.closeAction = BackAction;
        
		UIManager.EndGroup();
	}
}
