/*
 * Shows one featured pilot chip chosen from a server list, with its leader skill, deadline and an
 * optional banner, and runs the equip flow: pilot chip list, then unit list, then confirm window,
 * server request, local inventory patch, then back to the chip list. Init builds the cached banner
 * list that SetView and SetBanner read, so Init must run before SetView or no banner is ever
 * found. m_listManager holds the one open selection window, and each step destroys the previous
 * window before creating the next. m_connecter sends the equip request and is aborted on destroy
 * if still connecting.
 */
using System;
using System.Collections.Generic;
using Heaven;
using UnityEngine;

public class PilotMainMenuView : ObjectGroupTransformerBaseView
{
	/// <summary>
	/// Passed by value to the menu bar in Start, so it must be assigned before Start runs; later
	/// reassignment is not seen by the bar.
	/// </summary>
	public Action closeAction;
	[SerializeField]
	private Transform topMenuParent;
	[SerializeField]
	private Transform bottomMenuParent;
	[SerializeField]
	private Transform m_parent_banner;
	[SerializeField]
	private GameObject m_bannerPrefab;
	[SerializeField]
	private UITexture m_tex_pilot;
	[SerializeField]
	private UILabel m_txt_pilot_name;
	[SerializeField]
	private UILabel m_txt_unit_name;
	[SerializeField]
	private UILabel m_txt_leader_skill_detail;
	[SerializeField]
	private UILabel m_txt_deadend;
	[SerializeField]
	private UIEventListener m_btn_question;
	[SerializeField]
	private UIEventListener m_btn_equip;
	[SerializeField]
	private UIEventListener m_btn_trade;
	[SerializeField]
	private UITexture m_tex_ticket_icon;
	[SerializeField]
	private UILabel m_txt_ticket_num;
	[SerializeField]
	private GameObject m_trader_new_mark;
	/// <summary>
	/// Banner instance created by SetBanner under m_parent_banner; destroyed by ClearBannerIfExist.
	/// </summary>
	private GameObject m_current_banner;
	/// <summary>
	/// Banners in their time window when Init first ran; stays non-null once built, even if empty,
	/// and SetBanner later prunes expired entries from it.
	/// </summary>
	private List<SSvBannerBaseData> validBannerList;
	/// <summary>
	/// Created with the view so _Destroy can abort a request still in flight.
	/// </summary>
	private PilotChangeConnector m_connecter = new PilotChangeConnector();
	/// <summary>
	/// Same text as the literal given to the pilot chip sort save and load calls; both must match
	/// for a saved order to be read back.
	/// </summary>
	private const string PILOT_MAIN_MENU_PILOTCHIP_SORT_KEY = "pilot_main_menu_pilot_chip_sort_key";
	/// <summary>
	/// Same text as the literal given to the unit sort save and load calls.
	/// </summary>
	private const string PILOT_MAIN_MENU_UNIT_SORT_KEY = "pilot_main_menu_unit_sort_key";
	/// <summary>
	/// The one open selection window; reset only by Unity's destroyed-object null semantics, which
	/// the callbacks' null checks rely on.
	/// </summary>
	private BelongingsListManager m_listManager;

	/// <summary>
	/// True if any cached banner with this id is in its window: CurrentTime is scaled by 1000
	/// before comparing, start is inclusive, end exclusive, and a zero bound is open. Example:
	/// start 0, end 5000 gives true at 4999 and false at 5000.
	/// </summary>
	private bool IsBannerValid(int banner_id)
	{
		if (validBannerList != null)
		{
			long currentTimeMs = 0L;
			for (int i = 0; i < validBannerList.Count; i++)
			{
				if (validBannerList[i] != null && validBannerList[i].id == banner_id)
				{
					currentTimeMs = TimeManager.CurrentTime * 1000L;
					if ((currentTimeMs >= validBannerList[i].start || validBannerList[i].start == 0L) && (currentTimeMs < validBannerList[i].end || validBannerList[i].end == 0L))
					{
						return true;
					}
				}
			}
		}
		return false;
	}

	private void Awake()
	{
		m_trader_new_mark.SetActive(false);
	}

