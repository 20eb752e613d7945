/*
 * Shows a detail popup for one status mission and routes the player to the screen where it can be
 * worked on. ShowDetail creates the panel, looks up the mission's target count, parameter and
 * transition code, and passes them to Init. Init fills the title, progress bar, prize text and
 * hint, then stores the transition code for ButtonInit. ButtonInit sets the button label and click
 * handler from that code, and most handlers call MissionBtnTransision to change scene and log the
 * action. GetMissionTransision repeats the same base-data lookup so callers can get the transition
 * code without opening the panel.
 */
using System;
using System.Collections.Generic;
using Heaven;
using UnityEngine;

/// <summary>
/// Panel component instantiated from a prefab; its serialized UI references are wired in the
/// prefab, and one instance exists per ShowDetail call until its UI group is cleared.
/// </summary>
public class StatusMissionDetail : MonoBehaviour
{
	private const string Group = "status_mission_detial";

	private const string PrefabPath = "Assets/Design/MenuUI/MenuFlow/Map/StatusMission/Prefab/panel_status_mission_detail.prefab";

	[SerializeField]
	private WindowBase winBase;

	[SerializeField]
	private UILabel titleRule;

	[SerializeField]
	private UIProgressBar bar;

	[SerializeField]
	private UILabel barData;

	[SerializeField]
	private UITexture texture;

	[SerializeField]
	private GameObject specificIcon;

	[SerializeField]
	private UILabel prizeName;

	[SerializeField]
	private UILabel hint;

	[SerializeField]
	private UIEventListener btnAction;

	[SerializeField]
	private UILabel btnName;

	/// <summary>
	/// Transition code kept after Init; the button closures read this field when clicked, not a
	/// copy taken when they were created.
	/// </summary>
	private int missionTran;

	/// <summary>
	/// Mission parameter from base data; only the case 34 button handler reads it. Premium missions
	/// leave it at 0 because ShowDetail never reads a param for them.
	/// </summary>
	private int missionParam;

	/// <summary>
	/// Entry point: builds and opens the panel. onStart runs after Init and just before the window
	/// opens; onClosed runs from the window's ClosedDelegate, before the group is cleared.
	/// </summary>
	public static void ShowDetail(SSvMissionList missionData, Action onStart, Action onClosed = null)
	{
		StatusMissionDetail component = UIManager.InstantiatePanel("Assets/Design/MenuUI/MenuFlow/Map/StatusMission/Prefab/panel_status_mission_detail.prefab", "status_mission_detial").GetComponent<StatusMissionDetail>();
		// Defaults used when no base data is found: a target of 1, a parameter of 0 and transition
		// 0, which ButtonInit treats as "hide the button".
		int c_val = 1;
		int param = 0;
		int tran = 0;
		// mtype 3 is looked up in the premium table, which supplies c_val and tran but no param;
		// every other mtype uses the regular mission table.
		if (missionData.mtype != 3)
		{
			SSvMissionBaseData missionBase = DataContext.GetMissionData(missionData.m_id);
			if (missionBase != null)
			{
				c_val = missionBase.c_val;
				param = missionBase.param;
				tran = missionBase.tran;
			}
		}
		else
		{
			SSvMissionPremiumBaseData missionPremiumData = DataContext.GetMissionPremiumData(missionData.m_id);
			if (missionPremiumData != null)
			{
				c_val = missionPremiumData.c_val;
				tran = missionPremiumData.tran;
			}
		}
		// Init must run before the window opens so the labels and button are filled when it
		// appears.
		component.Init(missionData, c_val, param, tran);
		// On close, the caller's callback runs first and then the whole "status_mission_detial"
		// group is cleared, which removes this panel as well.
		component.winBase.ClosedDelegate = delegate
		{
			onClosed?.Invoke();
			UIManager.ClearGroup("status_mission_detial");
		};
		onStart?.Invoke();
		// Opens with the WINDOW_OPEN sound constant; nothing is shown until this call.
		component.winBase.Open(SECommonDef.WINDOW_OPEN, true);
	}

