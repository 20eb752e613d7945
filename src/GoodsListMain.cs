/*
 * Drives the shop goods list scene as a singleton. Awake starts BuildScene, which waits for the
 * SceneManager and shows the panel. It then waits until SendCompleteConnect sets
 * isCompleteConnect, reads the shop response and attaches a GoodsListController. Back requests go
 * through BackAction, and the controller's BackLock can block them.
 */
using Heaven;
using System.Collections;
using UnityEngine;

public class GoodsListMain : SingletonBase<GoodsListMain>
{
	public static readonly string Group = "goods_list";
	private const string ShopPrefabPath = "Assets/Design/MenuUI/MenuFlow/Shop/GoodsList/Prefab/panel_goods_list.prefab";
	private bool isCompleteConnect;
	private GoodsListDatamodel goodsListDatamodel;
	private GoodsListController goodsListController;
	private GoodsListView view;

	protected override void OnSingletonAwake()
	{
		this.isCompleteConnect = false;
		// Started by name so that OnSingletonDestroy can stop it with StopCoroutine(string).
		base.StartCoroutine("BuildScene");
	}

	protected override void OnSingletonDestroy()
	{
		base.StopCoroutine("BuildScene");
		this.isCompleteConnect = false;
		// Destroy undoes the build: it stops the coroutine, resets the connect flag, and clears
		// the panel group and the launcher.
		UIManager.ClearGroup(GoodsListMain.Group);
		Launcher.Manager.Clear();
	}

	private void SendCompleteFadein()
	{
	}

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
		if (this.goodsListController != null && this.goodsListController.BackLock)
		{
			return;
		}
		ToolLog.SetLogAction(LogActionDef.COMMON_BACK_ESCAPE);
		this.BackAction();
	}

	private void BackAction()
	{
		if (this.goodsListController != null && this.goodsListController.BackLock)
		{
			return;
		}
		// Events on the view are disabled before leaving so that no further taps reach it during
		// the transition.
		SystemFunction.DisableEvents(this.view.gameObject);
		SeManager.PlaySE(SECommonDef.BUTTON_OK, false);
		SceneManager.BackScene();
	}

	private IEnumerator BuildScene()
	{
		ToolLog.SetLogAction(LogActionDef.SCENE_SHOP);
		while (!SingletonBase<SceneManager>.Instance)
		{
			yield return null;
		}
		BgmManager.StartByType(BGMType.BGM_M01);
		this.view = UIManager.InstantiatePanel("Assets/Design/MenuUI/MenuFlow/Shop/GoodsList/Prefab/panel_goods_list.prefab", GoodsListMain.Group).GetComponent<GoodsListView>();
		this.view.closeAction = new System.Action(this.BackAction);
		while (!this.isCompleteConnect)
		{
			yield return null;
		}
		GameShopSelectResponse gameShopSelectResponse = ConnectManager.Response<GameShopSelectResponse>();
		// Without a response the view stays up, but no data model or controller is created.
		if (gameShopSelectResponse != null)
		{
			this.goodsListDatamodel = new GoodsListDatamodel(gameShopSelectResponse);
			this.goodsListController = base.gameObject.AddComponent<GoodsListController>();
			this.goodsListController.Setup(this.view, this.goodsListDatamodel);
		}
		Tutorial.TutorialOpenMain.StartOperator(Tutorial.TutorialOpenMain.OpenType.Shop, null, true);
		Launcher.Manager.Setup(null);
		Launcher.Manager.SetDepth(9);
		yield break;
	}
}