	private void Start()
	{
		// The menu bar receives closeAction's current value; the buttons are wired only here, so
		// clicks before Start do nothing.
		MenuBarManager.CreateMenuBar(topMenuParent, bottomMenuParent, Localization.Get("PILOT_MAIN_MENU_TITLE"), Localization.Get("TOP_BAR_SUB_MESSAGE_PILOT_MAIN_MENU"), closeAction, null, 5);
		m_btn_equip.onClick = delegate
		{
			ToolLog.SetLogAction(LogActionDef.PILOTPARTS_TOP_EQUIP);
			GotoPilotPartsSelectMode();
		};
		m_btn_trade.onClick = delegate
		{
			ToolLog.SetLogAction(LogActionDef.SCENE_CHIP_TRADER);
			SceneManager.ReturnToScene(SceneManager.SceneList.ChipTrader, SceneManager.Type.Object, true, 0.3f, true, true, false, true, new KeyValuePair<string, object>("trader_type", CommonTrader.TraderType.PilotParts));
		};
		m_btn_question.onClick = delegate
		{
			CommonDialog.ShowOKDialog(Localization.Get("PILOT_MAIN_MENU_TIP_WINDOW_TXT_TITLE"), Localization.Get("PILOT_MAIN_MENU_TIP_WINDOW_TXT_DETAIL"), Localization.Get("PILOT_MAIN_MENU_TIP_WINDOW_TXT_BTN_OK"), null, null, null, false);
		};
		// Slides the window in after the buttons are ready.
		MoveWindowIn();
	}

	protected override void _Destroy()
	{
		// Drops the unit filter set by GotoUnitSelectMode so it does not outlive this view.
		UnitCardListDataModel.ClearSpecificUnit();
		if (m_connecter != null && m_connecter.IsConnecting)
		{
			m_connecter.Abort();
		}
		ClearBannerIfExist();
		ForceCloseSelectWindowIfExist();
	}

	public void Init()
	{
		CreateBannerListIfNotExist();
		// The callback fills the icon and count asynchronously; ResetView blanks both, so they
		// stay filled only if this callback finishes after the last SetView.
		UserInfo.Inst.UpdateConsumeList(delegate(bool success)
		{
			if (success)
			{
				int itemId = 34;
				int itemCount = UserInfo.Inst.GetItemCount(itemId);
				// A count of -1 or less leaves the icon and count empty.
				if (itemCount > -1)
				{
					TextureLoader.Set(m_tex_ticket_icon, TextureUtil.Path.ITEM_ICON, TextureUtil.GetFilename(TextureUtil.Path.ITEM_ICON, itemId, string.Empty), null, false);
					m_txt_ticket_num.text = "×" + itemCount;
				}
			}
		});
	}

