/*
 * Shows the player's cards for one PvP formation slot, with unit, ship and support tabs, filter
 * and sort buttons, and a state for each card icon. Open creates the panel, wires its close button
 * and calls Initialize. Initialize picks the display target for the tab, loads that tab's saved
 * sort order and starts a load through LoadItemStart. ExecLoadItem hands the view a card array
 * ordered as caller card, other party main cards, then the rest; when the view reports it has
 * finished, UpdateIconStatus recomputes which cards are selected, in the team, name-duplicated or
 * over cost. A tap goes through SelectCard, which refuses uids in UnselectableIcons, and
 * DecisionButtonAction reports the last accepted card through SelectedFinished.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class PvPUnitListWindow : SingletonBase<PvPUnitListWindow>
{
	/// <summary>
	/// Panel group name; Open and OnSingletonDestroy pass the same literal, so the group cleared on
	/// destroy is the one the panel was created in.
	/// </summary>
	private const string Group = "pvp_unit_list";

	private const string WinPrefabPath = "Assets/Design/MenuUI/MenuFlow/PvP/PvpFormation/Prefab/panel_pvp_unit_list.prefab";

	/// <summary>
	/// Filled in UpdateIconStatus from the party cards and the caller card; cards whose name it
	/// holds are marked NameUsed.
	/// </summary>
	public CardCharaNameChecker nameChecker = new CardCharaNameChecker();

	private Action closeAction;

	/// <summary>
	/// Invoked with the new tab after a tab switch has started its reload.
	/// </summary>
	private Action<PvPUnitListView.TabType> selectTabAction;

	/// <summary>
	/// Called with the card on every tap that SelectCard accepts.
	/// </summary>
	public Action<SSvCard> SelectedAction;

	/// <summary>
	/// Called by DecisionButtonAction with the last accepted card, which is null if nothing was
	/// accepted since Initialize.
	/// </summary>
	public Action<SSvCard> SelectedFinished;

	public Action DecisionButtonAction;

	/// <summary>
	/// Each tab saves and loads its own sort order under one of these three keys, chosen by
	/// GetCurrentSortKey.
	/// </summary>
	private const string PVP_FORMATION_UNIT_SORT_KEY = "pvp_formation_unit_sort_key";

	private const string PVP_FORMATION_SUPPORT_SORT_KEY = "pvp_formation_sup_sort_key";

	private const string PVP_FORMATION_SHIP_SORT_KEY = "pvp_formation_ship_sort_key";

	public UIEventListener filterBtn;

	public UIEventListener sortBtn;

	[SerializeField]
	private UILabel filterName;

	[SerializeField]
	private UILabel sortName;

	private PvPUnitListView view;

	/// <summary>
	/// Formation slots from the caller; UpdateIconStatus and GetSelectedCard iterate it without a
	/// null check, so Initialize must set it first.
	/// </summary>
	private List<PvpFormationCardIcon> party_icons;

	private SSvCard selectedIcon;

	/// <summary>
	/// Uid of the card whose slot opened the window; zero or less means no caller card;
	/// UpdateIconStatus overwrites it.
	/// </summary>
	private long callerCardUid;

	/// <summary>
	/// Tuples of (state, grayed out, -1, card) with at most one entry per card; rebuilt by
	/// UpdateIconStatus and handed to the view through a lambda, so the view reads whichever list
	/// is current.
	/// </summary>
	private List<Tuple<IconBaseManager.IconType, bool, int, SSvCard>> iconStateList = new List<Tuple<IconBaseManager.IconType, bool, int, SSvCard>>();

	/// <summary>
	/// The same list instance is passed to view.LoadItem and later walked by UpdateIconStatus,
	/// UpdateUnitCacheInfo and UnSelectIcon.
	/// </summary>
	private List<IconBaseManager> iconManagerList = new List<IconBaseManager>();

	/// <summary>
	/// Uids that SelectCard refuses: cards whose name is already used and that are not themselves
	/// in the party.
	/// </summary>
	private List<long> UnselectableIcons;

	private List<SortAndFilterDef.UnitSortType> currentSortList;

	private List<FilterGroup> currentFilterList;

	private DispInfo.ShowTarget showFilterType;

	private DispInfo.ShowTarget showSortType;

	/// <summary>
	/// Stored by LoadItemStart so that ReLoad reuses the lock mode of the last full load.
	/// </summary>
	private bool lockStateFlag;

	private PvPUnitListView.TabType tabType;

	private GameObject emptyObj;

	private bool closing_flag;

	/// <summary>
	/// Caller's predicate; a true result marks a card CostOver. UpdateIconStatus calls it without a
	/// null check.
	/// </summary>
	private Func<int, bool> isCostOver;

	/// <summary>
	/// When set, GetPvpFilterAndSortList moves units with the VS ability ahead of the other
	/// non-party cards.
	/// </summary>
	private bool isVsQuest;

	/// <summary>
	/// Main and sub cards of every slot that is not a help card, in slot order; returns null rather
	/// than an empty array when there are none.
	/// </summary>
	public SSvCard[] party_card_digest
	{
		get
		{
			if (party_icons != null)
			{
				List<SSvCard> partyCards = new List<SSvCard>();
				for (int i = 0; i < party_icons.Count; i++)
				{
					if (!(party_icons[i] == null) && !party_icons[i].m_is_help_card)
					{
						if (party_icons[i].m_main_card != null)
						{
							partyCards.AddSafely(party_icons[i].m_main_card);
						}
						if (party_icons[i].m_sub_card != null)
						{
							partyCards.AddSafely(party_icons[i].m_sub_card);
						}
					}
				}
				if (partyCards.Count > 0)
				{
					return partyCards.ToArray();
				}
			}
			return null;
		}
	}

	public long CallerCardUid
	{
		get
		{
			return callerCardUid;
		}
		set
		{
			callerCardUid = value;
		}
	}

	public PvPUnitListView.TabType TabFocusing => tabType;

	/// <summary>
	/// The four callbacks are cleared only when the flag is set while already true: CloseWindow
	/// sets it once, then ForceClose sets it again and the callbacks are dropped.
	/// </summary>
	public bool ClosingFlag
	{
		get
		{
			return closing_flag;
		}
		set
		{
			if (closing_flag)
			{
				selectTabAction = null;
				SelectedAction = null;
				SelectedFinished = null;
				DecisionButtonAction = null;
			}
			closing_flag = value;
		}
	}

	public List<FilterGroup> GetFilterTypeList => currentFilterList;

	public List<SortAndFilterDef.UnitSortType> GetSortTypeList => currentSortList;

	public DispInfo.ShowTarget GetShowFilterType => showFilterType;

	public DispInfo.ShowTarget GetShowSortType => showSortType;

	public List<IconBaseManager> IconManagerList => iconManagerList;

	protected override void OnSingletonAwake()
	{
		// Paired with the Pop in OnSingletonDestroy.
		StaticManager.Push(base.gameObject);
	}

	protected override void OnSingletonDestroy()
	{
		StaticManager.Pop(base.gameObject);
		UIManager.ClearGroup("pvp_unit_list");
	}

	/// <summary>
	/// Needs an existing singleton Instance; the window returned is the PvPUnitListWindow component
	/// on the new panel's view. If the instance, view or component is missing, the panel is
	/// destroyed and null is returned. The callbacks are assigned only after Initialize has already
	/// started the first load.
	/// </summary>
	public static PvPUnitListWindow Open(long caller_uid, List<PvpFormationCardIcon> icons, Transform parent, PvPUnitListView.TabType type, Func<int, bool> isCostOver, Action<PvPUnitListView.TabType> tabAction = null, Action closeActon = null, Action onLoadStart = null, Action onLoaded = null, bool vs_quest = false)
	{
		PvPUnitListWindow window = null;
		GameObject panelObj = UIManager.InstantiatePanel("Assets/Design/MenuUI/MenuFlow/PvP/PvpFormation/Prefab/panel_pvp_unit_list.prefab", "pvp_unit_list");
		if (panelObj != null)
		{
			if (SingletonBase<PvPUnitListWindow>.Instance != null)
			{
				SingletonBase<PvPUnitListWindow>.Instance.view = panelObj.GetComponent<PvPUnitListView>();
				if (SingletonBase<PvPUnitListWindow>.Instance.view != null)
				{
					// Routes to whichever object is the singleton at click time.
					SingletonBase<PvPUnitListWindow>.Instance.view.BtnClose.onClick = delegate
					{
						SingletonBase<PvPUnitListWindow>.Instance.SendMessageBack();
					};
					window = SingletonBase<PvPUnitListWindow>.Instance.view.GetComponent<PvPUnitListWindow>();
					if (window != null)
					{
						window.isVsQuest = vs_quest;
						window.view.transform.SetParent(parent, false);
						window.Initialize(caller_uid, icons, SingletonBase<PvPUnitListWindow>.Instance.view.objEmptyHint, type, onLoadStart, onLoaded);
						window.selectTabAction = tabAction;
						window.closeAction = closeActon;
						window.isCostOver = isCostOver;
						return window;
					}
				}
			}
			UnityEngine.Object.DestroyImmediate(panelObj);
		}
		return null;
	}

	public void Initialize(long caller_uid, List<PvpFormationCardIcon> icons, GameObject emptyObj, PvPUnitListView.TabType type, Action onLoadStart = null, Action onLoaded = null)
	{
		this.emptyObj = emptyObj;
		party_icons = icons;
		callerCardUid = caller_uid;
		selectedIcon = null;
		// Emptied so SelectCard accepts every card until the first status update fills it.
		UnselectableIcons = new List<long>();
		view.SetUp_UnitOnly();
		// Unit is the default target; Ship maps to SHIP and Support to SUPPORT.
		DispInfo.ShowTarget filterTarget = DispInfo.ShowTarget.UNIT;
		DispInfo.ShowTarget sortTarget = DispInfo.ShowTarget.UNIT;
		if (type == PvPUnitListView.TabType.Ship)
		{
			filterTarget = DispInfo.ShowTarget.SHIP;
			sortTarget = DispInfo.ShowTarget.SHIP;
		}
		else if (type == PvPUnitListView.TabType.Support)
		{
			filterTarget = DispInfo.ShowTarget.SUPPORT;
			sortTarget = DispInfo.ShowTarget.SUPPORT;
		}
		// Must precede the sort load, because GetCurrentSortKey and its default read tabType.
		tabType = type;
		List<SortAndFilterDef.UnitSortType> sortTypeList = UnitSortWin.Load(GetCurrentSortKey(), GetCurrentSortKeyDefaultValue());
		// currentFilterList is passed as it stands, so a fresh instance starts unfiltered with
		// null and a reopened one keeps its last filter.
		LoadItemStart(currentFilterList, sortTypeList, filterTarget, sortTarget, onLoadStart, onLoaded);
		view.AddTabEvent();
		// Each tab handler sets tabType first so the sort order loaded is the new tab's; unlike
		// the first load, the sort target here is ALL.
		view.tabUnit = delegate
		{
			tabType = PvPUnitListView.TabType.Unit;
			LoadItemStart(currentFilterList, UnitSortWin.Load(GetCurrentSortKey(), GetCurrentSortKeyDefaultValue()), DispInfo.ShowTarget.UNIT, DispInfo.ShowTarget.ALL, onLoadStart, onLoaded);
			selectTabAction?.Invoke(PvPUnitListView.TabType.Unit);
		};
		view.tabShip = delegate
		{
			tabType = PvPUnitListView.TabType.Ship;
			LoadItemStart(currentFilterList, UnitSortWin.Load(GetCurrentSortKey(), GetCurrentSortKeyDefaultValue()), DispInfo.ShowTarget.SHIP, DispInfo.ShowTarget.ALL, onLoadStart, onLoaded);
			selectTabAction?.Invoke(PvPUnitListView.TabType.Ship);
		};
		view.tabSupport = delegate
		{
			tabType = PvPUnitListView.TabType.Support;
			LoadItemStart(currentFilterList, UnitSortWin.Load(GetCurrentSortKey(), GetCurrentSortKeyDefaultValue()), DispInfo.ShowTarget.SUPPORT, DispInfo.ShowTarget.ALL, onLoadStart, onLoaded);
			selectTabAction?.Invoke(PvPUnitListView.TabType.Support);
		};
		filterBtn.onClick = delegate
		{
			UnitFilterWin.Open(DispInfo.DispMode.VS_FORMATION, GetShowFilterType, GetFilterTypeList, delegate(List<FilterGroup> filtertypList)
			{
				// A new filter only reruns ExecLoadItem through ReLoad; the sort list stays as it
				// was.
				currentFilterList = filtertypList;
				filterName.text = SortAndFilterDef.SortAndFilterContext.GetUnitAndHelperFilterName(currentFilterList);
				ReLoad(currentFilterList);
			});
		};
		filterName.text = SortAndFilterDef.SortAndFilterContext.GetUnitAndHelperFilterName(GetFilterTypeList);
		sortName.text = SortAndFilterDef.SortAndFilterContext.GetUnitSortName(GetSortTypeList);
		sortBtn.onClick = delegate
		{
			UnitSortWin.Open(DispInfo.DispMode.VS_FORMATION, GetShowSortType, GetSortTypeList, delegate(List<SortAndFilterDef.UnitSortType> sortTypeList)
			{
				// Saved under the current tab's key before reloading, so later opens and tab
				// switches load this order.
				UnitSortWin.Save(GetCurrentSortKey(), sortTypeList);
				ReLoad(null, sortTypeList);
				sortName.text = SortAndFilterDef.SortAndFilterContext.GetUnitSortName(sortTypeList);
			});
		};
		view.MoveWindowIn();
	}

	/// <summary>
	/// Stores the lists, targets and lock mode for later ReLoad calls. In memo state NONE it waits
	/// for UpdateMemorizedUnitList and does nothing if the view has been destroyed in the meantime;
	/// in MEMORIZED it loads at once; in any other state nothing is loaded.
	/// </summary>
	public void LoadItemStart(List<FilterGroup> currentFilterTypeList, List<SortAndFilterDef.UnitSortType> currentSortTypeList, DispInfo.ShowTarget showFilterType, DispInfo.ShowTarget showSortType, Action onLoadStart = null, Action onLoaded = null, bool lockStateFlag = false)
	{
		currentFilterList = currentFilterTypeList;
		currentSortList = currentSortTypeList;
		this.showFilterType = showFilterType;
		this.showSortType = showSortType;
		this.lockStateFlag = lockStateFlag;
		if (UnitCardListDataModel.Instance.MemoState == UnitCardListDataModel.MEMO_STATE.NONE)
		{
			UnitCardListDataModel.UpdateMemorizedUnitList(delegate
			{
				if (!(view == null))
				{
					onLoadStart?.Invoke();
					ExecLoadItem(lockStateFlag, onLoaded);
				}
			});
		}
		else if (UnitCardListDataModel.Instance.MemoState == UnitCardListDataModel.MEMO_STATE.MEMORIZED)
		{
			onLoadStart?.Invoke();
			ExecLoadItem(lockStateFlag, onLoaded);
		}
	}

	/// <summary>
	/// A null argument keeps the current list; onLoaded is not passed on.
	/// </summary>
	public void ReLoad(List<FilterGroup> filterTypeList = null, List<SortAndFilterDef.UnitSortType> sortTypeList = null)
	{
		if (filterTypeList != null)
		{
			currentFilterList = filterTypeList;
		}
		if (sortTypeList != null)
		{
			currentSortList = sortTypeList;
		}
		ExecLoadItem(lockStateFlag);
	}

	public void UpdateList()
	{
		ReLoad(currentFilterList, currentSortList);
	}

	/// <summary>
	/// closeAction runs here only if CloseWindow has not already run it; the object is destroyed at
	/// once with no slide-out.
	/// </summary>
	public void ForceClose()
	{
		if (!ClosingFlag && closeAction != null)
		{
			closeAction();
		}
		ClosingFlag = true;
		UnityEngine.Object.DestroyImmediate(base.gameObject);
	}

	/// <summary>
	/// Repeated calls while closing, or after the view is gone, do nothing; ForceClose runs after
	/// the slide-out ends.
	/// </summary>
	public void CloseWindow()
	{
		if (!(view == null) && !ClosingFlag)
		{
			if (closeAction != null)
			{
				closeAction();
			}
			ClosingFlag = true;
			view.MoveWindowOut(delegate
			{
				ForceClose();
			});
		}
	}

	public bool IsWindowMoving()
	{
		if (view != null)
		{
			return view.IsWindowMoving();
		}
		return false;
	}

	public void ChangeCurrentTabType(PvPUnitListView.TabType type)
	{
		if (view.CurrentType != type)
		{
			view.CurrentType = type;
		}
	}

	/// <summary>
	/// Moves a pilot chip between cards: the card with uid_unit_been_robbed gets chip 0, and the
	/// card with unit_changed.uid gets unit_changed.p_chip_bid. For example, a chip moved from card
	/// 5 to card 9 clears card 5 and gives card 9 the new bid, in both the cached states and the
	/// shown icons.
	/// </summary>
	public void UpdateUnitCacheInfo(SSvUnit unit_changed, long uid_unit_been_robbed)
	{
		if (uid_unit_been_robbed <= 0 || iconStateList == null || unit_changed == null)
		{
			return;
		}
		for (int i = 0; i < iconStateList.Count; i++)
		{
			if (iconStateList[i] != null && iconStateList[i].Item4 != null)
			{
				if (iconStateList[i].Item4.uniq_id == uid_unit_been_robbed)
				{
					iconStateList[i].Item4.p_chip_bid = 0;
				}
				else if (iconStateList[i].Item4.uniq_id == unit_changed.uid)
				{
					iconStateList[i].Item4.p_chip_bid = unit_changed.p_chip_bid;
				}
			}
		}
		for (int j = 0; j < iconManagerList.Count; j++)
		{
			if (!(iconManagerList[j] == null))
			{
				if (iconManagerList[j].CardUID == uid_unit_been_robbed)
				{
					iconManagerList[j].UpdatePilotFace(0);
				}
				else if (iconManagerList[j].CardUID == unit_changed.uid)
				{
					iconManagerList[j].UpdatePilotFace(unit_changed.p_chip_bid);
				}
			}
		}
	}

	/// <summary>
	/// Runs two passes: one sets the state of the icons now shown, the other rebuilds iconStateList
	/// and UnselectableIcons for every card the user owns.
	/// </summary>
	public void UpdateIconStatus(long focus_card_uid = 0L)
	{
		callerCardUid = focus_card_uid;
		List<long> iconPartyUids = new List<long>();
		List<long> cardPartyUids = new List<long>();
		SSvCard callerCard = null;
		// Party uids are collected into two lists because each pass removes the uids it has
		// matched.
		for (int i = 0; i < party_icons.Count; i++)
		{
			if (party_icons[i] != null)
			{
				if (party_icons[i].m_main_card != null && party_icons[i].m_main_card.uniq_id > 0)
				{
					iconPartyUids.Add(party_icons[i].m_main_card.uniq_id);
					cardPartyUids.Add(party_icons[i].m_main_card.uniq_id);
					if (callerCardUid > 0 && party_icons[i].m_main_card.uniq_id == callerCardUid)
					{
						callerCard = party_icons[i].m_main_card;
					}
				}
				if (party_icons[i].m_sub_card != null && party_icons[i].m_sub_card.uniq_id > 0)
				{
					iconPartyUids.Add(party_icons[i].m_sub_card.uniq_id);
					cardPartyUids.Add(party_icons[i].m_sub_card.uniq_id);
					if (callerCardUid > 0 && party_icons[i].m_sub_card.uniq_id == callerCardUid)
					{
						callerCard = party_icons[i].m_sub_card;
					}
				}
			}
		}
		nameChecker.InitNameListByCard(party_card_digest, callerCard);
		// With an empty party, the shown icons are still reset.
		if (iconManagerList != null)
		{
			for (int j = 0; j < iconManagerList.Count; j++)
			{
				if (!(iconManagerList[j] == null))
				{
					// Each icon starts from CostOver or None; the caller card then becomes
					// Selected and skips the name and team checks.
					if (isCostOver(iconManagerList[j].Vcost))
					{
						iconManagerList[j].SetIconType(IconBaseManager.IconType.CostOver);
					}
					else
					{
						iconManagerList[j].SetIconType(IconBaseManager.IconType.None);
					}
					if (callerCardUid > 0 && iconManagerList[j].CardUID == callerCardUid)
					{
						iconManagerList[j].SetIconType(IconBaseManager.IconType.Selected);
						continue;
					}
					if (nameChecker.IsNameInList(iconManagerList[j].CardBID))
					{
						iconManagerList[j].SetIconType(IconBaseManager.IconType.NameUsed, true);
					}
					if (iconPartyUids == null)
					{
						continue;
					}
					// Removing the matched uid lets each party uid mark only one icon as Team.
					for (int uidIdx = iconPartyUids.Count - 1; uidIdx > -1; uidIdx--)
					{
						if (iconManagerList[j].CardUID == iconPartyUids[uidIdx])
						{
							iconManagerList[j].SetIconType(IconBaseManager.IconType.Team);
							iconPartyUids.RemoveAt(uidIdx);
							break;
						}
					}
				}
			}
		}
		iconStateList = new List<Tuple<IconBaseManager.IconType, bool, int, SSvCard>>();
		// Drops any earlier tuple for the same card, so the last state set wins. For example, a
		// party card with a duplicate name gets NameUsed, then Team, which is stored without
		// gray-out; if it is also over cost, CostOver replaces Team.
		Action<IconBaseManager.IconType, SSvCard> setIconState = delegate(IconBaseManager.IconType status, SSvCard card)
		{
			for (int stateIdx = iconStateList.Count - 1; stateIdx > -1; stateIdx--)
			{
				if (iconStateList[stateIdx] != null && iconStateList[stateIdx].Item4 == card)
				{
					iconStateList.RemoveAt(stateIdx);
				}
			}
			bool grayOut = true;
			if (status == IconBaseManager.IconType.Selected || status == IconBaseManager.IconType.Team || status == IconBaseManager.IconType.CostOver)
			{
				grayOut = false;
			}
			iconStateList.Add(new Tuple<IconBaseManager.IconType, bool, int, SSvCard>(status, grayOut, -1, card));
		};
		UnselectableIcons = new List<long>();
		bool isUnselectable = false;
		if (UserInfo.Inst != null && UserInfo.Inst.CardList != null)
		{
			for (int k = 0; k < UserInfo.Inst.CardList.Count; k++)
			{
				if (UserInfo.Inst.CardList[k] == null)
				{
					continue;
				}
				if (callerCardUid > 0 && UserInfo.Inst.CardList[k].uniq_id == callerCardUid)
				{
					setIconState(IconBaseManager.IconType.Selected, UserInfo.Inst.CardList[k]);
					continue;
				}
				// Reset for each card so a previous card's result does not carry over.
				isUnselectable = false;
				if (nameChecker.IsNameInList(UserInfo.Inst.CardList[k].bid))
				{
					setIconState(IconBaseManager.IconType.NameUsed, UserInfo.Inst.CardList[k]);
					isUnselectable = true;
				}
				if (cardPartyUids != null)
				{
					for (int uidIdx = cardPartyUids.Count - 1; uidIdx > -1; uidIdx--)
					{
						if (UserInfo.Inst.CardList[k].uniq_id == cardPartyUids[uidIdx])
						{
							setIconState(IconBaseManager.IconType.Team, UserInfo.Inst.CardList[k]);
							cardPartyUids.RemoveAt(uidIdx);
							// A party member stays selectable even when its name matched.
							isUnselectable = false;
							break;
						}
					}
				}
				SSvInventoryPilotChip pilotChipBySSvCard = UserInfo.Inst.GetPilotChipBySSvCard(UserInfo.Inst.CardList[k]);
				// Only unit cards get a cost, with the pilot rank bonus applied; other cards pass
				// 0 to isCostOver.
				int vcost = 0;
				if (UserInfo.Inst.CardList[k].type == GameDef.CARD_TYPE_UNIT)
				{
					vcost = DataContext.GetUnitVCostReflectedPilotRankBonus(UserInfo.Inst.CardList[k].bid, pilotChipBySSvCard);
				}
				if (isCostOver(vcost))
				{
					setIconState(IconBaseManager.IconType.CostOver, UserInfo.Inst.CardList[k]);
				}
				if (isUnselectable)
				{
					UnselectableIcons.Add(UserInfo.Inst.CardList[k].uniq_id);
				}
			}
		}
	}

	/// <summary>
	/// Resets every shown icon whose card has this uid to None; each icon must have non-null
	/// CardData.
	/// </summary>
	public void UnSelectIcon(long unitUid)
	{
		foreach (IconBaseManager iconManager in iconManagerList)
		{
			if (iconManager.CardData.uniq_id == unitUid)
			{
				iconManager.SetIconType(IconBaseManager.IconType.None);
			}
		}
	}

	private void SendMessageBack()
	{
		// Plays the close sound, then runs the normal close.
		SeManager.PlaySE(SECommonDef.WINDOW_CLOSE, false);
		CloseWindow();
	}

	private void ExecLoadItem(bool lockStateFlag, Action onLoaded = null)
	{
		// Rebound on every load so the decision button reports selectedIcon.
		DecisionButtonAction = delegate
		{
			SelectedFinished?.Invoke(selectedIcon);
		};
		view.LoadItem(GetPvpFilterAndSortList(currentFilterList, currentSortList), currentSortList, () => iconStateList, null, lockStateFlag, iconManagerList, () => 0, true, delegate(SSvCard card, IconBaseManager icon)
		{
			SelectCard(card, icon);
		}, 0, delegate(bool isEmpty)
		{
			// Runs once the view has finished loading: toggles the empty hint, refreshes the icon
			// states for the caller card, then calls onLoaded.
			if (isEmpty)
			{
				emptyObj.gameObject.SetActive(value: true);
				emptyObj.GetComponent<UILabel>().text = Localization.Get("UNIT_LIST_IS_EMPTY_HINT");
			}
			else
			{
				emptyObj.gameObject.SetActive(value: false);
			}
			UpdateIconStatus(CallerCardUid);
			onLoaded?.Invoke();
		});
	}

	private void SelectCard(SSvCard card, IconBaseManager icon)
	{
		// Refuses uids in UnselectableIcons, and refuses locked cards (is_lock 1) when the icon is
		// in lock mode.
		if (!Array.Exists(UnselectableIcons.ToArray(), (long t) => t == card.uniq_id) && (!icon.LockStateFlag || card.is_lock != 1))
		{
			SeManager.PlaySE(SECommonDef.SELECT, false);
			selectedIcon = card;
			if (SelectedAction != null)
			{
				SelectedAction(selectedIcon);
			}
		}
	}

	private string GetCurrentSortKey()
	{
		switch (tabType)
		{
		case PvPUnitListView.TabType.Unit:
			return "pvp_formation_unit_sort_key";
		case PvPUnitListView.TabType.Support:
			return "pvp_formation_sup_sort_key";
		case PvPUnitListView.TabType.Ship:
			return "pvp_formation_ship_sort_key";
		default:
			// An unknown tab gives an empty key.
			return string.Empty;
		}
	}

	private SortAndFilterDef.UnitSortType GetCurrentSortKeyDefaultValue()
	{
		switch (tabType)
		{
		// Support falls to this default.
		default:
			return SortAndFilterDef.UnitSortType.GET_HIGH;
		case PvPUnitListView.TabType.Unit:
			return SortAndFilterDef.UnitSortType.TOTAL_HIGH;
		case PvPUnitListView.TabType.Ship:
			return SortAndFilterDef.UnitSortType.RARITY_HIGH;
		}
	}

	/// <summary>
	/// Filters by the fields currentFilterList and showFilterType, sorts, then reorders. With
	/// sorted cards [A, B, C, D], party mains C and B and caller B, the result is [B, C, A, D],
	/// with C and B in their sorted order.
	/// </summary>
	private SSvCard[] GetPvpFilterAndSortList(List<FilterGroup> filterTypeList, List<SortAndFilterDef.UnitSortType> sortTypeList)
	{
		List<SSvCard> cardList = UnitCardListDataModel.Instance.GetAddFilterCardList(showFilterType, UserInfo.Inst.CardList, currentFilterList);
		List<SSvCard> sortedCards = UnitCardListDataModel.Instance.sortStart(cardList, sortTypeList);
		if (isVsQuest)
		{
			List<SSvCard> vsUnits = sortedCards.FindAll((SSvCard card) => card.type == GameDef.CARD_TYPE_UNIT && DataContext.GetUnitBaseData(card.bid, false)?.IsSpecificAbility(StructDefExtentions.SpecificAbilityType.VS) == true);
			if (vsUnits != null)
			{
				UnitCardListDataModel.Instance.CardSort(vsUnits, sortTypeList);
				// Walking backwards while inserting at index 0 keeps the VS units in the order
				// CardSort gave them.
				for (int vsIdx = vsUnits.Count - 1; vsIdx >= 0; vsIdx--)
				{
					sortedCards.Remove(vsUnits[vsIdx]);
					sortedCards.Insert(0, vsUnits[vsIdx]);
				}
			}
		}
		// Team cards are the party main cards found in the filtered list, sorted with the same
		// sort order; sub cards are not moved.
		List<SSvCard> teamCards = UnitCardListDataModel.Instance.sortStart(GetSelectedCard(sortedCards), sortTypeList);
		foreach (SSvCard teamCard in teamCards)
		{
			SSvCard listedCard = sortedCards.Find((SSvCard t) => t.uniq_id == teamCard.uniq_id);
			if (listedCard != null)
			{
				sortedCards.Remove(listedCard);
			}
		}
		SSvCard callerCard = null;
		if (teamCards != null && callerCardUid > 0)
		{
			for (int teamIdx = teamCards.Count - 1; teamIdx > -1; teamIdx--)
			{
				if (teamCards[teamIdx] != null && teamCards[teamIdx].uniq_id == callerCardUid)
				{
					callerCard = teamCards[teamIdx];
					teamCards.RemoveAt(teamIdx);
					break;
				}
			}
		}
		// Final order: caller card, then the other team cards, then everything else.
		sortedCards.InsertRange(0, teamCards);
		if (callerCard != null)
		{
			sortedCards.Insert(0, callerCard);
		}
		return sortedCards.ToArray();
	}

	/// <summary>
	/// Returns the cards from allCardList that match a slot's main card, in slot order; a main card
	/// that was filtered out is not returned.
	/// </summary>
	private List<SSvCard> GetSelectedCard(List<SSvCard> allCardList)
	{
		List<SSvCard> selectedCards = new List<SSvCard>();
		for (int i = 0; i < party_icons.Count; i++)
		{
			if (!(party_icons[i] == null) && party_icons[i].m_main_card != null)
			{
				for (int j = 0; j < allCardList.Count; j++)
				{
					if (allCardList[j] != null && allCardList[j].uniq_id == party_icons[i].m_main_card.uniq_id)
					{
						selectedCards.Add(allCardList[j]);
					}
				}
			}
		}
		return selectedCards;
	}
}
