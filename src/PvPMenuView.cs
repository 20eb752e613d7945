/*
 * Holds the inspector references for a PvP menu screen with three tabbed scroll panels: player,
 * rival and log. Setting CurrentType runs that tab's callback and switches on its toggle.
 * AddTabEvent wires the toggles so that a user switch plays a select sound and sets CurrentType,
 * and Panel returns the scroll panel for the current tab. Awake hides the shield objects and
 * empties the panels, and Start builds the menu bar around closeAction. Rookie mode changes the
 * title and shows a win requirement and a countdown. When the countdown ends, a dialog returns the
 * player to the MyPage scene.
 */
using UnityEngine;
using System;

public class PvPMenuView : MonoBehaviour
{
    #region [Variables & Properties]

    /// <summary>
    /// Invoked by the CurrentType setter for the matching tab; null callbacks are skipped.
    /// </summary>
    public Action tabPlayer;
    public Action tabRival;
    public Action tabLog;
    public Action closeAction;
    public UIEventListener rankingBtn;
    public UIEventListener traderBtn;
    public UIEventListener reloadBtn;
    public UIEventListener defSettingBtn;
    public UIEventListener rewardBtn;
    public UILabel nowTopRank;
    public UILabel nextRankPoint;
    public UILabel nextWinPoint;
    public UITexture nextRankIcon;
    public UISprite nextWinPointIcon;
    public UISprite nextRankingIcon;
    public UITexture nextRewardItem1;
    public UILabel nextRewardNum1;
    public UITexture nextRewardItem2;
    public UILabel nextRewardNum2;

    public UIEventListener infoBtn;
    public UIEventListener bonusBtn;
    public UIEventListener BonusMsk;
    public WindowData bonusWin;
    public UIEventListener InfoMsk;
    public WindowData infoWin;

    public StatusData nowInfo;
    public StatusData beforeInfo;
    public StatusData bestInfo;
    public StreakData streakInfo;

    public UITexture rankIcon;
    public GameObject rankIconEffect;

    public UILabel winPoint;
    public UILabel rankPoint;
    public UILabel medalPoint;
    public UILabel empty;

    public EpCounter epGauge;
    public GameObject effectRankUp;

    [SerializeField] private Transform topMenuParent;
    [SerializeField] private Transform bottomMenuParent;

    [SerializeField] private NGUIScrollPanel panel;
    [SerializeField] private NGUIScrollPanel panelRival;
    [SerializeField] private NGUIScrollPanel panelLog;
    [SerializeField] private GameObject scrollBar;
    [SerializeField] private GameObject scrollBarRival;
    [SerializeField] private GameObject scrollBarLog;
    [SerializeField] private UIToggle tglPlayer;
    [SerializeField] private UIToggle tglRival;
    [SerializeField] private UIToggle tglLog;
    [SerializeField] private GameObject iconTraderNew;

    /// <summary>
    /// Any tab value outside the three cases falls back to the player panel.
    /// </summary>
    public NGUIScrollPanel Panel {
        get {
            switch (currentType) {
            case PvPMenuView.TabType.Player:
                return panel;
            case PvPMenuView.TabType.Rival:
                return panelRival;
            case PvPMenuView.TabType.Log:
                return panelLog;
            }
            return panel;
        }
    }

	private TabType currentType;
    public TabType CurrentType {
        get { return currentType; }
        set {
            // The field is set before the toggle changes. If the toggle raises onChange, the
            // AddTabEvent handler sees the tab already set and neither replays the sound nor sets
            // the tab again.
            currentType = value;
            switch (currentType) {
                case TabType.Player:
                    if (tabPlayer != null){
                        tabPlayer();
                    }
                    tglPlayer.value = true;
                    break;
                case TabType.Rival:
                    if (tabRival != null){
                        tabRival();
                    }
                    tglRival.value = true;
                    break;
                case TabType.Log:
                    if (tabLog != null){
                        tabLog();
                    }
                    tglLog.value = true;
                    break;
            }
        }
    }

    public bool IconTraderNewActive
    {
        set
        {
            // Setter only; does nothing when no icon is assigned.
            if(iconTraderNew != null)
            {
                iconTraderNew.SetActive(value);
            }
        }
    }