	/// <summary>
	/// Fills every label from the mission record plus the looked-up values, then sets up the action
	/// button. It can also be called directly with the values that ShowDetail would have looked up.
	/// </summary>
	public void Init(SSvMissionList missionData, int c_val, int param, int tran)
	{
		titleRule.text = missionData.topic;
		// Progress is a plain ratio cast to float, e.g. cnt 3 with c_val 10 gives 0.3 and the
		// label "3/10". A count above the target gives a value above 1.
		bar.value = (float)missionData.cnt / (float)c_val;
		barData.text = string.Format("{0}/{1}", missionData.cnt, c_val);
		missionParam = param;
		SSvPrizepack[] pp = missionData.pp;
		SSvPrizepack prize = null;
		// Premium missions (mtype 3) with no prize pack get a single synthesized prize of type 6,
		// id 43, whose quantity is premium_num. Every other mission shows its first prize pack.
		if (missionData.mtype == 3 && (missionData.pp == null || missionData.pp.Length == 0))
		{
			prize = new SSvPrizepack
			{
				p_type = 6,
				p_id = 43,
				p_num = missionData.premium_num
			};
			// The replacement array has length 1, so the "and so on" suffix below is never added
			// for a synthesized prize.
			pp = new SSvPrizepack[1]
			{
				prize
			};
		}
		else
		{
			prize = missionData.pp[0];
		}
		// The icon texture is chosen only from the type and id of the first prize.
		ItemContext.LoadTexture(texture, prize.p_type, prize.p_id);
		// The extra icon is hidden every time Init runs; nothing in this class shows it.
		specificIcon.SetActive(false);
		string prizeText = string.Empty;
		// Each prize type looks up its name in a different table. Type 7 uses a fixed localized
		// string, and any type not listed leaves the name empty, so the info text still formats,
		// just without a name.
		switch (prize.p_type)
		{
		case 7:
			prizeText = Localization.Get("CP");
			break;
		case 6:
			prizeText = ItemContext.GetItemName(prize.p_id);
			break;
		case 5:
			prizeText = DataContext.GetPowerUpBaseData(prize.p_id, false).name;
			break;
		case 1:
			prizeText = DataContext.GetUnitBaseData(prize.p_id, false).m_name;
			break;
		case 2:
			prizeText = DataContext.GetCaptainBaseData(prize.p_id, false).cap_name;
			break;
		case 3:
			prizeText = DataContext.GetSupportBaseData(prize.p_id, false).name;
			break;
		case 4:
			prizeText = DataContext.GetReinforceCardBaseData(prize.p_id, false).name;
			break;
		case 9:
			prizeText = DataContext.GetPilotChipBaseData(prize.p_id, false).pilot_chip_name;
			break;
		}
		// The localized template takes the prize name as {0} and the quantity as {1}, e.g. a name
		// and 500 are placed into those two slots.
		prizeName.text = string.Format(Localization.Get("MISSION_STATUS_DETAIL_INFO"), prizeText, prize.p_num);
		// A pack with two or more entries shows only the first prize, followed by the localized
		// "and so on" suffix.
		if (pp.Length > 1)
		{
			prizeName.text += Localization.Get("MISSION_STATUS_DETAIL_AND_SO_ON");
		}
		hint.text = missionData.hint;
		// Stored before the tutorial check and ButtonInit, because both read missionTran rather
		// than the parameter.
		missionTran = tran;
		// Codes 20 to 23 (the arena and arena-defence buttons) also notify the tutorial sealed
		// manager before the button is set up.
		switch (missionTran)
		{
		case 20:
		case 21:
		case 22:
		case 23:
			Tutorial.TutorialSealedManager.SealedMissionMoveBtn();
			break;
		}
		ButtonInit();
	}

