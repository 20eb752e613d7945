/*
 * Runs the ranking scene for one defeat event. SetID supplies the event and detail IDs, and the
 * first Update runs Init through the Procedure, which opens the ranking view and asks for the
 * user's own ranking. View actions become ranking reads through DefeatRankingData. When a request
 * is already in flight, the action is kept and retried each frame by WaitRankingRequest. isWaitTap
 * gates input from when the view opens until its close button or a friend offer. Closing the view
 * calls Exit, which notifies OnEndScene and removes the scene.
 */
using System;
using UnityEngine;

public class DefeatRankingMain : SingletonBase<DefeatRankingMain>
{
	public delegate void DelegateEndScene();

	public DelegateEndScene OnEndScene;

	private GameObject obj;

	private EventRankingView view;

	private DefeatRankingData data;

	/// <summary>
	/// Runs its current Func once per Update; null means there is nothing to do.
	/// </summary>
	private Procedure m_proc = new Procedure();

	private const string m_groupName = "DefeatRankingMain";

	private ConnectBase connector = new ConnectBase();

	private bool isWaitTap;

	private int gekitai_id;

	private int detail_id;

	/// <summary>
	/// Only the latest deferred action is kept, and a newer one overwrites it.
	/// </summary>
	private EventRankingView.ACTION waitRankingRequest;

	public void SetID(int _gekitai_id, int _detail_id)
	{
		gekitai_id = _gekitai_id;
		detail_id = _detail_id;
	}

	private void Update()
	{
		m_proc.Execute();
	}

	protected override void OnSingletonAwake()
	{
		base.OnSingletonAwake();
		data = base.gameObject.AddComponent<DefeatRankingData>();
		// Init is deferred to the first Update instead of running here.
		m_proc.Func = Init;
	}

	protected override void OnSingletonDestroy()
	{
		base.OnSingletonDestroy();
		if (connector != null)
		{
			connector.Abort();
		}
		// Clears the UI group that Init opened the ranking window in.
		UIManager.ClearGroup("DefeatRankingMain");
		StaticManager.Pop(base.gameObject);
	}

	private void Init()
	{
		// The window is created inside this named group, which OnSingletonDestroy clears by the
		// same name.
		UIManager.BeginGroup("DefeatRankingMain");
		obj = UIManager.Instantiate(PanelType.Main, ResourceLoader.Load("Assets/Design/MenuUI/MenuFlow/Map/Event/Prefab/panel_event_ranking_window.prefab"));
		view = obj.GetComponentInChildren<EventRankingView>();
		view.OnViewAction = OnViewAction;
		view.OpenedDelegate = delegate
		{
			isWaitTap = true;
		};
		view.CloseButtonDelegate = delegate
		{
			view.SetEnable(bl: false);
			isWaitTap = false;
		};
		view.ClosedDelegate = delegate
		{
			Exit();
		};
		view.HideRewardList();
		view.Open(SECommonDef.NONE);
		UIManager.EndGroup();
		// Clearing Func makes Init run only once.
		m_proc.Func = null;
		ReadRanking(EventRankingView.ACTION.SELECT_MINE_RANKING);
	}

	private void WaitRankingRequest()
	{
		if (!isWaitTap)
		{
			return;
		}
		// Only the three request-making actions are retried; any other pending action just ends
		// the polling.
		if (waitRankingRequest == EventRankingView.ACTION.SELECT_MINE_RANKING || waitRankingRequest == EventRankingView.ACTION.SELECT_WHOLE_RANKING || waitRankingRequest == EventRankingView.ACTION.CHANGE_PAGE_WHOLE_RANKING)
		{
			// ReadRanking returns false while data is still connecting, so this repeats each frame
			// until the earlier request ends.
			if (ReadRanking(waitRankingRequest))
			{
				waitRankingRequest = EventRankingView.ACTION.INVALID;
				m_proc.Func = null;
			}
		}
		else
		{
			m_proc.Func = null;
		}
	}

	private void Exit()
	{
		m_proc.Func = null;
		isWaitTap = false;
		if ((bool)view)
		{
			view.OnViewAction -= OnViewAction;
		}
		if (OnEndScene != null)
		{
			OnEndScene();
		}
		SceneManager.RemoveScene(base.name);
	}