    [Serializable]
    public class StatusData
    {
        public UITexture rankIcon;
        public UILabel ranking;
        public UILabel rate;
    }

    [Serializable]
    public class WindowData
    {
        public GameObject obj;
        public WindowBase win;

        //! ウィンドウを開く
        public bool SetActive(Action<WindowBase> dlgt = null)
        {
            // Returns false without showing anything if either the object or the window is
            // missing.
            if(obj == null) {
                return false;
            }
            if(win == null) {
                return false;
            }

            obj.SetActive(true);
            win.Open();
            // Closing the window hides its object again, so Close only needs to close the window.
            win.ClosedDelegate = (go)=>{
                obj.SetActive(false);
            };
            // Without a callback, any OpenedDelegate set earlier stays in place.
            if(dlgt != null) {
                win.OpenedDelegate = dlgt;
            }

            return true;
        }

        //! ウィンドウを閉じる
        public void Close()
        {
            if(obj == null) {
                return;
            }
            if(win == null) {
                return;
            }

            win.Close();
        }
    }

    [Serializable]
    public class StreakData
    {
        public GameObject streakOnObj;
        public GameObject streakOffObj;
        public UILabel winStreakNum;
        public UILabel winStreak;
        public UILabel winStreakBonus;
        public UILabel winStreakNum_NoBonus;
        public LimitTimeCounter bonusLimit;
    }

	/// <summary>
	/// Player is 0, the default of currentType, so the screen starts on the player tab without
	/// running tabPlayer.
	/// </summary>
	public enum TabType {
		Player = 0,
		Rival,
		Log,
	}

	[SerializeField] public GameObject objShieldTabPlayer;
	[SerializeField] public GameObject objShieldTabRival;
	[SerializeField] public GameObject objShieldTabLog;
	[SerializeField] public GameObject objShieldRewardBtn;
	[SerializeField] public GameObject objShieldRankingBtn;

	//! ゴールド消費量制限
	[SerializeField] private UILabel txtCostLimit = null;
	public int CostLimit {
		set {
			// Zero or below shows the localized no-limit text; 500 shows "500".
			txtCostLimit.text =( value > 0 ? value.ToString() : Localization.Get("PVP_MAIN_NO_COST_LIMIT"));
		}
	}

	//! ルーキー制限
	[SerializeField] private UILabel txtRookieWins = null;
	[SerializeField] private UILabel txtRookieTime = null;
	[SerializeField] public GameObject[] objRookieOff;
	[SerializeField] public GameObject[] objRookieOn;
	[SerializeField] public Transform transCondition;

	[SerializeField] private LimitTimeCounter time_counter = null;

	#endregion

	#region [Methods]

    /// <summary>
    /// No null checks: every shield object and all three panels must be assigned in the inspector.
    /// </summary>
    private void Awake()
    {
        objShieldRankingBtn.SetActive(false);
        objShieldRewardBtn.SetActive(false);
        objShieldTabPlayer.SetActive(false);
        objShieldTabRival.SetActive(false);
        objShieldTabLog.SetActive(false);

        panel.ClearItem();
        panelRival.ClearItem();
        panelLog.ClearItem();
    }

    private void Start()
    {
        // closeAction is read here, once; assigning a new one after Start does not reach the menu
        // bar.
        MenuBarManager.CreateMenuBar(
            topMenuParent,
            bottomMenuParent,
            Localization.Get("PVP_MAIN_TITLE"),
            string.Empty,
            closeAction,
            null,
            1);
    }

    /// <summary>
    /// Each handler acts only when its toggle turns on and the tab actually changes, so the toggle
    /// that turns off does nothing.
    /// </summary>
    public void AddTabEvent()
    {
        EventDelegate.Add(tglPlayer.onChange, () => {
            if (tglPlayer.value) {
                if (CurrentType != TabType.Player) {
					SeManager.PlaySE(SECommonDef.SELECT);
                    CurrentType = TabType.Player;
                }
            }
        });

        EventDelegate.Add(tglRival.onChange, () => {
            if (tglRival.value) {
                if (CurrentType != TabType.Rival) {
					SeManager.PlaySE(SECommonDef.SELECT);
                    CurrentType = TabType.Rival;
                }
            }
        });

        EventDelegate.Add(tglLog.onChange, () => {
            if (tglLog.value) {
                if (CurrentType != TabType.Log) {
					SeManager.PlaySE(SECommonDef.SELECT);
                    CurrentType = TabType.Log;
                }
            }
        });
    }

