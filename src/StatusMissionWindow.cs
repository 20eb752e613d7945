/*
 * Shows the mission status window and lets the player claim mission rewards, one at a time or all
 * at once. Open fetches the mission list from MissionDataManager, loads the scene additively,
 * copies the list and timers onto the instance, and calls Initialize, which wires tab actions into
 * the view and opens the window. Each tab action filters missionList by mtype through GetMission
 * and fills a panel whose rows are drawn by SetContainerParam. A single claim queues its prizes in
 * acquiredPrizePack, ShowGetMissionReward plays them one by one, and UpdateMissionList refetches
 * afterwards. view.IsLockReceive is shared by single and all-at-once claims so they cannot
 * overlap, and close reports the count of status-1 missions to the caller.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// ステータスモーダルシーン
/// </summary>
public class StatusMissionWindow : SingletonBase<StatusMissionWindow>
{
    /// <summary>
    /// UIManager group name: the panel is instantiated under it in OnSingletonAwake, and the whole
    /// group is cleared in OnSingletonDestroy.
    /// </summary>
    private const string Group = "status_mission";

    /// <summary>
    /// ステータスモーダルウィンドウのprefabパスを保持する定数
    /// </summary>
    private const string WinPrefabPath = "Assets/Design/MenuUI/MenuFlow/Map/StatusMission/Prefab/panel_status_mission.prefab";

    /// <summary>
    /// 閉じるアクション
    /// </summary>
    private Action<int> closeAction;

    /// <summary>
    /// ステータスモーダルView
    /// </summary>
    private StatusMissionView view;

    /// <summary>
    /// ミッションリスト
    /// </summary>
    private SSvMissionList[] missionList;

    /// <summary>
    /// 日替わりミッションの残り時間
    /// </summary>
    private long rTime = 0;

    /// <summary>
    /// イベントミッションの終了日時
    /// </summary>
    private long eDate = 0;

    // <summary>
    // イベントミッションの報酬取得可能日時
    // </summary>
    private long pDate = 0;

    /// <summary>
    /// 特別ミッションの残り時間
    /// </summary>
    private long premiumRemain = 0;

    /// <summary>
    /// 特別ミッションパック情報
    /// </summary>
    private int premiumPackStatus = 0;

    /// <summary>
    /// プレミアムミッション終了時間
    /// </summary>
    private long premiumPackEnd = 0;

    /// <summary>
    /// 報酬獲得時に表示する演出管理用リスト
    /// </summary>
    private List<GetPrizeInfo> acquiredPrizePack = new List<GetPrizeInfo>();

    /// <summary>
    /// 全報酬受け取りで目に表示を出すために全プレゼントを保持する
    /// </summary>
    private SSvPrizepack[][] allPrizepackses;

    /// <summary>
    /// 最初に表示するタブ
    /// </summary>
    private StatusMissionView.TabType startTabType = StatusMissionView.TabType.Normal_Mission;

    #region 初期化処理

    /// <summary>
    /// 初期化
    /// </summary>
    protected override void OnSingletonAwake()
    {
        // Instantiates the panel and resets every tab to a hidden empty-state object and a zero
        // badge. The all-get button and the premium tab are also hidden; Open re-shows the premium
        // tab from the pack status, and the tab actions decide the button.
        view = UIManager.InstantiatePanel(WinPrefabPath, Group).GetComponent<StatusMissionView>();
        view.SetAllGetButtonVisibility(false);
        view.DailyData.hitObj.SetActive(false);
        view.NormalData.hitObj.SetActive(false);
        view.EventData.hitObj.SetActive(false);
        view.PremiumData.hitObj.SetActive(false);
        view.PremiumData.informationPremiumPack.SetActive(false);
        view.DailyData.NotificationNum = 0;
        view.NormalData.NotificationNum = 0;
        view.EventData.NotificationNum = 0;
        view.PremiumData.NotificationNum = 0;
        view.PremiumData.tab.gameObject.SetActive(false);
        Tutorial.TutorialSealedManager.SealedDailyMission(false);

        // Any close of the window runs close(), which reports the claimable count and removes the
        // scene.
        view.WinBase.ClosedDelegate += onClickClose;
        // The close button only logs. The actual teardown comes through ClosedDelegate above.
        view.WinBase.CloseButtonDelegate = (wb) =>
        {
            Heaven.ToolLog.SetLogAction(Heaven.ToolLog.ActionID.tap130002);
        };
    }

    /// <summary>
    /// Destroy
    /// </summary>
    protected override void OnSingletonDestroy()
    {
        // Removes the panels created under Group in OnSingletonAwake.
        UIManager.ClearGroup(Group);
    }

    #endregion

    #region スタート処理

    /// <summary>
    /// 初期化
    /// </summary>
    /// <param name="onStart">開始アクション</param>
    /// <param name="onClosed">終了時アクション</param>
    public void Initialize(Action onStart = null, Action<int> onClosed = null)
    {
        // mtype 1 is the event mission type. eventAction below captures this variable. Initialize
        // expects missionList to be set already, because GetMission iterates it without a null
        // check.
        int missionTypeEvent = 1;
        List<SSvMissionList> ssMissionData = GetMission(missionList, missionTypeEvent);

        // pDate is divided by 1000 before it is compared with TimeManager.CurrentTime. The event
        // tab stays visible only until that moment. For example, pDate 5000000 gives 5000, so the
        // tab shows while CurrentTime is below 5000.
        view.EventData.tab.gameObject.SetActive(TimeManager.CurrentTime < pDate / 1000);

        closeAction = onClosed;
        // Runs after the window opens. It re-enables touch and starts the three countdowns by
        // name, so StopCoroutine can later stop them by the same string. If the StatusMissionView
        // singleton is gone, it returns before the tab actions are assigned.
        view.WinBase.OpenedDelegate = (win) =>
        {
            view.TouchEvent = true;
            StartCoroutine("UpdateRemainingTime");
            StartCoroutine("UpdateEventRemainingTime");
            StartCoroutine("UpdateRemainingPremiumTime");

            if (SingletonBase<StatusMissionView>.Instance == null)
            {
                return;
            }

            view.Initialize();

            // Each tab action rebuilds its own list and re-points the all-get button at
            // OnClickAllGet. The button is shown only if a mission of that mtype has status 1. For
            // example, daily statuses [0,1] show the button and [0,0] hide it.
            view.dailyAction = () =>
            {
                int missionType = 2;
                var missionData = GetMission(missionList, missionType);
                SetDailyData(missionData);
                view.OnClickAllGetButton = OnClickAllGet;
                view.SetAllGetButtonVisibility(missionList.Where(s => s.mtype == missionType).Any(s => s.status == 1));
            };

            view.normalAction = () =>
            {
                int missionTypeNormal = 0;
                SetNormalData(GetMission(missionList, missionTypeNormal));
                view.OnClickAllGetButton = OnClickAllGet;
                view.SetAllGetButtonVisibility(missionList.Where(s => s.mtype == missionTypeNormal).Any(s => s.status == 1));
            };

            view.eventAction = () =>
            {
                SetEventData(GetMission(missionList, missionTypeEvent));
                view.OnClickAllGetButton = OnClickAllGet;
                view.SetAllGetButtonVisibility(missionList.Where(s => s.mtype == missionTypeEvent).Any(s => s.status == 1));
            };

            view.premiumAction = () =>
            {
                // A pack marked on sale (2) whose premiumPackEnd has passed is downgraded to 1 in
                // the field itself. UpdateBadgeDraw and later refreshes therefore treat it as
                // lapsed too.
                if (premiumPackStatus == 2 && premiumPackEnd < TimeManager.CurrentTime)
                {
                    premiumPackStatus = 1;
                }
                int missionTypePremium = 3;
                // The all-get button is always hidden on the premium tab, whatever the mission
                // statuses are.
                SetPremiumData(premiumPackStatus, GetMission(missionList, missionTypePremium));
                view.OnClickAllGetButton = OnClickAllGet;
                // 残存データでは再度受け取ることができないので表示しない
                view.SetAllGetButtonVisibility(false);
            };

            // The start tab is applied here, once the tab actions exist, and again right after
            // Open below.
            view.CurrentTabType = CheckStartTab();
        };
        // The caller's start hook runs before the window is opened.
        if (onStart != null)
        {
            onStart.Invoke();
        }
        view.WinBase.Open(SECommonDef.NONE, true);
        view.CurrentTabType = CheckStartTab();
    }

    /// <summary>
    /// バッジの再描画
    /// </summary>
    private void UpdateBadgeDraw()
    {
        // Each badge is the number of status-1 missions of that mtype. For example, daily statuses
        // [1,1,0] give a badge of 2. The premium badge stays 0 unless the pack status is 2.
        if (missionList != null && view != null)
        {
            view.DailyData.NotificationNum = GetMission(missionList, 2).FindAll(t => t.status == 1).Count;
            view.NormalData.NotificationNum = GetMission(missionList, 0).FindAll(t => t.status == 1).Count;
            view.EventData.NotificationNum = GetMission(missionList, 1).FindAll(t => t.status == 1).Count;
            view.PremiumData.NotificationNum = premiumPackStatus == 2 ? GetMission(missionList, 3).FindAll(t => t.status == 1).Count : 0;
        }
    }
    #endregion



    #region public

    /// <summary>
    /// 開く
    /// </summary>
    /// <param name="onCloseAction">終了時アクション</param>
    /// <param name="startTab">最初に表示するタブ</param>
    public static void Open(int premiumPackStatus, long premiumPackEnd, Action onStartAction, Action<int> onCloseAction, StatusMissionView.TabType startTab =StatusMissionView.TabType.Daily_Mission)
    {
        // MyPage buttons are guarded while the fetch runs. The guard is lifted only in the success
        // branch, after the window has been created and initialized.
        Heaven.ToolLog.SetLogAction(Heaven.ToolLog.ActionID.opne_29);
        if (SingletonBase<MyPageMain>.Instance != null)
        {
            SingletonBase<MyPageMain>.Instance.View.AllButtonGuard = true;
        }

        // The callback receives a success flag, the mission array, a four-value timer tuple and a
        // limit; the limit is not read here.
        MissionDataManager.Inst.GetMissionList((success, list, timeList, limit) =>
        {
            if (success)
            {
                var win = SceneManager.LoadAdditive(SceneManager.SceneList.StatusMission);
                if (win != null)
                {
                    StatusMissionWindow instance = win.GetComponent<StatusMissionWindow>();

                    // These fields are set before Initialize because Initialize, CheckStartTab and
                    // the tab actions read them.
                    instance.startTabType = startTab;

                    instance.premiumPackStatus = premiumPackStatus;
                    instance.premiumPackEnd = premiumPackEnd;
                    // The premium tab is shown for pack status 1 or 2 and hidden for 0.
                    instance.view.PremiumData.tab.gameObject.SetActive(!(premiumPackStatus == 0));

                    // Twitter連携が封印していれば、時間配布ミッションの表示を行わない
                    if (SystemContext.TWITTER_SEALED) {
                        var newList = new List<SSvMissionList>(list);
                        newList.RemoveAll(t => t.mtype != 3 ? DataContext.GetMissionData(t.m_id) != null && DataContext.GetMissionData(t.m_id).ctype == 158 : DataContext.GetMissionPremiumData(t.m_id) != null && DataContext.GetMissionPremiumData(t.m_id).ctype == 158);
                        newList.RemoveAll(t => t.mtype != 3 ? DataContext.GetMissionData(t.m_id) != null && DataContext.GetMissionData(t.m_id).ctype == 159 : DataContext.GetMissionPremiumData(t.m_id) != null && DataContext.GetMissionPremiumData(t.m_id).ctype == 159);
                        instance.missionList = newList.ToArray();
                    } else {
                        instance.missionList = list;
                    }
                    // Item1 is the daily remaining time, Item2 the event end (eDate), Item3 the
                    // reward deadline (pDate) and Item4 the premium remaining time.
                    instance.rTime = timeList.Item1;
                    instance.eDate = timeList.Item2;
                    instance.pDate = timeList.Item3;
                    instance.premiumRemain = timeList.Item4;

                    instance.Initialize(onStartAction, onCloseAction);

                    if (SingletonBase<MyPageMain>.Instance != null)
                    {
                        SingletonBase<MyPageMain>.Instance.View.AllButtonGuard = false;
                    }
                }
            }
        });
    }

    /// <summary>
    /// ミッション情報の取得を取得したリストの更新
    /// </summary>
    public void UpdateMissionList()
    {
        // Refetches the missions and redraws only the current tab; other tabs redraw when their
        // action runs. If the view has been destroyed in the meantime, it returns at once.
        MissionDataManager.Inst.GetMissionList((_success, newList, timeList, limit) =>
        {
            if (_success)
            {
                if (this.view == null)
                {
                    return;
                }

                // Restores touch that a reward claim switched off.
                view.TouchEvent = true;

                missionList = newList;

                int missionType = 0;
                // Each case sets missionType to the tab's mtype, and that value then drives the
                // all-get button below. An unknown tab throws ArgumentOutOfRangeException.
                switch (view.CurrentTabType)
                {
                    case StatusMissionView.TabType.Daily_Mission:
                        missionType = 2;
                        List<SSvMissionList> dlist = GetMission(missionList, missionType);
                        SetDailyData(dlist);
                        break;

                    case StatusMissionView.TabType.Normal_Mission:
                        missionType = 0;
                        SetNormalData(GetMission(missionList, missionType));
                        break;

                    case StatusMissionView.TabType.Event_Mission:
                        missionType = 1;
                        SetEventData(GetMission(missionList, missionType));
                        break;

                    case StatusMissionView.TabType.Premium_Mission:
                        missionType = 3;
                        SetPremiumData(premiumPackStatus ,GetMission(missionList, missionType));
                        break;

                    default:
                        throw new ArgumentOutOfRangeException();
                }

                view.SetAllGetButtonVisibility(missionList.Where(s => s.mtype == missionType).Any(s => s.status == 1));
                view.OnClickAllGetButton = OnClickAllGet;
            }
        });
    }

    #endregion

    #region プライベートメソッド

    /// <summary>
    /// 閉じる処理
    /// </summary>
    /// <param name="window">ウィンドウ</param>
    private void onClickClose(WindowBase window)
    {
        close();
    }

    /// <summary>
    /// 開始タブタイプの更新
    /// </summary>
    private StatusMissionView.TabType CheckStartTab()
    {
        // Any explicit start tab other than Normal wins. Normal acts as "pick automatically": it
        // stays Normal for an empty list or during the tutorial or daily seal, and otherwise
        // becomes Daily if any mtype 2 mission exists. For example, startTabType Normal with one
        // daily mission and no tutorial gives Daily.
        if (startTabType != StatusMissionView.TabType.Normal_Mission)
        {
            return startTabType;
        }

        if (missionList == null || missionList.Length == 0)
        {
            return StatusMissionView.TabType.Normal_Mission;
        }

        if (Tutorial.TutorialSealedManager.IsSealedDailyMission() || Tutorial.TutorialManager.IsTutorial)
        {
            return StatusMissionView.TabType.Normal_Mission;
        }


        if (Array.Exists(missionList, t => t.mtype == 2/*デイリー*/))
        {
            return StatusMissionView.TabType.Daily_Mission;
        }
        else
        {
            return StatusMissionView.TabType.Normal_Mission;
        }
    }

    /// <summary>
    /// 閉じる
    /// </summary>
    private void close()
    {
        // Counts status-1 missions, skipping mtype 4, and passes the count to closeAction. For
        // example, statuses [1,1,0] with one of the 1s being mtype 4 report 1. The scene is
        // removed even when there is no callback or no list.
        if (closeAction != null && missionList != null)
        {
            int unlockCount = 0;
            foreach (var mission in missionList)
            {
                if (mission.mtype == 4)
                {
                    continue;
                }
                if (mission.status == 1)
                {
                    unlockCount++;
                }
            }
            closeAction.Invoke(unlockCount);
        }
        SceneManager.RemoveScene(SceneManager.SceneList.StatusMission);
    }

    /// <summary>
    /// 日替わりデータの設定
    /// </summary>
    private void SetDailyData(List<SSvMissionList> list)
    {
        // Clears the panel first. The panel then calls ReplaceDelegate with a row index, which
        // maps to list[next], so each rebuild installs a delegate over its own captured list.
        view.DailyData.panel.ClearItem();

        if (list.Count > 0)
        {
            view.DailyData.panel.ReplaceDelegate = (prev, next, go) =>
            {
                var container = go.GetComponent<StatusMissionContainer>();
                SetContainerParam(container, next, list[next]);
            };

            view.DailyData.panel.StartLoad(list.Count);
            // hitObj is the empty-state object: it is hidden when there are rows and shown when
            // the list is empty.
            view.DailyData.hitObj.SetActive(false);
        }
        else
        {
            view.DailyData.hitObj.SetActive(true);
        }

        // Badges are recomputed from the whole missionList after every tab rebuild.
        UpdateBadgeDraw();
    }

    /// <summary>
    /// 通常データの設定
    /// </summary>
    private void SetNormalData(List<SSvMissionList> list)
    {
        view.NormalData.panel.ClearItem();
        
        if (list.Count > 0)
        {
            // Same row wiring as the daily tab: the index selects list[next] and SetContainerParam
            // draws it.
            view.NormalData.panel.ReplaceDelegate = (prev, next, go) =>
            {
                var container = go.GetComponent<StatusMissionContainer>();
                SetContainerParam(container, next, list[next]);
            };

            view.NormalData.panel.ClearItem();
            view.NormalData.panel.StartLoad(list.Count);
            view.NormalData.hitObj.SetActive(false);
        }
        else
        {
            view.NormalData.hitObj.SetActive(true);
        }

        UpdateBadgeDraw();
    }

    /// <summary>
    /// イベントデータの設定
    /// </summary>
    private void SetEventData(List<SSvMissionList> list)
    {
        view.EventData.panel.ClearItem();
        
        if (list.Count > 0)
        {
            // Same row wiring as the daily tab, over the event missions.
            view.EventData.panel.ReplaceDelegate = (prev, next, go) =>
            {
                var container = go.GetComponent<StatusMissionContainer>();
                SetContainerParam(container, next, list[next]);
            };

            view.EventData.panel.StartLoad(list.Count);
            view.EventData.hitObj.SetActive(false);
        }
        else
        {
            view.EventData.hitObj.SetActive(true);

            // The empty-state text depends on where the current time falls. After pDate it shows
            // the end text; between eDate and pDate it shows the "no clear" text; before eDate it
            // shows the hint. For example, with eDate 1000000 and pDate 2000000 and CurrentTime
            // 1500, it shows NO_CLEAR. At an exact boundary no branch matches, so the label keeps
            // its earlier text.
            if (TimeManager.CurrentTime > pDate / 1000)
            {
                view.EventData.hitObj.GetComponent<UILabel>().text = Localization.Get("MISSION_STATUS_EVENT_HINT_END");
            }
            else if (TimeManager.CurrentTime > eDate / 1000 && TimeManager.CurrentTime < pDate / 1000)
            {
                view.EventData.hitObj.GetComponent<UILabel>().text = Localization.Get("MISSION_STATUS_EVENT_HINT_NO_CLEAR");
            }
            else if (TimeManager.CurrentTime < eDate / 1000)
            {
                view.EventData.hitObj.GetComponent<UILabel>().text = Localization.Get("MISSION_STATUS_EVENT_HINT");
            }
        }
        
        UpdateBadgeDraw();
    }

    // <summary>
    // 特別データの設定
    // </summary>
    private void SetPremiumData(int isPremiumPackStatus, List<SSvMissionList> list)
    {
        // The pack information object is shown only for status 1. The label text is blanked first
        // so that text from an earlier status does not carry over.
        view.PremiumData.informationPremiumPack.SetActive(isPremiumPackStatus == 1);
        view.PremiumData.panel.ClearItem();

        UILabel premiumText = view.PremiumData.hitObj.GetComponent<UILabel>();
        premiumText.text = string.Empty;

        // 0:未販売(非表示), 1:残存, 2:販売中
        if (isPremiumPackStatus == 0)
        {
            premiumText.gameObject.SetActive(true);
            premiumText.text = Localization.Get("MISSION_STATUS_PREMIUM_NOT_SALE");
            view.PremiumData.rTime.enabled = false;
        }
        else if (isPremiumPackStatus == 2)
        {
            // Only status 2 shows the premium countdown label and lists missions.
            view.PremiumData.rTime.enabled = true;

            // 未クリアがあれば表示
            if (list.Count > 0)
            {
                view.PremiumData.panel.ReplaceDelegate = (prev, next, go) =>
                {
                    var container = go.GetComponent<StatusMissionContainer>();
                    SetContainerParam(container, next, list[next]);
                };

                view.PremiumData.panel.StartLoad(list.Count);
                view.PremiumData.hitObj.SetActive(false);
            }
            else
            {
                premiumText.gameObject.SetActive(true);
                premiumText.text = Localization.Get("MISSION_STATUS_PREMIUM_ALL_CLEAR");
            }
        }
        else if(isPremiumPackStatus == 1)
        {
            // Status 1 turns the countdown off and leaves the list empty.
            view.PremiumData.rTime.enabled = false;
        }

        UpdateBadgeDraw();
    }

    /// <summary>
    /// 指定のタイプのミッションを分離
    /// </summary>
    private List<SSvMissionList> GetMission(SSvMissionList[] list, int type)
    {
        // ミッションの種類毎のリストを作る
        List<SSvMissionList> missionData = new List<SSvMissionList>();
        // Builds a new list holding only the missions of the given mtype. A null array throws
        // here, and an empty result skips the sorting.
        foreach (var mission in list)
        {
            if (mission.mtype == type)
            {
                missionData.Add(mission);
            }
        }

        for (int i = missionData.Count - 1; i >= 0; i--)
        {
            // The order is status descending, then m_id ascending. For example, (status, m_id)
            // pairs (0,5), (1,9), (1,3) end up as (1,3), (1,9), (0,5), so claimable missions come
            // first.
            missionData.Sort((x, y) =>
            {
                if (x.status != y.status)
                {
                    return x.status > y.status ? -1 : 1;
                }
                else
                {
                    if (x.m_id > y.m_id)
                    {
                        return 1;
                    }
                    else if (x.m_id < y.m_id)
                    {
                        return -1;
                    }
                    else
                    {
                        return 0;
                    }
                }
            });
        }
        return missionData;
    }

    /// <summary>
    /// 残り時間の更新表示
    /// </summary>
    private IEnumerator UpdateRemainingTime()
    {
        // rTime is a remaining duration. It is scaled by 1/1000 and added to the current time to
        // give an absolute end. If that end equals the start, nothing is drawn.
        var startTime = TimeManager.CurrentTime;
        var endTime = (long)(startTime + (rTime / 1000f));

        if (startTime != endTime)
        {
            // The label is redrawn once a second with the remaining seconds and cleared when time
            // runs out.
            while (TimeManager.CurrentTime < endTime)
            {
                var remainTime = endTime - TimeManager.CurrentTime;
                view.DailyData.rTime.text =
                    string.Format(Localization.Get("MISSION_STATUS_DAILY_TIME"), RemainingTimeConv((long)remainTime));

                yield return new WaitForSeconds(1);
            }

            view.DailyData.rTime.text = string.Empty;

            StopCoroutine("UpdateRemainingTime");
        }
    }

    /// <summary>
    /// 残り時間の更新表示
    /// </summary>
    private IEnumerator UpdateEventRemainingTime()
    {
        var startTime = TimeManager.CurrentTime;
        // eDate is an absolute end time, divided by 1000 like pDate. If it has already passed, the
        // loop is skipped, the label is cleared, and the reward countdown starts at once.
        var endTime = eDate / 1000;

        if (startTime != endTime)
        {
            while (TimeManager.CurrentTime < endTime)
            {
                var remainTime = endTime - TimeManager.CurrentTime;
                view.EventData.rTime.text =
                    string.Format(Localization.Get("MISSION_STATUS_EVENT_E_TIME"), RemainingTimeConv((long)remainTime));

                yield return new WaitForSeconds(1);
            }

            view.EventData.rTime.text = string.Empty;

            StopCoroutine("UpdateEventRemainingTime");
            // Chains to the reward-deadline countdown, which writes to the same event label.
            StartCoroutine("UpdateGetRewardTime");
        }
    }

    /// <summary>
    /// 報酬受け取り期限の時間表示
    /// </summary>
    private IEnumerator UpdateGetRewardTime()
    {
        var startTime = TimeManager.CurrentTime;
        // Counts down to pDate/1000. Event claims that end with eventState 1 stop this countdown
        // by name.
        var endTime = pDate / 1000;

        if (startTime != endTime)
        {
            while (TimeManager.CurrentTime < endTime)
            {
                var remainTime = endTime - TimeManager.CurrentTime;
                view.EventData.rTime.text = string.Format(Localization.Get("MISSION_STATUS_EVENT_P_TIME"), RemainingTimeConv((long)remainTime));

                yield return new WaitForSeconds(1);
            }

            view.EventData.rTime.text = string.Empty;

            StopCoroutine("UpdateGetRewardTime");
        }
    }
        
    /// <summary>
    /// 特別ミッションの残り時間の更新表示
    /// </summary>
    private IEnumerator UpdateRemainingPremiumTime()
    {
        var startTime = TimeManager.CurrentTime;
        var endTime = (long)(startTime + (premiumRemain / 1000f));
        // The label is cleared first, so a premiumRemain below one unit leaves it blank.
        view.PremiumData.rTime.text = string.Empty;

        if (startTime != endTime)
        {
            while (TimeManager.CurrentTime < endTime)
            {
                var remainTime = endTime - TimeManager.CurrentTime;
                view.PremiumData.rTime.text =
                    string.Format(Localization.Get("MISSION_STATUS_PREMIUM_TIME"), RemainingTimeConv((long)remainTime));

                yield return new WaitForSeconds(1);
            }

            view.PremiumData.rTime.text = string.Empty;
            StopCoroutine("UpdateRemainingPremiumTime");
        }
    }

    /// <summary>
    /// 残り時間の表示用の文字列変換処理
    /// </summary>
    /// <param name="rTime">残り時間(秒)</param>
    /// <returns>変換済み</returns>
    private string RemainingTimeConv(long rTime)
    {
        // Splits the seconds into days, remaining hours and remaining minutes. For example, 90061
        // gives day 1, hour 25, h 1 and min 1501 − 1500 = 1, so the day/hour/minute format is
        // used. For 45 seconds, day, h and min are all 0, and the hour/minute format shows 0 and
        // 0.
        long day = rTime / 86400;
        long hour = rTime / 3600;
        long h = hour - day * 24;
        long min = rTime / 60 - 60 * hour;

        if(hour < 0)
        {
            hour = 0;
        }
        if(h < 0)
        {
            hour = 0;
        }
        if(min < 0)
        {
            min = 0;
        }
        if (day < 0)
        {
            day = 0;
        }

        // The day/hour/minute format is used only when at least one whole day remains.
        return (day > 0) ?
            string.Format(Localization.Get("MISSION_STATUS_TIME_FORMAT_D_H_M"), day, h, min) :
            string.Format(Localization.Get("MISSION_STATUS_TIME_FORMAT_H_M"), h, min);
    }

    /// <summary>
    /// コンテナパラメータの設定
    /// </summary>
    /// <param name="container">設定するコンテナ</param>
    /// <param name="idx">コンテナのインデックス</param>
    /// <param name="missionData">ミッション情報</param>
    private void SetContainerParam(StatusMissionContainer container, int idx, SSvMissionList missionData)
    {
        // c_val defaults to 1 so the progress division has a denominator even without master data.
        // The r_id values default to 0, which means no follow-up mission. Premium missions (mtype
        // 3) read only c_val from the premium master.
        int c_val = 1;
        int r_id1 = 0;
        int r_id2 = 0;
        int r_id3 = 0;

        if (missionData.mtype != 3)
        {
            var mData = DataContext.GetMissionData(missionData.m_id);
            if (mData != null)
            {
                c_val = mData.c_val;
                r_id1 = mData.r_id1;
                r_id2 = mData.r_id2;
                r_id3 = mData.r_id3;
            }
        }
        else
        {
            var mData = DataContext.GetMissionPremiumData(missionData.m_id);
            if (mData != null)
            {
                c_val = mData.c_val;
            }
        }

        // The row label uses a 1-based, three-digit index: idx 0 gives 001 and idx 41 gives 042.
        container.Id = Localization.Get("MISSION_STATUS_LABEL") + string.Format("{0:D3}", idx + 1);
        // The topic is prefixed with a colour tag for the label.
        container.Rule = string.Format("[ffffff]{0}", missionData.topic);
        container.ShowNew(missionData.m_id, missionData.status == 1);

        SSvPrizepack[] prizePackList = null;
        SSvPrizepack prizePack = null;

        // When premium is above 0, a pack with p_type 6 and p_id 43 and premium_num as its count
        // goes first. For example, pp of length 2 becomes an array of 3: the built pack, then
        // pp[0] and pp[1].
        if (missionData.premium > 0)
        {
            prizePack = new SSvPrizepack { p_type = 6, p_id = 43, p_num = missionData.premium_num };

            if (missionData.pp != null && missionData.pp.Length > 0)
            {
                prizePackList = new SSvPrizepack[missionData.pp.Length + 1];
                prizePackList[0] = prizePack;
                for (int i = 1; i < prizePackList.Length; i++)
                {
                    prizePackList[i] = missionData.pp[(i - 1)];
                }
            }
            else
            {
                prizePackList = new SSvPrizepack[] { prizePack };
            }
        }
        else
        {
            // Without premium, pp is used directly and its first entry becomes the icon pack, so
            // pp must hold at least one entry.
            prizePackList = missionData.pp;
            prizePack = prizePackList[0];
        }

        // The row icon comes from the first pack.
        ItemContext.LoadTexture(container.Tex, prizePack.p_type, prizePack.p_id);

        if (missionData.status == 1)
        {
            // クリア設定
            container.IsClear = true;
            var name= ItemContext.GetPrizeName(prizePack.p_type, prizePack.p_id, true);
            // Shows "name × count" for the first pack. A trailing "and so on" is added when the
            // list holds more than one pack.
            container.BarData = string.Format(Localization.Get("MISSION_STATUS_PRIZE_INFO"), name, prizePack.p_num) + ((prizePackList.Length > 1) ? Localization.Get("MISSION_STATUS_PRIZE_AND_SO_ON") : string.Empty);
            container.Bar = 0f;

            // 報酬受け取り
            container.onClickAction = () =>
            {
                if (view.IsLockReceive)
                {
                    return;
                }

                view.IsLockReceive = true;
                Heaven.ToolLog.SetLogAction(Heaven.ToolLog.ActionID.tap130003);
                view.WinBase.Locked = true;
                view.TouchEvent = false;

                // state is checked for daily missions, eventState for event missions and
                // flagPremiumErr for premium missions. The three id arrays mark prizes that are
                // new, gg_id selects the pickup gasha, and pp lists extra packs granted by the
                // server.
                MissionDataManager.Inst.GetReward(missionData.m_id, missionData.mtype, (success, state, eventState, flagPremiumErr, isNewIds, isNewPilotPartsIds, IsNewPilotChipSkinIds, gg_id, pp) =>
                {
                    if (success)
                    {
                        // Runs only when gg_id > 0. It plays the pickup introduction, then returns
                        // to the gasha menu on the pickup tab with gg_id as the default group.
                        Action ShowPickupGashaIntro = () =>
                        {
                            if (gg_id > 0)
                            {
                                PickupGashaIntroduction picInst = PickupGashaIntroduction.GetInstance(true);

                                if (picInst != null)
                                {
                                    picInst.StartAnim(PickupGashaIntroduction.PICK_GASHA_INTRO_TYPE.PILOT_PARTS, () =>
                                        {
                                            var mode = SceneManager.SceneList.GashaMenu;
                                            var keyValues = new KeyValuePair<string, object>[]
                                            {
                                                new KeyValuePair<string, object>("gasha_tab", GashaMenuPanel.INIT_COMMAND.PICKUP),
                                                new KeyValuePair<string, object>("gasha_default_group", gg_id)
                                            };
                                            SceneManager.ReturnToScene(mode, SceneManager.Type.Object, true, 0.3f, true, true, false, true, keyValues);
                                        });
                                }
                            }
                        };

                        Action getRewardAction = () =>
                        {
                            // Rebuilds the prize queue from scratch. Server-returned packs, which
                            // may carry a box value, go first, followed by entries from
                            // prizePackList that pass the check below.
                            acquiredPrizePack.Clear();
                            if (pp != null)
                            {
                                for (int i = 0; i < pp.Length; i++)
                                {
                                    acquiredPrizePack.Add(new GetPrizeInfo(pp[i]));
                                }
                            }

                            if (prizePackList != null)
                            {
                                for (int i = 0; i < prizePackList.Length; i++)
                                {
                                    if (prizePack.p_type == 6 && prizePack.p_id == 43)
                                    {
                                        continue;
                                    }

                                    acquiredPrizePack.Add(new GetPrizeInfo(prizePackList[i]));
                                }
                            }

                            // Once the queue has been played, the window is unlocked and the list
                            // refetched. If the mission has any follow-up r_id, a dialog appears
                            // whose OK opens the pickup intro; an event mission past eDate returns
                            // without the dialog or the intro. With no follow-up, the intro runs
                            // directly.
                            ShowGetMissionReward(0, () =>
                            {
                                view.WinBase.Locked = false;
                                UpdateMissionList();

                                if (r_id1 != 0 || r_id2 != 0 || r_id3 != 0)
                                {
                                    if (missionData.mtype == 1 &&
                                        TimeManager.CurrentTime > eDate / 1000)
                                    {
                                        return;
                                    }

                                    CommonDialog.ShowOKDialog(null, Localization.Get("MISSION_STATUS_HAS_NEXT_SCENE_MESSAGE"), Localization.Get("MISSION_STATUS_HAS_NEXT_SCENE_BUTTON"), null, ShowPickupGashaIntro);
                                }
                                else
                                {
                                    ShowPickupGashaIntro();
                                }

                            }, isNewIds, isNewPilotPartsIds, IsNewPilotChipSkinIds);
                        };

                        // デイリー
                        if (missionData.mtype == 2)
                        {
                            // Daily: state 0 plays the rewards, and state 1 shows an expired
                            // dialog whose OK unlocks the window and refreshes. Other state values
                            // do nothing beyond releasing IsLockReceive at the end.
                            if (state == 0) // 正常完了
                            {
                                getRewardAction();
                            }
                            else if (state == 1) // 期限切れ
                            {
                                CommonDialog.ShowOKDialog(null,
                                Localization.Get("MISSION_STATUS_DAILY_EXPIRED_MESSAGE"),
                                Localization.Get("MISSION_STATUS_DAILY_EXPIRED_BUTTON"),
                                null,
                                () =>
                                {
                                    view.WinBase.Locked = false;
                                    UpdateMissionList();
                                });
                            }
                        }
                        // 通常
                        else if (missionData.mtype == 0)
                        {
                            getRewardAction();
                        }
                        // イベント
                        else if (missionData.mtype == 1)
                        {
                            if (eventState == 0)    // 正常完了
                            {
                                getRewardAction();
                            }
                            else if (eventState == 1)   // 終了タイミング時
                            {
                                // The event has ended: both event countdowns are stopped by name
                                // and the label is cleared before the dialog.
                                StopCoroutine("UpdateEventRemainingTime");
                                StopCoroutine("UpdateGetRewardTime");
                                view.EventData.rTime.text = string.Empty;
                                CommonDialog.ShowOKDialog(null,
                                Localization.Get("MISSION_STATUS_EVENT_EXPIRED_MESSAGE"),
                                Localization.Get("MISSION_STATUS_EVENT_EXPIRED_BUTTON"),
                                null,
                                () =>
                                {
                                    view.WinBase.Locked = false;
                                    UpdateMissionList();
                                });
                            }
                        }
                        else if(missionData.mtype == 3)
                        {
                            if(flagPremiumErr == 0)
                            {
                                getRewardAction();
                            }
                            else 
                            {
                                // Any premium error downgrades the pack to status 1 once
                                // premiumPackEnd has passed. The refresh after the dialog then
                                // draws the lapsed-pack view.
                                if(premiumPackEnd < TimeManager.CurrentTime)
                                {
                                    premiumPackStatus = 1;
                                }
                                CommonDialog.ShowOKDialog(null,
                                                          Localization.Get("MISSION_STATUS_PREMIUM_EXPIRED_MESSAGE"),
                                                          Localization.Get("MISSION_STATUS_PREMIUM_EXPIRED_BUTTON"),
                                                          null,
                                                          () =>
                                {
                                    view.WinBase.Locked = false;
                                    UpdateMissionList();
                                });
                            }
                        }
                    }
                    else
                    {
                        // On a failed request the window and touch are restored without
                        // refetching.
                        this.view.WinBase.Locked = false;
                        this.view.TouchEvent = true;
                    }

                    view.IsLockReceive = false;
                });
            };
        }
        else if(missionData.status == 0)
        {
            // The progress bar is cnt/c_val. For example, cnt 3 and c_val 10 give 0.3 and the text
            // "3/10". Statuses other than 0 and 1 get neither IsClear nor a click action here.
            container.IsClear = false;
            container.Bar = (float)missionData.cnt/ c_val;
            container.BarData = string.Format("{0}/{1}", missionData.cnt, c_val);

            container.onClickAction = () =>
            {
                Heaven.ToolLog.SetLogAction(Heaven.ToolLog.ActionID.tap130004);
                // View events are disabled while the detail is shown. The first callback marks the
                // mission as read, and the second re-enables events.
                SystemFunction.DisableEvents(this.view.gameObject, true);
                StatusMissionDetail.ShowDetail(missionData,
                    () =>
                    {
                        container.ReadedDetail(missionData.m_id);
                    },
                    () =>
                    {
                        SystemFunction.EnableEvents(this.view.gameObject);
                    }
                );
            };
        }
    }

    /// <summary>
    /// ミッション報酬表示
    /// </summary>
    /// <param name="index">流すミッションの番号</param>
    /// <param name="onFinished">終了時のアクション</param>
    private void ShowGetMissionReward(int index, Action onFinished, int[] isNewIds, int[] isNewPilotPartsIds, int[] IsNewPilotChipSkinIds)
    {
        // Consumes acquiredPrizePack recursively, always taking the first entry and removing it
        // before the next step. When the queue is empty, onFinished runs.
        if (acquiredPrizePack == null || acquiredPrizePack.Count == 0)
        {
            if (onFinished != null)
            {
                onFinished.Invoke();
            }
            return;
        }

        GetPrizeInfo prizePackBase = acquiredPrizePack[index];
        // The prize counts as new if its p_id is in the list. That id is then removed from the
        // copy handed to the next step, so only the first prize with a given id is flagged. For
        // example, a queue of two packs with p_id 7 and isNewIds [7] flags only the first.
        List<int> isNewIdsList = isNewIds == null ? new List<int>() : new List<int>(isNewIds);
        bool isNewFlag = false;
        if (isNewIdsList.Count > 0)
        {
            isNewFlag = isNewIdsList.Exists(t => t == prizePackBase.p_id);
            if (isNewFlag)
            {
                isNewIdsList.RemoveAll(t => t == prizePackBase.p_id);
            }
        }

        List<int> isPilotPartsIdsList = isNewPilotPartsIds == null ? new List<int>() : new List<int>(isNewPilotPartsIds);
        bool isNewPilotPartsFlag = false;
        if (isPilotPartsIdsList.Count > 0)
        {
            isNewPilotPartsFlag = isPilotPartsIdsList.Exists(t => t == prizePackBase.p_id);
            if (isNewPilotPartsFlag)
            {
                isPilotPartsIdsList.RemoveAll(t => t == prizePackBase.p_id);
            }
        }

        List<int> IsNewPilotChipSkinIdsList = IsNewPilotChipSkinIds == null ? new List<int>() : new List<int>(IsNewPilotChipSkinIds);
        bool IsNewPilotChipSkinFlag = false;
        if (IsNewPilotChipSkinIdsList.Count > 0)
        {
            IsNewPilotChipSkinFlag = IsNewPilotChipSkinIdsList.Exists(t => t == prizePackBase.p_id);
            if (IsNewPilotChipSkinFlag)
            {
                IsNewPilotChipSkinIdsList.RemoveAll(t => t == prizePackBase.p_id);
            }
        }

        acquiredPrizePack.Remove(prizePackBase);

        Action NextReward = () =>
        {
            ShowGetMissionReward(0, onFinished,
                isNewIdsList == null ? null : isNewIdsList.ToArray(),
                isPilotPartsIdsList == null ? null : isPilotPartsIdsList.ToArray(),
                IsNewPilotChipSkinIdsList == null ? null : IsNewPilotChipSkinIdsList.ToArray());
        };

        // Standard path: the reward window's callback adds the prize to UserInfo, updates the
        // gasha badge from the Dp before and after, then moves on to the next prize.
        Action NextStep = () =>
        {
            // 標準報酬表示へ
            GetRewardWin.OpenWin(prizePackBase.p_type,
                                    prizePackBase.p_id,
                                    prizePackBase.p_num,
                                    Localization.Get("MISSION_STATUS_GET_REWARD_TITLE"),
                                    Localization.Get("REWARD_ADD_POSSESSION"),
                                    Localization.Get("MISSION_STATUS_GET_REWARD_BUTTON"),
                    () =>
                    {
                        int beforeDp = UserInfo.Inst.Dp;

                        // 魂を増やす
                        UserInfo.Inst.AddPrizeCount(prizePackBase.p_type, prizePackBase.p_id, prizePackBase.p_num);


                        int currentDp = UserInfo.Inst.Dp;
                        if (SingletonBase<MyPageController>.Instance != null)
                        {
                            SingletonBase<MyPageController>.Instance.UpdateGashaBadge(beforeDp, currentDp);
                        }

                        // 再起呼び出し
                        NextReward();
                    });
        };

        // flag makes nextFunc run exactly once. It runs either from the obtain animation (p_type
        // 1–4, or p_type 9 with chip data) or directly when no animation applies, including p_type
        // 9 without chip data.
        Action<Action> ShowNewGetPopup = (Action nextFunc) =>
        {
            bool flag = false;

            // 何かを獲得した
            if (isNewFlag || isNewPilotPartsFlag || IsNewPilotChipSkinFlag)
            {
                // キャラ魂or機体魂
                if (prizePackBase.p_type == 1 || prizePackBase.p_type == 2 || prizePackBase.p_type == 3 || prizePackBase.p_type == 4)
                {
                    flag = true;
                    // 初登場演出
                    CardObtainView.CallCardObtainAnimationPanel(prizePackBase.p_id, () =>
                    {
                        // パイロットパーツ皮の場合、NEWマークを上げとく
                        CardObtainView.ActivePilotChipSkinNewMark(IsNewPilotChipSkinFlag);
                    }, () =>
                    {
                        nextFunc.Invoke();
                    });
                    CardObtainView.CharaQuestOpen();
                }
                // オペレーター（スキンロック解除演出）
                else if (prizePackBase.p_type == 9)
                {
                    var pilotChipData = DataContext.GetPilotChipBaseData(prizePackBase.p_id);
                    if (pilotChipData != null)
                    {
                        flag = true;
                        PilotChipObtain.ShowPilotChipObtain(pilotChipData, () =>
                        {
                            nextFunc.Invoke();
                        });
                    }
                }
            }

            if (!flag)
            {
                nextFunc.Invoke();
            }
        };

        // A non-zero box opens the chest window and then goes straight to NextReward. This path
        // does not call AddPrizeCount or update the badge here.
        if (prizePackBase.box != 0)
        {
            // 宝箱報酬表示へ
            TreasureChestOpenView.OpenWin(prizePackBase.p_type, prizePackBase.p_id, prizePackBase.p_num, prizePackBase.box, () =>
            {
                ShowNewGetPopup(NextReward);
            });
        }
        else
        {
            ShowNewGetPopup(NextStep);
        }
    }

    /// <summary>
    /// カテゴリの全て受け取り
    /// </summary>
    private void OnClickAllGet(StatusMissionView.TabType tabType)
    {
        // Sets IsLockReceive before the fetch. Every early exit below releases it, and otherwise
        // OnGotAllReward releases it.
        if(view.IsLockReceive)
        {
            return;
        }
        view.IsLockReceive = true;

        MissionDataManager.Inst.GetCleardMissonList((success, list, tuples, limit) =>
        {
            if (!success)
            {
                view.IsLockReceive = false;
                return;
            }

            // Only cleared missions of the current tab's mtype are claimed. If there are more than
            // limit, the rest are dropped: for example, 12 cleared with limit 10 keeps the first
            // 10.
            var missionType = ConvertMissonTabTypeToMissionDef(tabType);
            // 現在の表示と同じミッション
            var unlockedMissions = list.Where(s => s.mtype == missionType).ToList();

            // クリア済み個数が0であれば処理しない
            if (unlockedMissions.Count == 0)
            {
                view.IsLockReceive = false;
                return;
            }

            if (limit < unlockedMissions.Count)
            {
                unlockedMissions.RemoveRange(limit, unlockedMissions.Count - limit);
            }

            // The pack arrays are kept so the result dialog can list them and OnClickOk can add
            // them to the local inventory.
            allPrizepackses = unlockedMissions.Select(s => s.pp).ToArray();

            MissionDataManager.Inst.GetAllReward(
                unlockedMissions.Select(s => s.m_id).ToArray(),
                missionType,
                OnGotAllReward
            );
        });
    }

    /// <summary>
    /// 全プレゼント受け取り結果
    /// </summary>
    /// <param name="res">リザルト</param>
    private void OnGotAllReward(GameUserMissionAllGetPrizeResponse res)
    {
        // Both error codes must be SUCCESS to show the reward dialog. If either is EXPIRED, a
        // dialog whose OK refetches is shown instead, and the daily message takes priority when
        // both are EXPIRED. Other errors only release the lock.
        if (res.err == GameUserMissionAllGetPrizeResponse.ERR.SUCCESS && res.e_err == GameUserMissionAllGetPrizeResponse.E_ERR.SUCCESS)
        {
            GetAllRewardSuccessAction(res);
        }
        else if (res.err == GameUserMissionAllGetPrizeResponse.ERR.EXPIRED || res.e_err == GameUserMissionAllGetPrizeResponse.E_ERR.EXPIRED)
        {
            string message = string.Empty;
            if (res.err == GameUserMissionAllGetPrizeResponse.ERR.EXPIRED)
            {
                message = Localization.Get("MISSION_STATUS_DAILY_EXPIRED_MESSAGE");
            }
            else if (res.e_err == GameUserMissionAllGetPrizeResponse.E_ERR.EXPIRED)
            {
                message = Localization.Get("MISSION_STATUS_EXPIRED_MESSAGE");
            }
            CommonDialog.ShowOKDialog(null,
                                      message,
                                      Localization.Get("MISSION_STATUS_DAILY_EXPIRED_BUTTON"),
                                      null,
                                      UpdateMissionList
            );
        }

        view.IsLockReceive = false;
    }

    /// <summary>
    /// 報酬獲得画面を開く
    /// </summary>
    /// <param name="res">リザルト</param>
    private void GetAllRewardSuccessAction(GameUserMissionAllGetPrizeResponse res)
    {
        // Both OK and cancel end in OnClickOk; cancel also plays the close sound first.
        GetAllRewardWin.OpenDialog(allPrizepackses
                                , Localization.Get("MISSION_STATUS_GET_ALL_REWARD_TITLE")
                                , Localization.Get("REWARD_ADD_ALL")
                                , Localization.Get("MISSION_STATUS_GET_REWARD_BUTTON")
                                , OnClickOk
                                , OnCanceledAllReward
        );
    }

    /// <summary>
    /// 完了ボタンクリック時
    /// </summary>
    private void OnClickOk()
    {
        // Starts a refetch, then scans the current tab's missions in missionList. A single "next
        // mission" dialog is shown if any of them has a follow-up r_id.
        UpdateMissionList();

        var currentList = GetMission(missionList, GetCurrentMissionType());
        bool hasNewMission = false;
        foreach (var mission in currentList)
        {
            if (HasNewMission(mission))
            {
                hasNewMission = true;
            }
        }

        if (hasNewMission)
        {
            CommonDialog.ShowOKDialog(null, Localization.Get("MISSION_STATUS_HAS_NEXT_SCENE_MESSAGE"), Localization.Get("MISSION_STATUS_HAS_NEXT_SCENE_BUTTON"));
        }

        // ガシャアイコンの更新処理
        int beforeDp = UserInfo.Inst.Dp;

        // 魂を増やす
        foreach (var prizePacks in allPrizepackses)
        {
            // ひとつの列を受け取る
            foreach (var prize in prizePacks)
            {
                UserInfo.Inst.AddPrizeCount(prize.p_type, prize.p_id, prize.p_num);
            }
        }

        int currentDp = UserInfo.Inst.Dp;
        if (SingletonBase<MyPageController>.Instance != null)
        {
            SingletonBase<MyPageController>.Instance.UpdateGashaBadge(beforeDp, currentDp);
        }
    }

    /// <summary>
    /// 現在のミッションタイプ
    /// </summary>
    private int GetCurrentMissionType()
    {
        // The same mapping as ConvertMissonTabTypeToMissionDef, applied to the view's current tab.
        switch (view.CurrentTabType)
        {
            case StatusMissionView.TabType.Daily_Mission:
                return 2;

            case StatusMissionView.TabType.Normal_Mission:
                return 0;

            case StatusMissionView.TabType.Event_Mission:
                return 1;

            case StatusMissionView.TabType.Premium_Mission:
                return 3;

            default:
                throw new ArgumentOutOfRangeException();
        }
    }

    /// <summary>
    /// Returns true when the normal master row has any non-zero r_id. The master is chosen by the
    /// current tab rather than the mission's own mtype, and the premium path always returns false
    /// because it leaves the r_id values at 0.
    /// </summary>
    private bool HasNewMission(SSvMissionList missionData)
    {
        int c_val = 1;
        int r_id1 = 0;
        int r_id2 = 0;
        int r_id3 = 0;

        if (GetCurrentMissionType() != 3)
        {
            var mData = DataContext.GetMissionData(missionData.m_id);
            if (mData != null)
            {
                c_val = mData.c_val;
                r_id1 = mData.r_id1;
                r_id2 = mData.r_id2;
                r_id3 = mData.r_id3;
            }
        }
        else
        {
            var mData = DataContext.GetMissionPremiumData(missionData.m_id);
            if (mData != null)
            {
                c_val = mData.c_val;
            }
        }

        return r_id1 != 0 || r_id2 != 0 || r_id3 != 0;
    }

    /// <summary>
    /// 全取得がキャンセルされた
    /// </summary>
    private void OnCanceledAllReward()
    {
        // Plays the close sound, then settles the claim exactly as OK does.
        SeManager.PlaySE(SECommonDef.WINDOW_CLOSE, false);
        OnClickOk();
    }

    /// <summary>
    /// タブ番号をミッションタイプに変換する
    /// </summary>
    /// <param name="tabType">タブタイプ</param>
    /// <returns>ミッションタイプ</returns>
    private static int ConvertMissonTabTypeToMissionDef(StatusMissionView.TabType tabType)
    {
        // Maps tabs to mtype: Daily → 2, Normal → 0, Event → 1, Premium → 3. Any other value
        // throws.
        switch (tabType)
        {
            case StatusMissionView.TabType.Daily_Mission:
                return 2;

            case StatusMissionView.TabType.Normal_Mission:
                return 0;

            case StatusMissionView.TabType.Event_Mission:
                return 1;

            case StatusMissionView.TabType.Premium_Mission:
                return 3;

            default:
                throw new ArgumentOutOfRangeException("tabType", tabType, null);
        }
    }

    /// <summary>
    /// One entry of the reward presentation queue. A non-zero box sends the entry through the chest
    /// window in ShowGetMissionReward.
    /// </summary>
    public class GetPrizeInfo
    {
        public int box;
        public int p_type;
        public int p_id;
        public int p_num;

        public GetPrizeInfo(SSvPrizepack pack)
        {
            // SSvPrizepack carries no box value, so these entries take the standard reward window.
            this.box = 0;
            this.p_type = pack.p_type;
            this.p_id = pack.p_id;
            this.p_num = pack.p_num;
        }

        public GetPrizeInfo(SSvPremiumList pack)
        {
            // SSvPremiumList uses different field names (type, pid, num) and supplies its own box
            // value.
            this.box = pack.box;
            this.p_type = pack.type;
            this.p_id = pack.pid;
            this.p_num = pack.num;
        }
    }
    #endregion

}
