using System.Collections;
using UnityEngine;

/// <summary>
/// Scene entry for the friend screen (friend_list): builds the friend panel, hands it with its
/// data model to a FriendController and sets up the launcher.
/// </summary>
public class FriendMain : SingletonBase<FriendMain>
{
	private const string Group = "friend_list";
	private const string FriendPrefabPath = "Assets/Design/MenuUI/MenuFlow/Friend/FriendTabBar/Prefab/panel_friend.prefab";

	private FriendController controller;
	private FriendDatamodel datamodel;
	private FriendView view;

	protected override void OnSingletonAwake()
	{
		StartCoroutine("BuildScene");
	}

	protected override void OnSingletonDestroy()
	{
		StopCoroutine("BuildScene");
		UIManager.ClearGroup(Group);
		ModalDialog.ClearAllDialog();
		Launcher.Manager.Clear();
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
		// While a request runs the controller holds the lock and back does nothing.
		if (controller == null || controller.BackLock)
		{
			return;
		}
		Heaven.ToolLog.SetLogAction(LogActionDef.COMMON_BACK_ESCAPE);
		SystemFunction.DisableEvents(view.gameObject);
		SeManager.PlaySE(SECommonDef.BUTTON_OK);
		SceneManager.BackScene();
	}

	IEnumerator BuildScene()
	{
		while (SceneManager.Instance == null)
		{
			yield return null;
		}

		view = UIManager.InstantiatePanel(FriendPrefabPath, Group).GetComponent<FriendView>();
		datamodel = new FriendDatamodel();
		controller = gameObject.AddComponent<FriendController>();
		controller.Setup(view, datamodel);

		Launcher.Manager.Setup(null);
	}
}
