/*
 * Drives one collapsible episode row in the mission selection list, together with the quest rows
 * shown under it. Init fills the grid with a MissionQuestView per quest, in reverse order, wires
 * each row's sortie, reward and auto buttons, and picks the row to scroll to on open. OpenQuest
 * and CloseQuest animate the row's height through NGUIPanelScaling and resize the background and
 * scrollbar to match. SetIconType fills the unlock icon slots, and PlayIconAnim or
 * PlayPilotIconAnim then animates them and walks the unlock notices from the last slot back. A
 * Procedure run from Update holds at most one per-frame poll, shared by the icon animations and
 * the fever dialog.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using UnityEngine;
using Heaven.Linq;

public class MissionEpisodeView : MonoBehaviour
{
	/// <summary>
	/// Labels for an ordinary episode; SetInfoNormal shows this group and hides the character
	/// group.
	/// </summary>
	[Serializable]
	public class DispTypeNormal
	{
		public GameObject obj;
		public UILabel name;
		public UILabel num;
	}

	/// <summary>
	/// Labels and icon for a character episode; SetInfoChara shows this group and hides the normal
	/// one.
	/// </summary>
	[Serializable]
	public class DispTypeChara
	{
		public GameObject obj;
		public UITexture iconTex;
		public UILabel robotName;
		public UILabel charaName;
		public UILabel weaponName;

		public GameObject specificIcon;
	}

	/// <summary>
	/// OPENED_ANIM tweens the arrow to 180 degrees, CLOSED_ANIM tweens it back to 0, and NO_ANIM
	/// stops both tweens and restores the pose captured in Awake.
	/// </summary>
	public enum ArrowStatus
	{
		OPENED_ANIM,
		CLOSED_ANIM,
		NO_ANIM,
	}

	/// <summary>
	/// onPress installs its press handler on this listener, so the type sprite darkens while
	/// pressed.
	/// </summary>
	public UIEventListener isEvent;

	/// <summary>
	/// Badge for new quests; Awake hides its object, and NewQuestNum sets its count through
	/// NotificationContext.
	/// </summary>
	[SerializeField] private NotificationContext.BadgeInfo newQuestInfo;
	[SerializeField] private GameObject questPrefab;
	[SerializeField] private DispTypeNormal normalType;
	[SerializeField] private DispTypeChara charaType;
	[SerializeField] private UISprite sprType;
	[SerializeField] private UISprite bgSprite;
	[SerializeField] private Transform clearMark;
	[SerializeField] private Transform newMark;

	[SerializeField] private UIScrollView scrollView;
	[SerializeField] private NGUIGrid grid;
	[SerializeField] private GameObject arrowRotation;
	[SerializeField] private UIProgressBar scrollBar;

	/// <summary>
	/// Icon slots indexed in step with iconTypeList: slot i shows iconTypeList[i], and
	/// ShowIconNotification hides the slot at the same index it removes from the list.
	/// </summary>
	[SerializeField] private UnlockItemInfos[] unlockItem;

	[SerializeField] private GameObject rootCampaignTag;
	[SerializeField] private UILabel textCampaign;

	[SerializeField] private GameObject vsBattle;

	/// <summary>
	/// UI group name that every quest row created in Init is registered under; OnDestroy clears
	/// this group.
	/// </summary>
	private const string group = "quest_item";
	/// <summary>
	/// Duration handed to NGUIPanelScaling for both opening and closing.
	/// </summary>
	private float openTime;
	/// <summary>
	/// Captured in Start; CloseQuest resets the background height to this value when it finishes.
	/// </summary>
	private float bgSpriteInitSize;
	/// <summary>
	/// Start height of the scrollbar foreground; CloseQuest overwrites it with the height left at
	/// the end of a close, and the next open grows from that value.
	/// </summary>
	private float scrollBarForeInitSize;
	private float scrollBarBackInitSize;
	/// <summary>
	/// Quest list from the latest Init; NextScene saves its player data, and GetQuestIDList reads
	/// its ids.
	/// </summary>
	private MissionSelectionDataInfo.ShowQuestListInfo[] questDatas;
	/// <summary>
	/// Largest visible height of the opened list; both the scaling target and the scroll offset are
	/// capped by it.
	/// </summary>
	private int panelMaxSize;
	/// <summary>
	/// 1-based grid position of the row to scroll to, with -1 meaning not chosen yet. Grid order is
	/// the reverse of questDatas, so array index i is stored as Length - i.
	/// </summary>
	private int forcusIndex = -1;
	private const float ArrowRorationSpeed = 0.1f;
	private Vector3 ArrowInitLocalPosition = Vector3.zero;
	/// <summary>
	/// Starts as Init's auto-open quest id; PlayIconAnim reads it once and then sets it to 0.
	/// </summary>
	private int forcusQuestID;
	/// <summary>
	/// State for the fever extension dialog, set by NextScene_CheckFever and read each frame by
	/// Proc_Refresh while the dialog is open.
	/// </summary>
	private ContinueSelectWin dlg;
	private long feverEnd_;
	private int extendTime;
	/// <summary>
	/// Rows in the order they were added to the grid; OpenQuest scans them for pending animations
	/// once the open has finished.
	/// </summary>
	private List<MissionQuestView> missionQuestViewList;

	public Action closeFinishedAction;
	/// <summary>
	/// Built in OpenQuest's end step from the rows' pending actions and invoked there; CloseQuest
	/// sets it back to null.
	/// </summary>
	public Action openFinshedAction;
	/// <summary>
	/// Executed every Update. Its Func is a poll that returns early until its condition holds and
	/// then clears itself, so assigning a new Func replaces any poll still pending.
	/// </summary>
	private Procedure proc = new Procedure();

	/// <summary>
	/// Per display type: bar sprite, base sprite and label gradient colour. Every EpisodeDispType
	/// value has one row, so the lookup in SetColor always finds a match.
	/// </summary>
	private readonly Tuple<EpisodeDispType, string, string, Color>[] EpisodeSpriteData =
	{
	new Tuple<EpisodeDispType, string, string, Color>(EpisodeDispType.STORY,		"container_quest_bar_story",		"container_base_story",			new Color(137 / 255.0f, 195 / 255.0f, 255 / 255.0f, 1)),	// Blue
	new Tuple<EpisodeDispType, string, string, Color>(EpisodeDispType.CHALLENGE,	"container_quest_bar_challenge",	"container_base_challenge",		new Color(255 / 255.0f, 137 / 255.0f, 137 / 255.0f, 1)),	// Red
	new Tuple<EpisodeDispType, string, string, Color>(EpisodeDispType.CHARA,		"container_quest_bar_character",	"container_base_character",		new Color(137 / 255.0f, 255 / 255.0f, 143 / 255.0f, 1)),	// Green
	new Tuple<EpisodeDispType, string, string, Color>(EpisodeDispType.YOUBI,		"container_quest_bar_day_of_week",	"container_base_day_of_week",	new Color(255 / 255.0f, 159 / 255.0f, 97 / 255.0f, 1)),		// Orange
	new Tuple<EpisodeDispType, string, string, Color>(EpisodeDispType.EVENT,		"container_quest_bar_event",		"container_base_event",			new Color(1, 1, 137 / 255.0f, 1)),							// Yellow
	new Tuple<EpisodeDispType, string, string, Color>(EpisodeDispType.OFF,			"container_quest_bar_gray",			"container_base_story",			Color.gray),												// Gray
	};

	/// <summary>
	/// Tint for the type sprite while it is held down; release restores white.
	/// </summary>
	private readonly Color EpisodePushColor = new Color(0.7f, 0.7f, 0.7f, 1);

	/// <summary>
	/// Builds a new array on each read, holding only the slots whose object is active, which means
	/// only the slots SetIconType filled.
	/// </summary>
	public UnlockItemInfos[] UnLockItem { get { var result = new List<UnlockItemInfos>(); foreach (var item in this.unlockItem) { if (item.obj.activeSelf) { result.Add(item); } } return result.ToArray(); } }
	/// <summary>
	/// Filled by SetIconType in the fixed order PARTS, SHIP, BASE, PILOT_CHIP; ShowIconNotification
	/// takes entries off the end.
	/// </summary>
	private List<UnlockItemInfos.IconType> iconTypeList = new List<UnlockItemInfos.IconType>();

	/// <summary>
	/// Write-only. CLEAR shows the clear mark and NEW shows the new mark; any other value, NO_CLEAR
	/// included, hides both.
	/// </summary>
	public int ChangeEpisodeStatus
	{
		set
		{
			clearMark.gameObject.SetActive(value == (int)EpisodeStatus.CLEAR);
			newMark.gameObject.SetActive(value == (int)EpisodeStatus.NEW);
		}
	}
	public int NewQuestNum
	{
		set
		{
			NotificationContext.SetBadgeNum(newQuestInfo, value);
		}
	}
	/// <summary>
	/// Shows the versus marker only when the value is 1.
	/// </summary>
	public int BattleType
	{
		set
		{
			vsBattle.SetActive(value == 1);
		}
	}

	/// <summary>
	/// The arrow's local position is stored here so that NO_ANIM can put it back. The background
	/// collider stays off until OpenQuest finishes.
	/// </summary>
	private void Awake()
	{
		newQuestInfo.obj.SetActive(false);
		charaType.specificIcon.SetActive(false);
		ArrowInitLocalPosition = arrowRotation.transform.localPosition;
		bgSprite.GetComponent<BoxCollider>().enabled = false;
	}

	private void OnDestroy()
	{
		UIManager.ClearGroup(group);
	}

	/// <summary>
	/// Sizes are read here, before any open, and become the base values that the open and close
	/// animations add their offsets to.
	/// </summary>
	private void Start()
	{
		scrollBar.gameObject.SetActive(false);
		bgSpriteInitSize = bgSprite.height;
		scrollBarForeInitSize = scrollBar.foregroundWidget.height;
		scrollBarBackInitSize = scrollBar.backgroundWidget.height;

		onPress();
	}

	private void Update()
	{
		if (this.proc != null) this.proc.Execute();
	}

	/// <summary>
	/// Rows are created from the last quest data to the first, so the grid shows them in reverse
	/// order. type ends up as the type of the last element of questDatas, the first one visited.
	/// </summary>
	public void Init(MissionSelectionDataInfo.ShowQuestListInfo[] questDatas, int autoOpenQuestID, float openTime, int panelMaxSize, long feverEnd, int feverEnergyItem, int feverEnergyAdd, bool isAppeardRaid)
	{
		this.openTime = openTime;
		this.questDatas = questDatas;
		this.panelMaxSize = panelMaxSize;
		this.forcusIndex = -1;
		this.forcusQuestID = autoOpenQuestID;
		int type = -1;

		this.missionQuestViewList = new List<MissionQuestView>();

		for (int index = questDatas.Length - 1; index >= 0; index--)
		{
			var item = UIManager.InstantiateObj(questPrefab, null,
				group, PanelType.Main).GetComponent<MissionQuestView>();
			var info = questDatas[index];

			if (autoOpenQuestID != 0)
			{
				if (autoOpenQuestID == info.questData.baseData.id)
				{
					// Example: with five quests and the auto-open id at index 3, this gives 2, the
					// row's 1-based position, because index 4 was added first.
					forcusIndex = questDatas.Length - index;
				}
			}

			if (type == -1)
			{
				type = info.questData.baseData.type;
			}

			if (item != null && info != null)
			{
				item.Setup(info,
					isAppeardRaid,

					// 出撃ボタン
					(id, st) =>
					{
						// The stamina cost checked is the campaign AP when CampaignAp is at least
						// 0 and the current time is before the later of the two campaign ends;
						// otherwise it is the row's own value st. Touha and Event quests go
						// through the fever check, and all others go straight to NextScene with
						// the base stamina and cost limit.
						MissionSortieCheck.Inst.SetCheckCardLimit().SetCheckPartsLimit().SetCheckSortieLimitInfo(info.RemainClearLimited).SetCheckStaminaInfo(info.CampaignAp >= 0 && TimeManager.CurrentTime < System.Math.Max(info.EndCampaign, info.EndStartupCampaign) ? info.CampaignAp : st).CheckStart(() =>
						{
							if (info.questData.baseData.type == (int)AppearQuestType.Touha ||
								info.questData.baseData.type == (int)AppearQuestType.Event)
							{
								this.NextScene_CheckFever(id, info.questData.data.status, info.questData.baseData.type, info.questData.baseData.battle_type, info.questData.baseData.lv, info.questData.baseData.sp_id, feverEnd, feverEnergyItem, feverEnergyAdd, info.CampaignAp, System.Math.Max(info.EndCampaign, info.EndStartupCampaign));
							}
							else
							{
								this.NextScene(id, info.questData.data.status, info.questData.baseData.type, info.questData.baseData.battle_type, info.questData.baseData.lv, info.questData.baseData.sp_id, false, info.CampaignAp, System.Math.Max(info.EndCampaign, info.EndStartupCampaign), info.questData.baseData.stamina, info.questData.baseData.cost_limit);
							}
						});
					},

					// 戦果ボタン
					OpenRewardWin,

					// オートボタン
					() =>
					{
						Heaven.ToolLog.SetLogAction(LogActionDef.QUEST_SELECT_SKIP_PASSPORT);
						MissionSortieCheck.Inst.SetCheckCardLimit().SetCheckPartsLimit().CheckStart(() =>
						{
							// Uses the same campaign AP rule, but falls back to the base stamina;
							// the last argument is true only for battle_type 1.
							BattleSkipWin.Open(info.questData.baseData.id, info.CampaignAp >= 0 && TimeManager.CurrentTime < System.Math.Max(info.EndCampaign, info.EndStartupCampaign) ? info.CampaignAp : info.questData.baseData.stamina, feverEnd, feverEnergyAdd, questDatas, info.questData.baseData.battle_type == 1);
						});
					});

				missionQuestViewList.Add(item);
				grid.AddChild(item.gameObject, false);
			}
		}

		// If any quest with player data has skip or p_flg equal to 1, every row in the grid moves
		// to local x 40 together.
		bool haveVirtualButton = false;

		foreach (var quest in questDatas)
		{
			if (quest.questData.data != null)
			{
				if ((quest.questData.data.skip == 1 || quest.questData.baseData.p_flg == 1))
				{
					haveVirtualButton = true;
					break;
				}
			}
		}

		if (haveVirtualButton == true)
		{
			foreach (var gObj in grid.ChildList)
			{
				gObj.transform.SetLocalPositionX(40);
			}
		}

		// Holds every quest that has player data, in questDatas order. The focus rules below use
		// indexes into this filtered array, and a first-clear quest overrides the auto-open focus.
		var clearedQuest = Array.FindAll(questDatas, t => { return t.questData.data != null; });
		if (Array.Exists(clearedQuest, t => { return t.questFirstClear; }))
		{
			// Example: four quests that all have data, with the first-clear one at filtered index
			// 1, give a focus of 3.
			this.forcusIndex = questDatas.Length - Array.FindIndex(clearedQuest, t => { return t.questFirstClear; });
		}
		else if (this.forcusIndex == -1)
		{
			// Type 4, the code that SetColor maps to YOUBI, focuses the last grid position;
			// otherwise the last not-cleared quest wins and marks the episode NEW, then the last
			// unplayed or running one marks it NO_CLEAR, and with neither the focus is 0.
			if (type == 4)
			{
				this.forcusIndex = this.questDatas.Length;
			}
			else if (Array.Exists(clearedQuest, t => { return t.questData.data.status == (int)QuestStatus.NoClear; }))
			{
				this.forcusIndex = questDatas.Length - Array.FindLastIndex(clearedQuest, t => { return t.questData.data.status == (int)QuestStatus.NoClear; });
				ChangeEpisodeStatus = (int)EpisodeStatus.NEW;
			}
			else if (Array.Exists(clearedQuest, t => { return t.questData.data.status == 0 || t.questData.data.status == (int)QuestStatus.Run; }))
			{
				this.forcusIndex = questDatas.Length - Array.FindLastIndex(clearedQuest, t => { return t.questData.data.status == 0 || t.questData.data.status == (int)QuestStatus.Run; });
				ChangeEpisodeStatus = (int)EpisodeStatus.NO_CLEAR;
			}
			else
			{
				this.forcusIndex = 0;
			}
		}
	}

	/// <summary>
	/// The scaling target is the clip width by the smaller of the grid's total size and
	/// panelMaxSize. endUnLock both sets a flag in Init and is passed to StartScaling.
	/// </summary>
	public void OpenQuest(Action<Vector2> onUpdate, Action onFinished, Func<bool> endUnLock = null)
	{
		ArrowState(ArrowStatus.OPENED_ANIM);

		var panelScaling = scrollView.panel.gameObject.AddComponentOnce<NGUIPanelScaling>();

		var bgSize = this.bgSprite.height;

		// Scrolls so the focused row sits at the bottom edge. Example: panelMaxSize 400 and rows
		// up to the focus totalling 550 give an offset of 150, a scrollbar value of 0.375, and
		// ShowTarget at -150; totals of 400 or less give 0. IgnoreCallbacks stays set until
		// onEnded clears it.
		Action onStart = () =>
		{
			this.grid.RePosition();
			var panelPos = Vector3.zero;
			panelPos.y = grid.GetTotaiSize(Mathf.Max(0, this.forcusIndex));
			if (panelPos.y > panelMaxSize)
			{
				panelPos.y -= panelMaxSize;
			}
			else
			{
				panelPos.y = 0;
			}

			panelScaling.ScrollPanel.IgnoreCallbacks = true;
			this.scrollBar.value = (Mathf.Abs(panelPos.y) / panelMaxSize);
			panelPos.y *= -1;
			this.scrollView.ShowTarget(panelPos);
		};

		// Heights are recomputed every step from the sizes captured at the start and the current
		// offset, so each step replaces the last instead of adding to it.
		Action<Vector2> onUpdateScale = (offset) =>
		{
			if (onUpdate != null) onUpdate(offset);
			this.bgSprite.height = (int)(bgSize + offset.y + this.grid.distance);

			if (this.scrollBar != null)
			{
				this.scrollBar.foregroundWidget.height = (int)(this.scrollBarForeInitSize + offset.y - this.grid.distance);
				this.scrollBar.backgroundWidget.height = (int)(this.scrollBarBackInitSize + offset.y - this.grid.distance);
			}
		};

		// After the panel is restored, one kind of pending row action is chosen in priority order:
		// clear animations, then drop animations, then new contents, then new quest. The first two
		// chain every matching row with +=, while the last two assign, so only the last matching
		// row's action is kept.
		Action onEnded = () =>
		{
			this.bgSprite.GetComponent<BoxCollider>().enabled = true;
			this.scrollBar.gameObject.SetActive(true);
			panelScaling.ScrollPanel.UpdateScrollbars();
			panelScaling.ScrollPanel.IgnoreCallbacks = false;

			if (onFinished != null) onFinished();

			var clearAnimStories = missionQuestViewList.Where(s => s.clearAnimAction != null).ToList();
			var dropAnimStories = missionQuestViewList.Where(s => s.dropAnimAction != null).ToList();
			var contentsStories = missionQuestViewList.Where(s => s.checkNewContentsAction != null).ToList();
			var newStories = missionQuestViewList.Where(s => s.checkNewQuestAction != null).ToList();

			if(clearAnimStories.Count > 0)
			{
				foreach(var clearAnimStory in clearAnimStories)
				{
					this.openFinshedAction += clearAnimStory.clearAnimAction;
				}
			}
			else if (dropAnimStories.Count > 0)
			{
				foreach (var dropAnimStory in dropAnimStories)
				{
					this.openFinshedAction += dropAnimStory.dropAnimAction;
				}
			}
			else if (contentsStories.Count > 0)
			{
				foreach (var contentsStory in contentsStories)
				{
					this.openFinshedAction = contentsStory.checkNewContentsAction;
				}
			}
			else if (newStories.Count > 0)
			{
				foreach (var newStory in newStories)
				{
					this.openFinshedAction = newStory.checkNewQuestAction;
				}
			}

			if (this.openFinshedAction != null)
			{
				this.openFinshedAction();
			}
		};

		panelScaling.Init(
			new Vector2(this.scrollView.panel.finalClipRegion.z, Mathf.Min(this.grid.TotalSize, panelMaxSize)),
			NGUIPanelScaling.ScaleType.BOTTOM,
			openTime, (endUnLock != null)).StartScaling(
			onStart,
			onUpdateScale,
			onEnded,
			endUnLock);
	}

	/// <summary>
	/// Scales to zero height. The current scrollbar heights are captured so that the shrink starts
	/// from the opened size.
	/// </summary>
	public void CloseQuest(Action<Vector2> onUpdate, Action onFinished)
	{
		ArrowState(ArrowStatus.CLOSED_ANIM);

		var panelScaling = scrollView.panel.gameObject.AddComponentOnce<NGUIPanelScaling>();

		var bgSize = this.bgSprite.height;
		float scrollBarForeCurrentSize = 0;
		float scrollBarBackCurrentSize = 0;
		if (this.scrollBar != null)
		{
			scrollBarForeCurrentSize = this.scrollBar.foregroundWidget.height;
			scrollBarBackCurrentSize = this.scrollBar.backgroundWidget.height;
		}

		Action onStart = () =>
		{
			panelScaling.ScrollPanel.IgnoreCallbacks = true;
		};

		Action<Vector2> onUpdateScale = (offset) =>
		{
			this.bgSprite.height = (int)(bgSize + offset.y);

			if (this.scrollBar != null)
			{
				this.scrollBar.foregroundWidget.height = (int)(scrollBarForeCurrentSize + offset.y - this.grid.distance);
				this.scrollBar.backgroundWidget.height = (int)(scrollBarBackCurrentSize + offset.y - this.grid.distance);
			}

			if (onUpdate != null) onUpdate(offset);
		};

		// Restores the closed layout and stores the remaining scrollbar heights as the base for
		// the next open. It empties the grid and drops any pending open action before calling
		// onFinished. missionQuestViewList is left as it is until Init replaces it.
		Action onEnded = () =>
		{
			panelScaling.ScrollPanel.IgnoreCallbacks = false;
			this.bgSprite.height = (int)this.bgSpriteInitSize;
			this.bgSprite.GetComponent<BoxCollider>().enabled = false;
			scrollBarForeInitSize = this.scrollBar.foregroundWidget.height;
			scrollBarBackInitSize = this.scrollBar.backgroundWidget.height;

			this.scrollBar.gameObject.SetActive(false);
			this.scrollView.ResetPosition();
			grid.ClearChild();

			if (this.openFinshedAction != null)
			{
				this.openFinshedAction = null; 
			}

			if (onFinished != null)
			{
				onFinished();
			}
		};

		panelScaling.Init(
			Vector2.right * this.scrollView.panel.finalClipRegion.z,
			NGUIPanelScaling.ScaleType.BOTTOM,
			openTime).StartScaling(
			onStart,
			onUpdateScale,
			onEnded);
	}
	/// <summary>
	/// PARTS, SHIP and BASE count only when their flag is exactly 1, and PILOT_CHIP whenever it is
	/// positive. Slots past the number of collected types are hidden, so unlockItem needs at least
	/// types.Length entries. Example: with only PARTS and BASE flagged, slot 0 shows parts, slot 1
	/// shows base, and the rest are hidden.
	/// </summary>
	public void SetIconType(int[] types, int[] questBaseDatas = null)
	{
		this.iconTypeList = new List<UnlockItemInfos.IconType>();

		if (types[(int)UnlockType.PARTS] == 1)
		{
			this.iconTypeList.Add(UnlockItemInfos.IconType.PARTS);
		}
		if (types[(int)UnlockType.SHIP] == 1)
		{
			this.iconTypeList.Add(UnlockItemInfos.IconType.SHIP);
		}
		if (types[(int)UnlockType.BASE] == 1)
		{
			this.iconTypeList.Add(UnlockItemInfos.IconType.BASE);
		}
		if (types[(int)UnlockType.PILOT_CHIP] > 0)
		{
			this.iconTypeList.Add(UnlockItemInfos.IconType.PILOT_CHIP);
		}

		for (int index = 0; index < types.Length; index++)
		{
			if (index > this.iconTypeList.Count - 1)
			{
				this.unlockItem[index].obj.SetActive(false);
				continue;
			}

			Tuple<string, string, string, string> typeData = null;

			// アイコンタイプ、スプライト名
			if (this.iconTypeList[index] == UnlockItemInfos.IconType.PARTS)
			{
				typeData = new Tuple<string, string, string, string>
					(
						"icon_open_item_parts", "icon_open_item_parts_light",
						"icon_open_item_parts_font", "icon_open_item_parts_font_light"
					);
			}
			else if (this.iconTypeList[index] == UnlockItemInfos.IconType.SHIP)
			{
				typeData = new Tuple<string, string, string, string>
					(
						"icon_open_item_ship", "icon_open_item_ship_light",
						"icon_open_item_ship_font", "icon_open_item_ship_font_light"
					);
			}
			else if (this.iconTypeList[index] == UnlockItemInfos.IconType.BASE)
			{
				// Outside the tutorial this reads element 0 of the base list, so questBaseDatas
				// must be given and at least one base entry must match one of its quest ids.
				var sakabaMaster = this.GetUnlockSakabaList(questBaseDatas);
				typeData = new Tuple<string, string, string, string>(
					string.Format("icon_open_item_base_{0}", Tutorial.TutorialManager.IsTutorial ? (int)TutorialStep.GASHA_TUTORIAL : sakabaMaster[0].id), "icon_open_item_base_white",
					"icon_open_item_base_font", "icon_open_item_base_font_light");
			}
			else if (this.iconTypeList[index] == UnlockItemInfos.IconType.PILOT_CHIP)
			{
				typeData = new Tuple<string, string, string, string>
					(
						"icon_open_item_pilot", "icon_open_item_pilot_light",
						"icon_open_item_pilot_font", "icon_open_item_pilot_font_light"
					);
			}

			if (typeData == null) continue;

			this.unlockItem[index].obj.SetActive(true);

			for (var i = 0; i < this.unlockItem[index].icon.Length; ++i)
			{
				this.unlockItem[index].icon[i].spriteName = typeData.Item1;
			}

			this.unlockItem[index].iconEffect.spriteName = typeData.Item2;
			this.unlockItem[index].name.spriteName = typeData.Item3;
			this.unlockItem[index].nameEffect.spriteName = typeData.Item4;
			this.unlockItem[index].iconType = this.iconTypeList[index];

			// Clip 0 is the resting state; PlayIconAnim later plays clip 1.
			var controller = this.unlockItem[index].anim.gameObject.AddComponentOnce<AnimationController>();
			controller.PlayAnim(0);

			// Click handlers are attached only when quest ids were passed; each one opens the
			// release notice for the entries unlocked by those ids.
			if (questBaseDatas != null)
			{
				// 解放アイテム詳細
				this.unlockItem[index].OnClick((type) =>
				{
					switch (type)
					{
						case UnlockItemInfos.IconType.BASE:
							var sakabaMasterData = this.GetUnlockSakabaList(questBaseDatas);
							ReleaseNoticeGasha.Open(sakabaMasterData);
							break;
						case UnlockItemInfos.IconType.SHIP:
							ReleaseNoticeShip.Open(this.GetUnlockShipList(questBaseDatas));
							break;
						case UnlockItemInfos.IconType.PARTS:
							ReleaseNoticeParts.Open(this.GetUnLockPartsList(questBaseDatas));
							break;
						case UnlockItemInfos.IconType.PILOT_CHIP:
							if (types[(int)UnlockType.PILOT_CHIP] > 0)
							{
								ReleaseNoticePilotChip.Open(types[(int)UnlockType.PILOT_CHIP]);
							}
							break;
					}
				});
			}
		}
	}

	/// <summary>
	/// Returns at once with no active slots, or when the auto-open quest opens no parts, ship or
	/// base and does not give a pilot prize. Otherwise it plays clip 1 on every non-pilot slot,
	/// polls each frame until no active slot is still animating, and then starts the notice chain
	/// from the last type.
	/// </summary>
	public void PlayIconAnim(Action onFinished)
	{
		if (this.UnLockItem == null || this.UnLockItem.Length == 0)
		{
			if (onFinished != null)
			{
				onFinished();
			}

			return;
		}

		var questData = DataContext.GetQuestBaseData(this.forcusQuestID, false);

		// Cleared after the read, so the data check runs only once after each Init.
		this.forcusQuestID = 0;

		if (questData != null)
		{
			if (questData.open_p == 0 &&
				questData.open_s == 0 &&
				questData.open_g == 0 &&
				questData.prize_type != (int)AppearQuestType.Pilot)
			{
				if (onFinished != null)
				{
					onFinished();
				}
				return;
			}
		}

		foreach (var item in this.UnLockItem)
		{
			if (item.iconType == UnlockItemInfos.IconType.PILOT_CHIP) continue;

			var controller = item.anim.gameObject.AddComponentOnce<AnimationController>();
			controller.PlayAnim(1);
		}

		this.proc.Func = () =>
		{
			foreach (var item in this.UnLockItem)
			{
				if (item.anim.isPlaying) return;
			}

			this.proc.Func = null;
			if (this.iconTypeList.Count > 0)
			{
				this.ShowIconNotification(this.iconTypeList.Count - 1, onFinished);
			}
			else
			{
				if (onFinished != null) onFinished();
			}
		};
	}

	/// <summary>
	/// Plays only the first active pilot slot, after activating its animation object, then runs the
	/// same notice chain. Setting proc.Func replaces a PlayIconAnim poll that has not finished, so
	/// the two should run one after the other.
	/// </summary>
	public void PlayPilotIconAnim(Action onFinished = null)
	{
		UnlockItemInfos pilot_item = null;
		if (this.UnLockItem != null && this.UnLockItem.Length > 0)
		{
			for (int i = 0; i < this.UnLockItem.Length; i++)
			{
				if (this.UnLockItem[i] != null && this.UnLockItem[i].iconType == UnlockItemInfos.IconType.PILOT_CHIP)
				{
					pilot_item = this.UnLockItem[i];
					break;
				}
			}
		}
		if (pilot_item != null)
		{
			pilot_item.anim.gameObject.SetActive(true);
			var controller = pilot_item.anim.gameObject.AddComponentOnce<AnimationController>();
			controller.PlayAnim(1);
			this.proc.Func = () =>
			{
				if (pilot_item.anim.isPlaying) return;
				this.proc.Func = null;
				if (this.iconTypeList.Count > 0)
				{
					this.ShowIconNotification(this.iconTypeList.Count - 1, onFinished);
				}
				else
				{
					if (onFinished != null) onFinished();
				}
			};
		}
		else
		{
			if (onFinished != null) onFinished();
		}
	}

	public void SetCampaignData(string campaign)
	{
		if (!string.IsNullOrEmpty(campaign))
		{
			this.rootCampaignTag.SetActive(true);
			this.textCampaign.text = campaign;
		}
		else
		{
			this.rootCampaignTag.SetActive(false);
			return;
		}
	}

	/// <summary>
	/// NO_ANIM expects TweenRotation and TweenPosition components already on the arrow object.
	/// </summary>
	public void ArrowState(ArrowStatus arrowStatus)
	{
		switch (arrowStatus)
		{
			case ArrowStatus.OPENED_ANIM:
				TweenRotation.Begin(this.arrowRotation, MissionEpisodeView.ArrowRorationSpeed, Quaternion.AngleAxis(180, Vector3.forward));
				break;

			case ArrowStatus.CLOSED_ANIM:
				TweenRotation.Begin(this.arrowRotation, MissionEpisodeView.ArrowRorationSpeed, Quaternion.AngleAxis(0, Vector3.forward));
				break;

			case ArrowStatus.NO_ANIM:
				this.arrowRotation.GetComponent<TweenRotation>().enabled = false;
				this.arrowRotation.GetComponent<TweenPosition>().enabled = false;
				this.arrowRotation.transform.localEulerAngles = Vector3.zero;
				this.arrowRotation.transform.localPosition = this.ArrowInitLocalPosition;
				break;
		}
	}

	/// <summary>
	/// Codes 1 and 2 fall back to the grey OFF look when locked; 3 and 4 ignore the lock; any other
	/// value, 0 included, gets the EVENT look. The matching gradient colour goes to both
	/// normal-type labels.
	/// </summary>
	public void SetColor(int type, bool unlocked = true)
	{
		EpisodeDispType dType = EpisodeDispType.OFF;
		switch (type)
		{
			case 1:
				dType = unlocked ? EpisodeDispType.STORY : EpisodeDispType.OFF;
				break;
			case 2:
				dType = unlocked ? EpisodeDispType.CHALLENGE : EpisodeDispType.OFF;
				break;
			case 3:
				dType = EpisodeDispType.CHARA;
				break;
			case 4:
				dType = EpisodeDispType.YOUBI;
				break;
			default:
				dType = EpisodeDispType.EVENT;
				break;
		}
		var data = System.Array.Find(this.EpisodeSpriteData, t => { return t.Item1 == dType; });
		this.sprType.spriteName = data.Item2;
		this.bgSprite.spriteName = data.Item3;
		this.normalType.name.gradientBottom = data.Item4;
		this.normalType.num.gradientBottom = data.Item4;
	}

	/// <summary>
	/// Passes four cleared flags, so SetIconType adds no icon and hides the first four slots.
	/// </summary>
	public void SetInfoChara(MissionDataInfo.MissionCharaQuestCategory charaData)
	{
		normalType.obj.SetActive(false);
		charaType.obj.SetActive(true);
		charaType.robotName.text = charaData.robot;
		charaType.charaName.text = charaData.pilot;
		charaType.weaponName.text = charaData.weapon;
		TextureLoader.SetID(charaType.iconTex, TextureUtil.Path.UNIT_ICON, charaData.icon);
		this.SetIconType(new int[4]);
	}

	/// <summary>
	/// A locked episode resets the arrow with no animation and shows the localized locked name; the
	/// title always goes to the number label.
	/// </summary>
	public void SetInfoNormal(string title, string name, bool unLocked)
	{
		normalType.obj.SetActive(true);
		charaType.obj.SetActive(false);
		if (unLocked)
		{
			normalType.name.text = string.Format("{0}", name);
		}
		else
		{
			ArrowState(ArrowStatus.NO_ANIM);
			normalType.name.text = string.Format("{0}", Localization.Get("QUEST_SELECT_LOCKED_QUEST_NAME"));
		}
		normalType.num.text = string.Format("{0}", title);
	}

	/// <summary>
	/// Assigning replaces any previous press handler on the listener, so calling this more than
	/// once leaves a single handler.
	/// </summary>
	public void onPress()
	{
		this.isEvent.onPress = (self, pushed) =>
		{
			if (pushed)
			{
				this.sprType.color = EpisodePushColor;
			}
			else
			{
				this.sprType.color = Color.white;
			}
		};
	}

	/// <summary>
	/// idx indexes both iconTypeList and unlockItem. It starts at Count - 1, and each step removes
	/// that entry and recurses with idx - 1, which keeps the two in step. Example: [PARTS, BASE,
	/// PILOT_CHIP] hides slot 2 without a notice, shows the base notice for slot 1, then the parts
	/// notice for slot 0, then calls onFinished.
	/// </summary>
	private void ShowIconNotification(int idx, Action onFinished)
	{
		var type = this.iconTypeList[idx];
		this.iconTypeList.Remove(type);

		switch (type)
		{
			case UnlockItemInfos.IconType.BASE:
				// まず通知、通知画面用のボタンで確認したかを格納
				bool callChangeScene = false;
				// In the tutorial the first base entry is used; otherwise the first base unlocked
				// by this episode's quests is used. If none is found, the name stays empty and the
				// id stays 0.
				int callBackSakabaID = 0;
				string callBackSakabaName = string.Empty;

				// チュートリアルかどうか、DBから取ったデータにsakabaデータがあるか
				if (Tutorial.TutorialManager.IsTutorial)
				{
					if (DataContext.sakaba != null && DataContext.sakaba.Length > 0)
					{
						callBackSakabaName = DataContext.sakaba[0].name;
						callBackSakabaID = DataContext.sakaba[0].gacha1;
					}
				}
				else
				{
					var baseData = this.GetUnlockSakabaList(GetQuestIDList());
					foreach (var sakabaBase in baseData)
					{
						callBackSakabaName = sakabaBase.name;
						callBackSakabaID = sakabaBase.gacha1;
						break;
					}
				}

				UnlockNotice.ShowGashaUnlock(
					Localization.Get("NOTICE_UNLOCK_GASHA_TITLE"),
					string.Format(Localization.Get("NOTICE_UNLOCK_GASHA_MESSAGE"), callBackSakabaName),
					callBackSakabaID,
					Localization.Get("NOTICE_UNLOCK_GASHA_BUTTON"),
					// 遷移ボタン、OK（通知を確認した）
					() =>
					{
						callChangeScene = true;
						SceneManager.ReturnToScene(SceneManager.SceneList.GashaMenu, SceneManager.Type.Object, false, 0.3f, true, true, false, true, new KeyValuePair<string, object>("gasha_tab", GashaMenuPanel.INIT_COMMAND.SAKABA));
						Heaven.ToolLog.SetLogAction(LogActionDef.QUEST_UNLOCK_GOTO_GASHA);
					},
					// 遷移しないボタン、ｘボタン
					() =>
					{
						// 遷移ボタン、OKを押したならこれは通らない（画面が移動してるため）
						if (callChangeScene) return;

						// 遷移ボタン、OK以外のものから通ったら次のアニメーションへ
						this.unlockItem[idx].obj.SetActive(false);
						if (this.iconTypeList.Count > 0)
						{
							this.ShowIconNotification(--idx, onFinished);
						}
						else
						{
							if (onFinished != null) onFinished();
						}
					});
				break;
			case UnlockItemInfos.IconType.PARTS:
				// まず通知、通知画面用のボタンで確認したかを格納
				bool callChangeScenePart = false;

				// Ids of every parts entry unlocked by any quest in this episode, listed in quest
				// order.
				var partsMaster = new List<int>();
				var partsBase = this.GetUnLockPartsList(GetQuestIDList());
				foreach (var parts in partsBase)
				{
					partsMaster.Add(parts.id);
				}

				UnlockNotice.ShowPartsUnlock(
					Localization.Get("NOTICE_UNLOCK_PARTS_TITLE"),
					Localization.Get("NOTICE_UNLOCK_PARTS_MESSAGE"),
					partsMaster.ToArray(),
					Localization.Get("NOTICE_UNLOCK_PARTS_BUTTON"),
					// 遷移ボタン、OK（通知を確認した）
					() =>
					{
						callChangeScenePart = true;
						SceneManager.ReturnToScene(SceneManager.SceneList.Trader, SceneManager.Type.Object, false, 0.3f, true, true, false, true, null);
						Heaven.ToolLog.SetLogAction(LogActionDef.QUEST_UNLOCK_GOTO_MTRAER);
					},
					// 遷移しないボタン、ｘボタン
					() =>
					{
						// 遷移ボタン、OKを押したならこれは通らない（画面が移動してるため）
						if (callChangeScenePart) return;

						// 遷移ボタン、OK以外のものから通ったら次のアニメーションへ
						this.unlockItem[idx].obj.SetActive(false);
						if (this.iconTypeList.Count > 0)
						{
							this.ShowIconNotification(--idx, onFinished);
						}
						else
						{
							if (onFinished != null) onFinished();
						}
					});
				break;
			case UnlockItemInfos.IconType.SHIP:
				// まず通知、通知画面用のボタンで確認したかを格納
				bool callChangeSceneShip = false;

				// Ids of every ship entry unlocked by any quest in this episode, listed in quest
				// order.
				var shipMaster = new List<int>();
				var shipBase = this.GetUnlockShipList(GetQuestIDList());
				foreach (var ship in shipBase)
				{
					shipMaster.Add(ship.id);
				}

				UnlockNotice.ShowShipUnlock(
					Localization.Get("NOTICE_UNLOCK_SHIP_TITLE"),
					Localization.Get("NOTICE_UNLOCK_SHIP_MESSAGE"),
					shipMaster.ToArray(),
					Localization.Get("NOTICE_UNLOCK_SHIP_BUTTON"),
					// 遷移ボタン、OK（通知を確認した）
					() =>
					{
						callChangeSceneShip = true;
						SceneManager.ReturnToScene(SceneManager.SceneList.Trader, SceneManager.Type.Object, false, 0.3f, true, true, false, true, null);
						Heaven.ToolLog.SetLogAction(LogActionDef.QUEST_UNLOCK_GOTO_MTRAER);
					},
					// 遷移しないボタン、ｘボタン
					() =>
					{
						// 遷移ボタン、OKを押したならこれは通らない（画面が移動してるため）
						if (callChangeSceneShip) return;

						// 遷移ボタン、OK以外のものから通ったら次のアニメーションへ
						this.unlockItem[idx].obj.SetActive(false);
						if (this.iconTypeList.Count > 0)
						{
							this.ShowIconNotification(--idx, onFinished);
						}
						else
						{
							if (onFinished != null) onFinished();
						}
					});
				break;
			// Pilot chips get no notice here; the slot is hidden and the chain goes on.
			case UnlockItemInfos.IconType.PILOT_CHIP:
				this.unlockItem[idx].obj.SetActive(false);
				if (this.iconTypeList.Count > 0)
				{
					this.ShowIconNotification(--idx, onFinished);
				}
				else
				{
					if (onFinished != null) onFinished();
				}
				break;
		}
	}

	/// <summary>
	/// While the fever is active, asks before leaving. The dialog text is refreshed once at once
	/// and then every frame through proc. Both buttons and the close action clear that poll. The
	/// confirm path checks the time again and, if the fever has ended, only shows a message without
	/// leaving. This path never passes default_ap or cost_limit, so both stay 0.
	/// </summary>
	private void NextScene_CheckFever(int id, int status, int type, int battle_type, int lv, int sp_guest, long feverEnd, int feverEnergyNum, int feverEnergyAdd, int campaignAp, long endCampaign)
	{
		if (TimeManager.CurrentTime < feverEnd)
		{
			this.extendTime = feverEnergyAdd;
			this.feverEnd_ = feverEnd;

			this.dlg = ContinueSelectWin.Open(
				Localization.Get("EVENT_TOUHA_CONFIRM_USE_FEVER_EXTEND_TITLE"),
				string.Empty,
				Localization.Get("EVENT_TOUHA_CONFIRM_USE_FEVER_EXTEND_BTN_L"),
				Localization.Get("EVENT_TOUHA_CONFIRM_USE_FEVER_EXTEND_BTN_R"),
				ContinueSelectWin.ItemType.FEVER, feverEnergyNum, 1,
				// 左ボタン
				() =>
				{
					CommonDialog.ClosePeekDialog(false);
					this.proc.Func = null;
					this.NextScene(id, status, type, battle_type, lv, sp_guest, false, campaignAp, endCampaign);
				},
				// 右ボタン
				() =>
				{
					CommonDialog.ClosePeekDialog(false);
					this.proc.Func = null;

					if (TimeManager.CurrentTime < feverEnd)
					{
						this.NextScene(id, status, type, battle_type, lv, sp_guest, true, campaignAp, endCampaign);
					}
					else
					{
						CommonDialog.ShowOKDialog(
							Localization.Get("EVENT_TOUHA_CONFIRM_USE_FEVER_CANT_EXTEND_CAPTION"),
							Localization.Get("EVENT_TOUHA_CONFIRM_USE_FEVER_CANT_EXTEND_MESSAGE"),
							Localization.Get("EVENT_TOUHA_CONFIRM_USE_FEVER_CANT_EXTEND_BTN_OK"),
							null,
							// OKボタン
							() =>
							{
								// nothing to do
							});
					}
				},
				new CommonDialogSE() { left = SECommonDef.WINDOW_OPEN, right = SECommonDef.BUTTON_OK },
				() =>
				{
					this.proc.Func = null;
				});

			this.Proc_Refresh();
			this.proc.Func = this.Proc_Refresh;
		}
		else
		{
			this.NextScene(id, status, type, battle_type, lv, sp_guest, false, campaignAp, endCampaign);
		}
	}

	/// <summary>
	/// Remaining time is clamped at 0 and split into minutes and seconds. Example: 125 becomes
	/// minutes 2 and seconds 5, shown as "   2:05" with the minutes padded to width 4. extendTime
	/// is divided by 60 with truncation, so 90 shows as 1.
	/// </summary>
	private void Proc_Refresh()
	{
		long feverEnd = this.feverEnd_ - TimeManager.CurrentTime;
		if (feverEnd < 0) feverEnd = 0;
		long feverEndMinute = feverEnd / 60;
		feverEnd = feverEnd % 60;

		int extendMinute = this.extendTime / 60;
		this.dlg.MessageText = Localization.Get("EVENT_TOUHA_CONFIRM_USE_FEVER_EXTEND_MESSAGE").Replace("[extend_time]", extendMinute.ToString()).Replace("[remain_time]", string.Format("{0,4}:{1:00}", feverEndMinute, feverEnd));
	}

	/// <summary>
	/// Records the tab and quest in the current scene's args, saves the battle message, disables
	/// input on the selection view, and copies the player data of every quest in this episode into
	/// SaveQuestList. Event, Touha, Server and Challenge quests keep the event BGM. The next scene
	/// is chosen last.
	/// </summary>
	private void NextScene(int id, int status, int type, int battle_type, int lv, int sp_guest, bool use_fever_extend, int campaignAp, long endCampaing, int default_ap = 0, int cost_limit = 0)
	{
		SceneManager.CurrentScene.args = new Dictionary<string, object>();
		SceneManager.CurrentScene.args["tab_type"] = MissionSelectionController.ConvQuestType2TabType(type);
		SceneManager.CurrentScene.args["quest_id"] = id.ToString();
		SceneMessenger.ClearMsgMissionBattle();
		SceneMessenger.SaveMsgMissionBattle(
			id,
			status,
			type,
			false,
			string.Empty,
			string.Empty,
			lv,
			sp_guest,
			use_fever_extend,
			false,
			1,
			0L,
			campaignAp,
			endCampaing,
			-1,
			0);
		SystemFunction.DisableEvents(SingletonBase<MissionSelectionView>.Instance.gameObject);

		// データ一時退避
		foreach (var quest in this.questDatas)
		{
			if (quest.questData.data != null)
			{
				MissionSelectionDatamodel.SaveQuestList.Add(quest.questData.data);
			}
		}

		if (type != (int)AppearQuestType.Event &&
			type != (int)AppearQuestType.Touha &&
			type != (int)AppearQuestType.Server &&
			type != (int)AppearQuestType.Challenge)
		{
			EventBGM.ClearEventBGM();
		}

		// A true result means ChangeEpisodeOnly has taken over the transition, so no battle scene
		// is opened here.
		if (this.ChangeEpisodeOnly(type, battle_type, status, id))
		{
			// なにもしない
		}
		else
		{
			if (battle_type == 0)
			{
				SceneManager.ReturnToScene(SceneManager.SceneList.TeamConfirmation);
			}
			else
			{
				// Read back from the message saved just above and passed on to the formation
				// scene.
				int quest_status = SceneMessenger.LoadMsgMissionBattle().quest_status;

				SceneManager.ReturnToScene(SceneManager.SceneList.PvpFormation,
							SceneManager.Type.Object,
							false, 0.3f, true, true, false, true,
							new KeyValuePair<string, object>("quest_id", id),
							new KeyValuePair<string, object>("battle_mode", DominationDatamodel.BATTLE_MODE.ARENA),
							new KeyValuePair<string, object>("type", PvpAIConnector.TYPE.QUEST),
							new KeyValuePair<string, object>("user_id", id),
							new KeyValuePair<string, object>("enemy_name", this.name),
							new KeyValuePair<string, object>("battle_type", PvpFormationMain.BATTLE_TYPE.QUEST_VS),
							new KeyValuePair<string, object>("default_ap", default_ap),
							new KeyValuePair<string, object>("campaign_ap", campaignAp),
							new KeyValuePair<string, object>("campaign_end_time", endCampaing),
							new KeyValuePair<string, object>("is_revenge", false),
							new KeyValuePair<string, object>("quest_status", quest_status),
							new KeyValuePair<string, object>("cost_limit", cost_limit));
			}
		}
	}

	/// <summary>
	/// エピソードだけ変わるケースに今んとこ使われる
	/// 欠番エピソードとか
	/// </summary>
	private bool ChangeEpisodeOnly(int quest_type, int battle_type, int quest_status, int id)
	{
		// Returns true as soon as the request is sent for a quest whose base data has enemy_id 0,
		// before any response arrives. If the request fails, or no drama data exists for the id,
		// the callback changes no scene.
		bool enemy_id_is_zero = false;
		SSvQuestBaseData quContainer = DataContext.GetQuestBaseData(id, false);
		if (quContainer != null)
			if (quContainer.enemy_id == 0)
				enemy_id_is_zero = true;

		if( enemy_id_is_zero == true )
		{
			var m_UpdateConnector = new GameQuestPlayConnector();
			m_UpdateConnector.RequestGameQuestPlayBattleNoneRequest(
				(success, res_code) =>
				{
					if (!success) return;

					bool is_battle_type = false;
					if (quContainer != null)
					{
						if (quContainer.battle_type != 0)
						{
							is_battle_type = true;
						}
					}

					DataContext.drama = m_UpdateConnector.m_resGameQuestPlayBattleNone.drama;
					var ssvQuestStoryBaseData = DataContext.GetDramaBaseData(id);
					if (ssvQuestStoryBaseData != null)
					{
						var list = new List<SSvDramaUnitBaseData>();
						var noTimingList = new List<SSvDramaUnitBaseData>();
						var timingIemsList = new Dictionary<int, SSvDramaUnitBaseData>();
						// Battle quests drop DEF entries. Because Dictionary.Add is used, each of
						// START, END and DEF may appear at most once per quest, or the add throws.
						foreach (var baseData in ssvQuestStoryBaseData)
						{
							var questStoryBaseData = baseData.ToSSvQuestStoryBaseData();
							if (is_battle_type)
							{
								switch (questStoryBaseData.timing)
								{
									case (int)Drama.DramaSceneMain.Timing.START:
										timingIemsList.Add(questStoryBaseData.timing, questStoryBaseData);
										break;

									case (int)Drama.DramaSceneMain.Timing.END:
										timingIemsList.Add(questStoryBaseData.timing, questStoryBaseData);
										break;

									case (int)Drama.DramaSceneMain.Timing.DEF:
										break;

									default:
										noTimingList.Add(questStoryBaseData);
										break;
								}
							}
							else
							{
								switch (questStoryBaseData.timing)
								{
									case (int)Drama.DramaSceneMain.Timing.START:
										timingIemsList.Add(questStoryBaseData.timing, questStoryBaseData);
										break;

									case (int)Drama.DramaSceneMain.Timing.END:
										timingIemsList.Add(questStoryBaseData.timing, questStoryBaseData);
										break;

									case (int)Drama.DramaSceneMain.Timing.DEF:
										timingIemsList.Add(questStoryBaseData.timing, questStoryBaseData);
										break;

									default:
										noTimingList.Add(questStoryBaseData);
										break;
								}
							}
						}

						// Final order: START, then the other entries sorted by ascending timing,
						// then DEF for non-battle quests only, then END.
						if (is_battle_type)
						{
							if (timingIemsList.ContainsKey((int)Drama.DramaSceneMain.Timing.START))
							{
								list.Add(timingIemsList[(int)Drama.DramaSceneMain.Timing.START]);
							}
							noTimingList.Sort((SSvDramaUnitBaseData a, SSvDramaUnitBaseData b) => { return a.timing - b.timing; });
							if (noTimingList.Count > 0) list.AddRange(noTimingList);
							if (timingIemsList.ContainsKey((int)Drama.DramaSceneMain.Timing.END))
							{
								list.Add(timingIemsList[(int)Drama.DramaSceneMain.Timing.END]);
							}
						}
						else
						{
							if (timingIemsList.ContainsKey((int)Drama.DramaSceneMain.Timing.START))
							{
								list.Add(timingIemsList[(int)Drama.DramaSceneMain.Timing.START]);
							}
							noTimingList.Sort((SSvDramaUnitBaseData a, SSvDramaUnitBaseData b) => { return a.timing - b.timing; });
							if (noTimingList.Count > 0) list.AddRange(noTimingList);
							if (timingIemsList.ContainsKey((int)Drama.DramaSceneMain.Timing.DEF))
							{
								list.Add(timingIemsList[(int)Drama.DramaSceneMain.Timing.DEF]);
							}
							if (timingIemsList.ContainsKey((int)Drama.DramaSceneMain.Timing.END))
							{
								list.Add(timingIemsList[(int)Drama.DramaSceneMain.Timing.END]);
							}
						}

						// ドロップアイテム情報をセット
						MissionSelectionDataInfo.DropData dropData = new MissionSelectionDataInfo.DropData();

						// 解放クエストID
						MissionSelectionDataInfo.UnlockQuest unlockQuest = new MissionSelectionDataInfo.UnlockQuest();

						// Unlock ids and the clear result come from the response; first_clear
						// below is true unless the quest was already Clear.
						if (m_UpdateConnector.m_resGameQuestPlayBattleNone != null)
						{
							var responseRuby = m_UpdateConnector.m_resGameQuestPlayBattleNone;

							BattleDataManager.unlock_quest_id = responseRuby.next_id_list;
							BattleDataManager.touha_pt_reward = (responseRuby.touha_pt_reward != null && responseRuby.touha_pt_reward.Length > 0) ? responseRuby.touha_pt_reward : null;

							PickupGashaIntroduction.BattleResultIsPilotNewFirstClear = responseRuby.is_new_p;
							dropData.clear = responseRuby.clear;
							unlockQuest.unlockIds = responseRuby.next_id_list;
						}
						bool passResult = true;

						SceneManager.ReturnToScene(
							SceneManager.SceneList.Drama,
							SceneManager.Type.Object,
							true, 0.3f, true, true, false, true,
							new KeyValuePair<string, object>("next_scene", SceneManager.SceneList.MissionSelection),
							new KeyValuePair<string, object>("drama_scene_type", Drama.DramaSceneMain.DramaType.QUEST_DRAMA_ONLY),
							new KeyValuePair<string, object>("quest_id", id.ToString()),
							new KeyValuePair<string, object>("drama_list", list.ToArray()),
							new KeyValuePair<string, object>("pass_result", passResult),
							new KeyValuePair<string, object>("first_clear", !(quest_status == (int)QuestStatus.Clear)),
							new KeyValuePair<string, object>("unlock_quest_id", unlockQuest),
							new KeyValuePair<string, object>("drop_list", dropData));
					}
				},
				id);

			return true;
		}

		return false;
	}

	private void OpenRewardWin(MissionQuestView.InfoData data)
	{
		MissionSelectionRewardInfo.OpenRewardWin(
			data.questID,
			data.clearStatus,
			data.rankStatus,
			data.dropStatus,
			data.storyMode);
	}

	/// <summary>
	/// Collects, for each quest id in turn, every parts entry with that open_qid. An empty id array
	/// gives an empty result, and a repeated id repeats its matches.
	/// </summary>
	private SSvPartsBaseData[] GetUnLockPartsList(int[] QuestIDList)
	{
		var list = new List<SSvPartsBaseData>();

		foreach (var id in QuestIDList)
		{
			list.AddRange(Array.FindAll(DataContext.parts, t => { return t.open_qid == id; }));
		}

		return list.ToArray();
	}

	private SSvCaptainBaseData[] GetUnlockShipList(int[] QuestIDList)
	{
		var list = new List<SSvCaptainBaseData>();

		foreach (var id in QuestIDList)
		{
			list.AddRange(Array.FindAll(DataContext.captain, t => { return t.open_qid == id; }));
		}

		return list.ToArray();
	}

	private SSvSakabaBaseData[] GetUnlockSakabaList(int[] QuestIDList)
	{
		var list = new List<SSvSakabaBaseData>();

		foreach (var id in QuestIDList)
		{
			list.AddRange(Array.FindAll(DataContext.sakaba, t => { return t.open_qid == id; }));
		}

		return list.ToArray();
	}

	/// <summary>
	/// Picks the found quest with the highest cat3 and returns its pilot chip only when that
	/// quest's prize type is Pilot; in every other case, an empty list included, it returns null.
	/// </summary>
	private SSvPilotChipBaseData GetUnLockPilotChip(int[] QuestIDList)
	{
		var list = new List<SSvQuestBaseData>();
		var data = null as SSvQuestBaseData;

		for (int i = 0; i < QuestIDList.Length; i++)
		{
			data = DataContext.GetQuestBaseData(QuestIDList[i], true);
			if (data != null) list.Add(data);
		}

		if (list.Count > 0)
		{
			if (list.Count > 1)
			{
				list.Sort((x, y) =>
				{
					return x.cat3 - y.cat3;
				});
			}

			if (list[list.Count - 1].prize_type == (int)AppearQuestType.Pilot)
			{
				return DataContext.GetPilotChipBaseData(list[list.Count - 1].prize_id, true);
			}
		}

		return null;
	}

	/// <summary>
	/// Quest ids in questDatas order; needs Init to have run.
	/// </summary>
	private int[] GetQuestIDList()
	{
		var list = new List<int>();

		foreach (var quest in this.questDatas)
		{
			list.Add(quest.questData.baseData.id);
		}

		return list.ToArray();
	}

	/// <summary>
	/// One unlock icon slot, filled by SetIconType.
	/// </summary>
	[Serializable]
	public class UnlockItemInfos
	{
		public GameObject obj;
		public UISprite[] icon;
		public UISprite iconEffect;
		public UISprite name;
		public UISprite nameEffect;
		public Animation anim;
		public UIEventListener clickEvent;

		[HideInInspector]
		public IconType iconType;

		/// <summary>
		/// Replaces any previous click handler. iconType is read at click time, so the handler
		/// follows whatever type the slot holds when clicked.
		/// </summary>
		public void OnClick(Action<IconType> selectAction)
		{
			this.clickEvent.onClick = (self) =>
			{
				if (selectAction != null)
				{
					selectAction(this.iconType);
				}
			};
		}
		/// <summary>
		/// Declaration order differs from the order SetIconType adds these types.
		/// </summary>
		public enum IconType
		{
			SHIP,
			PARTS,
			BASE,
			PILOT_CHIP
		}
	}
	/// <summary>
	/// OFF takes the next value, 6. SetColor maps its integer codes explicitly instead of casting
	/// them to this enum.
	/// </summary>
	public enum EpisodeDispType
	{
		STORY = 1,
		CHALLENGE = 2,
		CHARA = 3,
		YOUBI = 4,
		EVENT = 5,
		OFF,
	};

	/// <summary>
	/// ChangeEpisodeStatus receives these values cast to int and compares against them.
	/// </summary>
	public enum EpisodeStatus
	{
		NEW,
		NO_CLEAR,
		CLEAR
	};

	public enum IconAnimType
	{
		NO_GET,
		GET,
	};
}