	/// <summary>
	/// Sorts entries into three tiers and picks randomly within the best non-empty one. Entries
	/// with id 0 are fallbacks, and the last one wins. Other entries are kept if their end is 0 or
	/// still ahead, with start not checked. Kept entries whose bid passes IsBannerValid form the
	/// top tier. Example: entries id 0, id 5 ended, id 7 with a live banner; only id 7 is in the
	/// top tier, so it is shown.
	/// </summary>
	public void SetView(SSvPilotChipMainList[] info_data)
	{
		ResetView();
		List<SSvPilotChipMainList> timedEntries = new List<SSvPilotChipMainList>();
		List<SSvPilotChipMainList> bannerEntries = new List<SSvPilotChipMainList>();
		SSvPilotChipMainList fallbackEntry = null;
		long currentTimeMs = TimeManager.CurrentTime * 1000L;
		if (info_data != null)
		{
			for (int i = 0; i < info_data.Length; i++)
			{
				if (info_data[i] != null)
				{
					if (info_data[i].id == 0)
					{
						fallbackEntry = info_data[i];
					}
					else if (info_data[i].end == 0L || currentTimeMs < info_data[i].end)
					{
						// Only entries with a non-zero id and an open or future end reach the two
						// picking tiers.
						timedEntries.Add(info_data[i]);
					}
				}
			}
			if (timedEntries.Count > 0)
			{
				for (int j = 0; j < timedEntries.Count; j++)
				{
					if (IsBannerValid(timedEntries[j].bid))
					{
						bannerEntries.Add(timedEntries[j]);
					}
				}
			}
		}
		int pilotBid = 0;
		int banner_id = -1;
		string deadlineText = string.Empty;
		if (bannerEntries.Count > 0)
		{
			// Random.Range with int arguments excludes the upper bound, so the index stays within
			// the list.
			SSvPilotChipMainList pickedEntry = bannerEntries[UnityEngine.Random.Range(0, bannerEntries.Count)];
			pilotBid = pickedEntry.p_bid;
			banner_id = pickedEntry.bid;
			// A zero or negative end leaves deadlineText empty and the deadline label hidden.
			if (pickedEntry.end > 0)
			{
				DateTime endDate = TimeUtil.GetDateTime(pickedEntry.end, true);
				deadlineText = TimeUtil.Date2String(endDate, TimeUtil.DATE_TYPE.DATETIME_S);
			}
		}
		else if (timedEntries.Count > 0)
		{
			// None of these passed IsBannerValid, so SetBanner, which runs the same window test,
			// finds no banner unless time has since moved into a window.
			SSvPilotChipMainList pickedEntry = timedEntries[UnityEngine.Random.Range(0, timedEntries.Count)];
			pilotBid = pickedEntry.p_bid;
			banner_id = pickedEntry.bid;
			if (pickedEntry.end > 0)
			{
				DateTime endDate = TimeUtil.GetDateTime(pickedEntry.end, true);
				deadlineText = TimeUtil.Date2String(endDate, TimeUtil.DATE_TYPE.DATETIME_S);
			}
		}
		else if (fallbackEntry != null)
		{
			// banner_id stays -1 here, so SetBanner returns early and no banner is shown.
			pilotBid = fallbackEntry.p_bid;
			if (fallbackEntry.end > 0)
			{
				DateTime endDate = TimeUtil.GetDateTime(fallbackEntry.end, true);
				deadlineText = TimeUtil.Date2String(endDate, TimeUtil.DATE_TYPE.DATETIME_S);
			}
		}
		// pilotBid stays 0 when info_data is null or empty; a null base-data result just leaves the
		// cleared labels and texture empty.
		SSvPilotChipBaseData pilotChipBaseData = DataContext.GetPilotChipBaseData(pilotBid, false);
		if (pilotChipBaseData != null)
		{
			m_txt_pilot_name.text = pilotChipBaseData.pilot_chip_name;
			m_txt_unit_name.text = pilotChipBaseData.GetUnitName(false);
			TextureLoader.SetBasename(m_tex_pilot, TextureUtil.Path.PILOT_M, pilotChipBaseData.image, delegate
			{
				m_tex_pilot.MakePixelPerfect();
			}, false);
			SSvSkillLeaderBaseData skillLeaderBaseData = DataContext.GetSkillLeaderBaseData(pilotChipBaseData.l_skill_id, true);
			if (skillLeaderBaseData != null)
			{
				m_txt_leader_skill_detail.text = skillLeaderBaseData.detail;
			}
		}
		// The deadline label is filled only for an entry with an end time; ResetView hid it, and
		// it is shown again here when a time is set.
		if (deadlineText != string.Empty)
		{
			// Substitutes the formatted end time for the [time] token in the localized text.
			m_txt_deadend.text = Localization.Get("PILOT_MAIN_MENU_TXT_TRADE_DEADEND").Replace("[time]", deadlineText);
			m_txt_deadend.gameObject.SetActive(true);
		}
		SetBanner(banner_id);
	}

	/// <summary>
	/// Clears the pilot texture, ticket icon, name labels, deadline and banner; the leader skill
	/// label keeps its text.
	/// </summary>
	public void ResetView()
	{
		m_tex_pilot.mainTexture = null;
		m_tex_ticket_icon.mainTexture = null;
		m_txt_pilot_name.text = string.Empty;
		m_txt_unit_name.text = string.Empty;
		m_txt_deadend.gameObject.SetActive(false);
		m_txt_deadend.text = string.Empty;
		m_txt_ticket_num.text = string.Empty;
		ClearBannerIfExist();
	}

	/// <summary>
	/// Toggles only the equip and trade buttons; the help button stays as it is.
	/// </summary>
	public void SetBtnActive(bool isActive)
	{
		m_btn_equip.GetComponent<NGUIWidgetSwitch>().SetActive(isActive, false);
		m_btn_trade.GetComponent<NGUIWidgetSwitch>().SetActive(isActive, false);
	}

