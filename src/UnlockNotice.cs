/*
 * Shows a single popup announcing newly unlocked content: a gacha, a ship, parts, a character
 * quest, one or two quests, or an opened feature. Each static Show method first calls Create,
 * which instantiates the panel prefab into its UI group when no instance exists and resets the
 * shared title, message, buttons and close handling. A section-specific init then fills its
 * section and sets OpenedDelegate, after which the window opens. On open, the navigator comment
 * appears and the section's transformer animates in; Update polls that through proc and then
 * reveals the icon animation. Closing clears the group, and destroying the panel runs
 * onCloseAction.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class UnlockNotice : SingletonBase<UnlockNotice>
{
	/// <summary>
	/// Invoked from OnSingletonDestroy, so it runs whenever the panel is destroyed: through the OK
	/// button, the scene change button or DestoryNotice.
	/// </summary>
	public System.Action onCloseAction;
	/// <summary>
	/// Holds at most one polling function, run every frame by Update; ContentsTransforming replaces
	/// it.
	/// </summary>
	private Procedure proc = new Procedure();

    /// <summary>
    /// The panel is instantiated under this group, and clearing the group destroys it.
    /// </summary>
    private const string      Group = "mission_unlock_notice";
    private const string PrefabPath = "Assets/Resources/Prefabs/Common/Unlock/panel_unlock_pop.prefab";

    /// <summary>
    /// Keyed by the contentsReleaseDef values 1 to 7 passed to ShowOpenContentsUnlock. The map is
    /// static so ShowOpenContentsUnlock can build it even before any panel exists.
    /// </summary>
    private static Dictionary<int, UnlockContentsInfo> m_dicUnlockContentsInfo;

	[SerializeField] private UIEventListener okBtn;
	[SerializeField] private WindowBase      winBase;
	[SerializeField] private UILabel         titleLabel;
    [SerializeField] private UILabel         naviCharaCaution;
	[SerializeField] private UILabel         naviCharaComment;
	[SerializeField] private GameObject      naviCharaCommentObj;
	[SerializeField] private UIEventListener sceneChangeBtnEvent;
	[SerializeField] private UILabel         sceneChangeBtnName;

	/// <summary>
	/// Each section class pairs a panel moved by an ObjectTransformer with an icon animation
	/// object. Init returns the panel to its default position and hides both, so only the section
	/// chosen by a Show method ever appears.
	/// </summary>
	[Serializable]
	public class GashaNotice
	{
		public GameObject   iconAnimObj;
		public ObjectTransformer Trans;
		public UITexture    bannerTex;

		public GashaNotice() { }

		public void Init()
		{
			Trans.SetPosToDefault_cb();
			Trans.gameObject.SetActive(false);
			iconAnimObj.gameObject.SetActive(false);
		}
	}
	[SerializeField] private GashaNotice         gasha;

	[Serializable]
	public class ShipNotice
	{
		public GameObject   iconAnimObj;
		public ObjectTransformer Trans;
		public UITexture    shipTex;
		public UILabel      shipName;
		public UILabel      captainName;

		public ShipNotice() { }

		public void Init()
		{
			Trans.SetPosToDefault_cb();
			Trans.gameObject.SetActive(false);
			iconAnimObj.gameObject.SetActive(false);
		}
	}
	[SerializeField] private ShipNotice          ship;

	[Serializable]
	class PartsNotice
	{
		public GameObject       iconAnimObj;
		public ObjectTransformer       Trans;
		public Transform[]      locator;
		public UILabel          otherLabel;
		public GameObject       partsContainer;

		public PartsNotice() { }

		public void Init()
		{
			Trans.SetPosToDefault_cb();
			Trans.gameObject.SetActive(false);
			iconAnimObj.gameObject.SetActive(false);
		}
	}
	[SerializeField] private PartsNotice         parts;

	[Serializable]
	class CharaQuestNotice
	{
		public GameObject    iconAnimObj;
		public ObjectTransformer    Trans;
		public UILabel       charaQuestTitle;
		public UITexture     iconTex;
		public UILabel       unitName;
		public UILabel       weaponName;

		public CharaQuestNotice() { }

		public void Init()
		{
			Trans.SetPosToDefault_cb();
			Trans.gameObject.SetActive(false);
			iconAnimObj.gameObject.SetActive(false);
		}
	}
	[SerializeField] private CharaQuestNotice    charaQuest;

	[Serializable]
	class SingleQuestNotice
	{
		/// <summary>
		/// Values are cast straight from the quest data type. A type other than 1, 2 or 5 hides all
		/// three sub-objects and sets no label.
		/// </summary>
		public enum ShowType
		{
			STORY     = 1,
			CHALLENGE = 2,
			EVENT     = 5,
		}

		public GameObject  iconAnimObj;
		public ObjectTransformer  Trans;

		public GameObject  storyObj;
		public UILabel     storyTitle;
		public UILabel     storyName;
		public GameObject  challengeObj;
		public UILabel     challengeTitle;
		public UILabel     challengeName;
		public GameObject  eventObj;
		public UILabel     eventTitle;
		public UILabel     eventName;

		public SingleQuestNotice() { }

		public void Init()
		{
			storyObj.SetActive(false);
			challengeObj.SetActive(false);
			eventObj.SetActive(false);
			Trans.SetPosToDefault_cb();
			Trans.gameObject.SetActive(false);
			iconAnimObj.gameObject.SetActive(false);
		}

		public void SetParam(ShowType type, string title, string name)
		{
			// At most one of the three sub-objects is left visible.
			storyObj.SetActive(type == ShowType.STORY);
			challengeObj.SetActive(type == ShowType.CHALLENGE);
			eventObj.SetActive(type == ShowType.EVENT);

			switch(type)
			{
			case ShowType.STORY:
				storyTitle.text = title;
				storyName.text  = name;
				break;
			case ShowType.CHALLENGE:
				challengeTitle.text = title;
				challengeName.text  = name;
				break;
			case ShowType.EVENT:
				eventTitle.text = title;
				eventName.text  = name;
				break;
			}
		}
	}
	[SerializeField] private SingleQuestNotice   singleQuest;

	[Serializable]
	class MultiQuestNotice
	{
		/// <summary>
		/// All these icon animations are hidden and revealed together.
		/// </summary>
		public GameObject[] iconAnimObjs;
		public ObjectTransformer  Trans;
		public UILabel  storyTitle;
		public UILabel  storyName;
		public UILabel  challengeTitle;
		public UILabel  challengeName;

		public MultiQuestNotice() {}

		public void Init()
		{
			Trans.SetPosToDefault_cb();
			Trans.gameObject.SetActive(false);
			foreach(var iconAnimObj in iconAnimObjs)
				iconAnimObj.SetActive(false);
		}
	}
	[SerializeField] private MultiQuestNotice    multiQuest;

    [Serializable]
    public class OpenContentsNotice
    {
        public GameObject iconAnimObj;
        public ObjectTransformer Trans;
        public UITexture bannerTex;

        public OpenContentsNotice() { }

        public void Init()
        {
            Trans.SetPosToDefault_cb();
            Trans.gameObject.SetActive(false);
            iconAnimObj.gameObject.SetActive(false);
        }
    }
    [SerializeField] private OpenContentsNotice openContents;

    /// <summary>
    /// The texts are resolved through Localization.Get when the map is built, so they hold the
    /// language active at that moment.
    /// </summary>
    private class UnlockContentsInfo
    {
        public string title;
        public string message;
        public string image;
        public string changeButtonName;
        public SceneManager.SceneList changeScene;

        public UnlockContentsInfo(string title_, string message_, string image_, string changeButtonName_, SceneManager.SceneList changeScene_)
        {
            title = title_;
            message = message_;
            image = image_;
            changeButtonName = changeButtonName_;
            changeScene = changeScene_;
        }
    }

    protected override void OnSingletonAwake()
	{
		// Everything starts hidden. CommonInit shows the scene button only when a scene action is
		// given, and the OpenedDelegate of each init shows the comment.
		naviCharaCommentObj.gameObject.SetActive(false);
		sceneChangeBtnEvent.gameObject.SetActive(false);
		gasha.Init();
		ship.Init();
		parts.Init();
        charaQuest.Init();
		singleQuest.Init();
		multiQuest.Init();
        openContents.Init();

        // The map is rebuilt on every awake, replacing any earlier one.
        InitDicUnlockContentsInfo();
    }

    private static void InitDicUnlockContentsInfo()
    {
        m_dicUnlockContentsInfo = new Dictionary<int, UnlockContentsInfo>();

        // Each entry gives a localized title, message and button name, a banner file loaded from
        // the story item path, and the scene to go to. Key 1 leads to MyPage.
        var _contentsInfo = new UnlockContentsInfo(Localization.Get("UNLOCK_CONTENTS_TITLE_DAILY_MISSION"), Localization.Get("UNLOCK_CONTENTS_MESSAGE_DAILY_MISSION"), "story_item_daily_mission2.png", Localization.Get("UNLOCK_CONTENTS_CHANGE_BUTTON_DAILY_MISSION"), SceneManager.SceneList.MyPage);
        m_dicUnlockContentsInfo.Add(1, _contentsInfo);

        _contentsInfo = new UnlockContentsInfo(Localization.Get("UNLOCK_CONTENTS_TITLE_MULTI"), Localization.Get("UNLOCK_CONTENTS_MESSAGE_MULTI"), "story_item_toumetsu1.png", Localization.Get("UNLOCK_CONTENTS_CHANGE_BUTTON_MULTI"), SceneManager.SceneList.MultiLobby);
        m_dicUnlockContentsInfo.Add(2, _contentsInfo);

        _contentsInfo = new UnlockContentsInfo(Localization.Get("UNLOCK_CONTENTS_TITLE_CHALLENGE_QUEST"), Localization.Get("UNLOCK_CONTENTS_MESSAGE_CHALLENGE_QUEST"), "story_item_quest1.png", Localization.Get("UNLOCK_CONTENTS_CHANGE_BUTTON_CHALLENGE_QUEST"), SceneManager.SceneList.MissionSelection);
        m_dicUnlockContentsInfo.Add(3, _contentsInfo);

        _contentsInfo = new UnlockContentsInfo(Localization.Get("UNLOCK_CONTENTS_TITLE_M_TRADER"), Localization.Get("UNLOCK_CONTENTS_MESSAGE_M_TRADER"), "story_item_mtrader4.png", Localization.Get("UNLOCK_CONTENTS_CHANGE_BUTTON_M_TRADER"), SceneManager.SceneList.Trader);
        m_dicUnlockContentsInfo.Add(4, _contentsInfo);

        _contentsInfo = new UnlockContentsInfo(Localization.Get("UNLOCK_CONTENTS_TITLE_REMODEL"), Localization.Get("UNLOCK_CONTENTS_MESSAGE_REMODEL"), "story_item_enforce4.png", Localization.Get("UNLOCK_CONTENTS_CHANGE_BUTTON_REMODEL"), SceneManager.SceneList.UnitReinforcement);
        m_dicUnlockContentsInfo.Add(5, _contentsInfo);

        _contentsInfo = new UnlockContentsInfo(Localization.Get("UNLOCK_CONTENTS_TITLE_ARENA"), Localization.Get("UNLOCK_CONTENTS_MESSAGE_ARENA"), "story_item_arena1.png", Localization.Get("UNLOCK_CONTENTS_CHANGE_BUTTON_ARENA"), SceneManager.SceneList.PvPMainMenu);
        m_dicUnlockContentsInfo.Add(6, _contentsInfo);

        _contentsInfo = new UnlockContentsInfo(Localization.Get("UNLOCK_CONTENTS_TITLE_SEIHA"), Localization.Get("UNLOCK_CONTENTS_MESSAGE_SEIHA"), "story_item_seiha1.png", Localization.Get("UNLOCK_CONTENTS_CHANGE_BUTTON_SEIHA"), SceneManager.SceneList.DominationQuest);
        m_dicUnlockContentsInfo.Add(7, _contentsInfo);
    }

	protected override void OnSingletonDestroy()
	{
		if(onCloseAction != null)
		{
			onCloseAction.Invoke();
		}
	}

    private void Update()
	{
		// Runs the polling function installed by ContentsTransforming, if one is set.
		if(proc != null)
		{
			proc.Execute();
		}
	}

	public static void ShowGashaUnlock(string title, string message, int gashaID,
	                                   string changeButtonName, System.Action changeSceneAction, System.Action onCloseAction = null)
	{
		// Create must come first: it makes sure Instance exists and resets the shared state before
		// the section init reads Instance.
		Create(title, message, changeButtonName, changeSceneAction, onCloseAction);

		SingletonBase<UnlockNotice>.Instance.GashaInit(gashaID);

		// Opening fires the OpenedDelegate set by the init just above.
		SingletonBase<UnlockNotice>.Instance.winBase.Open(SECommonDef.NONE, true);
	}

	public static void ShowShipUnlock(string title, string message, int[] shipID,
	                                  string changeButtonName, System.Action changeSceneAction, System.Action onCloseAction = null)
	{
		Create(title, message, changeButtonName, changeSceneAction, onCloseAction);

		SingletonBase<UnlockNotice>.Instance.ShipInit(shipID);

		SingletonBase<UnlockNotice>.Instance.winBase.Open(SECommonDef.NONE, true);
	}

	public static void ShowPartsUnlock(string title, string message, int[] partsIDList,
	                                   string changeButtonName, System.Action changeSceneAction, System.Action onCloseAction = null)
	{
		Create(title, message, changeButtonName, changeSceneAction, onCloseAction);

		SingletonBase<UnlockNotice>.Instance.PartsInit(partsIDList);

		SingletonBase<UnlockNotice>.Instance.winBase.Open(SECommonDef.NONE, true);
	}

    public static void ShowCharaQuestUnlock(string title, string message, int questID,
                                            System.Action onCloseAction = null)
    {
        // No scene action is passed, so the scene change button is not enabled.
        Create(title, message, null, null, onCloseAction);

        SingletonBase<UnlockNotice>.Instance.CharaQuestInit(questID);

        SingletonBase<UnlockNotice>.Instance.winBase.Open(SECommonDef.NONE, true);
    }

    public static void ShowUnitQuestUnlock(string title, string message, int unitID, int dramaID,
                                           System.Action onCloseAction = null)
    {
        Create(title, message, null, null, onCloseAction);

        SingletonBase<UnlockNotice>.Instance.UnitQuestInit(unitID, dramaID);

        SingletonBase<UnlockNotice>.Instance.winBase.Open(SECommonDef.NONE, true);
    }

    public static void ShowQuestUnlock(string title, string message, int[] questID,
									   System.Action onCloseAction = null)
	{
		// A single quest is shown only when its cat3 is 1. Otherwise onCloseAction runs at once,
		// so callers continue as if a popup had been closed.
		if(questID.Length == 1)
		{
			var questData = DataContext.GetQuestBaseData(questID[0]);
			if(questData.cat3 == 1)
			{
				Create(title, message, null, null, onCloseAction);

				SingletonBase<UnlockNotice>.Instance.SingleQuestInit(questData.type, questData.story_id, questID[0]);

				SingletonBase<UnlockNotice>.Instance.winBase.Open(SECommonDef.NONE, true);
			}
			else
			{
				if(onCloseAction != null)
				{
					onCloseAction.Invoke();
				}
				return;
			}
		}
		else if(questID.Length == 2)
		{
			// A zero ID marks an empty slot. Each non-zero quest whose cat3 is 1 contributes its
			// story_id, in slot order.
			List<int> storyIDList = new List<int>();

			if(questID[0] != 0)
			{
				var qdata0 = DataContext.GetQuestBaseData(questID[0]);
				if(qdata0.cat3 == 1)
				{
					storyIDList.Add(qdata0.story_id);
				}
			}

			if(questID[1] != 0)
			{
				var qdata1 = DataContext.GetQuestBaseData(questID[1]);
				if(qdata1.cat3 == 1)
				{
					storyIDList.Add(qdata1.story_id);
				}
			}

			// No quest qualified, so nothing opens and the close callback runs immediately.
			if(storyIDList.Count == 0)
			{
				if(onCloseAction != null)
				{
					onCloseAction.Invoke();
				}
				return;
			}
			else if(storyIDList.Count == 1)
			{
				Create(title, message, null, null, onCloseAction);

				// Works out which slot produced the single story. For example, with questID {0,
				// 205} the first test fails and 205 is chosen.
				var singleQuestID = (questID[0] != 0 && DataContext.GetQuestBaseData(questID[0]).cat3 == 1) ? questID[0] : questID[1];
				var qData = DataContext.GetQuestBaseData(singleQuestID);
				SingletonBase<UnlockNotice>.Instance.SingleQuestInit(qData.type, qData.story_id, singleQuestID);
			}
			else
			{
				Create(title, message, null, null, onCloseAction);

				// Both quests qualified here, so storyIDList[0] belongs to questID[0] and
				// storyIDList[1] to questID[1].
				SingletonBase<UnlockNotice>.Instance.MultiQuestInit(storyIDList[0] != 0 ? storyIDList[0] : 0,
				                                                    storyIDList[1] != 0 ? storyIDList[1] : 0,
				                                                    questID[0], questID[1]);
			}

			SingletonBase<UnlockNotice>.Instance.winBase.Open(SECommonDef.NONE, true);
		}
		else
		{
			// Lengths 0 or 3 and above show nothing and end with the close callback.
			if(onCloseAction != null)
			{
				onCloseAction.Invoke();
			}
			return;
		}
	}

    public static void ShowOpenContentsUnlock(int contentsReleaseDef_, Action<bool, SceneManager.SceneList> onFinished_,
                                              bool isSeal_, System.Action onClickBtn_ = null)
    {
        // Builds the map lazily when no panel has awoken yet.
        if (m_dicUnlockContentsInfo == null)
            InitDicUnlockContentsInfo();

        // The dictionary indexer throws KeyNotFoundException for a key outside 1 to 7.
        var _info = m_dicUnlockContentsInfo[contentsReleaseDef_];

        // Both lambdas share this flag. The scene button sets it and then clears the group, so the
        // close callback reports true with the target scene. The OK button path reports false.
        var _isChangeScene = false;
        Create(_info.title, _info.message, _info.changeButtonName, () =>
        {
            _isChangeScene = true;
            if (onClickBtn_ != null)
                onClickBtn_();
        }, () =>
        {
            // Sealing is cancelled on every close, whether or not isSeal_ started it.
            Tutorial.TutorialSealedManager.CancelSealedOpenContents();
            onFinished_(_isChangeScene, _info.changeScene);
        });

        SingletonBase<UnlockNotice>.Instance.OpenContentsInit(_info, isSeal_);

        SingletonBase<UnlockNotice>.Instance.winBase.Open(SECommonDef.NONE, true);
    }

    public static void DestoryNotice()
    {
        // Clearing the group destroys the panel, which in turn runs onCloseAction through
        // OnSingletonDestroy.
        UIManager.ClearGroup(Group);
    }

    private static void Create(string title, string message, string changeButtonName, System.Action changeSceneAction, System.Action onCloseAction)
    {
        // An existing panel is reused. Its texts and callbacks are overwritten, and a previous
        // onCloseAction is replaced without being run.
        if (SingletonBase<UnlockNotice>.Instance == null)
        {
            var panelObj = UIManager.InstantiatePanel(PrefabPath, Group);
            // The component returned is not kept; the next line reads Instance, which must be set
            // by this point.
            panelObj.GetComponent<UnlockNotice>();
        }

        SingletonBase<UnlockNotice>.Instance.CommonInit(title, message, changeButtonName, changeSceneAction, onCloseAction);
    }

	private void CommonInit(string title, string message, string changeButtonName, System.Action changeSceneAction, System.Action onCloseAction)
	{
		// The quest open sound plays each time a notice is set up, before the window opens.
		SeManager.PlaySE(SECommonDef.QUEST_OPEN, false);

		titleLabel.text = title;
		naviCharaComment.text = message;
		this.onCloseAction = onCloseAction;

		// The OK button closes with animation, and the ClosedDelegate below then destroys the
		// panel.
		okBtn.onClick = (GameObject self) => {
			winBase.Close(SECommonDef.NONE, true);
		};
		// Without a scene action the button keeps whatever state it had, which is hidden after
		// Awake.
		if(changeSceneAction != null)
		{
			sceneChangeBtnEvent.gameObject.SetActive(true);
			sceneChangeBtnEvent.onClick = (GameObject self) => {
				// The scene action runs before the panel group is cleared, so onCloseAction fires
				// through OnSingletonDestroy afterwards.
				changeSceneAction.Invoke();
				UIManager.ClearGroup(Group);
			};
			sceneChangeBtnName.text = changeButtonName;
		}

		// Every animated close ends with the group cleared, so the panel never outlives its
		// window.
		winBase.ClosedDelegate = (WindowBase wBase) => {
			DestoryNotice();
		};
	}

    private void GashaInit(int gashaID)
	{
        // The banner is requested before the window opens, addressed by gashaID.
        TextureLoader.SetID(gasha.bannerTex, TextureUtil.Path.GASHA_BANNER, gashaID, null);
		winBase.OpenedDelegate = (WindowBase wBase) => 
		{
		    naviCharaCommentObj.SetActive(true);
			ContentsTransforming(gasha.Trans, () =>
			{
				gasha.iconAnimObj.SetActive(true);
			});
		};
	}

	private void ShipInit(int[] shipID)
	{
		// Only the first ship ID is read; its captain data supplies both names and the icon.
		var data = DataContext.GetCaptainBaseData(shipID[0]);
        TextureLoader.SetID(ship.shipTex, TextureUtil.Path.CAPTAIN_ICON, shipID[0], null);
		ship.shipName.text    = data.ship_name;
		ship.captainName.text = data.cap_name;

		winBase.OpenedDelegate = (WindowBase wBase) => 
		{
		    naviCharaCommentObj.SetActive(true);
			ContentsTransforming(ship.Trans, () =>
			{
				ship.iconAnimObj.SetActive(true);
			});
		};
	}

	private void PartsInit(int[] partsIDList)
	{
		// Fills one locator per ID until the locators run out. For example, with 3 locators and 5
		// IDs, three icons are made and otherLabel is formatted with 5, the total count.
		for(var ndx = 0; ndx < partsIDList.Length; ++ndx)
		{
			if(ndx > parts.locator.Length-1)
			{
				parts.otherLabel.text = string.Format(Localization.Get("NOTICE_UNLOCK_PARTS_OTHER_MESSAGE"), partsIDList.Length);
				break;
			}

			// Each part gets its own copy of partsContainer placed at its locator.
			var trans = SystemFunction.InstantiateRefTransform(parts.partsContainer, parts.locator[ndx]);
			var evObj = trans.GetComponent<EquipPartsContainerView>();

			evObj.SetData(partsIDList[ndx], 0, null, EquipPartsContainerView.PartsIconStatus.NONE, true);
		}

		winBase.OpenedDelegate = (WindowBase wBase) => 
		{
		    naviCharaCommentObj.SetActive(true);
			ContentsTransforming(parts.Trans, () =>
			{
				parts.iconAnimObj.SetActive(true);
			});
		};
	}

    private void CharaQuestInit(int questID)
    {
        // The quest ID is mapped to its unit quest row, whose unit_id supplies the icon and both
        // names.
        var unitQuestData = DataContext.GetUnitQuestBasedataQID(questID);

        TextureLoader.SetID(charaQuest.iconTex, TextureUtil.Path.UNIT_ICON, unitQuestData.unit_id, null);
        IconBaseManager.SetEffect(charaQuest.iconTex.transform, unitQuestData.unit_id, true, true, false);

        var unitData = DataContext.GetUnitBaseData(unitQuestData.unit_id);
        charaQuest.unitName.text   = unitData.m_name;
        charaQuest.weaponName.text = unitData.w_name;

        var questData = DataContext.GetQuestBaseData(questID);
        charaQuest.charaQuestTitle.text = questData.name;

        winBase.OpenedDelegate = (WindowBase wBase) => 
        {
            naviCharaCommentObj.SetActive(true);
			ContentsTransforming(charaQuest.Trans, () =>
			{
				charaQuest.iconAnimObj.SetActive(true);
			});
        };

		// The caution shows only below rank 5, with 5 as the format argument; at rank 5 or above
		// it is empty.
		naviCharaCaution.text = UserInfo.Inst.Rank >= 5 ? string.Empty : string.Format(Localization.Get("NOTICE_UNLOCK_QUEST_CHARA_CAUTION"), 5);
	}

    private void UnitQuestInit(int unitID, int dramaID)
    {
        var unitQuestList = DataContext.GetUnitQuestBasedata(unitID);
        // Picks the unit's quest row whose drama_id matches, and that row supplies the title.
        var unitQuestData = Array.Find<SSvQuestUnitBaseData>(unitQuestList, (data) => { return (data.drama_id == dramaID); });

        TextureLoader.SetID(charaQuest.iconTex, TextureUtil.Path.UNIT_ICON, unitID, null);
        IconBaseManager.SetEffect(charaQuest.iconTex.transform, unitID, true, true, false);

        var unitData = DataContext.GetUnitBaseData(unitID);
        charaQuest.unitName.text        = unitData.m_name;
        charaQuest.weaponName.text      = unitData.w_name;
        charaQuest.charaQuestTitle.text = unitQuestData.name;

        winBase.OpenedDelegate = (WindowBase wBase) =>
        {
            naviCharaCommentObj.SetActive(true);
            ContentsTransforming(charaQuest.Trans, () =>
            {
                charaQuest.iconAnimObj.SetActive(true);
            });
        };

        naviCharaCaution.text = UserInfo.Inst.Rank >= 5 ? string.Empty : string.Format(Localization.Get("NOTICE_UNLOCK_QUEST_CHARA_CAUTION"), 5);
    }

    private void SingleQuestInit(int type, int storyID, int questID)
	{
		var questStory = DataContext.GetQuestStoryBaseData(storyID);

		// The quest type is cast directly to ShowType, which picks the visible sub-object.
		singleQuest.SetParam((SingleQuestNotice.ShowType)type, questStory.title, questStory.name);

		winBase.OpenedDelegate = (WindowBase wBase) => 
		{
		    naviCharaCommentObj.SetActive(true);
			ContentsTransforming(singleQuest.Trans, () =>
			{
				singleQuest.iconAnimObj.SetActive(true);
			});
		};

        var questBase = DataContext.GetQuestBaseData(questID);
        // The rank caution is used only for challenge quests; every other type clears it.
        if (questBase.type == (int)SingleQuestNotice.ShowType.CHALLENGE)
        {
            naviCharaCaution.text = UserInfo.Inst.Rank >= 5 ? string.Empty : string.Format(Localization.Get("NOTICE_UNLOCK_CHALLENGE_CAUTION"), 5);
        }
        else
        {
            naviCharaCaution.text = string.Empty;
        }
    }

    private void MultiQuestInit(int storyID1, int storyID2, int questID1, int questID2)
	{
		// storyID1 always fills the story labels and storyID2 the challenge labels, whatever the
		// actual quest types.
		var story1 = DataContext.GetQuestStoryBaseData(storyID1);
		multiQuest.storyTitle.text     = story1.title;
		multiQuest.storyName.text      = story1.name;

		var story2 = DataContext.GetQuestStoryBaseData(storyID2);
		multiQuest.challengeTitle.text = story2.title;
		multiQuest.challengeName.text  = story2.name;

		winBase.OpenedDelegate = (WindowBase wBase) => 
		{
		    naviCharaCommentObj.SetActive(true);
			ContentsTransforming(multiQuest.Trans, () =>
			{
				foreach(var iconAnimObj in multiQuest.iconAnimObjs)
					iconAnimObj.SetActive(true);
			});
		};

        // The caution is shown if either quest is a challenge below rank 5, and questID1 is
        // checked first.
        var questBase1 = DataContext.GetQuestBaseData(questID1);
        if (questBase1.type == (int)SingleQuestNotice.ShowType.CHALLENGE)
        {
            naviCharaCaution.text = UserInfo.Inst.Rank >= 5 ? string.Empty : string.Format(Localization.Get("NOTICE_UNLOCK_CHALLENGE_CAUTION"), 5);
        }
        else
        {
            var questBase2 = DataContext.GetQuestBaseData(questID2);
            if (questBase2.type == (int)SingleQuestNotice.ShowType.CHALLENGE)
            {
                naviCharaCaution.text = UserInfo.Inst.Rank >= 5 ? string.Empty : string.Format(Localization.Get("NOTICE_UNLOCK_CHALLENGE_CAUTION"), 5);
            }
            else
            {
                naviCharaCaution.text = string.Empty;
            }
        }
    }

    private void OpenContentsInit(UnlockContentsInfo info_, bool isSeal_)
    {
        // The banner file name comes from the map entry and is loaded from the story item path.
        TextureLoader.Set(openContents.bannerTex, TextureUtil.Path.STORY_ITEM, info_.image);

        winBase.OpenedDelegate = (WindowBase wBase) =>
        {
            naviCharaCommentObj.SetActive(true);
            ContentsTransforming(openContents.Trans, () => 
            {
                openContents.iconAnimObj.SetActive(true);
            });
        };

        // Sealing begins here when asked; the close callback built in ShowOpenContentsUnlock
        // cancels it.
        if(isSeal_)
            Tutorial.TutorialSealedManager.SealedOpenContents();
    }

	/// <summary>
	/// Shows the section and starts its move to target, then lets Update poll until the move stops,
	/// runs onFinshed once and clears the poll. Calling again before the move ends replaces the
	/// poll, so the earlier callback never runs. A null trans does nothing and never runs
	/// onFinshed.
	/// </summary>
	private void ContentsTransforming(ObjectTransformer trans, Action onFinshed)
	{
		if(trans != null)
		{
			trans.gameObject.SetActive(true);
			trans.TransformToTarget_cb(true);

			proc.Func = () =>
			{
				if(trans.IsTransforming())
				{
					return;
				}
				if(onFinshed != null)
				{
					onFinshed.Invoke();
				}
				// Clearing Func stops Update from calling the callback again on later frames.
				proc.Func = null;
			};
		}
	}
}
