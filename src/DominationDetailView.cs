/*
 * Drives the quest detail popup, which has a quest tab and a clear-team tab and reports user
 * actions through onAction. Start wires the tab, play and window callbacks, then opens the window.
 * A touch mask blocks input from Awake until the open animation finishes. SetQuestInfo fills the
 * quest tab and switches between the normal section and the arena section (VsSeihaInfo); it also
 * decides whether Play is usable. Each SetTeamInfo overload feeds the clear-team list into a
 * scroll panel that builds rows on demand; the arena overload also precomputes each team's total
 * cost.
 */
using UnityEngine;

public class DominationDetailView : MonoBehaviour
{
	/// <summary>
	/// Values passed to onAction: team tab selected, Play clicked, window closed.
	/// </summary>
	public enum Action
	{
		Invalid = 0,
		SelectedTeamTab,
		ClickPlay,
		ClosedWindow,
	}
	public delegate void DelegateWindowAction(Action action);

	/// <summary>
	/// May be null; every call site checks before invoking it.
	/// </summary>
	public DelegateWindowAction onAction;

	[SerializeField]
	private GameObject touchMask;
	/// <summary>
	/// Flag set by the caller; the mask shows while either this flag or the internal one is true,
	/// and the setter refreshes it at once.
	/// </summary>
	public bool IsTouchReject {
		get { return isTouchReject; }
		set { isTouchReject = value; RefreshTouchMask(); }
	} private bool isTouchReject = false;
	/// <summary>
	/// Lifecycle flag: set in Awake and cleared once the open animation completes.
	/// </summary>
	private bool IsTouchRejectInternal {
		get { return isTouchRejectInternal; }
		set { isTouchRejectInternal = value; RefreshTouchMask(); }
	} private bool isTouchRejectInternal = false;

	[SerializeField]
	private WindowBase windowBase;
	[SerializeField]
	private UIEventListener tabQuestInfo;
	[SerializeField]
	private UIEventListener tabTeamInfo;
	[SerializeField]
	private UIEventListener btnPlay;
	[SerializeField]
	private UILabel txtButtonPlay;
	[SerializeField]
	private UILabel txtUseAp;

	[SerializeField]
	private GameObject rootQuestInfo;
	[SerializeField]
	private UILabel txtQuestTitle;
	[SerializeField]
	private UITexture texRewardIcon;
	[SerializeField]
	private UILabel txtRewardName;
	[SerializeField]
	private UILabel txtRewardCount;
	[SerializeField]
	private UISprite sprClearIcon;
	[SerializeField]
	private UILabel txtNeedRank;
	[SerializeField]
	private VsSeihaInfo vsSeihaInfo;

	[SerializeField]
	private GameObject rootSeihaNormal;
	[SerializeField]
	private UILabel txtQuestExplainTop;
	[SerializeField]
	private UILabel txtQuestExplainBottom;
	[SerializeField]
	private UILabel txtCoreRed;
	[SerializeField]
	private UILabel txtCoreBlue;
	[SerializeField]
	private UILabel txtCoreYellow;
	[SerializeField]
	private UILabel txtCoreRainbow;

	[SerializeField]
	private GameObject rootTeamInfo;
	[SerializeField]
	private NGUIScrollPanel scrollPanel;

	/// <summary>
	/// The mask goes up and the quest tab is shown before Start opens the window.
	/// </summary>
	private void Awake()
	{
		this.IsTouchRejectInternal = true;
		this.rootQuestInfo.SetActive(true);
		this.rootTeamInfo.SetActive(false);
	}