	public void SetTraderNewItem(bool isActive)
	{
		m_trader_new_mark.SetActive(isActive);
	}

	/// <summary>
	/// Destroys any current banner, then shows the first cached banner in list order with this id
	/// that is still in its window; -1 or lower means no banner.
	/// </summary>
	private void SetBanner(int banner_id)
	{
		ClearBannerIfExist();
		if (banner_id <= -1)
		{
			return;
		}
		SSvBannerBaseData banner = null;
		if (validBannerList != null && validBannerList.Count > 0)
		{
			long currentTimeMs = TimeManager.CurrentTime * 1000L;
			// The loop runs backwards so RemoveAt does not skip the next entry. Null and
			// out-of-window entries are removed from the cache for good, so later calls never see
			// them.
			for (int i = validBannerList.Count - 1; i >= 0; i--)
			{
				if (validBannerList[i] == null)
				{
					validBannerList.RemoveAt(i);
				}
				else if (currentTimeMs < validBannerList[i].start && validBannerList[i].start != 0L)
				{
					validBannerList.RemoveAt(i);
				}
				else if (currentTimeMs >= validBannerList[i].end && validBannerList[i].end != 0L)
				{
					validBannerList.RemoveAt(i);
				}
				else if (validBannerList[i].id == banner_id)
				{
					banner = validBannerList[i];
				}
			}
		}
		if (banner != null)
		{
			// Parent, scale and position are set after creation so the prefab sits at the slot's
			// origin at scale 1.
			m_current_banner = UIManager.InstantiateObj(m_bannerPrefab, null, string.Empty, PanelType.Main);
			m_current_banner.transform.parent = m_parent_banner;
			m_current_banner.transform.localScale = Vector3.one;
			m_current_banner.transform.localPosition = Vector3.zero;
			BannerAction.Settup(m_current_banner, banner, true, string.Empty);
			// Shown only when a banner was built; ClearBannerIfExist hid the slot.
			m_parent_banner.gameObject.SetActive(true);
		}
	}

	private void ClearBannerIfExist()
	{
		// Unity's overloaded equality treats a destroyed object as null, so a repeated call skips
		// the destroy.
		if (m_current_banner != null)
		{
			UnityEngine.Object.DestroyImmediate(m_current_banner);
		}
		// The slot is hidden even when there was no banner, so SetBanner's early return leaves it
		// hidden.
		m_parent_banner.gameObject.SetActive(false);
	}

	private void CreateBannerListIfNotExist()
	{
		// Loads and filters only once per view instance; later Init calls reuse the filtered list
		// and do not reload it.
		if (validBannerList == null)
		{
			List<SSvBannerBaseData> bannerData = DataContext.GetBannerData(9, false);
			validBannerList = new List<SSvBannerBaseData>();
			if (bannerData != null)
			{
				long currentTimeMs = TimeManager.CurrentTime * 1000L;
				for (int i = 0; i < bannerData.Count; i++)
				{
					// Same window rule as IsBannerValid, applied when the cache is built.
					if (bannerData[i] != null && (currentTimeMs >= bannerData[i].start || bannerData[i].start == 0L) && (currentTimeMs < bannerData[i].end || bannerData[i].end == 0L))
					{
						validBannerList.Add(bannerData[i]);
					}
				}
			}
		}
	}