	private void OnViewAction(EventRankingView.ACTION action)
	{
		if (isWaitTap)
		{
			// Taps stay blocked after an offer until its response callback turns isWaitTap back
			// on.
			if (action == EventRankingView.ACTION.FRIEND_OFFER)
			{
				OfferFriend();
				isWaitTap = false;
			}
			else if (action != 0 && !ReadRanking(action))
			{
				waitRankingRequest = action;
				m_proc.Func = WaitRankingRequest;
			}
		}
	}

	private bool ReadRanking(EventRankingView.ACTION act)
	{
		if (data.IsConnecting)
		{
			return false;
		}
		// All-zero bounds ask for the user's own ranking.
		int st = 0;
		int ed = 0;
		int link = 0;
		if (act == EventRankingView.ACTION.SELECT_MINE_RANKING)
		{
			SetRequest(gekitai_id, detail_id, st, ed, link);
		}
		else if (act == EventRankingView.ACTION.SELECT_WHOLE_RANKING)
		{
			st = 1;
			if ((bool)view)
			{
				// Pages hold 100 entries counted from a zero-based NowPage, so page 2 gives st 201
				// and ed 300. Without a view, the range is 1 to 100.
				st = view.NowPage * 100 + 1;
			}
			ed = st + 100 - 1;
			SetRequest(gekitai_id, detail_id, st, ed, link);
		}
		else if (act == EventRankingView.ACTION.CLICK_CHANGE_PAGE)
		{
			// A page click only clears the list and sends no request.
			view.ClearListItem();
		}
		else if (act == EventRankingView.ACTION.CHANGE_PAGE_WHOLE_RANKING)
		{
			st = 1;
			if ((bool)view)
			{
				st = view.NowPage * 100 + 1;
			}
			ed = st + 100 - 1;
			SetRequest(gekitai_id, detail_id, st, ed, link);
		}
		// True means handled, including actions that made no request.
		return true;
	}

	private void OfferFriend()
	{
		if ((bool)view)
		{
			view.SetEnable(bl: false, withEscape: true);
			// Disables the view, escape included, while the offer for the last tapped row is sent.
			// The callback re-enables input whatever the result and shows a confirmation dialog
			// only on code 0.
			data.RequestOfferFriend(view.LatestTapIndex, delegate(int rescode)
			{
				isWaitTap = true;
				if (rescode == 0)
				{
					CommonDialog.ShowOKDialog(Localization.Get("EVENT_COMMON_RANKING_FRIEND_OFFER_TITLE"), Localization.Get("EVENT_COMMON_RANKING_FRIEND_OFFER_DONE"), Localization.Get("OTHER_BUTTON_OK"), delegate
					{
						CommonDialog.ClosePeekDialog();
					});
				}
				view.SetEnable(bl: true, withEscape: true);
			}, ErrorHandlerResponse);
		}
	}

	private bool ErrorHandlerResponse(ServerWebResponse resp)
	{
		// Code 20002 and 20004 to 20006 return to the title. Returning true marks the
		// error as handled here.
		if (resp.res == 20002 || resp.res == 20004 || resp.res == 20005 || resp.res == 20006)
		{
			NetworkExceptionDialog.Request(NetworkExceptionDialog.CALLER_ID.WEBACCESS_NORMAL, resp.exception, delegate
			{
				// The ranking window is destroyed before the scene change.
				if (obj != null)
				{
					UnityEngine.Object.Destroy(obj);
				}
				SceneManager.SceneList sceneList = ((resp.res == 20002) ? SceneManager.SceneList.Title : SceneManager.SceneList.Title);
				SceneManager.ReturnToScene(sceneList, SceneManager.Type.Object);
			});
			return true;
		}
		return false;
	}

	private void SetRequest(int gekitai_id, int detail_id, int st, int ed, int link, bool immidiate = false)
	{
		data.RequestReadGekitaiRanking(gekitai_id, detail_id, st, ed, link, delegate(int rescode)
		{
			if (rescode == 0 && (bool)view)
			{
				// Draws only on success and only while the view still exists.
				view.Draw(data.MyRankGekitai, data.RankingListGekitai, data.RankingCountGekitai);
			}
		}, ErrorHandlerResponse);
	}
}
