/*
 * Drives the PvP ranking window as a singleton. Three toggles switch between an all-players
 * ranking, the player's own ranking and a reward list, each backed by a scroll panel. Setting
 * CurrentType runs the tab's callback, checks the matching toggle and shows the page arrows only
 * on the All tab. SetUp should run before the toggles start, because it chooses the starting
 * toggle or, for rookies, replaces the tabs with a single reward tab and a countdown. AddTabEvent
 * then makes toggle changes feed back into CurrentType.
 */
using System;
using System.Linq;
using UnityEngine;

public class PvPRankingView : SingletonBase<PvPRankingView>
{
    [Serializable]
    public class RankingDataInfo
    {
        public GameObject obj;
        public NGUIScrollPanel panel;
    }
    [Serializable]
    public class RewardDataInfo
    {
        public GameObject obj;
        public NGUIScrollPanel panel;
    }
    public enum TabType
    {
        All,
        Self,
        Reward
    }
    /// <summary>
    /// Callbacks invoked by the CurrentType setter for each tab; a null one is skipped.
    /// </summary>
    public Action tabRankingAll;
    public Action tabRankingSelf;
    public Action tabReward;

    [SerializeField]
    private WindowBase winBase = null;
    [SerializeField]
    private RankingDataInfo rankingAllData;
    [SerializeField]
    private RankingDataInfo rankingSelfData;
    [SerializeField]
    private RewardDataInfo rewardData;

    [SerializeField]
    private UIToggle tglRankingAll = null;
    [SerializeField]
    private UIToggle tglRankingSelf = null;
    [SerializeField]
    private UIToggle tglReward = null;

    [SerializeField]
    private GameObject touchEvent;

    [SerializeField]
    private GameObject rootArrowBtn;

    [SerializeField]
    private UIEventListener btnArrowPrev = null;

    [SerializeField]
    private UIEventListener btnArrowNext = null;

    [SerializeField]
    private UILabel txtTurmEndTime = null;

    [SerializeField]
    private UILabel txtCostLimit = null;

    private TabType currentType;
    private const int MainTabDepth = 30;
    private const int SubTabDepth = 20;

    [SerializeField]
    private UILabel txtTimeRookie;

    [SerializeField]
    private GameObject rootTime;

    [SerializeField]
    private GameObject rootTimeRookie;

    [SerializeField]
    private GameObject tabRewardRookie;

    [SerializeField]
    private LimitTimeCounter time_counter;

    /// <summary>
    /// Invoked by the arrow buttons wired in OnSingletonAwake, after the tap sound.
    /// </summary>
    public Action btnPrev;
    public Action btnNext;

    public WindowBase WinBase { get { return winBase; } }

    /// <summary>
    /// Inverted: setting true hides touchEvent, and false shows it.
    /// </summary>
    public bool TouchEvent { set { touchEvent.SetActive(!value); } }

    public RankingDataInfo RankingAllData { get { return rankingAllData; } }
    public RankingDataInfo RankingSelfData { get { return rankingSelfData; } }
    public RewardDataInfo RewardData { get { return rewardData; } }

    public TabType CurrentType
    {
        get { return currentType; }
        set
        {
            // currentType is stored before the toggle is set. Setting the toggle triggers its
            // onChange handler, which then sees the type already current and does not set it
            // again.
            currentType = value;
            switch (currentType)
            {
                case TabType.All:
                    if (tabRankingAll != null) tabRankingAll();
                    tglRankingAll.value = true;
                    rootArrowBtn.SetActive(true);
                    break;
                case TabType.Self:
                    if (tabRankingSelf != null) tabRankingSelf();
                    tglRankingSelf.value = true;
                    rootArrowBtn.SetActive(false);
                    break;
                case TabType.Reward:
                    if (tabReward != null) tabReward();
                    tglReward.value = true;
                    rootArrowBtn.SetActive(false);
                    break;
            }
        }
    }

    public string TurmEnd { set { txtTurmEndTime.text = value; } }

