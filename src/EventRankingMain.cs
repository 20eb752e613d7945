/*
 * Runs the event ranking window as a singleton scene. Update executes whatever step is set in
 * m_proc, starting with Init, which builds the ranking view, wires its window callbacks and
 * requests the player's own ranking. View actions are accepted only while isWaitTap is true, which
 * is after the window has opened and until its close button is pressed. Each action becomes a
 * request on EventRankingData for touha or raid ranking pages, the reward list or a friend offer,
 * and successful responses are drawn back into the view. A request that arrives while data is
 * still connecting is parked and retried every frame through WaitRankingRequest.
 */
using System;
using UnityEngine;

/// <summary>
/// Next SceneがEventRankingMainのとき起動
/// </summary>
public class EventRankingMain : SingletonBase<EventRankingMain>
{
    public enum Type
    {
        Invalid,
        Touha,
        Raid
    }

    //コールバック定義
    public delegate void DelegateEndScene();
    /// <summary>
    /// Invoked from Exit after the window has closed, before the scene is removed.
    /// </summary>
    public DelegateEndScene OnEndScene;

    EventRankingView view;
    EventRankingData data;

    //自分以外のランキングを閲覧する時の待ちデータ
    private struct RequestData
    {
        public int waitRequest;
        public int st;
        public int ed;
        public int limit;
    }

    Procedure m_proc = new Procedure();
    ConnectBase connector = new ConnectBase();

    private const string m_groupName = "EventRankingMain";

    /// <summary>
    /// Any type other than Raid, including this default Touha, is served by the touha requests in
    /// SetRequest.
    /// </summary>
    Type eventType = Type.Touha;

    /// <summary>
    /// Gate for view actions and for retries. It is set when the window opens or a friend offer
    /// returns, and cleared on close, in Exit and while a friend offer is pending.
    /// </summary>
    bool isWaitTap = false;
    /// <summary>
    /// Ranking action parked by OnViewAction while data was busy; WaitRankingRequest retries it.
    /// </summary>
    EventRankingView.ACTION waitRankingRequest = EventRankingView.ACTION.INVALID;
    public void SetType(Type type)
    {
        eventType = type;
    }

    //ここから処理を動かす
    void Update()
    {
        m_proc.Execute();
    }

    protected override void OnSingletonAwake()
    {
        base.OnSingletonAwake();
        data = gameObject.AddComponent<EventRankingData>();
        m_proc.Func = Init;
    }

    protected override void OnSingletonDestroy()
    {
        base.OnSingletonDestroy();
        if (connector != null)
        {
            connector.Abort();
        }
        UIManager.ClearGroup(m_groupName);
        StaticManager.Pop(gameObject);
    }

    private void Init()
    {
        // When the type is Invalid, Init returns without clearing m_proc.Func, so it is tried
        // again next frame until another type is set.
        if (eventType == Type.Invalid)
        {
            return;
        }

        UIManager.BeginGroup(m_groupName);

        view = UIManager.Instantiate(PanelType.Main, ResourceLoader.Load("Assets/Design/MenuUI/MenuFlow/Map/Event/Prefab/panel_event_ranking_window.prefab")).GetComponentInChildren<EventRankingView>();
        view.OnViewAction = OnViewAction;
        view.OpenedDelegate = (WindowBase wb) =>
                                    {
                                        isWaitTap = true;
                                    };
        view.CloseButtonDelegate = (GameObject go) =>
                                        {
                                            view.SetEnable(false, false);
                                            isWaitTap = false;
                                        };
        view.ClosedDelegate = (WindowBase wb) =>
                                {
                                    Exit();
                                };

        view.Open();
        //ランキング閲覧で ミッションを 達成する.
            MissionDataManager.Inst.VariousMission(MissionDefine.VARIOUS_MISSION_TYPE.EVENT_RANKING_REFER, null);

        UIManager.EndGroup();

        // Clears the step before the first read so that Update stops running Init.
        m_proc.Func = null;

        ReadRanking(EventRankingView.ACTION.SELECT_MINE_RANKING);
    }

