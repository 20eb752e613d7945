/*
 * Drives the event detail screen for two event kinds as a singleton scene component. On awake it
 * adds an EventDetailData component, builds the panel in a UI group named after the current scene,
 * reads the event type from the scene arguments and starts the matching server request. The
 * Procedure in m_proc polls Init until data is present, fills the view, then switches to WaitTap.
 * WaitTap consumes, each frame, the action the view last reported through OnViewAction. Actions
 * that open another screen or dialog clear the procedure, and that screen's end callback restores
 * it.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class EventDetailMain : SingletonBase<EventDetailMain>
{
	public enum TYPE
	{
		INVALID,
		TOUHA,
		RAID
	}

	public delegate bool ErrorMessageHandler(ServerWebResponse response);

	private EventDetailView view;

	private EventDetailData data;

	private EventDetailMain.TYPE eventType;

	private long myPoint;

	/// <summary>
	/// Latest view action. OnViewAction writes it, and WaitTap reads it and resets it to INVALID so
	/// each tap is handled once.
	/// </summary>
	private EventDetailView.ACTION act;

	private string m_groupName = string.Empty;

	private Procedure m_proc = new Procedure();

	public EventDetailMain()
	{
	}

	private void Update()
	{
		this.m_proc.Execute();
	}

	private void SendMassageBack()
	{
		this.Exit();
	}

	protected override void OnSingletonAwake()
	{
		base.OnSingletonAwake();
		this.data = base.gameObject.AddComponent<EventDetailData>();
		this.m_groupName = SceneManager.CurrentScene.name;
		UIManager.BeginGroup(this.m_groupName);
		this.view = UIManager.Instantiate(PanelType.Main, ResourceLoader.Load("Assets/Design/MenuUI/MenuFlow/Map/Event/Prefab/panel_eventinfo.prefab")).GetComponent<EventDetailView>();
		this.view.GetComponent<Collider>().enabled = true;
		UIManager.EndGroup();
		if (this.view)
		{
			this.view.OnViewAction = new EventDetailView.EventViewAction(this.OnViewAction);
		}
		object eventTypeArg;
		// A missing event_type argument sends the scene straight back.
		if (SceneManager.CurrentScene.args.TryGetValue("event_type", out eventTypeArg))
		{
			this.SetInitializeData((EventDetailMain.TYPE)eventTypeArg, -1L);
		}
		else
		{
			SceneManager.BackScene();
		}
		MissionDataManager.Inst.VariousMission(118, null);
	}

	protected override void OnSingletonDestroy()
	{
		base.OnSingletonDestroy();
		UIManager.ClearGroup(this.m_groupName);
		SceneManager.RemoveScene("event_ranking");
	}

	/// <summary>
	/// Stores the type and point value, makes Init the polling step and issues the touha or raid
	/// event request. Any other type, INVALID included, goes back instead. The view collider stays
	/// enabled until Init has data.
	/// </summary>
	private void SetInitializeData(EventDetailMain.TYPE eventType, long myPoint)
	{
		this.eventType = eventType;
		this.myPoint = myPoint;
		this.m_proc.Func = new Action(this.Init);
		if (eventType == EventDetailMain.TYPE.TOUHA)
		{
			this.data.RequestGameTouhaEvent(new Action<bool, ServerWebResponse>(this.DelegateEventResponse), new ServerWebAccessManager.ErrorMessageHandler(this.ErrorHandlerEventResponse));
			this.view.GetComponent<Collider>().enabled = true;
			return;
		}
		if (eventType == EventDetailMain.TYPE.RAID)
		{
			this.data.RequestGameRaidEvent(new Action<bool, ServerWebResponse>(this.DelegateEventResponse), new ServerWebAccessManager.ErrorMessageHandler(this.ErrorHandlerEventResponse));
			this.view.GetComponent<Collider>().enabled = true;
			return;
		}
		SceneManager.BackScene();
	}

	/// <summary>
	/// Runs every frame until the data component reports a positive PickupUnit. It then maps the
	/// event type onto the view's own TYPE, disables the view collider and hands the pickup unit,
	/// banners, badge count and chip count to the view.
	/// </summary>
	private void Init()
	{
		if (this.data.PickupUnit > 0)
		{
			EventDetailView.TYPE tYPE = EventDetailView.TYPE.INVALID;
			if (this.eventType == EventDetailMain.TYPE.TOUHA)
			{
				tYPE = EventDetailView.TYPE.TOUHA;
			}
			else if (this.eventType == EventDetailMain.TYPE.RAID)
			{
				tYPE = EventDetailView.TYPE.RAID;
			}
			this.view.GetComponent<Collider>().enabled = false;
			this.view.SetInit(tYPE, this.data.PickupUnit, this.data.BannerList, this.data.BadgeNum, this.data.ChipNum);
			this.m_proc.Func = new Action(this.WaitTap);
			this.act = EventDetailView.ACTION.INVALID;
		}
	}

	/// <summary>
	/// Handles at most one action per frame and resets act at the end. Back, ranking and reward
	/// list clear the procedure, so no taps are read until exit, DelegateSceneRanking or the
	/// dialog's close callback restores WaitTap. Web detail, banner and trader taps keep polling.
	/// </summary>
	private void WaitTap()
	{
		if (this.act == EventDetailView.ACTION.BACK)
		{
			this.m_proc.Func = null;
			this.Exit();
		}
		else if (this.act == EventDetailView.ACTION.TAP_WEB_DETAIL)
		{
			Heaven.ToolLog.SetLogAction(LogActionDef.EVENT_DETAIL_EXPLAIN);
			if (!string.IsNullOrEmpty(this.data.WebURL))
			{
				WebViewWin.Open(Localization.Get("EVENT_WEBVIEW_TITLE"), this.data.WebURL, null, null);
			}
		}
		else if (this.act == EventDetailView.ACTION.TAP_RANKING)
		{
			Heaven.ToolLog.SetLogAction(LogActionDef.EVENT_DETAIL_RANKING);
			this.m_proc.Func = null;
			// The ranking scene loads on top of this one and is removed in OnSingletonDestroy; its
			// end callback restores WaitTap.
			EventRankingMain component = SceneManager.LoadAdditive("event_ranking").GetComponent<EventRankingMain>();
			component.OnEndScene = new EventRankingMain.DelegateEndScene(this.DelegateSceneRanking);
			if (this.eventType == EventDetailMain.TYPE.TOUHA)
			{
				component.SetType(EventRankingMain.Type.Touha);
			}
			else if (this.eventType == EventDetailMain.TYPE.RAID)
			{
				component.SetType(EventRankingMain.Type.Raid);
			}
		}
		else if (this.act == EventDetailView.ACTION.TAP_REWARD_LIST)
		{
			Heaven.ToolLog.SetLogAction(LogActionDef.EVENT_DETAIL_REWARD);
			this.m_proc.Func = null;
			this.ShowRewardList();
		}
		else if (this.act == EventDetailView.ACTION.TAP_BANNER)
		{
			SSvBannerBaseData[] bannerList = this.data.BannerList;
			// LatestTapBanner is checked against the banner array, so a negative or stale index
			// does nothing.
			if (bannerList != null && 0 <= this.view.LatestTapBanner && this.view.LatestTapBanner < bannerList.Length)
			{
				BannerAction.DoBannreAction(bannerList[this.view.LatestTapBanner]);
			}
		}
		else if (this.act == EventDetailView.ACTION.TAP_CHANGE_TRADER)
		{
			Heaven.ToolLog.SetLogAction(LogActionDef.EVENT_DETAIL_TRADER);
			KeyValuePair<string, object>[] sceneArgs = new KeyValuePair<string, object>[1];
			// Any type other than TOUHA opens the raid chip trader.
			if (this.eventType == EventDetailMain.TYPE.TOUHA)
			{
				sceneArgs[0] = new KeyValuePair<string, object>("trader_type", CommonTrader.TraderType.TouhaChip);
			}
			else
			{
				sceneArgs[0] = new KeyValuePair<string, object>("trader_type", CommonTrader.TraderType.RaidChip);
			}
			SceneManager.ReturnToScene(SceneManager.SceneList.ChipTrader, SceneManager.Type.Object, true, 0.3f, true, true, false, true, sceneArgs);
		}
		this.act = EventDetailView.ACTION.INVALID;
	}

	private void DetailWindowBack()
	{
		this.Exit();
	}

	private void Exit()
	{
		if (this.view)
		{
			this.view.SetEnable(false);
		}
		SceneManager.BackScene();
	}

	/// <summary>
	/// Shows a network error dialog. For the two listed result codes, closing it returns to MyPage;
	/// for every other code it leaves this screen through Exit. Returns true in all cases.
	/// </summary>
	private bool ErrorHandlerEventResponse(ServerWebResponse resp)
	{
		if (resp.res == 11909 || resp.res == 13005)
		{
			NetworkExceptionDialog.Request(NetworkExceptionDialog.CALLER_ID.WEBACCESS_NORMAL, resp.exception, delegate
			{
				SceneManager.ReturnToScene(SceneManager.SceneList.MyPage, SceneManager.Type.Object, true, 0.3f, true, true, false, true, null);
			}, null);
		}
		else
		{
			NetworkExceptionDialog.Request(NetworkExceptionDialog.CALLER_ID.WEBACCESS_NORMAL, resp.exception, delegate
			{
				this.Exit();
			}, null);
		}
		return true;
	}

	private void DelegateEventResponse(bool success, ServerWebResponse resp)
	{
	}

	private void OnViewAction(EventDetailView.ACTION action)
	{
		this.act = action;
	}

	private void DelegateSceneRanking()
	{
		this.m_proc.Func = new Action(this.WaitTap);
		this.act = EventDetailView.ACTION.INVALID;
	}

	private void ShowRewardList()
	{
		UIManager.BeginGroup(this.m_groupName);
		GameObject gameObject = UIManager.Instantiate(PanelType.Main, ResourceLoader.Load("Assets/Design/MenuUI/MenuFlow/Map/Event/Prefab/panel_event_reward_window.prefab"));
		EventRewardListDialog dlg = gameObject.GetComponentInChildren<EventRewardListDialog>();
		UIManager.EndGroup();
		MissionDataManager.Inst.VariousMission(120, null);
		// On close the panel is removed, polling resumes and any reward request still pending is
		// aborted.
		dlg.ClosedDelegate = delegate(WindowBase wb)
		{
			UIManager.RemoveUIObject(gameObject);
			this.m_proc.Func = new Action(this.WaitTap);
			this.act = EventDetailView.ACTION.INVALID;
			this.data.AbortRequest();
		};
		if (this.eventType == EventDetailMain.TYPE.TOUHA)
		{
			// The dialog opens first with the title drawn from -1. When a response of the expected
			// type arrives, the title is redrawn with the returned point total and the list is
			// filled; the raid branch below does the same.
			dlg.DrawTouhaTitle(-1L);
			dlg.Open(SECommonDef.NONE, true);
			this.data.RequestGameTouhaEventReward(delegate(bool success, ServerWebResponse resp)
			{
				if (success && resp is GameTouhaRankingRewardInfoResponse)
				{
					GameTouhaRankingRewardInfoResponse gameTouhaRankingRewardInfoResponse = resp as GameTouhaRankingRewardInfoResponse;
					dlg.DrawTouhaTitle(gameTouhaRankingRewardInfoResponse.pt);
					dlg.DrawList((long)gameTouhaRankingRewardInfoResponse.pt, gameTouhaRankingRewardInfoResponse.list);
				}
			}, new ServerWebAccessManager.ErrorMessageHandler(this.ErrorHandlerRewardResponse));
			return;
		}
		dlg.DrawRaidTitle(-1L);
		dlg.Open(SECommonDef.NONE, true);
		this.data.RequestGameRaidEventReward(delegate(bool success, ServerWebResponse resp)
		{
			if (success && resp is GameRaidRankingRewardInfoResponse)
			{
				GameRaidRankingRewardInfoResponse gameRaidRankingRewardInfoResponse = resp as GameRaidRankingRewardInfoResponse;
				dlg.DrawRaidTitle(gameRaidRankingRewardInfoResponse.pt);
				dlg.DrawList((long)gameRaidRankingRewardInfoResponse.pt, gameRaidRankingRewardInfoResponse.list);
			}
		}, new ServerWebAccessManager.ErrorMessageHandler(this.ErrorHandlerRewardResponse));
	}

	/// <summary>
	/// Shows a dialog returning to MyPage and returns true only for the two listed result codes.
	/// For other codes it returns false and shows nothing itself.
	/// </summary>
	private bool ErrorHandlerRewardResponse(ServerWebResponse resp)
	{
		if (resp.res == 11909 || resp.res == 13005)
		{
			NetworkExceptionDialog.Request(NetworkExceptionDialog.CALLER_ID.WEBACCESS_NORMAL, resp.exception, delegate
			{
				SceneManager.ReturnToScene(SceneManager.SceneList.MyPage, SceneManager.Type.Object, true, 0.3f, true, true, false, true, null);
			}, null);
			return true;
		}
		return false;
	}
}