	/// <summary>
	/// Replaces any open window with the pilot chip list. The actions set here are its callbacks: a
	/// sort change is saved, and a list change loads with the saved sort, defaulting to GET_HIGH,
	/// then slides in. A selection moves to the unit step. LoadStart at the end begins the flow.
	/// </summary>
	public void GotoPilotPartsSelectMode()
	{
		ForceCloseSelectWindowIfExist();
		m_listManager = BelongingsListManager.CreateInstance(Localization.Get("PILOT_MAIN_MENU_TITLE_PILOT_CHIP_SELECTION"), Localization.Get("PILOT_MAIN_MENU_SUB_MSG_PILOT_CHIP_SELECTION"), false, 6, DispInfo.DispMode.PILOT_UNIT, new BelongingsList.DisplayUnitListType(BelongingsList.BelongingsTabType.PILOT_CHIP, BelongingsList.SelectOption.SingleOption(BelongingsList.SelectShowTop.ON)));
		m_listManager.PilotChipSortChangedAction = delegate(List<SortAndFilterDef.UnitSortType> changeSort)
		{
			// Also false once ForceCloseSelectWindowIfExist has destroyed the window, so late
			// callbacks do nothing.
			if (m_listManager != null)
			{
				m_listManager.SavePilotChipSortInfo("pilot_main_menu_pilot_chip_sort_key", changeSort);
			}
		};
		m_listManager.ChangePilotChipListAction = delegate
		{
			if (m_listManager != null)
			{
				m_listManager.PilotChipListController.LoadItemStart(new List<FilterGroup>(), m_listManager.LoadPilotChipSortInfo("pilot_main_menu_pilot_chip_sort_key", SortAndFilterDef.UnitSortType.GET_HIGH), delegate
				{
				}, delegate
				{
					if (m_listManager != null)
					{
						m_listManager.MoveIn();
					}
				}, true, false, true);
				m_listManager.isMyPageActionOverWrite = true;
				m_listManager.MyPageAction = delegate
				{
					if (m_listManager != null)
					{
						// Cleared before leaving for MyPage so that destroying the window does not
						// also run its usual destroy handling.
						m_listManager.DestoryAction = null;
					}
					SeManager.PlaySE(SECommonDef.BUTTON_OK, false);
					SceneManager.ReturnToScene(SceneManager.SceneList.MyPage, SceneManager.Type.Object, true, 0.3f, true, true, false, true);
					ForceCloseSelectWindowIfExist();
				};
				// Back from the chip list closes the window and leaves this menu showing.
				m_listManager.PushBackStack(delegate
				{
					SeManager.PlaySE(SECommonDef.BUTTON_OK, false);
					ForceCloseSelectWindowIfExist();
				});
				m_listManager.PilotChipListController.SelectedAction = delegate(List<Tuple<long, int>> pilotChipList)
				{
					ToolLog.SetLogAction(LogActionDef.PILOTPARTS_EQUIP_SELECT_PILOT);
					// Only the first selected entry is used, and only if its uid is positive; the
					// inventory chip and its base data must both resolve to continue.
					if (m_listManager != null && pilotChipList.Count > 0 && pilotChipList[0] != null && pilotChipList[0].Item1 > 0L)
					{
						SSvInventoryPilotChip selectedChip = UserInfo.Inst.PilotChipList.Find((SSvInventoryPilotChip t) => t.u_id == pilotChipList[0].Item1);
						if (selectedChip != null)
						{
							SSvPilotChipBaseData pilotChipBaseData = DataContext.GetPilotChipBaseData(selectedChip.b_id, false);
							if (pilotChipBaseData != null)
							{
								GotoUnitSelectMode(selectedChip, pilotChipBaseData);
							}
						}
					}
				};
			}
		};
		m_listManager.LoadStart();
	}