	private void Start()
	{
		// onSelect fires on both select and deselect; acting only when bl is true keeps the roots
		// from being toggled twice when the tabs swap.
		this.tabQuestInfo.onSelect += (GameObject go, bool bl) => {
			if (bl) {
				SeManager.PlaySE(SECommonDef.BUTTON_OK);
				this.rootQuestInfo.SetActive(bl);
				this.rootTeamInfo.SetActive(!bl);
			}
		};
		
		// Selecting the team tab also notifies the caller, which can then supply the list through
		// SetTeamInfo.
		this.tabTeamInfo.onSelect += (GameObject go, bool bl) => {
			if (bl) {
				SeManager.PlaySE(SECommonDef.BUTTON_OK);
				this.rootQuestInfo.SetActive(!bl);
				this.rootTeamInfo.SetActive(bl);

				if (this.onAction != null) {
					this.onAction(Action.SelectedTeamTab);
				}
			}
		};
		
		// The click sound always plays, but ClickPlay is sent only while the window is neither
		// opening nor closing.
		this.btnPlay.onClick = (GameObject go) => {
			SeManager.PlaySE(SECommonDef.BUTTON_OK);
			if (this.onAction != null && !this.windowBase.IsClosing && !this.windowBase.IsOpening) {
				this.onAction(Action.ClickPlay);
			}
		};
		
		// Lifts the mask after opening, unless IsTouchReject is still set.
		this.windowBase.OpenedDelegate = (wb) => {
			this.IsTouchRejectInternal = false;
		};
		
		// The close button logs the action and then closes; ClosedDelegate reports ClosedWindow
		// afterwards.
		this.windowBase.CloseButtonDelegate = (GameObject go) => {
			Heaven.ToolLog.SetLogAction(LogActionDef.SEIHA_CLOSE_DETAIL_WIN);
			this.isTouchRejectInternal = true;
			this.windowBase.Close(SECommonDef.WINDOW_CLOSE, true);
		};
		
		this.windowBase.ClosedDelegate += (wb) => {
			if (this.onAction != null) {
				this.onAction(Action.ClosedWindow);
			}
		};
		
		// Opening happens last, so every handler is in place before window callbacks can fire.
		this.windowBase.Open(SECommonDef.OPEN_CONTAINER, true);
	}

	/// <summary>
	/// Status 1 shows the clear icon. The rest of the screen depends on IsArenaBattle, NeedUserRank
	/// and the user's current rank.
	/// </summary>
	public void SetQuestInfo(DominationDatamodel.ChallengeQuest quest)
	{
		if (txtButtonPlay) {
			txtButtonPlay.text = quest.IsArenaBattle ? Localization.Get("DOMINATION_VS_DETAIL_QEUST_BUTTON_PLAY") : Localization.Get("DOMINATION_DETAIL_QEUST_BUTTON_PLAY");
		}
		txtUseAp.text = quest.UseAP.ToString();
		txtQuestTitle.text = quest.Name;

		// A rank of 0 or below means no requirement, so the label is blanked.
		if (quest.NeedUserRank > 0) {
			txtNeedRank.text = string.Format(Localization.Get("DOMINATION_DETAIL_QUEST_NEED_RANK"), quest.NeedUserRank);
		} else {
			txtNeedRank.text = string.Empty;
		}

		ItemContext.LoadTexture(this.texRewardIcon, quest.PrizeType, quest.PrizeId);
		this.txtRewardName.text = ItemContext.GetPrizeName(quest.PrizeType, quest.PrizeId);
		this.txtRewardCount.text = Localization.Get("DOMINATION_DETAIL_QEUST_REWARD_NUM").Replace("[num]", quest.PrizeNum.ToString());
		if (this.sprClearIcon != null) {
			this.sprClearIcon.enabled = (quest.Status == 1);
		}

		this.rootSeihaNormal.SetActive(!quest.IsArenaBattle);
		this.vsSeihaInfo.rootObject.SetActive(quest.IsArenaBattle);
		if (!quest.IsArenaBattle) {
			// A core count of 0 or below shows the localized "none" text instead of a number.
			this.txtCoreRed.text = ((quest.RedCore > 0) ? quest.RedCore.ToString() : Localization.Get("DOMINATION_DETAIL_QEUST_CORE_NONE"));
			this.txtCoreBlue.text = ((quest.BlueCore > 0) ? quest.BlueCore.ToString() : Localization.Get("DOMINATION_DETAIL_QEUST_CORE_NONE"));
			this.txtCoreYellow.text = ((quest.YellowCore > 0) ? quest.YellowCore.ToString() : Localization.Get("DOMINATION_DETAIL_QEUST_CORE_NONE"));
			this.txtCoreRainbow.text = ((quest.RainbowCore > 0) ? quest.RainbowCore.ToString() : Localization.Get("DOMINATION_DETAIL_QEUST_CORE_NONE"));
			
			// Builds the text as: continue notice, then a separator only if both parts are
			// non-empty, then the guest note. SPGuest 99 selects the NG text, any other positive
			// value the SP text. Example: ContinueFlag 1 and SPGuest 99 give TOP + PERIOD +
			// GUEST_NG.
			this.txtQuestExplainTop.text = string.Empty;
			if (quest.ContinueFlag == 1) {
				this.txtQuestExplainTop.text += Localization.Get("DOMINATION_DETAIL_QEUST_EXPLAIN_TOP");
			}
			string sp = string.Empty;
			if (quest.SPGuest == 99) {
				sp += Localization.Get("DOMINATION_DETAIL_QEUST_EXPLAIN_TOP_GUEST_NG");
			} else if (quest.SPGuest > 0) {
				sp += Localization.Get("DOMINATION_DETAIL_QEUST_EXPLAIN_TOP_GUEST_SP");
			}
			if (!string.IsNullOrEmpty(sp)) {
				if (!string.IsNullOrEmpty(this.txtQuestExplainTop.text)) {
					this.txtQuestExplainTop.text += Localization.Get("DOMINATION_DETAIL_QEUST_EXPLAIN_TOP_PERIOD");
				}
				this.txtQuestExplainTop.text += sp;
			}
		} else {
			this.vsSeihaInfo.Draw(quest);
		}

		// Play is allowed for four statuses, but the rank check below overrides them. Example:
		// user rank 20 against NeedUserRank 30 disables Play even on a Cleared quest.
		bool openPlayButton = (quest.Status == (int)DominationDatamodel.QuestStatus.Unfinished
				|| quest.Status == (int)DominationDatamodel.QuestStatus.Cleared
				|| quest.Status == (int)DominationDatamodel.QuestStatus.Special
				|| quest.Status == (int)DominationDatamodel.QuestStatus.WithoutDetailCleared);
		if (UserInfo.Inst.Rank < quest.NeedUserRank) {
			openPlayButton = false;
		}

		// Both the visual switch and the UIButton's input state follow the same flag.
		this.btnPlay.GetComponent<NGUIWidgetSwitch>().SetActive(openPlayButton, false);
		this.btnPlay.GetComponent<UIButton>().isEnabled = openPlayButton;
	}