    /// <summary>
    /// Zero or a negative limit shows the no-limit text; e.g. 0 shows that text while 25 shows
    /// "25".
    /// </summary>
    public int CostLimit { set { txtCostLimit.text = value > 0 ? value.ToString() : Localization.Get("ARENA_RANKING_NO_COST_LIMIT"); } }

    public void SetUp(TabType type, bool rookie, long rookie_end_tm)
    {
        // Normal mode picks the starting toggle through startsActive, with All as the fallback for
        // any other type, and shows the regular term time.
        if (!rookie)
        {
            // otherwise rooke require special setup, after it was normal way
            if (type == TabType.Reward)
                tglReward.startsActive = true;
            else if (type == TabType.Self)
                tglRankingSelf.startsActive = true;
            else
                tglRankingAll.startsActive = true;

            rootTime.SetActive(true);
            rootTimeRookie.SetActive(false);
        }
        else
        {
            // Rookie mode hides all three tab toggles, so they never change currentType. It shows
            // a separate reward tab plus a countdown to rookie_end_tm multiplied by 1000.
            tglRankingSelf.gameObject.SetActive(false);
            tglRankingAll.gameObject.SetActive(false);
            tglReward.gameObject.SetActive(false);

            tabRewardRookie.SetActive(true);

            rootTime.SetActive(false);
            rootTimeRookie.SetActive(true);

            time_counter.SetTimeDisplayFormat(Localization.Get("ARENA_RANKING_ROOKIE_FORMAT_MORE_THAN_A_DAY"), Localization.Get("ARENA_RANKING_ROOKIE_FORMAT_MORE_THAN_AN_HOUR"), Localization.Get("ARENA_RANKING_ROOKIE_FORMAT_LESS_THAN_AN_HOUR"));
            time_counter.SetTimeByDeadend(rookie_end_tm * 1000);
        }
    }

    public void AddTabEvent()
    {
        // Each handler acts only when its toggle turns on and its tab is not already current. This
        // ignores both the off event of the previous toggle and the echo from the CurrentType
        // setter.
        EventDelegate.Add(tglRankingAll.onChange, () =>
        {
            if (tglRankingAll.value)
            {
                if (CurrentType != TabType.All)
                {
                    SeManager.PlaySE(SECommonDef.SELECT, false);
                    CurrentType = TabType.All;
                }
            }
        });
        EventDelegate.Add(tglRankingSelf.onChange, () =>
        {
            if (tglRankingSelf.value)
            {
                if (CurrentType != TabType.Self)
                {
                    SeManager.PlaySE(SECommonDef.SELECT, false);
                    CurrentType = TabType.Self;
                }
            }
        });
        EventDelegate.Add(tglReward.onChange, () =>
        {
            if (tglReward.value)
            {
                if (CurrentType != TabType.Reward)
                {
                    SeManager.PlaySE(SECommonDef.SELECT, false);
                    CurrentType = TabType.Reward;
                }
            }
        });
    }

    /// <summary>
    /// Shows or hides each arrow on its own; rootArrowBtn, switched by CurrentType, still decides
    /// whether either one is visible.
    /// </summary>
    public void SetArrowState(bool showPrev, bool showNex)
    {
        btnArrowPrev.gameObject.SetActive(showPrev);
        btnArrowNext.gameObject.SetActive(showNex);
    }

    protected override void OnSingletonAwake()
    {
        // The base call runs first, then the arrows are wired once for the singleton's lifetime.
        base.OnSingletonAwake();

        btnArrowPrev.onClick = (go) =>
        {
            SeManager.PlaySE(SECommonDef.BUTTON_TAP, false);
            if (btnPrev != null) btnPrev();
        };
        btnArrowNext.onClick = (go) =>
        {
            SeManager.PlaySE(SECommonDef.BUTTON_TAP, false);
            if (btnNext != null) btnNext();
        };
    }

    private void RefreshArrowBtn()
    {
    }
}
