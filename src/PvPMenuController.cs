/*
 * Runs the arena menu screen as a MonoBehaviour whose Update drives a small state machine held in
 * seqMode. Setup must be called first to hand over the datamodel and view, wire the button and tab
 * handlers and correct the starting tab; until ResponseTop exists, Update stays in Init and does
 * nothing. The Init pass then fills the rank, point, reward and streak widgets, starts
 * Coroutine_PopupInfo, locks tabs and buttons by is_week and is_rival, and calls LoadEnemyList.
 * LoadEnemyList either requests a missing list from the server and parks in a wait mode, or fills
 * the panel from the cached arrays; the server callbacks store the lists and return to Select.
 * ReloadArenaTop requests fresh top data and sets Init on success, so the whole screen is rebuilt.
 * Battle, log and formation handlers pack the epGauge state and arena fields into scene arguments
 * and switch scenes, and the static isAllWinLastOne carries one flag across that switch into the
 * next Setup.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PvPMenuController : MonoBehaviour
{
	/// <summary>
	/// States for seqMode. Init rebuilds the screen from ResponseTop, and the three wait modes are
	/// set while a list request is outstanding. Select is the idle state in which OnClickReload is
	/// accepted, CheckReload is held while the CP reload choice window is open, and End stops
	/// Update from doing anything further.
	/// </summary>
	public enum Mode
	{
		Init,
		LastRankingReward,
		ReloadArenaTop,
		MatchListWait,
		MatchListRivalWait,
		MatchListLogWait,
		Select,
		CheckReload,
		End
	}

	/// <summary>
	/// Maps rank numbers 0 to 13 to icon files under TextureUtil.Path.PVP_RANK_ICON. Every lookup
	/// checks ContainsKey first, so a rank outside this range leaves the icon texture as it was.
	/// The rookie icon "title_icon_00.png" is set directly and is not part of this table.
	/// </summary>
	public static readonly Dictionary<int, string> rankIconName = new Dictionary<int, string>
	{
		{
			0,
			"title_icon_01.png"
		},
		{
			1,
			"title_icon_02.png"
		},
		{
			2,
			"title_icon_03.png"
		},
		{
			3,
			"title_icon_04.png"
		},
		{
			4,
			"title_icon_05.png"
		},
		{
			5,
			"title_icon_06.png"
		},
		{
			6,
			"title_icon_07.png"
		},
		{
			7,
			"title_icon_08.png"
		},
		{
			8,
			"title_icon_09.png"
		},
		{
			9,
			"title_icon_10.png"
		},
		{
			10,
			"title_icon_11.png"
		},
		{
			11,
			"title_icon_12.png"
		},
		{
			12,
			"title_icon_13.png"
		},
		{
			13,
			"title_icon_14.png"
		}
	};

	private PvPMenuView view;

	private PvPMenuDatamodel datamodel;

	/// <summary>
	/// The three cached lists are written only by the callbacks, and only when the new response
	/// holds at least one entry. An empty or null response therefore keeps showing the previous
	/// array.
	/// </summary>
	private SSvArenaMatchList[] matchList;

	private SSvArenaRivalList[] matchListRival;

	private SSvArenaLogList[] matchListLog;

	/// <summary>
	/// Starting in Init makes Update poll until Setup has supplied a datamodel with a ResponseTop.
	/// </summary>
	private PvPMenuController.Mode seqMode = PvPMenuController.Mode.Init;

	/// <summary>
	/// Cleared when the info or bonus window starts opening and set by callbackWindowOpen. The mask
	/// handlers close a window only while it is true, so a mask click during the opening is
	/// ignored.
	/// </summary>
	private bool isOpen;

	/// <summary>
	/// Set only in the rookie branch of the Init pass, and handed to PvPRankingWindow.Open by
	/// OpenRankingWindow.
	/// </summary>
	private long lookie_end_time;

	/// <summary>
	/// Filled by the panel's ReplaceDelegate as items are built, and cleared whenever the panel is
	/// cleared before a reload.
	/// </summary>
	private List<PvPContainerView> pvpConList = new List<PvPContainerView>();

	/// <summary>
	/// Static, so it survives the scene switch. OnClickVsPlayer sets it just before leaving, and
	/// the next Setup reads it once and resets it to false.
	/// </summary>
	private static bool isAllWinLastOne = false;

	/// <summary>
	/// Set only by Setup. Coroutine_PopupInfo reads it to decide whether to show the all-win bonus
	/// dialog.
	/// </summary>
	private bool isAllWinBonus;

	/// <summary>
	/// Holds the smallest st value in DataContext.arena_rensho_bonus. A streak counts as
	/// bonus-eligible only at or above this value, and if the table is empty the value stays
	/// int.MaxValue, so the streak bonus never shows.
	/// </summary>
	private int MinStreakWinCombo
	{
		get;
		set;
	}

	/// <summary>
	/// Starts from int.MaxValue and takes the minimum st over all entries. For example, entries
	/// with st 3, 5 and 10 give 3.
	/// </summary>
	private void Start()
	{
		this.MinStreakWinCombo = 2147483647;
		for (int i = 0; i < DataContext.arena_rensho_bonus.Length; i++)
		{
			this.MinStreakWinCombo = Mathf.Min(this.MinStreakWinCombo, DataContext.arena_rensho_bonus[i].st);
		}
	}

	private void OnDestroy()
	{
		// Stops Coroutine_PopupInfo, which waits on dialogs and frame time, so it does not keep
		// touching the view after this component is destroyed.
		base.StopAllCoroutines();
	}

	private void Update()
	{
		// Only Init and Select do work here; the wait modes, ReloadArenaTop, CheckReload and End
		// are advanced by callbacks and handlers.
		switch (this.seqMode)
		{
		case PvPMenuController.Mode.Init:
			// Runs once for each top response. The LoadEnemyList call at the end moves seqMode off
			// Init in every branch past its Panel check: to ReloadArenaTop, to a wait mode, or to
			// Select.
			if (this.datamodel != null && this.datamodel.ResponseTop != null)
			{
				this.view.epGauge.InitEpInfo(this.datamodel.ResponseTop.ep, this.datamodel.ResponseTop.ep_max, this.datamodel.ResponseTop.ep_time, this.datamodel.ResponseTop.ep_time_max);
				this.SetWinData(this.view.nowInfo, this.datamodel.ResponseTop.rank, this.datamodel.ResponseTop.ranking, this.datamodel.ResponseTop.win_pt);
				this.SetWinData(this.view.beforeInfo, this.datamodel.ResponseTop.last_rank, this.datamodel.ResponseTop.last_ranking, this.datamodel.ResponseTop.last_win_pt);
				this.SetWinData(this.view.bestInfo, this.datamodel.ResponseTop.best_rank, this.datamodel.ResponseTop.best_ranking, this.datamodel.ResponseTop.best_win_pt);
				bool isRookie = this.datamodel.ResponseTop.is_rookie == 1;
				this.SetStreakInfo(this.datamodel.ResponseTop.wins, this.datamodel.BonusEndTime);
				this.view.CostLimit = this.datamodel.ResponseTop.cost_limit;
				// is_week 1 shows the live win points, ranking and rank icon. Any other value
				// shows dashes and hides the icon and its effect.
				if (this.datamodel.ResponseTop.is_week == 1)
				{
					if (this.view.winPoint != null)
					{
						this.view.winPoint.text = this.datamodel.ResponseTop.win_pt.ToString();
					}
					if (this.view.rankPoint != null)
					{
						// A ranking of zero or below is shown as "-".
						this.view.rankPoint.text = ((this.datamodel.ResponseTop.ranking <= 0) ? "-" : this.datamodel.ResponseTop.ranking.ToString());
					}
					if (isRookie)
					{
						TextureLoader.Set(this.view.rankIcon, TextureUtil.Path.PVP_RANK_ICON, "title_icon_00.png", null, false);
					}
					else
					{
						// When is_rankup is positive, the icon first shows the previous rank. For
						// example, rank 5 shows key 4, "title_icon_05.png", and
						// Coroutine_PopupInfo swaps in the icon for rank 5 after the rank-up
						// effect. Rank 0 is not decremented.
						int shownRank = this.datamodel.ResponseTop.rank;
						if (this.datamodel.ResponseTop.is_rankup > 0 && shownRank > 0)
						{
							shownRank--;
						}
						if (this.view.rankIcon != null && PvPMenuController.rankIconName.ContainsKey(shownRank))
						{
							TextureLoader.Set(this.view.rankIcon, TextureUtil.Path.PVP_RANK_ICON, PvPMenuController.rankIconName[shownRank], null, false);
						}
					}
					this.view.rankIconEffect.SetActive(true);
				}
				else
				{
					if (this.view.winPoint != null)
					{
						this.view.winPoint.text = "-";
					}
					if (this.view.rankPoint != null)
					{
						this.view.rankPoint.text = "-";
					}
					this.view.rankIcon.enabled = false;
					this.view.rankIconEffect.SetActive(false);
				}
				// A positive next_rank shows the points needed for it. Otherwise the top-rank
				// marker is shown and the next-point label and icon are hidden.
				if (this.datamodel.ResponseTop.next_rank > 0)
				{
					if (this.view.nowTopRank != null)
					{
						this.view.nowTopRank.gameObject.SetActive(false);
					}
					if (this.view.nextWinPoint != null)
					{
						this.view.nextWinPoint.text = this.datamodel.ResponseTop.next_win_pt.ToString();
					}
				}
				else
				{
					if (this.view.nowTopRank != null)
					{
						this.view.nowTopRank.gameObject.SetActive(true);
					}
					if (this.view.nextWinPoint != null)
					{
						this.view.nextWinPoint.gameObject.SetActive(false);
					}
					if (this.view.nextWinPointIcon != null)
					{
						this.view.nextWinPointIcon.gameObject.SetActive(false);
					}
				}
				// A positive next_ranking shows the next ranking target. Otherwise its label and
				// icon are hidden.
				if (this.datamodel.ResponseTop.next_ranking > 0)
				{
					if (this.view.nextRankPoint != null)
					{
						this.view.nextRankPoint.text = this.datamodel.ResponseTop.next_ranking.ToString();
					}
				}
				else
				{
					if (this.view.nextRankPoint != null)
					{
						this.view.nextRankPoint.gameObject.SetActive(false);
					}
					if (this.view.nextRankingIcon != null)
					{
						this.view.nextRankingIcon.gameObject.SetActive(false);
					}
				}
				if (this.datamodel.ResponseTop.is_week == 1)
				{
					if (this.view.nextRankIcon != null && PvPMenuController.rankIconName.ContainsKey(this.datamodel.ResponseTop.next_rank))
					{
						TextureLoader.Set(this.view.nextRankIcon, TextureUtil.Path.PVP_RANK_ICON, PvPMenuController.rankIconName[this.datamodel.ResponseTop.next_rank], null, false);
					}
				}
				else
				{
					// Outside is_week 1 the next rank icon is simply disabled; nothing here
					// re-enables it.
					this.view.nextRankIcon.enabled = false;
				}
				// The count labels are cleared first because they are written only when prize_num
				// is above 1. For example, a prize_num of 1 shows the icon with no count, and 3
				// shows "×3".
				this.view.nextRewardNum1.text = string.Empty;
				this.view.nextRewardNum2.text = string.Empty;
				// Only the first reward entry is shown. With an empty reward array, firstReward is
				// null and both item textures keep whatever state they had.
				SSvArenaRewardList firstReward = (this.datamodel.ResponseTop.reward.Length <= 0) ? null : this.datamodel.ResponseTop.reward[0];
				if (firstReward != null)
				{
					if (this.view.nextRewardItem1 != null)
					{
						if (firstReward.pp_list.Length > 0)
						{
							this.view.nextRewardItem1.enabled = true;
							ItemContext.LoadTexture(this.view.nextRewardItem1, firstReward.pp_list[0].prize_type, firstReward.pp_list[0].prize_id);
							if (firstReward.pp_list[0].prize_num > 1)
							{
								this.view.nextRewardNum1.text = "×" + firstReward.pp_list[0].prize_num.ToString();
							}
						}
						else
						{
							this.view.nextRewardItem1.enabled = false;
						}
					}
					if (this.view.nextRewardItem2 != null)
					{
						if (firstReward.pp_list.Length > 1)
						{
							this.view.nextRewardItem2.enabled = true;
							ItemContext.LoadTexture(this.view.nextRewardItem2, firstReward.pp_list[1].prize_type, firstReward.pp_list[1].prize_id);
							if (firstReward.pp_list[1].prize_num > 1)
							{
								this.view.nextRewardNum2.text = "×" + firstReward.pp_list[1].prize_num.ToString();
							}
						}
						else
						{
							this.view.nextRewardItem2.enabled = false;
						}
					}
				}
				if (this.view.medalPoint != null)
				{
					this.view.medalPoint.text = this.datamodel.ResponseTop.medal.ToString();
				}
				this.view.IconTraderNewActive = (this.datamodel.ResponseTop.mc_fg == 1);
				// Each Init pass, including the one after every successful ReloadArenaTop, starts
				// a fresh Coroutine_PopupInfo by name.
				this.isOpen = false;
				base.StartCoroutine("Coroutine_PopupInfo");
				// Starts from the view's current tab. is_week 0 moves Player to Rival and shields
				// the player and log tabs and the ranking and reward buttons. is_rival 0 then
				// moves Rival to Player and shields the rival tab. For example, with both flags 0
				// and Player current, the tab goes to Rival and back to Player, and ends on a
				// locked tab.
				PvPMenuView.TabType tabType = this.view.CurrentType;
				this.view.objShieldTabPlayer.SetActive(false);
				this.view.objShieldTabRival.SetActive(false);
				this.view.objShieldTabLog.SetActive(false);
				this.view.objShieldRankingBtn.SetActive(false);
				this.view.objShieldRewardBtn.SetActive(false);
				bool rewardBtnEnabled = true;
				bool rankingBtnEnabled = true;
				bool playerTabEnabled = true;
				bool rivalTabEnabled = true;
				bool logTabEnabled = true;
				if (this.datamodel.ResponseTop.is_week == 0)
				{
					if (tabType == PvPMenuView.TabType.Player)
					{
						tabType = PvPMenuView.TabType.Rival;
					}
					rewardBtnEnabled = false;
					rankingBtnEnabled = false;
					playerTabEnabled = false;
					logTabEnabled = false;
					this.view.objShieldTabPlayer.SetActive(true);
					this.view.objShieldTabLog.SetActive(true);
					this.view.objShieldRankingBtn.SetActive(true);
					this.view.objShieldRewardBtn.SetActive(true);
				}
				if (this.datamodel.ResponseTop.is_rival == 0)
				{
					if (tabType == PvPMenuView.TabType.Rival)
					{
						tabType = PvPMenuView.TabType.Player;
					}
					this.view.objShieldTabRival.SetActive(true);
					rivalTabEnabled = false;
				}
				this.view.CurrentType = tabType;
				this.view.rankingBtn.GetComponent<BoxCollider>().enabled = rankingBtnEnabled;
				this.view.rewardBtn.GetComponent<BoxCollider>().enabled = rewardBtnEnabled;
				this.view.SetTabCollider(playerTabEnabled, rivalTabEnabled, logTabEnabled);
				// The reload switch is active when either is_week or is_rival is nonzero, since
				// their sum is then above 0.
				this.view.reloadBtn.GetComponent<NGUIWidgetSwitch>().SetActive(this.datamodel.ResponseTop.is_week + this.datamodel.ResponseTop.is_rival > 0, false);
				// In rookie mode, the rookie reward overrides the reward icons. The handlers that
				// Setup bound to the ranking and reward buttons are replaced with
				// OnClickRookieReward, and the info button loses its handler and collider. These
				// bindings stay until Setup runs again.
				if (isRookie)
				{
					GameArenaTopResponse responseTop = this.datamodel.ResponseTop;
					// Stores rookie_end_tm added to the current TimeManager time.
					this.lookie_end_time = responseTop.rookie_end_tm + TimeManager.CurrentTime;
					this.view.SetRookieMode(responseTop.rookie_end_win, responseTop.rookie_end_tm);
					SSvArenaRookieRewardList firstRookieReward = (responseTop.rookie_reward.Length <= 0) ? null : responseTop.rookie_reward[0];
					if (firstRookieReward != null)
					{
						SSvRewardPrize[] pp_list = firstRookieReward.pp_list;
						if (pp_list != null)
						{
							// Runs after the count labels were cleared above, so SetPrizeTexture
							// only has to write a count when prize_num is above 1.
							this.SetPrizeTexture(this.view.nextRewardItem1, this.view.nextRewardNum1, pp_list, 0);
							this.SetPrizeTexture(this.view.nextRewardItem2, this.view.nextRewardNum2, pp_list, 1);
						}
					}
					if (this.view.rankingBtn != null)
					{
						this.view.rankingBtn.onClick = new UIEventListener.VoidDelegate(this.OnClickRookieReward);
					}
					if (this.view.rewardBtn != null)
					{
						this.view.rewardBtn.onClick = new UIEventListener.VoidDelegate(this.OnClickRookieReward);
					}
					if (this.view.infoBtn != null)
					{
						this.view.infoBtn.onClick = null;
						this.view.infoBtn.gameObject.GetComponent<BoxCollider>().enabled = false;
					}
				}
				this.LoadEnemyList(tabType);
			}
			break;
		case PvPMenuController.Mode.Select:
			// Shows the dialog once and then sets End, which keeps Update from showing it again on
			// later frames. The OK callback closes the dialog and switches to the PvpFormation
			// scene through OnClickDef.
			if (this.datamodel.ResponseTop.cost_over != 0)
			{
				CommonDialog.ShowOKDialog(Localization.Get("PVP_MAIN_TOP_POP_WINDOW_COST_OVER_TITLE"), Localization.Get("PVP_MAIN_TOP_POP_WINDOW_COST_OVER_TXT_MSG"), Localization.Get("PVP_MAIN_TOP_POP_WINDOW_COST_OVER_BTN_OK"), null, delegate
				{
					CommonDialog.ClosePeekDialog(false);
					this.OnClickDef(null);
				}, null, false, null);
				this.seqMode = PvPMenuController.Mode.End;
			}
			break;
		}
	}

	/// <summary>
	/// Shows plist[idx] on tex if that index exists and disables tex otherwise. A null tex skips
	/// everything. The label is written only for counts above 1, so callers clear it beforehand.
	/// </summary>
	private void SetPrizeTexture(UITexture tex, UILabel txt, SSvRewardPrize[] plist, int idx)
	{
		if (tex != null)
		{
			if (plist.Length > idx)
			{
				tex.enabled = true;
				SSvRewardPrize prize = plist[idx];
				ItemContext.LoadTexture(tex, prize.prize_type, prize.prize_id);
				if (prize.prize_num > 1)
				{
					txt.text = "×" + prize.prize_num.ToString();
				}
			}
			else
			{
				tex.enabled = false;
			}
		}
	}

	/// <summary>
	/// Runs the popups in a fixed order, each waiting for the last: the last-ranking reward window
	/// when is_last_reward is positive, then the all-win bonus dialog, then, for non-rookies who
	/// ranked up, the rank-up effect followed by the final rank icon. The closures only clear the
	/// shared isWait local; the while loops do the waiting.
	/// </summary>
	private IEnumerator Coroutine_PopupInfo()
	{
		// Started from the Init pass, where datamodel is already set, so this loop normally exits
		// on its first check.
		while (this.datamodel == null)
		{
			yield return null;
		}
		bool isWait = false;
		GameObject removeObject = null;
		if (this.datamodel.ResponseTop.is_last_reward > 0)
		{
			isWait = true;
			PvPRankingGetRewardView rewardView = PvPRankingGetRewardView.OpenWindow(PvPMenuMain.Group, this.datamodel.ResponseTop.last_rank, this.datamodel.ResponseTop.last_ranking, this.datamodel.ResponseTop.last_win_pt);
			if (rewardView)
			{
				removeObject = rewardView.gameObject;
				rewardView.WinBase.ClosedDelegate = delegate(WindowBase wb)
				{
					isWait = false;
				};
			}
		}
		while (isWait)
		{
			yield return null;
		}
		// The reward window's object is removed only after its close delegate has ended the wait.
		if (removeObject != null)
		{
			UIManager.RemoveUIObject(removeObject);
		}
		if (this.isAllWinBonus)
		{
			isWait = true;
			CommonDialog.ShowOKDialog(null, Localization.Get("PVP_MAIN_ALL_WIN_BONUS_MESSAGE"), Localization.Get("PVP_MAIN_ALL_WIN_BONUS_BUTTON"), null, delegate
			{
				isWait = false;
			}, null, false, null);
		}
		while (isWait)
		{
			yield return null;
		}
		if (this.datamodel.ResponseTop.is_rookie == 0)
		{
			if (this.datamodel.ResponseTop.is_rankup > 0)
			{
				this.view.effectRankUp.SetActive(true);
				float rankUpWait = 0f;
				// Adds frame time until 1.2 seconds have passed, which is about 72 frames at 60
				// fps, while the rank-up effect plays. Only then is the icon changed from the
				// decremented rank shown by the Init pass to the actual rank.
				while (rankUpWait < 1.2f)
				{
					yield return null;
					rankUpWait += Time.deltaTime;
				}
				if (this.view.rankIcon != null && PvPMenuController.rankIconName.ContainsKey(this.datamodel.ResponseTop.rank))
				{
					TextureLoader.Set(this.view.rankIcon, TextureUtil.Path.PVP_RANK_ICON, PvPMenuController.rankIconName[this.datamodel.ResponseTop.rank], null, false);
				}
			}
		}
		yield break;
	}

	/// <summary>
	/// Must be called before Update can leave Init. It binds the view and datamodel, applies the
	/// same is_week and is_rival tab corrections as the Init pass, wires every button handler, and
	/// installs the three tab delegates.
	/// </summary>
	public void Setup(PvPMenuDatamodel pvpDatamodel, PvPMenuView pvpView, PvPMenuView.TabType startTab, int arenaBattleResult)
	{
		this.view = pvpView;
		this.datamodel = pvpDatamodel;
		this.view.AddTabEvent();
		if (this.datamodel.ResponseTop.is_week == 0 && startTab == PvPMenuView.TabType.Player)
		{
			startTab = PvPMenuView.TabType.Rival;
		}
		if (this.datamodel.ResponseTop.is_rival == 0 && startTab == PvPMenuView.TabType.Rival)
		{
			startTab = PvPMenuView.TabType.Player;
		}
		if (this.view.rankingBtn != null)
		{
			this.view.rankingBtn.onClick = new UIEventListener.VoidDelegate(this.OnClickRanking);
		}
		if (this.view.traderBtn != null)
		{
			this.view.traderBtn.onClick = new UIEventListener.VoidDelegate(this.OnClickTrader);
		}
		if (this.view.defSettingBtn != null)
		{
			this.view.defSettingBtn.onClick = new UIEventListener.VoidDelegate(this.OnClickDef);
		}
		if (this.view.rewardBtn != null)
		{
			this.view.rewardBtn.onClick = new UIEventListener.VoidDelegate(this.OnClickReward);
		}
		if (this.view.infoBtn != null)
		{
			this.view.infoBtn.onClick = new UIEventListener.VoidDelegate(this.OnClickInfo);
			this.view.infoBtn.gameObject.GetComponent<BoxCollider>().enabled = true;
		}
		if (this.view.bonusBtn != null)
		{
			this.view.bonusBtn.onClick = new UIEventListener.VoidDelegate(this.OnClickBonus);
		}
		if (this.view.InfoMsk != null)
		{
			this.view.InfoMsk.onClick = new UIEventListener.VoidDelegate(this.OnClickInfoMask);
		}
		if (this.view.BonusMsk != null)
		{
			this.view.BonusMsk.onClick = new UIEventListener.VoidDelegate(this.OnClickBonusMask);
		}
		if (this.view.reloadBtn != null)
		{
			this.view.reloadBtn.onClick = new UIEventListener.VoidDelegate(this.OnClickReload);
		}
		this.view.CurrentType = startTab;
		// Switching to the player tab shows the streak widgets through NGUIWidgetSwitch; the rival
		// and log tabs hide them.
		this.view.tabPlayer = delegate
		{
			Heaven.ToolLog.SetLogAction(LogActionDef.ARENA_TAB_PLAYER);
			this.LoadEnemyList(PvPMenuView.TabType.Player);
			this.view.streakInfo.streakOnObj.GetComponent<NGUIWidgetSwitch>().SetActive(true, false);
			this.view.streakInfo.streakOffObj.GetComponent<NGUIWidgetSwitch>().SetActive(true, false);
		};
		this.view.tabRival = delegate
		{
			Heaven.ToolLog.SetLogAction(LogActionDef.ARENA_TAB_RIVAL);
			// If any cached rival has a positive time that is earlier than now, the cached
			// response is cleared so that LoadEnemyList sends a new rival request. A time of 0
			// never triggers this.
			if (this.datamodel.ResponseMatchListRival != null)
			{
				for (int i = 0; i < this.datamodel.ResponseMatchListRival.list.Length; i++)
				{
					SSvArenaRivalList rival = this.datamodel.ResponseMatchListRival.list[i];
					if (0L < rival.time && rival.time < TimeManager.CurrentTime)
					{
						this.datamodel.ClearResponseListRival();
						break;
					}
				}
			}
			this.LoadEnemyList(PvPMenuView.TabType.Rival);
			this.view.streakInfo.streakOnObj.GetComponent<NGUIWidgetSwitch>().SetActive(false, false);
			this.view.streakInfo.streakOffObj.GetComponent<NGUIWidgetSwitch>().SetActive(false, false);
		};
		this.view.tabLog = delegate
		{
			Heaven.ToolLog.SetLogAction(LogActionDef.ARENA_TAB_LOG);
			this.LoadEnemyList(PvPMenuView.TabType.Log);
			this.view.streakInfo.streakOnObj.GetComponent<NGUIWidgetSwitch>().SetActive(false, false);
			this.view.streakInfo.streakOffObj.GetComponent<NGUIWidgetSwitch>().SetActive(false, false);
		};
		// The all-win bonus is granted only when returning to the Player tab with
		// arenaBattleResult 1 while the static flag is set. The flag is cleared on the next line
		// in every case, so the bonus fires at most once per battle.
		if (startTab == PvPMenuView.TabType.Player && arenaBattleResult == 1 && PvPMenuController.isAllWinLastOne)
		{
			this.isAllWinBonus = true;
		}
		PvPMenuController.isAllWinLastOne = false;
		BattleDataManager.vs_data = null;
	}

	/// <summary>
	/// On success with a response, the new list replaces matchList only when it is non-empty, and
	/// the panel is rebuilt only if the Player tab is still current. On failure the mode returns to
	/// Select.
	/// </summary>
	private void callbackMatchList(bool success, ServerWebResponse resp)
	{
		if (success)
		{
			if (this.datamodel.ResponseMatchList != null)
			{
				if (this.datamodel.ResponseMatchList.list != null && this.datamodel.ResponseMatchList.list.Length > 0)
				{
					this.matchList = this.datamodel.ResponseMatchList.list;
				}
				if (this.view.CurrentType == PvPMenuView.TabType.Player)
				{
					this.LoadEnemyList(PvPMenuView.TabType.Player);
				}
				this.seqMode = PvPMenuController.Mode.Select;
			}
		}
		else
		{
			this.seqMode = PvPMenuController.Mode.Select;
		}
	}

	/// <summary>
	/// Follows the same pattern as callbackMatchList, for the rival list and the Rival tab.
	/// </summary>
	private void callbackMatchListRival(bool success, ServerWebResponse resp)
	{
		if (success)
		{
			if (this.datamodel.ResponseMatchListRival != null)
			{
				if (this.datamodel.ResponseMatchListRival.list != null && this.datamodel.ResponseMatchListRival.list.Length > 0)
				{
					this.matchListRival = this.datamodel.ResponseMatchListRival.list;
				}
				if (this.view.CurrentType == PvPMenuView.TabType.Rival)
				{
					this.LoadEnemyList(PvPMenuView.TabType.Rival);
				}
				this.seqMode = PvPMenuController.Mode.Select;
			}
		}
		else
		{
			this.seqMode = PvPMenuController.Mode.Select;
		}
	}

	/// <summary>
	/// Follows the same pattern as callbackMatchList, for the log list and the Log tab.
	/// </summary>
	private void callbackMatchListLog(bool success, ServerWebResponse resp)
	{
		if (success)
		{
			if (this.datamodel.ResponseMatchListLog != null)
			{
				if (this.datamodel.ResponseMatchListLog.list != null && this.datamodel.ResponseMatchListLog.list.Length > 0)
				{
					this.matchListLog = this.datamodel.ResponseMatchListLog.list;
				}
				if (this.view.CurrentType == PvPMenuView.TabType.Log)
				{
					this.LoadEnemyList(PvPMenuView.TabType.Log);
				}
				this.seqMode = PvPMenuController.Mode.Select;
			}
		}
		else
		{
			this.seqMode = PvPMenuController.Mode.Select;
		}
	}

	/// <summary>
	/// The guard drops a second reload while one is pending. A successful RequestGameArenaTop sets
	/// Init so the next Update rebuilds the whole screen from the new ResponseTop; a failure falls
	/// back to Select.
	/// </summary>
	private void ReloadArenaTop(PvPMenuView.TabType type, bool showConfirmDialog)
	{
		if (this.seqMode == PvPMenuController.Mode.ReloadArenaTop)
		{
			return;
		}
		this.seqMode = PvPMenuController.Mode.ReloadArenaTop;
		Action reloadAction = delegate
		{
			this.datamodel.RequestGameArenaTop(delegate(bool success)
			{
				if (success)
				{
					this.seqMode = PvPMenuController.Mode.Init;
				}
				else
				{
					this.seqMode = PvPMenuController.Mode.Select;
				}
			});
		};
		// With showConfirmDialog set, the request is sent only after the player presses OK. Until
		// then seqMode stays ReloadArenaTop, which blocks other reloads.
		if (showConfirmDialog)
		{
			CommonDialog.ShowOKDialog(null, Localization.Get("PVP_MAIN_RELOAD_ARENATOP_MESSAGE"), Localization.Get("PVP_MAIN_RELOAD_ARENATOP_BUTTON_OK"), null, delegate
			{
				reloadAction();
			}, null, false, null);
		}
		else
		{
			reloadAction();
		}
	}

	/// <summary>
	/// Passed to the list requests. For response codes 16007 and 16008, it shows the network
	/// exception dialog, reloads the top data without confirmation when that dialog calls back, and
	/// returns true to report the response as handled. Any other code returns false.
	/// </summary>
	public bool ErrorMessageHandler(ServerWebResponse response)
	{
		int res = response.res;
		if (res == 16007 || res == 16008)
		{
			NetworkExceptionDialog.Request(NetworkExceptionDialog.CALLER_ID.WEBACCESS_NORMAL, new ServerWebResponseException(response.exception.Message, response.res), delegate
			{
				this.ReloadArenaTop(this.view.CurrentType, false);
			}, null);
			return true;
		}
		return false;
	}

	/// <summary>
	/// Clears the panel and the container list, then takes the first matching branch. An expired
	/// week reloads the top data. A missing list for the tab is requested, and the mode parks in
	/// that tab's wait mode. Otherwise the cached array for the tab is shown. Without a Panel
	/// nothing happens, and seqMode is left unchanged.
	/// </summary>
	private void LoadEnemyList(PvPMenuView.TabType type)
	{
		if (this.view.Panel == null)
		{
			return;
		}
		this.view.SetEmptyLabel(string.Empty);
		this.view.Panel.ClearItem();
		this.pvpConList.Clear();
		this.view.SetActivePanel(type);
		// is_week 1 with end_tm already in the past means the top data is stale, so the top data
		// is reloaded with a confirmation instead of loading a list.
		if (this.datamodel.ResponseTop.is_week == 1 && this.datamodel.ResponseTop.end_tm < TimeManager.CurrentTime)
		{
			this.ReloadArenaTop(type, true);
		}
		else if (type == PvPMenuView.TabType.Player && this.datamodel.ResponseMatchList == null && this.datamodel.ResponseTop.is_week == 1)
		{
			this.datamodel.RequestGameArenaMatchList(new Action<bool, ServerWebResponse>(this.callbackMatchList), false, false, new ServerWebAccessManager.ErrorMessageHandler(this.ErrorMessageHandler));
			this.seqMode = PvPMenuController.Mode.MatchListWait;
		}
		else if (type == PvPMenuView.TabType.Rival && this.datamodel.ResponseMatchListRival == null && this.datamodel.ResponseTop.is_rival == 1)
		{
			this.datamodel.RequestGameArenaMatchListRival(new Action<bool, ServerWebResponse>(this.callbackMatchListRival), new ServerWebAccessManager.ErrorMessageHandler(this.ErrorMessageHandler));
			this.seqMode = PvPMenuController.Mode.MatchListRivalWait;
		}
		else if (type == PvPMenuView.TabType.Log && this.datamodel.ResponseMatchListLog == null && this.datamodel.ResponseTop.is_week == 1)
		{
			// The log list is gated on is_week, like the player list, while the rival list is
			// gated on is_rival.
			this.datamodel.RequestGameArenaMatchListLog(new Action<bool, ServerWebResponse>(this.callbackMatchListLog));
			this.seqMode = PvPMenuController.Mode.MatchListLogWait;
		}
		else
		{
			// Only Init is promoted to Select here. Other modes are left as they are, such as a
			// wait mode for a different tab's pending request.
			if (this.seqMode == PvPMenuController.Mode.Init)
			{
				this.seqMode = PvPMenuController.Mode.Select;
			}
			// isListEmpty starts true, so a tab type other than the three handled here shows no
			// items and an empty label.
			bool isListEmpty = true;
			string emptyLabelKey = string.Empty;
			if (type == PvPMenuView.TabType.Player)
			{
				isListEmpty = (this.matchList == null || this.matchList.Length <= 0);
				if (isListEmpty)
				{
					emptyLabelKey = "PVP_MAIN_LIST_NONE";
				}
			}
			if (type == PvPMenuView.TabType.Rival)
			{
				isListEmpty = (this.matchListRival == null || this.matchListRival.Length <= 0);
				if (isListEmpty)
				{
					emptyLabelKey = "PVP_MAIN_RIVAL_LIST_NONE";
				}
			}
			if (type == PvPMenuView.TabType.Log)
			{
				isListEmpty = (this.matchListLog == null || this.matchListLog.Length <= 0);
				if (isListEmpty)
				{
					emptyLabelKey = "PVP_MAIN_DEF_LIST_NONE";
				}
			}
			this.view.SetEmptyLabel(emptyLabelKey);
			if (!isListEmpty)
			{
				// The panel calls this with next as the item index into the array for the captured
				// type, and every built container is appended to pvpConList. The rookie flag is
				// set before SetInfo.
				this.view.Panel.ReplaceDelegate = delegate(int pref, int next, GameObject go)
				{
					PvPContainerView container = go.GetComponent<PvPContainerView>();
					container.IsRookie = (this.datamodel.ResponseTop.is_rookie == 1);
					if (type == PvPMenuView.TabType.Player)
					{
						container.SetInfo(this.matchList[next], new PvPContainerView.VoidDelegate(this.OnClickVsPlayer));
					}
					else if (type == PvPMenuView.TabType.Rival)
					{
						container.SetInfo(this.matchListRival[next], new PvPContainerView.VoidDelegate(this.OnClickVsRival), new Action(this.OnReloadRivalList));
					}
					else if (type == PvPMenuView.TabType.Log)
					{
						container.SetInfo(this.matchListLog[next], new PvPContainerView.VoidDelegate(this.OnClickRevenge), new PvPContainerView.VoidDelegate(this.OnClickLogDetail));
					}
					this.pvpConList.Add(container);
				};
				if (type == PvPMenuView.TabType.Player)
				{
					// The count passed to StartLoad is the cached array's length, which is at
					// least 1 in this branch.
					this.view.Panel.StartLoad(this.matchList.Length, 0);
				}
				else if (type == PvPMenuView.TabType.Rival)
				{
					this.view.Panel.StartLoad(this.matchListRival.Length, 0);
				}
				else if (type == PvPMenuView.TabType.Log)
				{
					this.view.Panel.StartLoad(this.matchListLog.Length, 0);
				}
			}
		}
	}

	/// <summary>
	/// Ignored unless the Player tab is current. The epGauge values are snapshotted, or zeros if
	/// there is no gauge, together with the send time. The current tab is stored in the scene args
	/// so it can be restored on return, and the scene switches to PvpFormation with type 1 and the
	/// ARENA_PLAYER battle type.
	/// </summary>
	private void OnClickVsPlayer(int id, int enemy_type, string name, long log_id, int reve)
	{
		if (this.view.CurrentType != PvPMenuView.TabType.Player)
		{
			return;
		}
		Heaven.ToolLog.SetLogAction(LogActionDef.ARENA_SELECT_BATTLE);
		int ep = 0;
		int ep_max = 0;
		long nxt_ep_time = 0L;
		long max_ep_time = 0L;
		long send_time = TimeManager.CurrentTime;
		if (this.view.epGauge != null)
		{
			ep = this.view.epGauge.CurrentEp;
			ep_max = this.view.epGauge.MaxEp;
			nxt_ep_time = this.view.epGauge.NextEpRecoverTime;
			max_ep_time = this.view.epGauge.RemainSecEpRecover;
		}
		int wonCount = 0;
		PvPMenuController.isAllWinLastOne = false;
		// Counts the entries of the datamodel's list with result 1. isAllWinLastOne becomes true
		// when exactly one entry is not yet won; for example, 5 entries with 4 wins gives true,
		// and 5 with 3 wins gives false.
		for (int i = 0; i < this.datamodel.ResponseMatchList.list.Length; i++)
		{
			SSvArenaMatchList match = this.datamodel.ResponseMatchList.list[i];
			if (match.result == 1)
			{
				wonCount++;
			}
		}
		PvPMenuController.isAllWinLastOne = (wonCount == this.datamodel.ResponseMatchList.list.Length - 1);
		if (SceneManager.CurrentScene.args == null)
		{
			SceneManager.CurrentScene.args = new Dictionary<string, object>();
		}
		SceneManager.CurrentScene.args["tab_type"] = this.view.CurrentType;
		SceneManager.ReturnToScene(SceneManager.SceneList.PvpFormation, SceneManager.Type.Object, false, 0.3f, true, true, false, true, new KeyValuePair<string, object>[]
		{
			new KeyValuePair<string, object>("type", 1),
			new KeyValuePair<string, object>("user_id", id),
			new KeyValuePair<string, object>("enemy_type", enemy_type),
			new KeyValuePair<string, object>("enemy_name", name),
			new KeyValuePair<string, object>("battle_type", PvpFormationMain.BATTLE_TYPE.ARENA_PLAYER),
			new KeyValuePair<string, object>("wins", this.datamodel.ResponseTop.wins),
			new KeyValuePair<string, object>("bonus_until", this.datamodel.BonusEndTime),
			new KeyValuePair<string, object>("is_revenge", false),
			new KeyValuePair<string, object>("log_id", log_id),
			new KeyValuePair<string, object>("ep", ep),
			new KeyValuePair<string, object>("ep_max", ep_max),
			new KeyValuePair<string, object>("nxt_ep_time", nxt_ep_time),
			new KeyValuePair<string, object>("max_ep_time", max_ep_time),
			new KeyValuePair<string, object>("send_time", send_time),
			new KeyValuePair<string, object>("is_rookie", this.datamodel.ResponseTop.is_rookie == 1)
		});
	}

	/// <summary>
	/// Log tab only. Sends type 1 with is_revenge true and the ARENA_REVENGE battle type; unlike
	/// the player path, it passes no enemy_type or is_rookie.
	/// </summary>
	private void OnClickRevenge(int id, int enemy_type, string name, long log_id, int reve)
	{
		if (this.view.CurrentType != PvPMenuView.TabType.Log)
		{
			return;
		}
		Heaven.ToolLog.SetLogAction(LogActionDef.ARENA_SELECT_BATTLE);
		int ep = 0;
		int ep_max = 0;
		long nxt_ep_time = 0L;
		long max_ep_time = 0L;
		long send_time = TimeManager.CurrentTime;
		if (this.view.epGauge != null)
		{
			ep = this.view.epGauge.CurrentEp;
			ep_max = this.view.epGauge.MaxEp;
			nxt_ep_time = this.view.epGauge.NextEpRecoverTime;
			max_ep_time = this.view.epGauge.RemainSecEpRecover;
		}
		if (SceneManager.CurrentScene.args == null)
		{
			SceneManager.CurrentScene.args = new Dictionary<string, object>();
		}
		SceneManager.CurrentScene.args["tab_type"] = this.view.CurrentType;
		SceneManager.ReturnToScene(SceneManager.SceneList.PvpFormation, SceneManager.Type.Object, false, 0.3f, true, true, false, true, new KeyValuePair<string, object>[]
		{
			new KeyValuePair<string, object>("type", 1),
			new KeyValuePair<string, object>("user_id", id),
			new KeyValuePair<string, object>("enemy_name", name),
			new KeyValuePair<string, object>("battle_type", PvpFormationMain.BATTLE_TYPE.ARENA_REVENGE),
			new KeyValuePair<string, object>("wins", this.datamodel.ResponseTop.wins),
			new KeyValuePair<string, object>("bonus_until", this.datamodel.BonusEndTime),
			new KeyValuePair<string, object>("is_revenge", true),
			new KeyValuePair<string, object>("log_id", log_id),
			new KeyValuePair<string, object>("ep", ep),
			new KeyValuePair<string, object>("ep_max", ep_max),
			new KeyValuePair<string, object>("nxt_ep_time", nxt_ep_time),
			new KeyValuePair<string, object>("max_ep_time", max_ep_time),
			new KeyValuePair<string, object>("send_time", send_time)
		});
	}

	/// <summary>
	/// Log tab only. Sends type 3, derives is_revenge from reve being nonzero, and adds cost_limit
	/// and is_rookie to the arguments.
	/// </summary>
	private void OnClickLogDetail(int id, int enemy_type, string name, long log_id, int reve)
	{
		if (this.view.CurrentType != PvPMenuView.TabType.Log)
		{
			return;
		}
		Heaven.ToolLog.SetLogAction(LogActionDef.ARENA_SELECT_BATTLE);
		int ep = 0;
		int ep_max = 0;
		long nxt_ep_time = 0L;
		long max_ep_time = 0L;
		long send_time = TimeManager.CurrentTime;
		if (this.view.epGauge != null)
		{
			ep = this.view.epGauge.CurrentEp;
			ep_max = this.view.epGauge.MaxEp;
			nxt_ep_time = this.view.epGauge.NextEpRecoverTime;
			max_ep_time = this.view.epGauge.RemainSecEpRecover;
		}
		if (SceneManager.CurrentScene.args == null)
		{
			SceneManager.CurrentScene.args = new Dictionary<string, object>();
		}
		SceneManager.CurrentScene.args["tab_type"] = this.view.CurrentType;
		SceneManager.ReturnToScene(SceneManager.SceneList.PvpFormation, SceneManager.Type.Object, false, 0.3f, true, true, false, true, new KeyValuePair<string, object>[]
		{
			new KeyValuePair<string, object>("type", 3),
			new KeyValuePair<string, object>("user_id", id),
			new KeyValuePair<string, object>("enemy_name", name),
			new KeyValuePair<string, object>("battle_type", PvpFormationMain.BATTLE_TYPE.ARENA_REVENGE),
			new KeyValuePair<string, object>("wins", this.datamodel.ResponseTop.wins),
			new KeyValuePair<string, object>("bonus_until", this.datamodel.BonusEndTime),
			new KeyValuePair<string, object>("is_revenge", reve != 0),
			new KeyValuePair<string, object>("log_id", log_id),
			new KeyValuePair<string, object>("cost_limit", this.datamodel.ResponseTop.cost_limit),
			new KeyValuePair<string, object>("ep", ep),
			new KeyValuePair<string, object>("ep_max", ep_max),
			new KeyValuePair<string, object>("nxt_ep_time", nxt_ep_time),
			new KeyValuePair<string, object>("max_ep_time", max_ep_time),
			new KeyValuePair<string, object>("send_time", send_time),
			new KeyValuePair<string, object>("is_rookie", this.datamodel.ResponseTop.is_rookie == 1)
		});
	}

	/// <summary>
	/// Rival tab only. Sends type 1 with the ARENA_RIVAL battle type and no enemy_type or
	/// is_rookie.
	/// </summary>
	private void OnClickVsRival(int id, int enemy_type, string name, long log_id, int reve)
	{
		if (this.view.CurrentType != PvPMenuView.TabType.Rival)
		{
			return;
		}
		Heaven.ToolLog.SetLogAction(LogActionDef.ARENA_SELECT_BATTLE);
		int ep = 0;
		int ep_max = 0;
		long nxt_ep_time = 0L;
		long max_ep_time = 0L;
		long send_time = TimeManager.CurrentTime;
		if (this.view.epGauge != null)
		{
			ep = this.view.epGauge.CurrentEp;
			ep_max = this.view.epGauge.MaxEp;
			nxt_ep_time = this.view.epGauge.NextEpRecoverTime;
			max_ep_time = this.view.epGauge.RemainSecEpRecover;
		}
		if (SceneManager.CurrentScene.args == null)
		{
			SceneManager.CurrentScene.args = new Dictionary<string, object>();
		}
		SceneManager.CurrentScene.args["tab_type"] = this.view.CurrentType;
		SceneManager.ReturnToScene(SceneManager.SceneList.PvpFormation, SceneManager.Type.Object, false, 0.3f, true, true, false, true, new KeyValuePair<string, object>[]
		{
			new KeyValuePair<string, object>("type", 1),
			new KeyValuePair<string, object>("user_id", id),
			new KeyValuePair<string, object>("enemy_name", name),
			new KeyValuePair<string, object>("battle_type", PvpFormationMain.BATTLE_TYPE.ARENA_RIVAL),
			new KeyValuePair<string, object>("wins", this.datamodel.ResponseTop.wins),
			new KeyValuePair<string, object>("bonus_until", this.datamodel.BonusEndTime),
			new KeyValuePair<string, object>("is_revenge", false),
			new KeyValuePair<string, object>("log_id", log_id),
			new KeyValuePair<string, object>("ep", ep),
			new KeyValuePair<string, object>("ep_max", ep_max),
			new KeyValuePair<string, object>("nxt_ep_time", nxt_ep_time),
			new KeyValuePair<string, object>("max_ep_time", max_ep_time),
			new KeyValuePair<string, object>("send_time", send_time)
		});
	}

	/// <summary>
	/// Has no tab check, since it is also called from the cost_over dialog. Sends type 2 with
	/// user_id -1 and an empty enemy name.
	/// </summary>
	private void OnClickDef(GameObject BtnObj = null)
	{
		Heaven.ToolLog.SetLogAction(LogActionDef.ARENA_EDIT_DEFENCE);
		int ep = 0;
		int ep_max = 0;
		long nxt_ep_time = 0L;
		long max_ep_time = 0L;
		long send_time = TimeManager.CurrentTime;
		if (this.view.epGauge != null)
		{
			ep = this.view.epGauge.CurrentEp;
			ep_max = this.view.epGauge.MaxEp;
			nxt_ep_time = this.view.epGauge.NextEpRecoverTime;
			max_ep_time = this.view.epGauge.RemainSecEpRecover;
		}
		if (SceneManager.CurrentScene.args == null)
		{
			SceneManager.CurrentScene.args = new Dictionary<string, object>();
		}
		SceneManager.CurrentScene.args["tab_type"] = this.view.CurrentType;
		SceneManager.ReturnToScene(SceneManager.SceneList.PvpFormation, SceneManager.Type.Object, false, 0.3f, true, true, false, true, new KeyValuePair<string, object>[]
		{
			new KeyValuePair<string, object>("type", 2),
			new KeyValuePair<string, object>("user_id", -1),
			new KeyValuePair<string, object>("enemy_name", string.Empty),
			new KeyValuePair<string, object>("is_revenge", false),
			new KeyValuePair<string, object>("ep", ep),
			new KeyValuePair<string, object>("ep_max", ep_max),
			new KeyValuePair<string, object>("nxt_ep_time", nxt_ep_time),
			new KeyValuePair<string, object>("max_ep_time", max_ep_time),
			new KeyValuePair<string, object>("send_time", send_time)
		});
	}

	/// <summary>
	/// Saves the current tab like the other handlers, then switches to the MedalTrader scene with
	/// no extra arguments; its third argument is true here, where the formation switches pass
	/// false.
	/// </summary>
	private void OnClickTrader(GameObject BtnObj = null)
	{
		Heaven.ToolLog.SetLogAction(LogActionDef.ARENA_MEDAL_TRADER);
		if (SceneManager.CurrentScene.args == null)
		{
			SceneManager.CurrentScene.args = new Dictionary<string, object>();
		}
		SceneManager.CurrentScene.args["tab_type"] = this.view.CurrentType;
		SceneManager.ReturnToScene(SceneManager.SceneList.MedalTrader, SceneManager.Type.Object, true, 0.3f, true, true, false, true, null);
	}

	/// <summary>
	/// View events are disabled when the window opens and re-enabled when it closes. A close with
	/// ERROR_REGULATION_FINISHED also reloads the top data without confirmation before the events
	/// come back.
	/// </summary>
	private void OpenRankingWindow(PvPRankingView.TabType type, bool rookie)
	{
		PvPRankingWindow.Open(type, this.datamodel.ResponseTop.cost_limit, rookie, this.lookie_end_time, delegate
		{
			SystemFunction.DisableEvents(this.view.gameObject, true);
		}, delegate(PvPRankingWindow.CLOSED_MESSAGE result)
		{
			if (result == PvPRankingWindow.CLOSED_MESSAGE.ERROR_REGULATION_FINISHED)
			{
				this.ReloadArenaTop(this.view.CurrentType, false);
				SystemFunction.EnableEvents(this.view.gameObject);
			}
			else
			{
				SystemFunction.EnableEvents(this.view.gameObject);
			}
		});
	}

	private void OnClickRanking(GameObject BtnObj = null)
	{
		Heaven.ToolLog.SetLogAction(LogActionDef.ARENA_RANKING);
		this.OpenRankingWindow(PvPRankingView.TabType.Self, false);
	}

	private void OnClickReward(GameObject BtnObj = null)
	{
		Heaven.ToolLog.SetLogAction(LogActionDef.ARENA_REWARD);
		this.OpenRankingWindow(PvPRankingView.TabType.Reward, false);
	}

	private void OnClickRookieReward(GameObject BtnObj = null)
	{
		Heaven.ToolLog.SetLogAction(LogActionDef.ARENA_REWARD);
		this.OpenRankingWindow(PvPRankingView.TabType.Reward, true);
	}

	/// <summary>
	/// isOpen is cleared before opening and set again by callbackWindowOpen once the window reports
	/// it is open, which arms OnClickInfoMask.
	/// </summary>
	private void OnClickInfo(GameObject BtnObj = null)
	{
		this.isOpen = false;
		if (this.view.infoWin == null)
		{
			return;
		}
		this.view.infoWin.SetActive(new Action<WindowBase>(this.callbackWindowOpen));
	}

	/// <summary>
	/// Mirrors OnClickInfo for the bonus window.
	/// </summary>
	private void OnClickBonus(GameObject BtnObj = null)
	{
		this.isOpen = false;
		if (this.view.bonusWin == null)
		{
			return;
		}
		this.view.bonusWin.SetActive(new Action<WindowBase>(this.callbackWindowOpen));
	}

	/// <summary>
	/// Closes the info window only after its open callback has fired.
	/// </summary>
	private void OnClickInfoMask(GameObject BtnObj = null)
	{
		if (!this.isOpen)
		{
			return;
		}
		if (this.view.infoWin == null)
		{
			return;
		}
		this.view.infoWin.Close();
	}

	private void OnClickBonusMask(GameObject BtnObj = null)
	{
		if (!this.isOpen)
		{
			return;
		}
		if (this.view.bonusWin == null)
		{
			return;
		}
		this.view.bonusWin.Close();
	}

	/// <summary>
	/// Accepted only in Select. An expired week clears the panel and reloads the top data with
	/// confirmation. The Player tab goes through the streak check below. The Rival and Log tabs
	/// simply request their list again and wait.
	/// </summary>
	private void OnClickReload(GameObject BtnObj = null)
	{
		if (this.seqMode != PvPMenuController.Mode.Select)
		{
			return;
		}
		if (this.datamodel.ResponseTop.is_week != 0 && this.datamodel.ResponseTop.end_tm < TimeManager.CurrentTime)
		{
			this.view.SetEmptyLabel(string.Empty);
			this.view.Panel.ClearItem();
			this.pvpConList.Clear();
			this.ReloadArenaTop(this.view.CurrentType, true);
			return;
		}
		if (this.view.CurrentType == PvPMenuView.TabType.Player)
		{
			// While a streak bonus is live, meaning wins is at least MinStreakWinCombo and now is
			// before BonusEndTime, the player chooses between a CP reload costing UseCpReloadList
			// and a plain reload. Without a live bonus, the plain reload runs directly.
			if (this.datamodel.ResponseTop.wins >= this.MinStreakWinCombo && TimeManager.CurrentTime < this.datamodel.BonusEndTime)
			{
				CommonDialogSE commonDialogSE = new CommonDialogSE();
				commonDialogSE.left = SECommonDef.WINDOW_CLOSE;
				commonDialogSE.right = SECommonDef.BUTTON_OK;
				commonDialogSE.close = SECommonDef.WINDOW_CLOSE;
				// Both buttons clear isSetSelect, so the two close callbacks return to Select only
				// when the window closes without either button being pressed. Otherwise ExecReload
				// sets the mode.
				bool isSetSelect = true;
				ContinueSelectWin continueSelectWin = ContinueSelectWin.Open(Localization.Get("PVP_MAIN_RELOAD_TITLE"), Localization.Get("PVP_MAIN_RELOAD_WINDOW"), Localization.Get("PVP_MAIN_RELOAD_CANCEL"), Localization.Get("PVP_MAIN_RELOAD_OK"), ContinueSelectWin.ItemType.CP, UserInfo.Inst.Cp, this.datamodel.UseCpReloadList, delegate
				{
					isSetSelect = false;
					this.CancelReload();
					CommonDialog.ClosePeekDialog(false);
				}, delegate
				{
					isSetSelect = false;
					this.ExecCPReload();
				}, commonDialogSE, delegate
				{
					if (isSetSelect)
					{
						this.seqMode = PvPMenuController.Mode.Select;
					}
				}, false, true, delegate
				{
					if (isSetSelect)
					{
						this.seqMode = PvPMenuController.Mode.Select;
					}
				}, true, SECommonDef.BUTTON_OK, true);
				// CheckReload keeps further reload clicks out while the choice window is open.
				this.seqMode = PvPMenuController.Mode.CheckReload;
			}
			else
			{
				this.ExecReload(false);
			}
		}
		else if (this.view.CurrentType == PvPMenuView.TabType.Rival)
		{
			this.datamodel.RequestGameArenaMatchListRival(new Action<bool, ServerWebResponse>(this.callbackMatchListRival), new ServerWebAccessManager.ErrorMessageHandler(this.ErrorMessageHandler));
			this.seqMode = PvPMenuController.Mode.MatchListRivalWait;
		}
		else if (this.view.CurrentType == PvPMenuView.TabType.Log)
		{
			this.datamodel.RequestGameArenaMatchListLog(new Action<bool, ServerWebResponse>(this.callbackMatchListLog));
			this.seqMode = PvPMenuController.Mode.MatchListLogWait;
		}
	}

	/// <summary>
	/// Called from a rival container. It does nothing off the Rival tab or while a rival request is
	/// already pending, and otherwise drops the cached rival response before requesting a new one.
	/// </summary>
	private void OnReloadRivalList()
	{
		if (this.view.CurrentType == PvPMenuView.TabType.Rival && this.seqMode != PvPMenuController.Mode.MatchListRivalWait)
		{
			this.datamodel.ClearResponseListRival();
			this.datamodel.RequestGameArenaMatchListRival(new Action<bool, ServerWebResponse>(this.callbackMatchListRival), new ServerWebAccessManager.ErrorMessageHandler(this.ErrorMessageHandler));
			this.seqMode = PvPMenuController.Mode.MatchListRivalWait;
		}
	}

	/// <summary>
	/// Closes the choice dialog before starting the CP reload.
	/// </summary>
	private void ExecCPReload()
	{
		CommonDialog.ClosePeekDialog(false);
		this.ExecReload(true);
	}

	/// <summary>
	/// If the CP option was picked but the bonus has ended since the window opened, a notice is
	/// shown and its OK runs the plain reload. Otherwise the mode becomes MatchListWait and the
	/// list is requested with the isUseCP flag.
	/// </summary>
	private void ExecReload(bool isUseCP)
	{
		if (isUseCP && this.datamodel.BonusEndTime < TimeManager.CurrentTime)
		{
			CommonDialog.ShowOKDialog(null, Localization.Get("PVP_MAIN_RELOAD_LIMITOVER_BONUSTIME"), Localization.Get("PVP_MAIN_RELOAD_LIMITOVER_BUTTON_OK"), null, delegate
			{
				this.ExecReload(false);
			}, null, false, null);
		}
		else
		{
			this.seqMode = PvPMenuController.Mode.MatchListWait;
			this.datamodel.RequestGameArenaMatchList(delegate(bool success, ServerWebResponse resp)
			{
				// Before forwarding to callbackMatchList, a plain reload resets the streak in the
				// datamodel and in the view. SetStreakInfo(0, 0L) takes its off branch because the
				// current time is not below 0. A CP reload instead subtracts UseCpReloadList from
				// the local CP count.
				if (!isUseCP)
				{
					this.datamodel.ResetStreakWin();
					this.SetStreakInfo(0, 0L);
				}
				else
				{
					UserInfo.Inst.Cp -= this.datamodel.UseCpReloadList;
				}
				this.callbackMatchList(success, resp);
			}, true, isUseCP, new ServerWebAccessManager.ErrorMessageHandler(this.ErrorMessageHandler));
		}
	}

	/// <summary>
	/// Cancelling the CP choice still reloads, through the plain path that resets the streak.
	/// </summary>
	private void CancelReload()
	{
		this.ExecReload(false);
	}

	/// <summary>
	/// Signals that the info or bonus window has opened, which lets the mask handlers close it.
	/// </summary>
	private void callbackWindowOpen(WindowBase dlgt)
	{
		this.isOpen = true;
	}

	/// <summary>
	/// Skips a null block. The icon is set only for ranks in rankIconName, a ranking of zero or
	/// below shows "-", and rate is shown as a plain number.
	/// </summary>
	private void SetWinData(PvPMenuView.StatusData data, int rank, int ranking, int rate)
	{
		if (data == null)
		{
			return;
		}
		if (data.rankIcon != null && PvPMenuController.rankIconName.ContainsKey(rank))
		{
			TextureLoader.Set(data.rankIcon, TextureUtil.Path.PVP_RANK_ICON, PvPMenuController.rankIconName[rank], null, false);
		}
		if (data.ranking != null)
		{
			data.ranking.text = ((ranking <= 0) ? "-" : ranking.ToString());
		}
		if (data.rate != null)
		{
			data.rate.text = rate.ToString();
		}
	}

	/// <summary>
	/// The bonus state applies when streakWinNum is at least MinStreakWinCombo and now is before
	/// bonusEndTime. For example, with a minimum of 3, a streak of 5 and an end time in the future
	/// shows the on state. Both countdowns get bonusEndTime scaled by 1000 and switch to the off
	/// state when they run out.
	/// </summary>
	private void SetStreakInfo(int streakWinNum, long bonusEndTime)
	{
		if (this.view.streakInfo != null)
		{
			if (streakWinNum >= this.MinStreakWinCombo && TimeManager.CurrentTime < bonusEndTime)
			{
				this.SwitchStreakBonusBtn(true);
				LimitTimeCounter streakCounter = this.view.streakInfo.streakOnObj.GetComponent<LimitTimeCounter>();
				if (streakCounter != null)
				{
					streakCounter.SetTimeDisplayFormat(Localization.Get("PVP_MAIN_STREAKWIN_FORMAT_MORE_THAN_A_DAY"), Localization.Get("PVP_MAIN_STREAKWIN_FORMAT_MORE_THAN_AN_HOUR"), Localization.Get("PVP_MAIN_STREAKWIN_FORMAT_LESS_THAN_AN_HOUR"));
					streakCounter.SetTimeFormatter(string.Empty, "00", "00", "00");
					streakCounter.SetTimeByDeadend(bonusEndTime * 1000L, delegate
					{
						this.SwitchStreakBonusBtn(false);
					});
				}
				if (this.view.streakInfo.bonusLimit != null)
				{
					this.view.streakInfo.bonusLimit.SetTimeDisplayFormat(Localization.Get("PVP_MAIN_STREAKWIN_FORMAT_MORE_THAN_A_DAY"), Localization.Get("PVP_MAIN_STREAKWIN_FORMAT_MORE_THAN_AN_HOUR"), Localization.Get("PVP_MAIN_STREAKWIN_FORMAT_LESS_THAN_AN_HOUR"));
					this.view.streakInfo.bonusLimit.SetTimeFormatter(string.Empty, "00", "00", "00");
					this.view.streakInfo.bonusLimit.SetTimeByDeadend(bonusEndTime * 1000L, delegate
					{
						this.SwitchStreakBonusBtn(false);
					});
				}
				if (this.view.streakInfo.winStreakNum != null)
				{
					this.view.streakInfo.winStreakNum.text = streakWinNum.ToString();
				}
				if (this.view.streakInfo.winStreakNum_NoBonus != null)
				{
					this.view.streakInfo.winStreakNum_NoBonus.text = string.Format(Localization.Get("PVP_MAIN_STREAKWIN_NO_BONUS_NONE_STREAKNUM"), new object[0]);
				}
				if (this.view.streakInfo.winStreak != null)
				{
					this.view.streakInfo.winStreak.text = string.Format(Localization.Get("PVP_MAIN_STREAKWIN_STREAKNUM"), streakWinNum);
				}
				// The bonus text is replaced only when GetStreakBonusInfo returns a non-empty
				// string, so a streak outside every table range leaves the previous text.
				string streakBonusInfo = this.GetStreakBonusInfo(streakWinNum);
				if (!string.IsNullOrEmpty(streakBonusInfo) && this.view.streakInfo.winStreakBonus != null)
				{
					this.view.streakInfo.winStreakBonus.text = streakBonusInfo;
				}
			}
			else
			{
				if (this.view.streakInfo.winStreakNum_NoBonus != null)
				{
					this.view.streakInfo.winStreakNum_NoBonus.text = Localization.Get("PVP_MAIN_STREAKWIN_NO_BONUS_NONE_STREAKNUM");
				}
				this.SwitchStreakBonusBtn(false);
			}
		}
	}

	/// <summary>
	/// The on and off objects are always set to opposite states; either one may be missing.
	/// </summary>
	private void SwitchStreakBonusBtn(bool isStreakBonus)
	{
		if (this.view.streakInfo != null)
		{
			if (this.view.streakInfo.streakOnObj != null)
			{
				this.view.streakInfo.streakOnObj.SetActive(isStreakBonus);
			}
			if (this.view.streakInfo.streakOffObj != null)
			{
				this.view.streakInfo.streakOffObj.SetActive(!isStreakBonus);
			}
		}
	}

	/// <summary>
	/// Uses the first table entry whose st to ed range contains streakNum, with both ends included.
	/// It adds an hp line, an atk line and a medal line, the medal line only for non-rookies, each
	/// for a positive value, joined by "&lt;br&gt;". A matched entry with nothing positive gives an
	/// empty string, and no match gives null.
	/// </summary>
	private string GetStreakBonusInfo(int streakNum)
	{
		for (int i = 0; i < DataContext.arena_rensho_bonus.Length; i++)
		{
			if (DataContext.arena_rensho_bonus[i].st <= streakNum && streakNum <= DataContext.arena_rensho_bonus[i].ed)
			{
				SSvArenaRensyoBonusBaseData bonus = DataContext.arena_rensho_bonus[i];
				string bonusInfo = string.Empty;
				if (bonus.hp > 0)
				{
					bonusInfo += string.Format(Localization.Get("PVP_MAIN_STREAKWIN_BONUSINFO_HP"), new object[0]);
					bonusInfo += this.GetPercentString(bonus.hp);
					bonusInfo += Localization.Get("PVP_MAIN_STREAKWIN_BONUSINFO_PERCENT");
				}
				if (bonus.atk > 0)
				{
					if (!string.IsNullOrEmpty(bonusInfo))
					{
						bonusInfo += "<br>";
					}
					bonusInfo += string.Format(Localization.Get("PVP_MAIN_STREAKWIN_BONUSINFO_ATTACK"), new object[0]);
					bonusInfo += this.GetPercentString(bonus.atk);
					bonusInfo += Localization.Get("PVP_MAIN_STREAKWIN_BONUSINFO_PERCENT");
				}
				if (bonus.medal > 0 && this.datamodel.ResponseTop.is_rookie == 0)
				{
					if (!string.IsNullOrEmpty(bonusInfo))
					{
						bonusInfo += "<br>";
					}
					bonusInfo += string.Format(Localization.Get("PVP_MAIN_STREAKWIN_BONUSINFO_MDEAL"), bonus.medal);
				}
				return bonusInfo;
			}
		}
		return null;
	}

	private string GetPercentString(int bonusValue)
	{
		// bonusValue is read in hundredths, and the format is picked by its lowest nonzero digit. For
		// example, 1255 gives 12.55 with the F2 format, 1250 gives 12.5 with F1, and 1200 gives 12
		// with the integer format.
		float percent = (float)bonusValue / 100f;
		string format = null;
		// The checks run from the finest digit upward, so 1205 uses F2 and gives 12.05 because its
		// ones digit is 5, even though its tens digit is 0.
		if (bonusValue % 10 > 0)
		{
			format = Localization.Get("PVP_MAIN_STREAKWIN_BONUSINFO_NUM_F2");
		}
		else if (bonusValue % 100 > 0)
		{
			format = Localization.Get("PVP_MAIN_STREAKWIN_BONUSINFO_NUM_F1");
		}
		else
		{
			format = Localization.Get("PVP_MAIN_STREAKWIN_BONUSINFO_NUM_INT");
		}
		return string.Format(format, percent);
	}
}