	[System.Serializable]
	private class VsSeihaInfo
	{
		[SerializeField]
		public GameObject rootObject;

		[SerializeField]
		private IconBaseManager iconBossUnit;
		[SerializeField]
		private UILabel txtContinueEnable;
		[SerializeField]
		private UILabel txtWaveCount;
		[SerializeField]
		private UILabel txtCoreDropNormal;
		[SerializeField]
		private UILabel txtCoreDropKill;
		[SerializeField]
		private UILabel txtCostLimit;
		[SerializeField]
		private UILabel txtCoreRed;
		[SerializeField]
		private UILabel txtCoreBlue;
		[SerializeField]
		private UILabel txtCoreYellow;
		[SerializeField]
		private UILabel txtCoreRainbow;

		public void Draw(DominationDatamodel.ChallengeQuest quest)
		{
			// Every label is optional and skipped when unassigned. A positive ContinueFlag selects
			// the NO_CONTINUE text here.
			if (txtContinueEnable) {
				txtContinueEnable.text = quest.ContinueFlag > 0 ? Localization.Get("DOMINATION_VS_DETAIL_QEUST_EXPLAIN_NO_CONTINUE") : Localization.Get("DOMINATION_VS_DETAIL_QEUST_EXPLAIN_CONTINUE");
			}
			if (txtWaveCount) {
				txtWaveCount.text = string.Format(Localization.Get("DOMINATION_VS_DETAIL_QEUST_EXPLAIN_WAVE"), quest.WaveCount);
			}
			if (txtCoreRed) {
				// Unlike the normal section, core counts are shown as raw numbers, including 0.
				txtCoreRed.text = quest.RedCore.ToString();
			}
			if (txtCoreBlue) {
				txtCoreBlue.text = quest.BlueCore.ToString();
			}
			if (txtCoreYellow) {
				txtCoreYellow.text = quest.YellowCore.ToString();
			}
			if (txtCoreRainbow) {
				txtCoreRainbow.text = quest.RainbowCore.ToString();
			}
			if (txtCoreDropNormal) {
				txtCoreDropNormal.text = quest.CoreDropAttack ? Localization.Get("DOMINATION_VS_DETAIL_QEUST_EXPLAIN_EXIST") : Localization.Get("DOMINATION_VS_DETAIL_QEUST_EXPLAIN_NOT_EXIST");
			}
			if (txtCoreDropKill) {
				txtCoreDropKill.text = quest.CoreDropDeath ? Localization.Get("DOMINATION_VS_DETAIL_QEUST_EXPLAIN_EXIST") : Localization.Get("DOMINATION_VS_DETAIL_QEUST_EXPLAIN_NOT_EXIST");
			}
			if (txtCostLimit) {
				// A Cost of 0 or below picks the no-limit key; Cost is still passed to Format.
				string locKey = (quest.Cost > 0) ? "DOMINATION_VS_DETAIL_COST_LIMIT" : "DOMINATION_VS_DETAIL_NO_COST_LIMIT";
				txtCostLimit.text = string.Format(Localization.Get(locKey), quest.Cost);
			}
			if (iconBossUnit) {
				iconBossUnit.Setup(0, quest.BossIconID, -1, (byte)quest.LeaderLimit, 0, -1, null, 0, false, false, null, false, true);
			}
		}
	}

