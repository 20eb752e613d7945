/*
 * Drives the guild PvP menu's two lists, opponents to fight and a battle log, as a small state
 * machine held in seqMode. Setup wires the view's buttons and tab callbacks, and Update's Init
 * state waits for the datamodel before loading the current tab. LoadEnemyList either asks the
 * datamodel for a missing list and waits in MatchListWait or MatchListLogWait, or fills the tab's
 * scroll panel from the cached arrays and settles in Select. The datamodel calls back into
 * callbackMatchList or callbackMatchListLog, which copy the arrays and redraw. Button handlers log
 * an action, store the tab in the scene arguments and move to the formation scene.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
using System.Linq;
using Heaven.Protocol;

public class GuildPvPMenuController : MonoBehaviour
{
	/// <summary>
	/// Steps of the menu sequence; Update acts only on Init, and OnClickReload runs only in Select,
	/// so the wait states block reloads while a request is pending.
	/// </summary>
	public enum Mode
	{
		Init		= 0,
		ReloadTop,
		MatchListWait, 
		MatchListLogWait, 
		Select,
		CheckReload,
		End,
	}
	
	private GuildPvPMenuView				view;
	private GuildPvPMenuDatamodel			datamodel;
	/// <summary>
	/// Last non-empty opponent list received; an empty reply does not replace it. LoadEnemyList
	/// indexes it by the scroll item index.
	/// </summary>
	private SSvGuildArenaMatchData[]		matchList;
	/// <summary>
	/// Last non-empty log list received; handled the same way as matchList, for the Log tab.
	/// </summary>
	private SSvArenaLogList[]				matchListLog;
	private GuildPvPMenuController.Mode		seqMode;
	/// <summary>
	/// Becomes true only when the info window reports it has opened; OnClickInfoMask ignores clicks
	/// until then.
	/// </summary>
	private bool							isOpen;
	/// <summary>
	/// Containers filled by the current panel's ReplaceDelegate; emptied each time LoadEnemyList
	/// redraws.
	/// </summary>
	private List<GuildPvPContainerView> pvpConList = new List<GuildPvPContainerView>();
	
	#region Life Cycle
	
	void Start()
	{
	}
	
	void OnDestroy()
	{
		// Stops Coroutine_PopupInfo if it is still waiting when the component goes away.
		StopAllCoroutines();
	}

	void Update ()
	{
		switch(this.seqMode)
		{
			case GuildPvPMenuController.Mode.Init:{
					// Setup supplies the datamodel; until it runs, Init does nothing and is tried
					// again on the next frame.
					if(this.datamodel == null) break;
					this.StartCoroutine("Coroutine_PopupInfo");
					
					// Reassigning the same tab below fires the view's tab callback wired in Setup,
					// which itself calls LoadEnemyList for that tab before the explicit call at
					// the end of this case.
					GuildPvPMenuView.TabType	current = this.view.CurrentType;

					this.view.objShieldTabPlayer.SetActive(false);
					this.view.objShieldTabLog.SetActive(false);

					bool	c = true;
					bool	d = true;
					this.view.CurrentType = current;
					this.view.SetTabCollider(c, d);

					// Moves seqMode out of Init: to a wait state when the tab's data is missing,
					// or to Select when it is cached. If the view has no panel, nothing changes
					// and Init runs again next frame.
					this.LoadEnemyList(current);
				}break;
			case GuildPvPMenuController.Mode.ReloadTop:{
				}break;
			case GuildPvPMenuController.Mode.MatchListWait:{
				}break;
			case GuildPvPMenuController.Mode.MatchListLogWait:{
				}break;
			case GuildPvPMenuController.Mode.Select:{
				}break;
			case GuildPvPMenuController.Mode.CheckReload:{
				}break;
		}
	}
	/// <summary>
	/// Yields once per frame until a datamodel is set, then ends.
	/// </summary>
	private IEnumerator Coroutine_PopupInfo()
	{
		while(this.datamodel == null){
			yield return null;
		}
	}
	
	#endregion // Life Cycle
	
	#region Setup
	
	public void Setup(
		GuildPvPMenuDatamodel		pvpDatamodel, 
		GuildPvPMenuView			pvpView, 
		GuildPvPMenuView.TabType	startTab, 
		int							arenaBattleResult)
	{
		this.view		= pvpView;
		this.datamodel	= pvpDatamodel;

		// Registers toggle handlers that assign CurrentType when the user picks a tab.
		view.AddTabEvent();
		if(this.view.defSettingBtn != null){
			this.view.defSettingBtn.onClick = OnClickDef;
		}
		if(this.view.infoBtn != null){
			this.view.infoBtn.onClick = OnClickInfo;
		}
		if(this.view.InfoMsk != null){
			this.view.InfoMsk.onClick = OnClickInfoMask;
		}
		// Assigned before tabPlayer and tabLog are set, so the setter only updates the toggles
		// here and loads nothing; the first load comes from Update's Init state.
		this.view.CurrentType = startTab;

		// From here on, every assignment of CurrentType with Player or Log also logs the tab and
		// loads its list.
		this.view.tabPlayer	= () => {
			// [ActionLog] 180001 PVP 메인 플레이어 리스트 클릭
			Heaven.ToolLog.SetLogAction(LogActionDef.GUILD_PVP_TAB_PLAYER);
			LoadEnemyList(GuildPvPMenuView.TabType.Player);
		};
		this.view.tabLog	= () => {
			// [ActionLog] 180002 PVP 메인 리벤지 리스트 클릭
			Heaven.ToolLog.SetLogAction(LogActionDef.GUILD_PVP_TAB_LOG);
			LoadEnemyList(GuildPvPMenuView.TabType.Log);
		};
		
		// Clears any opponent data left over from an earlier battle.
		BattleDataManager.vs_data = null;
	}
	
	#endregion // Setup
	
	#region Callback
	
	/// <summary>
	/// Runs after the datamodel has cached the match-list reply. The array is replaced only by a
	/// non-empty list, so an empty reply keeps the previous opponents. The list is redrawn only if
	/// the Player tab is still showing, since the user may have switched tabs while waiting. On
	/// failure the menu returns to Select; on success with no cached reply, seqMode is left as it
	/// was.
	/// </summary>
	private void callbackMatchList(bool success, ServerWebResponse resp)
	{
		if(success){
			if(this.datamodel.ResponseMatchList != null){
				if(this.datamodel.ResponseMatchList.list != null && this.datamodel.ResponseMatchList.list.Length > 0){
					this.matchList = this.datamodel.ResponseMatchList.list;
				}

				if(this.view.CurrentType == GuildPvPMenuView.TabType.Player) LoadEnemyList(GuildPvPMenuView.TabType.Player);

				this.seqMode = GuildPvPMenuController.Mode.Select;
			}
		}else{
			this.seqMode = GuildPvPMenuController.Mode.Select;
		}
	}
	/// <summary>
	/// Same flow as callbackMatchList, for the log request and the Log tab.
	/// </summary>
	private void callbackMatchListLog(bool success, ServerWebResponse resp)
	{
		if(success){
			if(this.datamodel.ResponseMatchListLog != null){
				if(this.datamodel.ResponseMatchListLog.list != null && this.datamodel.ResponseMatchListLog.list.Length > 0){
					this.matchListLog = this.datamodel.ResponseMatchListLog.list;
				}

				if(this.view.CurrentType == GuildPvPMenuView.TabType.Log) this.LoadEnemyList(GuildPvPMenuView.TabType.Log);
				
				this.seqMode = GuildPvPMenuController.Mode.Select;
			}
		}else{
			this.seqMode = GuildPvPMenuController.Mode.Select;
		}
	}
	private void ReloadArenaTop( GuildPvPMenuView.TabType type, bool showConfirmDialog )
	{
	}
	/// <summary>
	/// Passed to the match-list requests as their error handler; it returns false for every
	/// response.
	/// </summary>
	public bool ErrorMessageHandler(ServerWebResponse response)
	{
		return false;
	}
	
	#endregion // Callback
	
	/// <summary>
	/// Redraws one tab. It first clears the empty label, the panel's items and pvpConList, and
	/// shows only that tab's panel. If the datamodel has no reply yet for the tab, it starts the
	/// request and leaves the panel empty; the callback calls back in here once data arrives.
	/// Otherwise it shows the tab's empty message or loads one item per array entry.
	/// </summary>
	private void LoadEnemyList(GuildPvPMenuView.TabType type)
	{
		// Panel is chosen by the view's CurrentType, not by type; every caller here has already
		// made the two match.
		if(this.view.Panel == null) return;

		this.view.SetEmptyLabel(string.Empty);

		this.view.Panel.ClearItem();
		this.pvpConList.Clear();
		this.view.SetActivePanel(type);

		if(type == GuildPvPMenuView.TabType.Player && datamodel.ResponseMatchList == null)
		{
			this.datamodel.RequestGameGuildArenaMatchList(this.callbackMatchList, 0, this.ErrorMessageHandler);
			this.seqMode = GuildPvPMenuController.Mode.MatchListWait;
		}
		else if(type == GuildPvPMenuView.TabType.Log && datamodel.ResponseMatchListLog == null)
		{
			datamodel.RequestGameGuildArenaMatchListLog(this.callbackMatchListLog);
			this.seqMode = GuildPvPMenuController.Mode.MatchListLogWait;
		}
		else
		{
			// Only the first load leaves Init here; a redraw while another tab's request is
			// pending keeps that wait state until its callback sets Select.
			if(this.seqMode == GuildPvPMenuController.Mode.Init)
			{
				this.seqMode = GuildPvPMenuController.Mode.Select;
			}

			bool	l_isNone = true;
			string	l_emptyLabel = string.Empty;

			if(type == GuildPvPMenuView.TabType.Player)
			{
				// For example, a null or zero-length matchList shows the GUILD_PVP_MAIN_LIST_NONE
				// text and loads no items.
				l_isNone = !(matchList != null && matchList.Length > 0);
				if(l_isNone){
					l_emptyLabel = "GUILD_PVP_MAIN_LIST_NONE";
				}
			}
			if(type == GuildPvPMenuView.TabType.Log)
			{
				l_isNone = !(matchListLog != null && matchListLog.Length > 0);
				if(l_isNone){
					l_emptyLabel = "GUILD_PVP_MAIN_DEF_LIST_NONE";
				}
			}

			this.view.SetEmptyLabel(l_emptyLabel);
			if(l_isNone) return;

			// The scroll panel calls this with an item GameObject and next, an index into the
			// tab's array; the array length is the count given to StartLoad below, so five
			// opponents give StartLoad(5, 0). Player rows get OnClickVsPlayer, log rows
			// OnClickLogDetail.
			this.view.Panel.ReplaceDelegate = ((int pref, int next, GameObject go) => {
				GuildPvPContainerView	container = go.GetComponent<GuildPvPContainerView>();
				
				if(type == GuildPvPMenuView.TabType.Player)
				{
					container.SetInfo(matchList[next], this.OnClickVsPlayer);
				}
				else if(type == GuildPvPMenuView.TabType.Log)
				{
					container.SetInfo(matchListLog[next], this.OnClickLogDetail, null);
				}
				// Each filled container is collected here and dropped on the next redraw.
				this.pvpConList.Add(container);
			});

			if(type == GuildPvPMenuView.TabType.Player){
				this.view.Panel.StartLoad(this.matchList.Length, 0);
			}else
			if(type == GuildPvPMenuView.TabType.Log){
				this.view.Panel.StartLoad(this.matchListLog.Length, 0);
			}
		}
	}
	
	#region Button Action
	/// <summary>
	/// Acts only while the Player tab is current. Sends the opponent id, name and log_id with the
	/// GUILD_PLAYER battle type to the formation scene; the ep fields go as zeros and send_time as
	/// the current time.
	/// </summary>
	private void OnClickVsPlayer(int id, string name, long log_id, int reve)
	{
		if(this.view.CurrentType != GuildPvPMenuView.TabType.Player) return;
		

		// [ActionLog] 180004 PVP Formation 으로 넘어갈때
		Heaven.ToolLog.SetLogAction(LogActionDef.GUILD_PVP_SELECT_BATTLE);

		int		user_ep = 0;
		int		user_ep_max = 0;
		long	user_nxt_ep_time = 0;
		long	user_max_ep_time = 0;
		long	send_time = TimeManager.CurrentTime;

		// 行動ログ（タブ状態を取得するため、前もって初期化する）
		if(SceneManager.CurrentScene.args == null)
		{
			SceneManager.CurrentScene.args = new Dictionary<string, object>();
		}
		// Saved before leaving so GuildPvPMenuMain.BuildScene can reopen the same tab when this
		// scene is entered again.
		SceneManager.CurrentScene.args["tab_type"]		= this.view.CurrentType;

		SceneManager.ReturnToScene(SceneManager.SceneList.PvpFormation, SceneManager.Type.Object, false, 0.3f, true, true, false, true,
			new KeyValuePair<string, object>("type"				, (int)SectionArena.Corps.PLAYER				), 
			new KeyValuePair<string, object>("user_id"			, id											),
			new KeyValuePair<string, object>("enemy_name"		, name											),
			new KeyValuePair<string, object>("battle_type"		, PvpFormationMain.BATTLE_TYPE.GUILD_PLAYER					),
			new KeyValuePair<string, object>("wins"				, 0												),
			new KeyValuePair<string, object>("bonus_until"		, this.datamodel.BonusEndTime					),
			new KeyValuePair<string, object>("is_revenge"		, false											),
			new KeyValuePair<string, object>("log_id"			, log_id										),
			new KeyValuePair<string, object>("ep"				, user_ep										),
			new KeyValuePair<string, object>("ep_max"			, user_ep_max									),
			new KeyValuePair<string, object>("nxt_ep_time"		, user_nxt_ep_time								),
			new KeyValuePair<string, object>("max_ep_time"		, user_max_ep_time								),
			new KeyValuePair<string, object>("send_time"		, send_time										)
			);
	}
	/// <summary>
	/// Like OnClickVsPlayer but only on the Log tab, marking the battle as a revenge with the
	/// ARENA_REVENGE battle type.
	/// </summary>
	private void OnClickRevenge(int id, string name, long log_id, int reve)
	{
		if(this.view.CurrentType != GuildPvPMenuView.TabType.Log) return;

		// [ActionLog] 180004 PVP Formation 으로 넘어갈때
		Heaven.ToolLog.SetLogAction(LogActionDef.GUILD_PVP_SELECT_BATTLE);

		int		user_ep = 0;
		int		user_ep_max = 0;
		long	user_nxt_ep_time = 0;
		long	user_max_ep_time = 0;
		long	send_time = TimeManager.CurrentTime;

		// 行動ログ（戦闘開始するため、前もって初期化する）
		if(SceneManager.CurrentScene.args == null)
		{
			SceneManager.CurrentScene.args = new Dictionary<string, object>();
		}
		SceneManager.CurrentScene.args["tab_type"]		= this.view.CurrentType;

		SceneManager.ReturnToScene(SceneManager.SceneList.PvpFormation, SceneManager.Type.Object, false, 0.3f, true, true, false, true,
			new KeyValuePair<string, object>("type"				, (int)SectionArena.Corps.PLAYER				), 
			new KeyValuePair<string, object>("user_id"			, id											),
			new KeyValuePair<string, object>("enemy_name"		, name											),
			new KeyValuePair<string, object>("battle_type"		, PvpFormationMain.BATTLE_TYPE.ARENA_REVENGE	),
			new KeyValuePair<string, object>("wins"				, 0												),
			new KeyValuePair<string, object>("bonus_until"		, this.datamodel.BonusEndTime					),
			new KeyValuePair<string, object>("is_revenge"		, true											),
			new KeyValuePair<string, object>("log_id"			, log_id										),
			new KeyValuePair<string, object>("ep"				, user_ep										),
			new KeyValuePair<string, object>("ep_max"			, user_ep_max									),
			new KeyValuePair<string, object>("nxt_ep_time"		, user_nxt_ep_time								),
			new KeyValuePair<string, object>("max_ep_time"		, user_max_ep_time								),
			new KeyValuePair<string, object>("send_time"		, send_time										)
			);
	}
	/// <summary>
	/// Log-row handler given to each log container: acts only on the Log tab and sends the LOG
	/// corps type with is_revenge true and the GUILD_PLAYER battle type.
	/// </summary>
	private void OnClickLogDetail(int id, string name, long log_id, int reve)
	{
		if(this.view.CurrentType != GuildPvPMenuView.TabType.Log) return;
		
		// [ActionLog] 180004 PVP Formation 으로 넘어갈때
		Heaven.ToolLog.SetLogAction(LogActionDef.GUILD_PVP_SELECT_BATTLE);
		
		int		user_ep = 0;
		int		user_ep_max = 0;
		long	user_nxt_ep_time = 0;
		long	user_max_ep_time = 0;
		long	send_time = TimeManager.CurrentTime;
		
		// 行動ログ（戦闘開始するため、前もって初期化する）
		if(SceneManager.CurrentScene.args == null)
		{
			SceneManager.CurrentScene.args = new Dictionary<string, object>();
		}
		SceneManager.CurrentScene.args["tab_type"]		= this.view.CurrentType;
		
		SceneManager.ReturnToScene(SceneManager.SceneList.PvpFormation, SceneManager.Type.Object, false, 0.3f, true, true, false, true,
		                           new KeyValuePair<string, object>("type"				, (int)SectionArena.Corps.LOG				), 
		                           new KeyValuePair<string, object>("user_id"			, id											),
		                           new KeyValuePair<string, object>("enemy_name"		, name											),
		                           new KeyValuePair<string, object>("battle_type"		, PvpFormationMain.BATTLE_TYPE.GUILD_PLAYER	),
		                           new KeyValuePair<string, object>("wins"				, 0												),
		                           new KeyValuePair<string, object>("bonus_until"		, this.datamodel.BonusEndTime					),
		                           new KeyValuePair<string, object>("is_revenge"		, true											),
		                           new KeyValuePair<string, object>("log_id"			, log_id										),
		                           new KeyValuePair<string, object>("ep"				, user_ep										),
		                           new KeyValuePair<string, object>("ep_max"			, user_ep_max									),
		                           new KeyValuePair<string, object>("nxt_ep_time"		, user_nxt_ep_time								),
		                           new KeyValuePair<string, object>("max_ep_time"		, user_max_ep_time								),
		                           new KeyValuePair<string, object>("send_time"			, send_time										)
		                           );
	}

	/// <summary>
	/// Opens the formation scene to edit the defence team: user_id is -1 and the enemy name empty,
	/// and no battle_type, wins, bonus_until or log_id entries are sent.
	/// </summary>
	void OnClickDef( GameObject BtnObj = null )
	{
		// [ActionLog] 180003 PVP Formation 으로 넘어갈때
		Heaven.ToolLog.SetLogAction(LogActionDef.GUILD_PVP_EDIT_DEFENCE);

		int		user_ep = 0;
		int		user_ep_max = 0;
		long	user_nxt_ep_time = 0;
		long	user_max_ep_time = 0;
		long	send_time = TimeManager.CurrentTime;
		
		// 行動ログ（戦闘開始するため、前もって初期化する）
		if(SceneManager.CurrentScene.args == null)
		{
			SceneManager.CurrentScene.args = new Dictionary<string, object>();
		}
		SceneManager.CurrentScene.args["tab_type"]		= this.view.CurrentType;
		
		SceneManager.ReturnToScene( SceneManager.SceneList.PvpFormation, SceneManager.Type.Object, false, 0.3f, true, true, false, true,
			new KeyValuePair<string, object>("type"				, (int)SectionArena.Corps.EDIT_DEFENSE		),
			new KeyValuePair<string, object>("user_id"			, -1										),
			new KeyValuePair<string, object>("enemy_name"		, string.Empty								),
			new KeyValuePair<string, object>("is_revenge"		, false										),
			new KeyValuePair<string, object>("ep"				, user_ep									),
			new KeyValuePair<string, object>("ep_max"			, user_ep_max								),
			new KeyValuePair<string, object>("nxt_ep_time"		, user_nxt_ep_time							),
			new KeyValuePair<string, object>("max_ep_time"		, user_max_ep_time							),
			new KeyValuePair<string, object>("send_time"		, send_time									)
			);
	}
	/// <summary>
	/// Resets isOpen before opening, so mask clicks are ignored until the window's opened callback
	/// fires; without a window nothing opens.
	/// </summary>
	private void OnClickInfo(GameObject BtnObj = null)
	{
		this.isOpen = false;
		
		if(this.view.infoWin == null) return;

		this.view.infoWin.SetActive(this.callbackWindowOpen);
	}
	private void OnClickInfoMask(GameObject BtnObj = null)
	{
		if(this.isOpen == false) return;
		if(this.view.infoWin == null) return;

		this.view.infoWin.Close();
	}

	/// <summary>
	/// Reloads the current tab, but only from Select, so a second press while a request is pending
	/// is ignored. The Player tab reloads without using CP; the Log tab re-requests the log
	/// directly.
	/// </summary>
	private void OnClickReload(GameObject BtnObj = null)
	{
		if(this.seqMode != GuildPvPMenuController.Mode.Select) return;

		if(this.view.CurrentType == GuildPvPMenuView.TabType.Player)
		{
			this.ExecReload(false);
		}
		else if(this.view.CurrentType == GuildPvPMenuView.TabType.Log)
		{
			datamodel.RequestGameGuildArenaMatchListLog(this.callbackMatchListLog);
			this.seqMode = GuildPvPMenuController.Mode.MatchListLogWait;

		}
	}
	
	/// <summary>
	/// Closes the topmost dialog, then reloads using CP.
	/// </summary>
	private void ExecCPReload()
	{
		CommonDialog.ClosePeekDialog();
		this.ExecReload(true);
	}
	
	/// <summary>
	/// Requests a fresh opponent list. When isUseCP is true and the bonus time has passed, for
	/// example BonusEndTime 1000 with current time 1200, it shows a notice instead, whose OK button
	/// retries with isUseCP false. Otherwise seqMode becomes MatchListWait before the request, so
	/// reload presses are ignored until callbackMatchList returns to Select.
	/// </summary>
	private void ExecReload(bool isUseCP)
	{
		// 活躍ポイント使用モードで、BonusEndTimeが過ぎていた場合…
		if(isUseCP && this.datamodel.BonusEndTime < TimeManager.CurrentTime)
		{
			CommonDialog.ShowOKDialog(	// 終了ダイアログ
				null,
				Localization.Get("PVP_MAIN_RELOAD_LIMITOVER_BONUSTIME"),
				Localization.Get("PVP_MAIN_RELOAD_LIMITOVER_BUTTON_OK"),
				null,
				()=>{ this.ExecReload(false); },
				null
			);
			return;
		}
		
		this.seqMode = GuildPvPMenuController.Mode.MatchListWait;
		this.datamodel.RequestGameGuildArenaMatchList(
				(bool success, ServerWebResponse resp) => {
					this.callbackMatchList(success, resp);
				},
				0,
				this.ErrorMessageHandler
		);
	}
	
	/// <summary>
	/// Falls back to a reload that does not use CP.
	/// </summary>
	private void CancelReload()
	{
		this.ExecReload(false);
	}
	
	/// <summary>
	/// Given to the info window as its opened callback.
	/// </summary>
	void callbackWindowOpen(WindowBase dlgt)
	{
		this.isOpen = true;
	}
	#endregion // Button Action
}
