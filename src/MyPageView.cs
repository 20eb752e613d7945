/*
 * Holds the references and setters for the my-page screen: player status labels and bars, the
 * pilot and unit display, notification badges, navigation buttons, and time-limited shop and gasha
 * entries. Outside code drives all of these through the public properties and methods. Awake hides
 * optional badges and buttons and caches the pilot material. CreateModelAndBgInstance creates the
 * 3D model base and the background only when they are absent, and OnDestroy tears down whichever
 * exist. The ShowArrow hide timer runs through the proc field, which Update executes every frame,
 * while InitLimitTimeSpecialStore and InitLimitTimeSpecialGasha turn server lists into badge
 * counts and button visibility.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class MyPageView : MonoBehaviour
{
	//戦略拠点ボタンラベル
    public UILabel advertisingLabel;             

//	戦隊広告ボタン
    public UIEventListener advertisingBtn;  

    [SerializeField]
    BeginnerMission.Controller m_beginnerMissionCtrl;

    [SerializeField]
    Animation animCircleLight;

    [SerializeField]
    NotificationContext.BadgeInfo gashaNotificationInfo;
    [SerializeField]
    NotificationContext.BadgeInfo statusMissionNotificationInfo;
    [SerializeField]
    NotificationContext.BadgeInfo spShopNotificationInfo;
    [SerializeField]
    NotificationContext.BadgeInfo spGashaNotificationInfo;
    [SerializeField]
    NotificationContext.BadgeInfo gekitaiNotificationInfo;
    [SerializeField]
    NotificationContext.BadgeInfo presentNotificationInfo;
    [SerializeField]
    UILabel userName;
    [SerializeField]
    UILabel rank;
    [SerializeField]
    UILabel stamina;
    [SerializeField]
    UILabel money;
    [SerializeField]
    UILabel cp;
    [SerializeField]
    UILabel waitTime;
    [SerializeField]
    UILabel remainingExp;
    [SerializeField]
    UIProgressBar expBar;
    [SerializeField]
    UIProgressBar staminaBar;
    [SerializeField]
    UITexture rarity;
    [SerializeField]
    UITexture pilot;

    [SerializeField]
    UILabel pilotName;
    [SerializeField]
    Transform pilotNameTrans;

    [SerializeField]
    UILabel robotName;
    [SerializeField]
    Transform robotNameTrans;

    [SerializeField]
    IconBaseSubpilot subPilot;

    [SerializeField]
    UILabel skillName;

    [SerializeField]
    private UISprite[] currentUnitMark;

    /// <summary>
    /// Maps whether a mark belongs to the selected unit to its sprite name; CurrentUnitMark looks
    /// it up with the key i == idx.
    /// </summary>
    public readonly Dictionary<bool, string> currentUnitMarkDir = new Dictionary<bool, string>()
    {
        {true, "mpg_unit_slect_icon_on"},
        {false,"mpg_unit_slect_icon_off"},
    };

    [SerializeField]
    UILabel      telopMessage;

    public UILabel TelopMessage
    {
        get
        {
            return telopMessage;
        }
    }
    private const float CLICKTIMERMAX = 2.0f;

    /// <summary>
    /// Backing flag for Display; it records the last value set, which the getter returns.
    /// </summary>
    bool dispPlay = false;
    /// <summary>
    /// Filled once in Awake from the pilot texture's material and exposed through PilotTexMat.
    /// </summary>
    Material pilotTexMat = null;

    public Material PilotTexMat
    {
        get
        {
            return pilotTexMat;
        }
    }

    public string UserName
    {
        get
        {
            return userName.text;
        }
        set
        {
            userName.text = value;
        }
    }
    public string Rank
    {
        get
        {
            return rank.text;
        }
        set 
        {
            rank.text = value;
        }
    }
    public string Stamina 
    {
        get
        {
            return stamina.text;
        }
         set
        {
            stamina.text = value;
        }
    }
    public string Money
    {
        get
        {
            return money.text;
        }
         set
        {
            money.text = value;
        }
    }
    public string CP
    {
        get
        {
            return cp.text;
        }
         set
        {
            cp.text = value;
        }
    }
    public UILabel RemainingExp
    {
        get
        {
            return remainingExp;
        }
    }

    public UILabel WaitTime
    {
        get
        {
            return waitTime;
        }
         set
        {
            waitTime = value;
        }
    }
    public float ExpBar
    {
        set
        {
            expBar.value = value;
        }
    }
    public float StaminaBar
    {
        get
        {
            return staminaBar.value;
        }
         set
        {
            staminaBar.value = value;
        }
    }

    public string PilotName
    {
        set
        {
            pilotName.text = value;
        }
    }

    public string RobotName
    {
        set
        {
            robotName.text = value;
        }
    }

    public string SkillName
    {
        set
        {
            skillName.text = value;
        }
    }

    public void PlayAnimCircleLight(string name_)
    {
        // The clip's wrap mode is set to Loop before playing, so the named clip repeats; name_
        // must name a clip on animCircleLight.
        animCircleLight[name_].wrapMode = WrapMode.Loop;
        animCircleLight.Play(name_);
    }

    public UITexture Rarity
    {
        get
        {
            return rarity;
        }
    }
    public UITexture Pilot
    {
        get
        {
            return pilot;
        }
    }

    public Transform PilotNameTrans
    {
        get
        {
            return pilotNameTrans;
        }
    }
    public Transform RobotNameTrans
    {
        get
        {
            return robotNameTrans;
        }
    }

    public IconBaseSubpilot SubPilot
    {
        get { return subPilot; }
    }

    public BeginnerMission.Controller BeginnerMissionCtrl
    {
        get { return m_beginnerMissionCtrl;}
    }

    public bool Display
    {
        set
        {
            // Rarity and pilot textures are shown or hidden together; HideStart uses this with
            // false.
            rarity.gameObject.SetActive(value);
            pilot.gameObject.SetActive(value);
            dispPlay = value;
        }
        get { return dispPlay; }
    }

    [SerializeField]
    TweenAlpha arrowRight;
    [SerializeField]
    TweenAlpha arrowLeft;
    [SerializeField]
    UIPlayTween playTween;
    /// <summary>
    /// Holds the per-frame function that hides the arrows after dispArrowTime; Update executes it.
    /// </summary>
    Procedure proc = new Procedure();

    public bool ShowArrow
    {
        set
        {
            if (value)
            {
                // Group 1 tags the show tweens, and the arrows and playTween share the same group
                // id so that playTween plays both arrows.
                int tween_group_id = 1;
                arrowLeft.tweenGroup = tween_group_id;
                arrowRight.tweenGroup = tween_group_id;
                playTween.tweenGroup = tween_group_id;

                // Registered as one-shot (the final true), so each show adds a single handler that
                // starts a fresh counter when the show tween finishes. Once counter passes
                // dispArrowTime, the setter hides the arrows and clears proc.Func.
                EventDelegate.Add(playTween.onFinished, delegate()
                {
                    float counter = 0.0f;

                    proc.Func = delegate()
                    {
                        counter += Time.deltaTime;
                        if (counter > dispArrowTime)
                        {
                            ShowArrow = false;
                            proc.Func = null;
                        }
                    };
                }, true);

                playTween.Play(true);
            }
            else
            {
                // Group 2 tags the hide tweens, which playTween then plays in the reverse
                // direction.
                int tween_group_id = 2;
                arrowLeft.tweenGroup = tween_group_id;
                arrowRight.tweenGroup = tween_group_id;

                playTween.tweenGroup = tween_group_id;
                playTween.Play(false);
            }
        }
    }

    /// <summary>
    /// Seconds the arrows stay up after the show tween finishes, compared against summed
    /// Time.deltaTime.
    /// </summary>
    public float dispArrowTime = 1.0f;

    [SerializeField]
    private Transform arrowTrans;
    [SerializeField]
    private Transform selectTrans;
    [SerializeField]
    private Transform flickTopLeft;
    [SerializeField]
    private Transform flickBottomRight;

    ChatViewControllMain chatBtn;

    public ChatViewControllMain SetChatBtn
    {
        set
        {
            chatBtn = value;
        }
    }

    public GameObject guardMask;

    public bool AllButtonGuard
    {
        set
        {
            // True raises the guard mask and disables the chat button; false lowers it and
            // re-enables the chat button. The chat button is skipped until SetChatBtn has supplied
            // one.
            guardMask.SetActive(value);

            if (chatBtn != null)
            {
                chatBtn.BtnEnable = (value) ? false : true;
            }
        }
    }

    public int GashaNotificationNum
    {
        set
        {
            NotificationContext.SetBadgeNum(gashaNotificationInfo, value);
        }
    }

    public int StatusMissionNotificationInfo
    {
        set
        {
            NotificationContext.SetBadgeNum(statusMissionNotificationInfo, value);
        }
    }

    public int SpShopNotificationNum
    {
		set
		{
            NotificationContext.SetBadgeNum(spShopNotificationInfo, value);
		}
    }

	public int SpGashaNotificationNum
	{
		set
		{
            NotificationContext.SetBadgeNum(spGashaNotificationInfo, value);
		}
	}

	public string GekitaiNotificationInfo
	{
		set
		{
			// Unlike the other badges, this one takes text and passes it through SetBadgeTxt.
			NotificationContext.SetBadgeTxt(gekitaiNotificationInfo, value);
		}
	}

    public int PresentNotificationNum
    {
        set
        {
            NotificationContext.SetBadgeNum(presentNotificationInfo, value);
        }
    }

    public bool HitActive
    {
        set
        {
            // The arrow and selection transforms are always toggled together; Awake starts them
            // hidden.
            arrowTrans.gameObject.SetActive(value);
            selectTrans.gameObject.SetActive(value);
        }
    }

    void Awake()
    {
        // Optional badges and buttons start hidden; SetRaidBtnShow, ShowSpecificIcon and the
        // limited-time init methods turn them on when their data calls for it.
        statusMissionNotificationInfo.obj.SetActive(false);
        spShopNotificationInfo.obj.SetActive(false);
		spGashaNotificationInfo.obj.SetActive(false);
        subPilot.gameObject.SetActive(false);
        presentNotificationInfo.obj.SetActive(false);
        unitTraderBtn.gameObject.SetActive(false);

		// A TweenAlpha value of zero starts both arrows fully transparent before any ShowArrow
		// tween.
		arrowLeft.value = 0;
		arrowRight.value = 0;

        HitActive = false;

        rootRaidBtn.SetActive(false);
        specificIcon.SetActive(false);

        // Only filled if not set yet, so the material read from Pilot at Awake is kept.
        if(pilotTexMat == null)
        {
            pilotTexMat = Pilot.material;
        }

        specialGashaBtn.gameObject.SetActive(false);
        specialStoreBtn.gameObject.SetActive(false);
        premiumPackBtn.gameObject.SetActive(false);
        multiBtn.gameObject.SetActive(false);
        multiLobbyBtn.gameObject.SetActive(false);
    }

    public void CreateModelAndBgInstance()
    {
        // Each instance is created only when absent, so repeated calls do not duplicate the 3D
        // base or the background; OnDestroy removes both.
        if(MyPageModelController.Inst == null)
        {
            MyPageModelController.Create3DBase();
        }

        if(SingletonBase<MyPageBgController>.Instance == null)
        {
            MyPageBgController.CreateMyPageBG();
        }
    }

    void Start()
    {
        
    }

    void Update()
	{
        if(proc != null)
        {
            proc.Execute();
        }
	}

    void OnDestroy()
    {
        // Each teardown runs only when its instance still exists.
        if(MyPageModelController.Inst != null)
        {
            MyPageModelController.Inst.Destroy3DBase();
        }

        if(SingletonBase<MyPageBgController>.Instance != null)
        {
            SingletonBase<MyPageBgController>.Instance.DestoryMyPageBG();
        }
    }

    public void HideStart()
    {
        Display = false;
    }

    public void SetRaidBtnShow(int raidCount)
    {
        // A count of zero or less hides the raid button and its badge, though the label text is
        // still written.
        bool isShow = (raidCount > 0);

        rootRaidBtn.SetActive(isShow);

        badgeRaidCount.obj.SetActive(isShow);
        badgeRaidCount.label.text = raidCount.ToString();
    }

    public Rect FlickArea()
    {
        // Both corners are projected to screen space, where y grows upward, so the rectangle
        // starts at the bottom-right y and its height is top-left y minus bottom-right y. For
        // example, corners at (100,600) and (500,200) give Rect(100,200,400,400).
        Vector3 flickTopLeftPos = UIManager.MainCamera.WorldToScreenPoint(flickTopLeft.position);
        Vector3 flickBottomRightPos = UIManager.MainCamera.WorldToScreenPoint(flickBottomRight.position);

        return new Rect(flickTopLeftPos.x, flickBottomRightPos.y, flickBottomRightPos.x - flickTopLeftPos.x, flickTopLeftPos.y - flickBottomRightPos.y);
    }

    public UIEventListener battleDefeat;

    public UIEventListener battleBtn;

    public UIEventListener gashaBtn;

    public UIEventListener optionBtn;

    public UIEventListener statusIconBtn;

    public UIEventListener eventNotification;

    public UIEventListener playerInfoBtn;

    public UIEventListener robotBtn;

    public UIEventListener unitTraderBtn;

    public ChatTopView chatTopView;

    public UIEventListener campaignBtn;

    public UIEventListener specialStoreBtn;

    public UIEventListener specialGashaBtn;

    public UIEventListener premiumPackBtn;

    public UIEventListener launcherBtn;

    public UIEventListener presentboxBtn;

    public UIEventListener multiBtn;

    public UIEventListener multiLobbyBtn;

    public UIEventListener dispAdvertisingListener;

    public Action<int, int, GameObject> SetBanerList;

    public Action<bool, int> ChangeUnitAction;

    public void CurrentUnitMark(int idx, int unitNum)
    {
        string spriteName = string.Empty;

		// Marks below unitNum get the on sprite when i equals idx and the off sprite otherwise,
		// and marks from unitNum upward are tinted gray. For idx 1, unitNum 3 and five marks: 0
		// off, 1 on, 2 off, 3 and 4 gray.
		for (int i = 0; i < currentUnitMark.Length; i++)
        {
            if(i < unitNum)
            {
                if (currentUnitMarkDir.TryGetValue(i == idx, out spriteName))
                {
                    currentUnitMark[i].spriteName = spriteName;
                }
            }
            else
            {
                //使わないユニットは、[808080]にする
                currentUnitMark[i].GetComponent<UIWidget>().color = Color.gray;

            }
        }
    }

    [SerializeField]
    private GameObject specificIcon;

    public bool ShowSpecificIcon
    {
        set
        {
            specificIcon.gameObject.SetActive(value);
        }
    }

    /// <summary>
    /// gg_id of the entry with the smallest rg_time, set by SetLimitGashaTimeCountDown and reset to
    /// 0 when no valid entry exists.
    /// </summary>
    public int specialGashaGGID;

    //デフォルトで販売時間の早い順で表示
    static Comparison<SSvCpProductDataOffer> offerTimeComparison = delegate(SSvCpProductDataOffer a, SSvCpProductDataOffer b)
    {
        // Orders offers by ascending time so the earliest comes first; equal times compare as 0,
        // and Array.Sort does not keep their original order.
        if (a.time < b.time)
        {
            return -1;
        }
        else if (a.time > b.time)
        {
            return 1;
        }

        return 0;
    };

    public void InitLimitTimeSpecialStore( SSvCpProductDataOffer[] offers )
    {
        SSvCpProductDataOffer nearData = null;
        // The badge starts at zero, so it stays cleared when offers is null or every offer time
        // has passed.
        SpShopNotificationNum = 0;

        if(offers != null)
        {
            // Sorts the caller's array in place, so the caller sees the new order after this call.
            Array.Sort(offers, offerTimeComparison);

            for (int i = 0; i < offers.Length; ++i)
            {
                // The first offer whose time is still ahead of the current time is taken as the
                // nearest. The badge counts that offer and every later one, but only when the
                // total is two or more. For example, five offers with the first future one at
                // index 2 give a badge of 3; if only the last offer is in the future, the badge is
                // 0.
                if(TimeManager.CurrentTime < offers[i].time )
                {
                    nearData = offers[i];
                    SpShopNotificationNum = offers.Length - i > 1 ? offers.Length - i : 0;
                    break;
                }
            }
        }

        // The store button is visible only when a future offer was found.
        specialStoreBtn.gameObject.SetActive( ( nearData != null ) );

        if ( nearData != null )
        {
        }
    }

    public void InitLimitTimeSpecialGasha(SSvTimeLimitGacha[] res_list)
    {
        if (res_list != null)
        {
            // CurrentTime is scaled by 1000 so it can be added to each rg_time after the same
            // scaling.
            long last_unix_time_ms = TimeManager.CurrentTime * 1000;

            var limit_time_list = new List<Tuple<SSvTimeLimitGacha, int>>();

            if (res_list.Length > 0)
            {
                int find_idx = 0;

                // Seeds the list with the first non-null entry whose rg_time is above zero;
                // entries with rg_time zero or below are never counted.
                for (int i = 0; i < res_list.Length; ++i)
                {
                    if (res_list[i] != null
                        && res_list[i].rg_time > 0)
                    {
                        limit_time_list.Add(new Tuple<SSvTimeLimitGacha, int>(res_list[i], 1));
                        find_idx = i;
                        break;
                    }
                }

                int add_idx = limit_time_list.Count;
                int comp_idx = -1;

                // Later valid entries are inserted so the list stays in descending rg_time order;
                // an entry whose rg_time equals an existing one only raises that entry's count in
                // Item2.
                for (int i = find_idx + 1; i < res_list.Length; ++i)
                {
                    if (res_list[i] != null
                        && res_list[i].rg_time > 0)
                    {
                        //追加する場所を検索する
                        add_idx = limit_time_list.Count;
                        comp_idx = -1;

                        for (int j = 0; j < limit_time_list.Count; ++j)
                        {
                            if (limit_time_list[j] != null)
                            {
                                if (limit_time_list[j].Item1.rg_time < res_list[i].rg_time)
                                {
                                    add_idx = j;
                                    break;
                                }
                                else if (limit_time_list[j].Item1.rg_time == res_list[i].rg_time)
                                {
                                    comp_idx = j;
                                    break;
                                }
                                else
                                {
                                    // While every existing entry is larger, add_idx moves past it,
                                    // so a value smaller than all of them is appended at the end.
                                    add_idx = j + 1;
                                }
                            }
                        }

                        // For example, rg_time 300, 100, 300 yields [(300, 2), (100, 1)]: 100
                        // moves past 300 and is appended, and the second 300 matches index 0.
                        if (comp_idx > -1)
                        {
                            ++limit_time_list[comp_idx].Item2;
                        }
                        else if (add_idx > -1)
                        {
                            limit_time_list.Insert(add_idx, new Tuple<SSvTimeLimitGacha, int>(res_list[i], 1));
                        }
                    }
                }
            }

            if (limit_time_list.Count > 0)
            {
                for (int i = limit_time_list.Count - 1; i > -1; --i)
                {
                    // Each kept entry's rg_time is rewritten as rg_time × 1000 plus the scaled
                    // current time; for example, 60 with a current time of 1000 gives 1,060,000.
                    // Entries counted only through Item2 are not rewritten.
                    limit_time_list[i].Item1.rg_time = (limit_time_list[i].Item1.rg_time * 1000) + last_unix_time_ms; 
                }
            }

            SetLimitGashaTimeCountDown(limit_time_list);
        }
    }

    private void SetLimitGashaTimeCountDown(List<Tuple<SSvTimeLimitGacha, int>> limit_time_list)
    {
        bool is_show = false;

        if (limit_time_list != null && limit_time_list.Count > 0)
        {
            int spgacha_num = 0;

            for (int i = 0; i < limit_time_list.Count; ++i)
            {
                if (limit_time_list[i] != null)
                {
                    // The badge shows the total count across all distinct times, with duplicates
                    // included through Item2.
                    spgacha_num += limit_time_list[i].Item2;
                }
            }

            SpGashaNotificationNum = spgacha_num;

            // Because the list is in descending rg_time order, the last entry has the smallest
            // time. Its gg_id becomes specialGashaGGID, and that entry is then removed from the
            // list.
            specialGashaGGID = limit_time_list[ limit_time_list.Count - 1 ].Item1.gg_id;
            long time_remaining = limit_time_list[limit_time_list.Count - 1].Item1.rg_time;
            limit_time_list.RemoveAt(limit_time_list.Count - 1);

            specialGashaBtn.gameObject.SetActive(true);

            is_show = true;
        }

        if (!is_show)
        {
            // With no valid entry, the id is reset to 0 and the button is hidden.
            specialGashaGGID = 0;
            specialGashaBtn.gameObject.SetActive(false);
        }
    }

    [SerializeField]
    private GameObject rootRaidBtn;

    [SerializeField]
    public UIEventListener btnRaid;

    /// <summary>
    /// The badge whose obj and label SetRaidBtnShow drives with the raid count.
    /// </summary>
    [SerializeField]
    private NotificationContext.BadgeInfo badgeRaidCount;

    #region ログインボーナス

    /// <summary>
    /// ログインボーナスへ飛ばすボタン
    /// </summary>
    [SerializeField]
    public UIEventListener btnLoginBonus;
    /// <summary>
    /// ログインボーナスの現在ログイン日数アイコン
    /// </summary>
    [SerializeField]
    public LoginBonusStampIcon iconLoginBonus;

    /// <summary>
    /// ログインボーナスの開催終了までの期間
    /// </summary>
    [SerializeField]
    public UILabel txtLoginBonusUntil;

    #endregion
}