	/// <summary>
	/// Collects the owned unit cards that can take this chip, skipping cross omega bases, and
	/// registers their unique ids as the unit filter. With no capable ids it returns silently. With
	/// no eligible cards it shows a dialog and the chip list stays open. Otherwise it opens the
	/// unit list, whose Back returns to the chip list.
	/// </summary>
	public void GotoUnitSelectMode(SSvInventoryPilotChip pilot_chip, SSvPilotChipBaseData pilot_chip_base)
	{
		List<int> pilotChipCapableUnits = DataContext.GetPilotChipCapableUnits(pilot_chip_base.pilot_chip_id, false);
		if (pilotChipCapableUnits == null)
		{
			return;
		}
		// Cleared first so ids from an earlier chip do not stay in the filter.
		UnitCardListDataModel.ClearSpecificUnit();
		bool hasCapableUnit = false;
		if (UserInfo.Inst.CardList != null && pilotChipCapableUnits.Count > 0)
		{
			for (int i = 0; i < UserInfo.Inst.CardList.Count; i++)
			{
				if (UserInfo.Inst.CardList[i] != null && UserInfo.Inst.CardList[i].type == GameDef.CARD_TYPE_UNIT && pilotChipCapableUnits.Contains(UserInfo.Inst.CardList[i].bid))
				{
					if (UserInfo.Inst.CardList[i].IsCrossOmegaBase())
					{
						continue;
					}
					UnitCardListDataModel.Instance.AddSpecificUnit(UserInfo.Inst.CardList[i].uniq_id);
					hasCapableUnit = true;
				}
			}
		}
		if (!hasCapableUnit)
		{
			CommonDialog.ShowOKDialog(Localization.Get("PILOT_MAIN_MENU_EQUIP_POP_WINDOW_UNIT_NOT_EXIST_TXT_TITLE"), Localization.Get("PILOT_MAIN_MENU_EQUIP_POP_WINDOW_UNIT_NOT_EXIST_TXT_DETAIL"), Localization.Get("PILOT_MAIN_MENU_EQUIP_POP_WINDOW_UNIT_NOT_EXIST_TXT_BTN_OK"), null, null, null, false);
			return;
		}
		ForceCloseSelectWindowIfExist();
		m_listManager = BelongingsListManager.CreateInstance(Localization.Get("PILOT_MAIN_MENU_TITLE_UNIT_SELECTION"), Localization.Get("PILOT_MAIN_MENU_SUB_MSG_UNIT_SELECTION"), false, 7, DispInfo.DispMode.PILOT_UNIT, new BelongingsList.DisplayUnitListType(BelongingsList.BelongingsTabType.UNIT, BelongingsList.SelectOption.SingleOption(BelongingsList.SelectShowTop.ON)));
		m_listManager.UnitSortChangedAction = delegate(List<SortAndFilterDef.UnitSortType> changeSort)
		{
			m_listManager.SaveUnitSortInfo("pilot_main_menu_unit_sort_key", changeSort);
		};
		m_listManager.ChangeUnitListAction = delegate
		{
			if (m_listManager != null)
			{
				m_listManager.UnitListController.LoadItemStart(m_listManager.LoadUnitSortInfo("pilot_main_menu_unit_sort_key", SortAndFilterDef.UnitSortType.GET_HIGH), DispInfo.ShowTarget.UNIT, DispInfo.ShowTarget.UNIT, delegate
				{
				}, delegate
				{
					if (m_listManager != null)
					{
						m_listManager.MoveIn();
						// The possession numbers are set and then hidden, so the count is not
						// displayed on this list.
						m_listManager.PossessionNum = UserInfo.Inst.CardNum;
						m_listManager.PossessionMax = UserInfo.Inst.CardMax;
						m_listManager.SetActivePossessionInfo(false);
					}
				}, false, StructDefExtentions.SpecificAbilityType.ALL);
				m_listManager.isMyPageActionOverWrite = true;
				m_listManager.MyPageAction = delegate
				{
					if (m_listManager != null)
					{
						m_listManager.DestoryAction = null;
					}
					SeManager.PlaySE(SECommonDef.BUTTON_OK, false);
					SceneManager.ReturnToScene(SceneManager.SceneList.MyPage, SceneManager.Type.Object, true, 0.3f, true, true, false, true);
					ForceCloseSelectWindowIfExist();
				};
				m_listManager.PushBackStack(delegate
				{
					SeManager.PlaySE(SECommonDef.BUTTON_OK, false);
					GotoPilotPartsSelectMode();
				});
				m_listManager.UnitListController.SelectedAction = delegate(List<Tuple<SSvCard, int>> cardList)
				{
					ToolLog.SetLogAction(LogActionDef.PILOTPARTS_EQUIP_SELECT_UNIT);
					if (cardList.Count > 0 && cardList[0].Item1 != null)
					{
						SSvCard selectedCard = UserInfo.Inst.CardList.Find((SSvCard t) => t.uniq_id == cardList[0].Item1.uniq_id);
						// Fetches the chip again from inventory rather than using the captured
						// pilot_chip, so personalize_id and unit_uid are current.
						SSvInventoryPilotChip liveChip = UserInfo.Inst.PilotChipList.Find((SSvInventoryPilotChip t) => t.u_id == pilot_chip.u_id);
						if (selectedCard != null)
						{
							// A non-zero personalize_id ties the chip to one unit base id.
							// Example: personalize_id 12 on a card with bid 30 shows the error and
							// nothing is sent.
							if (liveChip.personalize_id != 0 && liveChip.personalize_id != selectedCard.bid)
							{
								CommonDialog.ShowOKDialog(Localization.Get("PILOT_MAIN_MENU_EQUIP_POP_WINDOW_UNIT_PERSONALIZE_ERROR_TXT_TITLE"), Localization.Get("PILOT_MAIN_MENU_EQUIP_POP_WINDOW_UNIT_PERSONALIZE_ERROR_TXT_DETAIL"), Localization.Get("PILOT_MAIN_MENU_EQUIP_POP_WINDOW_UNIT_PERSONALIZE_ERROR_TXT_BTN_OK"), null, null, null, false);
							}
							else
							{
								// Passes the chip's current holder as the unit to unequip, which
								// PilotChangeConfirm compares with the chosen card.
								PilotChangeConfirm(pilot_chip.u_id, pilot_chip_base, selectedCard, liveChip.unit_uid);
							}
							// Runs after either the error dialog or the confirm window opens.
							MoveWindowIn();
						}
					}
				};
			}
		};
		m_listManager.LoadStart();
	}