	/// <summary>
	/// Sets the button label and click handler from missionTran. Most handlers call
	/// MissionBtnTransision and then clear the panel's UI group; codes 13, 33 and 34 behave
	/// differently, as noted at each case.
	/// </summary>
	private void ButtonInit()
	{
		switch (missionTran)
		{
		case 1:
			btnName.text = Localization.Get("MISSION_STATUS_DETIAL_BUTTON_QUEST");
			btnAction.onClick = delegate
			{
				MissionBtnTransision(missionTran);
				UIManager.ClearGroup("status_mission_detial");
			};
			break;
		case 2:
			btnName.text = Localization.Get("MISSION_STATUS_DETIAL_BUTTON_REMODEL");
			btnAction.onClick = delegate
			{
				MissionBtnTransision(missionTran);
				UIManager.ClearGroup("status_mission_detial");
			};
			break;
		case 3:
			btnName.text = Localization.Get("MISSION_STATUS_DETIAL_BUTTON_ENHANCED");
			btnAction.onClick = delegate
			{
				MissionBtnTransision(missionTran);
				UIManager.ClearGroup("status_mission_detial");
			};
			break;
		case 4:
			btnName.text = Localization.Get("MISSION_STATUS_DETIAL_BUTTON_TORADER");
			btnAction.onClick = delegate
			{
				MissionBtnTransision(missionTran);
				UIManager.ClearGroup("status_mission_detial");
			};
			break;
		case 5:
			btnName.text = Localization.Get("MISSION_STATUS_DETIAL_BUTTON_GASHA");
			btnAction.onClick = delegate
			{
				MissionBtnTransision(missionTran);
				UIManager.ClearGroup("status_mission_detial");
			};
			break;
		case 29:
			// Codes 5, 25, 29, 30, 31 and 32 all use the same gasha label; they differ only in the
			// tab and log action that MissionBtnTransision picks.
			btnName.text = Localization.Get("MISSION_STATUS_DETIAL_BUTTON_GASHA");
			btnAction.onClick = delegate
			{
				MissionBtnTransision(missionTran);
				UIManager.ClearGroup("status_mission_detial");
			};
			break;
		case 30:
			btnName.text = Localization.Get("MISSION_STATUS_DETIAL_BUTTON_GASHA");
			btnAction.onClick = delegate
			{
				MissionBtnTransision(missionTran);
				UIManager.ClearGroup("status_mission_detial");
			};
			break;
		case 31:
			btnName.text = Localization.Get("MISSION_STATUS_DETIAL_BUTTON_GASHA");
			btnAction.onClick = delegate
			{
				MissionBtnTransision(missionTran);
				UIManager.ClearGroup("status_mission_detial");
			};
			break;
		case 32:
			btnName.text = Localization.Get("MISSION_STATUS_DETIAL_BUTTON_GASHA");
			btnAction.onClick = delegate
			{
				MissionBtnTransision(missionTran);
				UIManager.ClearGroup("status_mission_detial");
			};
			break;
		case 6:
			btnName.text = Localization.Get("MISSION_STATUS_DETIAL_BUTTON_TEAM");
			btnAction.onClick = delegate
			{
				MissionBtnTransision(missionTran);
				UIManager.ClearGroup("status_mission_detial");
			};
			break;
		case 7:
			btnName.text = Localization.Get("MISSION_STATUS_DETIAL_BUTTON_FRIEND");
			btnAction.onClick = delegate
			{
				MissionBtnTransision(missionTran);
				UIManager.ClearGroup("status_mission_detial");
			};
			break;
		case 8:
			btnName.text = Localization.Get("MISSION_STATUS_DETIAL_BUTTON_BELONGINGS");
			btnAction.onClick = delegate
			{
				MissionBtnTransision(missionTran);
				UIManager.ClearGroup("status_mission_detial");
			};
			break;
		case 9:
			btnName.text = Localization.Get("MISSION_STATUS_DETIAL_BUTTON_OPTAIN");
			btnAction.onClick = delegate
			{
				MissionBtnTransision(missionTran);
				UIManager.ClearGroup("status_mission_detial");
			};
			break;
		// The review handler does not clear the UI group, so the detail panel stays open behind
		// the review dialog.
		case 13:
			btnName.text = Localization.Get("MISSION_STATUS_DETIAL_BUTTON_REVIEW");
			btnAction.onClick = delegate
			{
				MissionBtnTransision(missionTran);
			};
			break;
		case 11:
			// Codes 9, 11 and 12 share one label but open different scenes in
			// MissionBtnTransision.
			btnName.text = Localization.Get("MISSION_STATUS_DETIAL_BUTTON_OPTAIN");
			btnAction.onClick = delegate
			{
				MissionBtnTransision(missionTran);
				UIManager.ClearGroup("status_mission_detial");
			};
			break;
		case 12:
			btnName.text = Localization.Get("MISSION_STATUS_DETIAL_BUTTON_OPTAIN");
			btnAction.onClick = delegate
			{
				MissionBtnTransision(missionTran);
				UIManager.ClearGroup("status_mission_detial");
			};
			break;
		case 14:
			btnName.text = Localization.Get("MISSION_STATUS_DETIAL_BUTTON_SHOP");
			btnAction.onClick = delegate
			{
				MissionBtnTransision(missionTran);
				UIManager.ClearGroup("status_mission_detial");
			};
			break;
		case 15:
			btnName.text = Localization.Get("MISSION_STATUS_DETIAL_BUTTON_SELL");
			btnAction.onClick = delegate
			{
				MissionBtnTransision(missionTran);
				UIManager.ClearGroup("status_mission_detial");
			};
			break;
		// 18 and 38 share a label and a destination scene; MissionBtnTransision tells them apart
		// only by the logged action.
		case 18:
		case 38:
			btnName.text = Localization.Get("MISSION_STATUS_DETAIL_BUTTON_UNIT_QUEST");
			btnAction.onClick = delegate
			{
				MissionBtnTransision(missionTran);
				UIManager.ClearGroup("status_mission_detial");
			};
			break;
		case 16:
		case 17:
		case 19:
		case 39:
			btnName.text = Localization.Get("MISSION_STATUS_DETIAL_BUTTON_QUEST");
			btnAction.onClick = delegate
			{
				MissionBtnTransision(missionTran);
				UIManager.ClearGroup("status_mission_detial");
			};
			break;
		case 20:
			btnName.text = Localization.Get("MISSION_STATUS_DETIAL_BUTTON_ARENA");
			btnAction.onClick = delegate
			{
				MissionBtnTransision(missionTran);
				UIManager.ClearGroup("status_mission_detial");
			};
			break;
		case 21:
			btnName.text = Localization.Get("MISSION_STATUS_DETIAL_BUTTON_ARENA");
			btnAction.onClick = delegate
			{
				MissionBtnTransision(missionTran);
				UIManager.ClearGroup("status_mission_detial");
			};
			break;
		case 22:
			btnName.text = Localization.Get("MISSION_STATUS_DETIAL_BUTTON_ARENA");
			btnAction.onClick = delegate
			{
				MissionBtnTransision(missionTran);
				UIManager.ClearGroup("status_mission_detial");
			};
			break;
		case 23:
			btnName.text = Localization.Get("MISSION_STATUS_DETIAL_BUTTON_ARENA_DEFENCE");
			btnAction.onClick = delegate
			{
				MissionBtnTransision(missionTran);
				UIManager.ClearGroup("status_mission_detial");
			};
			break;
		case 24:
			btnName.text = Localization.Get("MISSION_STATUS_DETIAL_BUTTON_SEIHA");
			btnAction.onClick = delegate
			{
				MissionBtnTransision(missionTran);
				UIManager.ClearGroup("status_mission_detial");
			};
			break;
		case 25:
			btnName.text = Localization.Get("MISSION_STATUS_DETIAL_BUTTON_GASHA");
			btnAction.onClick = delegate
			{
				MissionBtnTransision(missionTran);
				UIManager.ClearGroup("status_mission_detial");
			};
			break;
		case 26:
			btnName.text = Localization.Get("MISSION_STATUS_DETIAL_BUTTON_EVOLVE");
			btnAction.onClick = delegate
			{
				MissionBtnTransision(missionTran);
				UIManager.ClearGroup("status_mission_detial");
			};
			break;
		case 27:
			btnName.text = Localization.Get("MISSION_STATUS_DETIAL_BUTTON_TRADER");
			btnAction.onClick = delegate
			{
				MissionBtnTransision(missionTran);
				UIManager.ClearGroup("status_mission_detial");
			};
			break;
		case 28:
			btnName.text = Localization.Get("MISSION_STATUS_DETIAL_BUTTON_PILOT_PARTS");
			btnAction.onClick = delegate
			{
				MissionBtnTransision(missionTran);
				UIManager.ClearGroup("status_mission_detial");
			};
			break;
		// Handled inline instead of through MissionBtnTransision: it opens SystemOptions, clears
		// the group, and logs the action after the scene change is requested.
		case 33:
			btnName.text = Localization.Get("MISSION_STATUS_DETAIL_BUTTON_TWITTER_AUTH");
			btnAction.onClick = delegate
			{
				SceneManager.ReturnToScene(SceneManager.SceneList.SystemOptions, SceneManager.Type.Object, true, 0.3f, true, true, false, true, null);
				UIManager.ClearGroup("status_mission_detial");
				ToolLog.SetLogAction(LogActionDef.MISSION_TRANSITION_TWITTER_AUTH);
			};
			break;
		// Starts a post through TwitterPosts with the stored mission parameter; when it finishes,
		// whether it succeeded or not, the status mission window's list is refreshed.
		case 34:
			btnName.text = Localization.Get("MISSION_STATUS_DETAIL_BUTTON_TWITTER_POSTS");
			btnAction.onClick = delegate
			{
				TwitterPosts.PostMissionStart(missionParam, delegate(bool success)
				{
					SingletonBase<StatusMissionWindow>.Instance.UpdateMissionList();
				});
				// Closes the panel through winBase with the NONE sound instead of clearing the
				// group directly.
				winBase.Close(SECommonDef.NONE, true);
				ToolLog.SetLogAction(LogActionDef.MISSION_TRANSITION_TWITTER_POSTS);
			};
			break;
		case 35:
			btnName.text = Localization.Get("MISSION_STATUS_DETAIL_BUTTON_RING_CHANGE_RAID");
			btnAction.onClick = delegate
			{
				MissionBtnTransision(missionTran);
				UIManager.ClearGroup("status_mission_detial");
			};
			break;
		case 36:
			btnName.text = Localization.Get("MISSION_STATUS_DETAIL_BUTTON_RING_CHANGE_TOUHA");
			btnAction.onClick = delegate
			{
				MissionBtnTransision(missionTran);
				UIManager.ClearGroup("status_mission_detial");
			};
			break;
		case 37:
			btnName.text = Localization.Get("MISSION_STATUS_DETAIL_BUTTON_RING_CHANGE_KOURIN");
			btnAction.onClick = delegate
			{
				MissionBtnTransision(missionTran);
				UIManager.ClearGroup("status_mission_detial");
			};
			break;
		case 40:
			btnName.text = Localization.Get("MISSION_STATUS_DETIAL_BUTTON_GUILD_SEARCH");
			btnAction.onClick = delegate
			{
				MissionBtnTransision(missionTran);
				UIManager.ClearGroup("status_mission_detial");
			};
			break;
		// Code 0 and any code not listed hide the button, so a mission with no base data shows no
		// action.
		case 0:
		default:
			((Component)btnAction).gameObject.SetActive(false);
			break;
		}
	}

