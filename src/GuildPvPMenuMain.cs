/*
 * Builds the guild PvP menu scene when the singleton wakes: a coroutine waits for asset bundles,
 * reads the scene arguments to choose the starting tab, waits for the scene manager, and
 * instantiates the menu panel into the guild_pvp_menu UI group. It then creates the datamodel,
 * adds a GuildPvPMenuController to this object and calls its Setup. Destroying the singleton stops
 * the build and clears that UI group. Back navigation plays a sound, disables the view's events
 * and returns to the guild menu.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;

public class GuildPvPMenuMain : SingletonBase<GuildPvPMenuMain>
{
	#region Constant

	public static readonly string Group = "guild_pvp_menu";
	public const string menuPrefab = "Assets/Design/MenuUI/MenuFlow/PvP/PvpMenu/Prefab/panel_simulated_game.prefab";
	
	#endregion // Constant

	private GuildPvPMenuView view;
	private GuildPvPMenuDatamodel datamodel;
	private GuildPvPMenuController controller;
	
	#region Life Cycle
	
	protected override void OnSingletonAwake()
	{
		this.StartCoroutine("BuildScene");

		// [ActionLog] 59 PVP 메뉴에 들어올때
		Heaven.ToolLog.SetLogAction(LogActionDef.SCENE_GUILD_PVP_MENU);
	}
	
	protected override void OnSingletonDestroy()
	{
		this.StopCoroutine("BuildScene");
		UIManager.ClearGroup(GuildPvPMenuMain.Group);
	}
	
	#endregion // Life Cycle
	
	#region Callback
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
		// [ActionLog] 1003 PVP 메뉴 이탈
		Heaven.ToolLog.SetLogAction(LogActionDef.COMMON_BACK_ESCAPE);
		this.BackAction();
	}
	#endregion
	
	#region Private Functions
	private void BackAction()
	{
		SeManager.PlaySE(SECommonDef.BUTTON_OK, false);
		// Turns off input on the view before the scene return starts.
		SystemFunction.DisableEvents(view.gameObject);
		SceneManager.ReturnToScene(SceneManager.SceneList.GuildMenu, SceneManager.Type.Object, true, 0.3f, true, true, false, true, null);
	}
	
	private IEnumerator BuildScene()
	{
		while(AssetBundleManager.IsDone == false) yield return null;
		
		// Defaults to the Player tab. tab_type is written by the controller's button handlers
		// before they leave, and a battle_type of GUILD sets Player again because it is checked
		// last.
		GuildPvPMenuView.TabType	initTab = GuildPvPMenuView.TabType.Player;
		int							arenaResult = 0;
		if(SceneManager.CurrentScene.args != null)
		{
			BgmManager.StartByType(BGMType.BGM_F01);
			object	o;
			if(SceneManager.CurrentScene.args.TryGetValue("tab_type", out o))
			{
				initTab = (GuildPvPMenuView.TabType)o;
			}
			object	n;
			if(SceneManager.CurrentScene.args.TryGetValue("result_type", out n))
			{
				arenaResult = (int)n;
			}
			object	m;
			if(SceneManager.CurrentScene.args.TryGetValue("battle_type", out m))
			{
				VsDataManager.VSType	type = (VsDataManager.VSType)m;
				if(type == VsDataManager.VSType.GUILD) initTab = GuildPvPMenuView.TabType.Player;
			}
		}
		
		while(SingletonBase<SceneManager>.Instance == null) yield return null;
		
		// メニュー表示
		this.view = UIManager.InstantiatePanel(GuildPvPMenuMain.menuPrefab, GuildPvPMenuMain.Group).GetComponent<GuildPvPMenuView>();
		this.view.closeAction = this.BackAction;
		
		// コンポーネント設定
		this.datamodel = new GuildPvPMenuDatamodel();
		this.controller = this.gameObject.AddComponent<GuildPvPMenuController>();
		this.controller.Setup(datamodel, this.view, initTab, arenaResult);
	}
	#endregion // Private Functions
}