	/// <summary>
	/// If the chosen card already holds this chip, it confirms and sends an unequip with mode 0.
	/// Otherwise it confirms and sends an equip with mode 1, showing the previous holder if there
	/// is one. Example: chip on unit 100; picking 100 unequips, and picking 200 moves it, with 100
	/// losing it. On success the local inventory is patched to match, since no reload is done here.
	/// </summary>
	public void PilotChangeConfirm(long pilot_chip_uid, SSvPilotChipBaseData pilot_chip_base, SSvCard unit_to_set, long unit_to_unequip = 0L)
	{
		if (unit_to_set.uniq_id == unit_to_unequip)
		{
			PilotChangeConfirmWindow.CreateConfirmWindow(unit_to_set.p_chip_bid, unit_to_set.p_chip_uid, 0, -1L, null, delegate
			{
				m_connecter.RequestGameUnitSetPilotChipExec(unit_to_set.uniq_id, pilot_chip_uid, 0, delegate(bool success)
				{
					if (success)
					{
						SSvPilotChipBaseData pilotChipBaseData = DataContext.GetPilotChipBaseData(unit_to_set.p_chip_bid, true);
						GotoPilotPartsSelectMode();
						if (UserInfo.Inst != null)
						{
							if (UserInfo.Inst.PilotChipList != null)
							{
								for (int i = 0; i < UserInfo.Inst.PilotChipList.Count; i++)
								{
									// Frees the first chip linked to this unit, matching the
									// server-side unequip.
									if (UserInfo.Inst.PilotChipList[i] != null && UserInfo.Inst.PilotChipList[i].unit_uid == unit_to_set.uniq_id)
									{
										UserInfo.Inst.PilotChipList[i].unit_bid = 0;
										UserInfo.Inst.PilotChipList[i].unit_uid = 0L;
										break;
									}
								}
							}
							if (UserInfo.Inst.CardList != null)
							{
								for (int j = 0; j < UserInfo.Inst.CardList.Count; j++)
								{
									if (UserInfo.Inst.CardList[j] != null && UserInfo.Inst.CardList[j].uniq_id == unit_to_unequip)
									{
										// SetPilotChip(0, 0L) clears the card's chip fields.
										UserInfo.Inst.CardList[j].SetPilotChip(0, 0L);
										break;
									}
								}
							}
						}
						CommonDialog.ShowOKDialog(Localization.Get("PILOT_CHANGE_FINISH_WINDOW_TITLE"), Localization.Get("PILOT_CHANGE_FINISH_WINDOW_INFO_UNEQUIP_FINISHED"), Localization.Get("PILOT_CHANGE_FINISH_WINDOW_BTN_OK"), null, delegate
						{
							CommonDialog.ClosePeekDialog();
						});
						SeManager.PlaySE(SECommonDef.SWIPE, false);
					}
				});
			});
		}
		else
		{
			// Looks up the card losing the chip; Find gives null when unit_to_unequip is 0 or
			// matches no card.
			PilotChangeConfirmWindow.CreateConfirmWindow(unit_to_set.p_chip_bid, unit_to_set.p_chip_uid, pilot_chip_base.pilot_chip_id, pilot_chip_uid, UserInfo.Inst.CardList.Find((SSvCard t) => t.uniq_id == unit_to_unequip), delegate
			{
				m_connecter.RequestGameUnitSetPilotChipExec(unit_to_set.uniq_id, pilot_chip_uid, 1, delegate(bool success)
				{
					if (success)
					{
						// imgAstring is the outgoing image, either the chip the target unit held
						// or, failing that, the unit's own image; imgBstring is the incoming
						// chip's image.
						string imgAstring = string.Empty;
						string imgBstring = pilot_chip_base.image;
						if (UserInfo.Inst != null)
						{
							if (UserInfo.Inst.PilotChipList != null)
							{
								for (int i = 0; i < UserInfo.Inst.PilotChipList.Count; i++)
								{
									if (UserInfo.Inst.PilotChipList[i] != null)
									{
										if (UserInfo.Inst.PilotChipList[i].u_id == pilot_chip_uid)
										{
											// Links the equipped chip to the target unit's base
											// and unique ids.
											UserInfo.Inst.PilotChipList[i].unit_bid = unit_to_set.bid;
											UserInfo.Inst.PilotChipList[i].unit_uid = unit_to_set.uniq_id;
										}
										else if (unit_to_set.p_chip_bid > 0 && UserInfo.Inst.PilotChipList[i].unit_uid == unit_to_set.uniq_id)
										{
											// Any other chip on the target unit is freed, but only
											// when the card reports a chip base id above 0; its
											// image becomes the outgoing image.
											UserInfo.Inst.PilotChipList[i].unit_bid = 0;
											UserInfo.Inst.PilotChipList[i].unit_uid = 0L;
											SSvPilotChipBaseData pilotChipBaseData = DataContext.GetPilotChipBaseData(UserInfo.Inst.PilotChipList[i].b_id, false);
											if (pilotChipBaseData != null)
											{
												imgAstring = pilotChipBaseData.image;
											}
										}
									}
								}
							}
							if (UserInfo.Inst.CardList != null)
							{
								for (int j = 0; j < UserInfo.Inst.CardList.Count; j++)
								{
									if (UserInfo.Inst.CardList[j] != null)
									{
										if (UserInfo.Inst.CardList[j].uniq_id == unit_to_unequip)
										{
											UserInfo.Inst.CardList[j].SetPilotChip(0, 0L);
										}
										else if (UserInfo.Inst.CardList[j].uniq_id == unit_to_set.uniq_id)
										{
											// Sets the card's chip id to this chip's base id, with
											// 0L as its second value.
											UserInfo.Inst.CardList[j].SetPilotChip(pilot_chip_base.pilot_chip_id, 0L);
											if (imgAstring == string.Empty)
											{
												SSvUnitBaseData unitBaseData = DataContext.GetUnitBaseData(UserInfo.Inst.CardList[j].bid, false);
												if (unitBaseData != null)
												{
													imgAstring = unitBaseData.img_p;
												}
											}
										}
									}
								}
							}
						}
						// The animation's finish callback reopens the pilot chip list.
						PilotChangeExecAnim pilotChangeExecAnim = PilotChangeExecAnim.CreatePanel(imgAstring, imgBstring, delegate
						{
							GotoPilotPartsSelectMode();
						}, false);
						if (pilotChangeExecAnim != null)
						{
							pilotChangeExecAnim.StartAnimPlay();
						}
					}
				});
			});
		}
	}

	/// <summary>
	/// Packs the arguments into a tuple with -1 in the third slot.
	/// </summary>
	private Tuple<IconBaseManager.IconType, bool, int, SSvCard> GetCardIconType(IconBaseManager.IconType iconType, bool is_disable, SSvCard card)
	{
		return new Tuple<IconBaseManager.IconType, bool, int, SSvCard>(iconType, is_disable, -1, card);
	}

	public void ForceCloseSelectWindowIfExist()
	{
		if (m_listManager != null)
		{
			// DestroyImmediate removes the window at once, so callbacks that test m_listManager
			// see null from then on.
			UnityEngine.Object.DestroyImmediate(m_listManager.gameObject);
		}
	}
}