    public void SetTabCollider(bool player, bool rival, bool log)
    {
        // Each toggle must carry a BoxCollider; disabling it blocks taps on that tab.
        tglPlayer.GetComponent<BoxCollider>().enabled = player;
        tglRival.GetComponent<BoxCollider>().enabled = rival;
        tglLog.GetComponent<BoxCollider>().enabled = log;
    }

    /// <summary>
    /// Exactly the chosen tab's panel and scroll bar are shown; unassigned ones are skipped.
    /// </summary>
    public void SetActivePanel(TabType type)
    {
        if (panel != null) {
            panel.gameObject.SetActive(type == TabType.Player);
        }

        if (scrollBar != null) {
            scrollBar.gameObject.SetActive(type == TabType.Player);
        }


        if (panelRival != null) {
            panelRival.gameObject.SetActive(type == TabType.Rival);
        }
        if (scrollBarRival != null) {
            scrollBarRival.gameObject.SetActive(type == TabType.Rival);
        }


        if (panelLog != null) {
            panelLog.gameObject.SetActive(type == TabType.Log);
        }
        if (scrollBarLog != null) {
            scrollBarLog.gameObject.SetActive(type == TabType.Log);
        }
    }

    public void SetEmptyLabel(string empty_txt)
    {
        if (empty != null) {
            // An empty key hides the label; any other value is looked up as a localization key.
            if (empty_txt != string.Empty) {
                empty.text = Localization.Get(empty_txt);
                empty.gameObject.SetActive(true);
            }
            else {
                empty.text = string.Empty;
                empty.gameObject.SetActive(false);
            }
        }
    }

    // ルーキー制限表示
    public void SetRookieMode(int rookie_end_win, long rookie_end_tm)
    {
        MenuBarManager.SetTitle(Localization.Get("PVP_MAIN_ROOKIE_TITLE"));
        MenuBarManager.ShowHelpBtn(63);
        txtRookieWins.text = string.Format(Localization.Get("PVP_MAIN_ROOKIE_WINS"), rookie_end_win);
        time_counter.SetTimeDisplayFormat(
            Localization.Get("PVP_MAIN_ROOKIE_FORMAT_MORE_THAN_A_DAY"),
            Localization.Get("PVP_MAIN_ROOKIE_FORMAT_MORE_THAN_AN_HOUR"),
            Localization.Get("PVP_MAIN_ROOKIE_FORMAT_LESS_THAN_AN_HOUR"));
        // The deadline adds the remaining time to the current time and multiplies by 1000; e.g. a
        // remaining time of 3600 at current time T gives (T + 3600) * 1000. RookieTimeUp runs when
        // it is reached.
        time_counter.SetTimeByDeadend((rookie_end_tm + TimeManager.CurrentTime) * 1000, RookieTimeUp);

        // Null entries in both arrays are skipped.
        foreach (var obj in objRookieOff)
        {
            if (obj != null)
            {
                obj.SetActive(false);
            }
        }

        foreach (var obj in objRookieOn)
        {
            if (obj != null)
            {
                obj.SetActive(true);
            }
        }

        if (transCondition != null)
        {
            transCondition.localPosition = new Vector3(-79, 15, 0);
        }
    }

	//! 制限時間が来た時
	private void RookieTimeUp()
	{
		// Pressing OK clears the pvp_ranking UI group and then returns to the MyPage scene.
		CommonDialog.ShowOKDialog(
						Localization.Get( "PVP_MAIN_TOP_POP_WINDOW_ROOKIE_END_TITLE" ),
						Localization.Get( "PVP_MAIN_TOP_POP_WINDOW_ROOKIE_END_TIME_TXT_MSG" ),
						Localization.Get( "PVP_MAIN_TOP_POP_WINDOW_ROOKIE_END_BTN_OK" ),
						null,
						() => { 
							UIManager.ClearGroup( "pvp_ranking" );
							SceneManager.ReturnToScene(SceneManager.SceneList.MyPage,SceneManager.Type.Object);
						}
		);
	}

	#endregion
}