	/// <summary>
	/// Rows load only while the panel is empty, so re-selecting the tab does not reload them;
	/// isForceOverride clears the panel first to allow a reload. The delegate captures clearTeams
	/// and uses next as the row's index into it.
	/// </summary>
	public void SetTeamInfo(SSvSeihaClearTeam[] clearTeams, bool isForceOverride = false)
	{
		if (isForceOverride) {
			this.scrollPanel.ClearItem();
		}
		
		if (this.scrollPanel.ItemNum == 0 && clearTeams != null) {
			this.scrollPanel.ReplaceDelegate = (int prev, int next, GameObject go) => {
				var teamInfoView = go.GetComponent<DominationTeamInfoView>();
				if (teamInfoView) {
					teamInfoView.Draw(clearTeams[next].name, clearTeams[next].rank, clearTeams[next].seiha_unit, clearTeams[next].c_id, clearTeams[next].c_lv);
				}
			};
			
			this.scrollPanel.StartLoad(clearTeams.Length);
		}
	}
	
	public void SetTeamInfo(SSvArenaSeihaClearTeam[] clearTeams, bool isForceOverride = false)
	{
		if (isForceOverride) {
			this.scrollPanel.ClearItem();
		}

		// vcost[i] sums the pilot-chip-adjusted cost of each non-null unit, plus the captain's
		// cost_arena when c_id is nonzero and its data is found. Example: units costing 12 and 15
		// plus a captain of 8 give 35.
		if (this.scrollPanel.ItemNum == 0 && clearTeams != null) {
			int[] vcost = new int[clearTeams.Length];
			for (int i = 0; i < vcost.Length; i++) {
				int sum = 0;
				SSvArenaSeihaClearTeam team = clearTeams[i];
				for (int j = 0; j < team.unit_list.Length; j++) {
					SSvArenaSeihaClearUnit unit = team.unit_list[j];
					if (unit != null) {
						sum += DataContext.GetUnitVCostReflectedPilotRankBonus(unit.bid, unit.p_chip_bid, unit.p_chip_rank);
					}
				}
				if (team.c_id != 0) {
					SSvCaptainBaseData captain = DataContext.GetCaptainBaseData(team.c_id);
					if (captain != null) {
						sum += captain.cost_arena;
					}
				}
				vcost[i] = sum;
			}

			// 注意！prev,nextはmin〜maxのオフセットではない！！
			this.scrollPanel.ReplaceDelegate = (int prev, int next, GameObject go) => {
				var teamInfoView = go.GetComponent<DominationTeamInfoView>();
				if (teamInfoView) {
					teamInfoView.Draw(clearTeams[next].name, clearTeams[next].rank, clearTeams[next].unit_list, vcost[next], clearTeams[next].c_id, clearTeams[next].c_lv);
				}
			};
			
			this.scrollPanel.StartLoad(clearTeams.Length);
		}
	}

	/// <summary>
	/// Closes the window the same way as the close button, but without logging or setting the touch
	/// flag.
	/// </summary>
	public void Close()
	{
		this.windowBase.Close(SECommonDef.WINDOW_CLOSE, true);
	}

	private void RefreshTouchMask()
	{
		// The mask is active if either flag is set.
		this.touchMask.SetActive(this.IsTouchReject || this.IsTouchRejectInternal);
	}
}