    //情報受信まで処理を止める
    void WaitRankingRequest()
    {
        if (!isWaitTap)
        {
            return;
        }

        // Only the three ranking-read actions are retried; any other parked action is dropped and
        // polling stops. Once ReadRanking accepts the action, it is reset and polling ends.
        if (waitRankingRequest == EventRankingView.ACTION.SELECT_MINE_RANKING ||
            waitRankingRequest == EventRankingView.ACTION.SELECT_WHOLE_RANKING ||
            waitRankingRequest == EventRankingView.ACTION.CHANGE_PAGE_WHOLE_RANKING)
        {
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


    void Exit()
    {
        m_proc.Func = null;

        isWaitTap = false;
        if (view)
        {
            view.OnViewAction -= OnViewAction;
        }
        if (OnEndScene != null)
        {
            OnEndScene();
        }

        // Removes the scene under this component's object name.
        SceneManager.RemoveScene(name);
    }

    /// <summary>
    /// widget制御コールバック
    /// </summary>
    /// <param name="action"></param>
    private void OnViewAction(EventRankingView.ACTION action)
    {
        if (!isWaitTap)
        {
            return;
        }

        if (action == EventRankingView.ACTION.FRIEND_OFFER)
        {
            OfferFriend();
            isWaitTap = false;
        }
        else if (action != EventRankingView.ACTION.INVALID)
        {
            //ランキングの読み出し
            if (ReadRanking(action))
            {
                //成功ならWindow操作を止めない
            }
            else
            {
                //ランキングデータ要求待ち
                waitRankingRequest = action;
                // Polls each frame until data is free; a later action replaces the parked one.
                m_proc.Func = WaitRankingRequest;
            }
        }
    }


    /// <summary>
    /// ランキングデータ要求
    /// </summary>
    /// <param name="act"></param>
    private bool ReadRanking(EventRankingView.ACTION act)
    {
        // Returns false without sending anything while a request is still in flight, so the caller
        // can retry; every other path returns true.
        if (data.IsConnecting)    //通信中なら
        {
            return false;    //再試行してもらう
        }
        int st = 0;
        int ed = 0;
        int link = 0;
        if (act == EventRankingView.ACTION.SELECT_MINE_RANKING)
        {
            // The own-ranking read sends start, end and link all as 0.
            SetRequest(st, ed, link);
        }
        else if (act == EventRankingView.ACTION.SELECT_WHOLE_RANKING)
        {
            //順位は1から
            st = 1;
            if (view)
            {
                // Pages hold 100 ranks starting at rank 1: NowPage 2 gives ranks 201 to 300, and
                // without a view the range 1 to 100 is used.
                st = view.NowPage * 100 + 1;
            }
            ed = st + 100 - 1;
            SetRequest(st, ed, link);
        }
        else if (act == EventRankingView.ACTION.CLICK_CHANGE_PAGE)
        {
            // A page click only clears the shown rows and requests nothing.
            view.ClearListItem();
        }
        else if (act == EventRankingView.ACTION.CHANGE_PAGE_WHOLE_RANKING)
        {
            st = 1;
            if (view)
            {
                st = view.NowPage * 100 + 1;
            }
            ed = st + 100 - 1;
            SetRequest(st, ed, link);
        }
        else if (act == EventRankingView.ACTION.SELECT_REWARD_LIST)
        {
            // Stays -1 when the event type is Invalid.
            int event_type = -1;
            switch (eventType)
            {
            case Type.Raid:
                event_type = (int)SSvGameEventRewardBaseData.Type.GAME_RAID;
                break;
            case Type.Touha:
                event_type = (int)SSvGameEventRewardBaseData.Type.GAME_TOUHA;
                break;
            }
            SetRewardRequest(event_type);
        }
        return true;
    }

    /// <summary>
    /// 友達申請の通信
    /// </summary>
    private void OfferFriend()
    {
        if (view)
        {
            view.SetEnable(false, true);
            data.RequestOfferFriend(view.LatestTapIndex
                , (int rescode) =>        // 成功した場合の処理
                {
                    // Reopens view actions whenever the offer returns through this callback,
                    // whatever rescode it holds; the dialog appears only for rescode 0.
                    isWaitTap = true;
                    if (rescode == 0)
                    {

                        // 申請完了のダイアログ表示へ
						CommonDialog.ShowOKDialog(Localization.Get("EVENT_COMMON_RANKING_FRIEND_OFFER_TITLE"),
							Localization.Get("EVENT_COMMON_RANKING_FRIEND_OFFER_DONE"),
							Localization.Get("OTHER_BUTTON_OK"),
							delegate { CommonDialog.ClosePeekDialog(); }
						);
					}
                    view.SetEnable(true, true);
                }
                , ErrorHandlerResponse);
        }
    }

    /// <summary>
    /// 処理中にWebAPIのエラーが来たら、表示して再ダウンロードを促す
    /// </summary>
    /// <param name="resp"></param>
    /// <returns>WebAPIのエラーレスポンスだったのかそうでないのか</returns>
    private bool ErrorHandlerResponse(ServerWebResponse resp)
    {
        // Two result codes open a network error dialog whose confirmation returns to MyPage.
        // Returning true tells the caller the error was handled here, and false reports that it
        // was not.
        if ((resp.res == 11909) ||
                (resp.res == 13005))
        {
            // ダイアログを開いて、OKなら強制データリロード
            NetworkExceptionDialog.Request(
                NetworkExceptionDialog.CALLER_ID.WEBACCESS_NORMAL,
                resp.exception,
                () =>
                {
                    // マイページ側で処理させるためのシーンチェンジ
                    SceneManager.ReturnToScene(
                        SceneManager.SceneList.MyPage,
                        SceneManager.Type.Object);
                });
            return true;
        }
        return false;
    }

    /// <summary>
    /// 通信を実行して、成功時のコールバックを登録する。
    /// </summary>
    private void SetRequest(int st, int ed, int link, bool immidiate = false)
    {
        if (eventType == Type.Raid)
        {
            data.RequestReadRaidRanking(st, ed, link,
                (int rescode) =>        // 成功した場合の処理
                {
                    // The view check skips drawing when the window has already been destroyed.
                    if (rescode == 0 && view)
                    {
                        view.Draw(data.MyRankRaid, data.RankingListRaid, data.RankingCountRaid);
                    }
                }
                , ErrorHandlerResponse);
        }
        else
        {
            data.RequestReadTouhaRanking(st, ed, link,
            (int rescode) =>        // 成功した場合の処理
            {
                if (rescode == 0 && view)
                {
                    view.Draw(data.MyRankTouha, data.RankingListTouha, data.RankingCountTouha);
                }
            }
            , ErrorHandlerResponse);
        }
    }

    /// <summary>
    /// 通信を実行して、成功時のコールバックを登録する。
    /// </summary>
    private void SetRewardRequest(int event_type)
    {
        data.RequestRewardList(event_type,
            (int rescode) =>        // 成功した場合の処理
            {
                if (rescode == 0 && view)
                {
                    view.Draw(data.RewardList);
                }
            }
            , ErrorHandlerResponse);
    }
}