	/// <summary>
	/// Returns the same transition code ShowDetail would pass to Init, using the same mtype 3
	/// split. It returns 0 when the record is missing, which both ButtonInit and
	/// MissionBtnTransision treat as no action.
	/// </summary>
	public static int GetMissionTransision(SSvMissionList missionData_)
	{
		int result = 0;
		if (missionData_.mtype != 3)
		{
			SSvMissionBaseData missionData = DataContext.GetMissionData(missionData_.m_id);
			if (missionData != null)
			{
				result = missionData.tran;
			}
		}
		else
		{
			SSvMissionPremiumBaseData missionPremiumData = DataContext.GetMissionPremiumData(missionData_.m_id);
			if (missionPremiumData != null)
			{
				result = missionPremiumData.tran;
			}
		}
		return result;
	}

	/// <summary>
	/// Requests a scene change for a transition code and logs an analytics action. Most cases use
	/// the same ReturnToScene flags and a 0.3 value and differ only in scene and arguments. Codes 0
	/// and any code not listed do nothing.
	/// </summary>
	public static void MissionBtnTransision(int missionTransition_)
	{
		switch (missionTransition_)
		{
		case 1:
			SceneManager.ReturnToScene(SceneManager.SceneList.MissionSelection, SceneManager.Type.Object, true, 0.3f, true, true, false, true, null);
			ToolLog.SetLogAction(LogActionDef.MISSION_TRANSITION_QUEST);
			break;
		case 2:
			SceneManager.ReturnToScene(SceneManager.SceneList.UnitReinforcement, SceneManager.Type.Object, true, 0.3f, true, true, false, true, null);
			ToolLog.SetLogAction(LogActionDef.MISSION_TRANSITION_REMODEL);
			break;
		case 3:
			SceneManager.ReturnToScene(SceneManager.SceneList.Synthesization, SceneManager.Type.Object, true, 0.3f, true, true, false, true, null);
			ToolLog.SetLogAction(LogActionDef.MISSION_TRANSITION_COMBINE);
			break;
		case 4:
			SceneManager.ReturnToScene(SceneManager.SceneList.Trader, SceneManager.Type.Object, true, 0.3f, true, true, false, true, null);
			ToolLog.SetLogAction(LogActionDef.MISSION_TRANSITION_TRADER);
			break;
		case 5:
			SceneManager.ReturnToScene(SceneManager.SceneList.GashaMenu, SceneManager.Type.Object, true, 0.3f, true, true, false, true, null);
			ToolLog.SetLogAction(LogActionDef.MISSION_TRANSITION_GASHA);
			break;
		// Codes 29 to 32 open the gasha menu with a "gasha_tab" argument that selects the initial
		// tab; plain code 5 passes no arguments.
		case 29:
		{
			SceneManager.SceneList nextScene = SceneManager.SceneList.GashaMenu;
			KeyValuePair<string, object>[] args = new KeyValuePair<string, object>[1]
			{
				new KeyValuePair<string, object>("gasha_tab", GashaMenuPanel.INIT_COMMAND.LIMIT)
			};
			SceneManager.ReturnToScene(nextScene, SceneManager.Type.Object, true, 0.3f, true, true, false, true, args);
			ToolLog.SetLogAction(LogActionDef.MISSION_TRANSITION_GASHA_LIMITED);
			break;
		}
		case 30:
		{
			SceneManager.SceneList nextScene = SceneManager.SceneList.GashaMenu;
			KeyValuePair<string, object>[] args = new KeyValuePair<string, object>[1]
			{
				new KeyValuePair<string, object>("gasha_tab", GashaMenuPanel.INIT_COMMAND.SAKABA)
			};
			SceneManager.ReturnToScene(nextScene, SceneManager.Type.Object, true, 0.3f, true, true, false, true, args);
			ToolLog.SetLogAction(LogActionDef.MISSION_TRANSITION_GASHA_BASE);
			break;
		}
		case 31:
		{
			SceneManager.SceneList nextScene = SceneManager.SceneList.GashaMenu;
			KeyValuePair<string, object>[] args = new KeyValuePair<string, object>[1]
			{
				new KeyValuePair<string, object>("gasha_tab", GashaMenuPanel.INIT_COMMAND.FRIEND)
			};
			SceneManager.ReturnToScene(nextScene, SceneManager.Type.Object, true, 0.3f, true, true, false, true, args);
			ToolLog.SetLogAction(LogActionDef.MISSION_TRANSITION_GASHA_FRIEND);
			break;
		}
		case 32:
		{
			SceneManager.SceneList nextScene = SceneManager.SceneList.GashaMenu;
			KeyValuePair<string, object>[] args = new KeyValuePair<string, object>[1]
			{
				new KeyValuePair<string, object>("gasha_tab", GashaMenuPanel.INIT_COMMAND.EVENT)
			};
			SceneManager.ReturnToScene(nextScene, SceneManager.Type.Object, true, 0.3f, true, true, false, true, args);
			ToolLog.SetLogAction(LogActionDef.MISSION_TRANSITION_GASHA_EVENT);
			break;
		}
		case 6:
			SceneManager.ReturnToScene(SceneManager.SceneList.UserPartyWindow, SceneManager.Type.Object, true, 0.3f, true, true, false, true, null);
			ToolLog.SetLogAction(LogActionDef.MISSION_TRANSITION_TEAM);
			break;
		case 7:
			SceneManager.ReturnToScene(SceneManager.SceneList.FriendList, SceneManager.Type.Object, true, 0.3f, true, true, false, true, null);
			ToolLog.SetLogAction(LogActionDef.MISSION_TRANSITION_FRIEND);
			break;
		case 8:
			SceneManager.ReturnToScene(SceneManager.SceneList.Belongings, SceneManager.Type.Object, true, 0.3f, true, true, false, true, null);
			ToolLog.SetLogAction(LogActionDef.MISSION_TRANSITION_UNIT);
			break;
		case 9:
			SceneManager.ReturnToScene(SceneManager.SceneList.OptionList, SceneManager.Type.Object, true, 0.3f, true, true, false, true, null);
			ToolLog.SetLogAction(LogActionDef.MISSION_TRANSITION_OPTION);
			break;
		// Code 13 shows the review dialog with an empty completion callback and changes no scene.
		case 13:
		{
			ReviewDialogManager instance = SingletonBase<ReviewDialogManager>.Instance;
			instance.ShowReview_AtClearQuest(delegate
			{
			});
			ToolLog.SetLogAction(LogActionDef.MISSION_TRANSITION_REVIEW);
			break;
		}
		case 11:
			SceneManager.ReturnToScene(SceneManager.SceneList.SystemOptions, SceneManager.Type.Object, true, 0.3f, true, true, false, true, null);
			ToolLog.SetLogAction(LogActionDef.MISSION_TRANSITION_OPTION_PUSH);
			break;
		case 12:
			SceneManager.ReturnToScene(SceneManager.SceneList.CreateInheritID, SceneManager.Type.Object, true, 0.3f, true, true, false, true, null);
			ToolLog.SetLogAction(LogActionDef.MISSION_TRANSITION_OPTION_TRANSFER);
			break;
		case 14:
			SceneManager.ReturnToScene(SceneManager.SceneList.Goods, SceneManager.Type.Object, true, 0.3f, true, true, false, true, null);
			ToolLog.SetLogAction(LogActionDef.MISSION_TRANSITION_SHOP);
			break;
		case 15:
			SceneManager.ReturnToScene(SceneManager.SceneList.Sell, SceneManager.Type.Object, true, 0.3f, true, true, false, true, null);
			ToolLog.SetLogAction(LogActionDef.MISSION_TRANSITION_SELL);
			break;
		// 18 logs QUEST_UNIT and 38 logs UNIT_QUEST; both then open UnitQuest with no arguments.
		// Here the log is written before the scene change.
		case 18:
		case 38:
			if (missionTransition_ == 18)
			{
				ToolLog.SetLogAction(LogActionDef.MISSION_TRANSITION_QUEST_UNIT);
			}
			else
			{
				ToolLog.SetLogAction(LogActionDef.MISSION_TRANSITION_UNIT_QUEST);
			}
			SceneManager.ReturnToScene(SceneManager.SceneList.UnitQuest, SceneManager.Type.Object, true, 0.3f, true, true, false, true, null);
			break;
		// All four open mission selection with a "tab_type" argument.
		case 16:
		case 17:
		case 19:
		case 39:
		{
			// Code 16 keeps the EVENT default; 19 selects CHALLENGE, 17 STORY and 39 YOUBI, each
			// with its own log action.
			MissionSelectionView.TabType tabType = MissionSelectionView.TabType.EVENT;
			if (missionTransition_ == 19)
			{
				tabType = MissionSelectionView.TabType.CHALLENGE;
				ToolLog.SetLogAction(LogActionDef.MISSION_TRANSITION_QUEST_CHALLENGE);
			}
			else if (missionTransition_ == 17)
			{
				tabType = MissionSelectionView.TabType.STORY;
				ToolLog.SetLogAction(LogActionDef.MISSION_TRANSITION_QUEST_STORY);
			}
			else if (missionTransition_ == 39)
			{
				tabType = MissionSelectionView.TabType.YOUBI;
				ToolLog.SetLogAction(LogActionDef.MISSION_TRANSITION_QUEST_WEEK);
			}
			else
			{
				ToolLog.SetLogAction(LogActionDef.MISSION_TRANSITION_QUEST_EVENT);
			}
			SceneManager.SceneList nextScene = SceneManager.SceneList.MissionSelection;
			KeyValuePair<string, object>[] args = new KeyValuePair<string, object>[1]
			{
				new KeyValuePair<string, object>("tab_type", tabType)
			};
			SceneManager.ReturnToScene(nextScene, SceneManager.Type.Object, true, 0.3f, true, true, false, true, args);
			break;
		}
		// Codes 20 to 22 all open the PvP main menu; 21 and 22 also pass a "tab_type" that selects
		// the Rival or Log tab.
		case 20:
			SceneManager.ReturnToScene(SceneManager.SceneList.PvPMainMenu, SceneManager.Type.Object, true, 0.3f, true, true, false, true, null);
			ToolLog.SetLogAction(LogActionDef.MISSION_TRANSITION_ARENA);
			break;
		case 21:
		{
			SceneManager.SceneList nextScene = SceneManager.SceneList.PvPMainMenu;
			KeyValuePair<string, object>[] args = new KeyValuePair<string, object>[1]
			{
				new KeyValuePair<string, object>("tab_type", PvPMenuView.TabType.Rival)
			};
			SceneManager.ReturnToScene(nextScene, SceneManager.Type.Object, true, 0.3f, true, true, false, true, args);
			ToolLog.SetLogAction(LogActionDef.MISSION_TRANSITION_ARENA_RIVAL);
			break;
		}
		case 22:
		{
			SceneManager.SceneList nextScene = SceneManager.SceneList.PvPMainMenu;
			KeyValuePair<string, object>[] args = new KeyValuePair<string, object>[1]
			{
				new KeyValuePair<string, object>("tab_type", PvPMenuView.TabType.Log)
			};
			SceneManager.ReturnToScene(nextScene, SceneManager.Type.Object, true, 0.3f, true, true, false, true, args);
			ToolLog.SetLogAction(LogActionDef.MISSION_TRANSITION_ARENA_LOG);
			break;
		}
		// Code 23 opens the PvP formation screen directly rather than a menu.
		case 23:
		{
			SceneManager.SceneList nextScene = SceneManager.SceneList.PvpFormation;
			// Nine named arguments for the formation screen: attack type, user_id -1, an empty
			// enemy name, is_revenge false, and the player's current EP, max EP and EP timers read
			// from UserInfo.Inst at click time, plus the current time. MaxEpTime is cast to long
			// for the "max_ep_time" entry.
			KeyValuePair<string, object>[] args = new KeyValuePair<string, object>[9]
			{
				new KeyValuePair<string, object>("type", PvpFormationWindow.FormationWindowType.Atk),
				new KeyValuePair<string, object>("user_id", -1),
				new KeyValuePair<string, object>("enemy_name", string.Empty),
				new KeyValuePair<string, object>("is_revenge", false),
				new KeyValuePair<string, object>("ep", UserInfo.Inst.CurrentEp),
				new KeyValuePair<string, object>("ep_max", UserInfo.Inst.MaxEp),
				new KeyValuePair<string, object>("nxt_ep_time", UserInfo.Inst.NextEpTime),
				new KeyValuePair<string, object>("max_ep_time", (long)UserInfo.Inst.MaxEpTime),
				new KeyValuePair<string, object>("send_time", TimeManager.CurrentTime)
			};
			// This is the only call in the method whose third ReturnToScene argument is false
			// instead of true.
			SceneManager.ReturnToScene(nextScene, SceneManager.Type.Object, false, 0.3f, true, true, false, true, args);
			ToolLog.SetLogAction(LogActionDef.MISSION_TRANSITION_ARENA_DEFENCE);
			break;
		}
		case 24:
			SceneManager.ReturnToScene(SceneManager.SceneList.DominationQuest, SceneManager.Type.Object, true, 0.3f, true, true, false, true, null);
			ToolLog.SetLogAction(LogActionDef.MISSION_TRANSITION_SEIHA);
			break;
		// Opens the same EVENT gasha tab as code 32 but logs the SEIHA_GASHA action, so the two
		// codes can be told apart in analytics.
		case 25:
		{
			SceneManager.SceneList nextScene = SceneManager.SceneList.GashaMenu;
			KeyValuePair<string, object>[] args = new KeyValuePair<string, object>[1]
			{
				new KeyValuePair<string, object>("gasha_tab", GashaMenuPanel.INIT_COMMAND.EVENT)
			};
			SceneManager.ReturnToScene(nextScene, SceneManager.Type.Object, true, 0.3f, true, true, false, true, args);
			ToolLog.SetLogAction(LogActionDef.MISSION_TRANSITION_SEIHA_GASHA);
			break;
		}
		case 26:
		{
			SceneManager.ReturnToScene(SceneManager.SceneList.EvolveMenu, SceneManager.Type.Object, true, 0.3f, true, true, false, true, new KeyValuePair<string, object>[1]
			{
				new KeyValuePair<string, object>("back_scene", true)
			});
			ToolLog.SetLogAction(LogActionDef.MISSION_TRANSITION_EVOLVE_MENU);
			break;
		}
		// Codes 27 and 35 to 37 all open ChipTrader; the "trader_type" argument alone decides
		// which trader list is shown.
		case 27:
		{
			KeyValuePair<string, object>[] traderArgs = new KeyValuePair<string, object>[1]
			{
				new KeyValuePair<string, object>("trader_type", CommonTrader.TraderType.awakeningUnit)
			};
			SceneManager.SceneList nextScene = SceneManager.SceneList.ChipTrader;
			KeyValuePair<string, object>[] args = traderArgs;
			SceneManager.ReturnToScene(nextScene, SceneManager.Type.Object, true, 0.3f, true, true, false, true, args);
			ToolLog.SetLogAction(LogActionDef.MISSION_TRANSITION_EVOLVE_UNIT_TRADER);
			break;
		}
		case 28:
			SceneManager.ReturnToScene(SceneManager.SceneList.PilotMainMenu, SceneManager.Type.Object, true, 0.3f, true, true, false, true, null);
			ToolLog.SetLogAction(LogActionDef.MISSION_TRANSITION_PILOT_PARTS_MAIN);
			break;
		case 35:
			SceneManager.ReturnToScene(SceneManager.SceneList.ChipTrader, SceneManager.Type.Object, true, 0.3f, true, true, false, true, new KeyValuePair<string, object>[1]
			{
				new KeyValuePair<string, object>("trader_type", CommonTrader.TraderType.RaidChip)
			});
			ToolLog.SetLogAction(LogActionDef.MISSION_TRANSITION_RING_CHANGE_RAID);
			break;
		case 36:
			SceneManager.ReturnToScene(SceneManager.SceneList.ChipTrader, SceneManager.Type.Object, true, 0.3f, true, true, false, true, new KeyValuePair<string, object>[1]
			{
				new KeyValuePair<string, object>("trader_type", CommonTrader.TraderType.TouhaChip)
			});
			ToolLog.SetLogAction(LogActionDef.MISSION_TRANSITION_RING_CHANGE_TOUHA);
			break;
		case 37:
			SceneManager.ReturnToScene(SceneManager.SceneList.ChipTrader, SceneManager.Type.Object, true, 0.3f, true, true, false, true, new KeyValuePair<string, object>[1]
			{
				new KeyValuePair<string, object>("trader_type", CommonTrader.TraderType.KourinChip)
			});
			ToolLog.SetLogAction(LogActionDef.MISSION_TRANSITION_RING_CHANGE_KOURIN);
			break;
		// The guild search case logs its action before the scene change, and it logs a SCENE_
		// action instead of a MISSION_TRANSITION_ one.
		case 40:
			ToolLog.SetLogAction(LogActionDef.SCENE_GUILD_SEARCH);
			SceneManager.ReturnToScene(SceneManager.SceneList.GuildSearch, SceneManager.Type.Object, true, 0.3f, true, true, false, true, null);
			break;
		// Code 0, and any code not listed, returns without changing scene or logging.
		case 0:
		default:
			break;
		}
	}
}
