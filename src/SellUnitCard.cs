/*
 * Runs the unit, ship and support tabs of the sell screen. Each tab loads the card list with a
 * sort saved per tab and marks cards that cannot be sold. Selection changes become counts and
 * campaign-adjusted sale totals on the shared manager. A confirmed sale passes a rarity warning,
 * then a campaign-expiry check, then the sell request. The request updates cached currencies and
 * card counts before the list is rebuilt. Extract windows hand in a preselected set through
 * cardExtractList: LoadStartInit turns it into numbered selection icons, and OnLoaded clears it.
 */
#define RECORD_ACTION_LOG
using SortAndFilterDef;
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class SellUnitCard : SellCommon
{
	private const string SELL_ITEMS_UNIT_SORT_KEY = "sell_items_unit_sort_key";
	private const string SELL_ITEMS_SHIP_SORT_KEY = "sell_items_ship_sort_key";
	private const string SELL_ITEMS_SUP_SORT_KEY = "sell_items_support_sort_key";

	/// <summary>
	/// Cards picked in an extract window that are waiting to be shown as selected. The list is null
	/// or emptied when nothing is pending.
	/// </summary>
	private List<SSvCard> cardExtractList;

	public SellUnitCard(BelongingsListManager manager, SSvCampaignList campaign, SceneManager.SceneList sceneType) : base(manager, campaign)
	{
	}

	/// <summary>
	/// Units and reinforce cards share one list and one extract window, while the ship and support
	/// tabs share the other window.
	/// </summary>
	public void LoadUnitList()
	{
		SetupExtractBtnEvent(ExtractWindowType.UNIT_REINFORCE);
		this.LoadList(DispInfo.ShowTarget.UNIT | DispInfo.ShowTarget.REINFORCE);
	}

	public void LoadShipList()
	{
		SetupExtractBtnEvent(ExtractWindowType.SHIP_SUPPORT);
		this.LoadList(DispInfo.ShowTarget.SHIP);
	}

	public void LoadSupportList()
	{
		SetupExtractBtnEvent(ExtractWindowType.SHIP_SUPPORT);
		this.LoadList(DispInfo.ShowTarget.SUPPORT);
	}

	/// <summary>
	/// Pending extractions are cleared first so a tab switch does not carry old selections.
	/// GetSortKey is read at load and again on each sort change, so every tab saves its own order;
	/// GET_HIGH is the default.
	/// </summary>
	private void LoadList(DispInfo.ShowTarget showTarget)
	{
		if (this.cardExtractList != null)
		{
			this.cardExtractList.Clear();
		}
		base.Init();
		this.manager.UnitListController.LoadItemStart(new List<FilterGroup>(), this.manager.LoadUnitSortInfo(this.GetSortKey(), new SortAndFilterDef.UnitSortType[]
		{
			SortAndFilterDef.UnitSortType.GET_HIGH
		}), showTarget, showTarget, new Action(this.LoadStartInit), new Action(this.OnLoaded), true, StructDefExtentions.SpecificAbilityType.ALL, null);
		this.manager.UnitSortChangedAction = delegate(List<SortAndFilterDef.UnitSortType> sortType)
		{
			this.SaveUnitSortData(this.GetSortKey(), sortType);
		};
		this.manager.UnitListController.SelectedAction = new Action<List<Tuple<SSvCard, int>>>(this.SelectUnitAction);
		this.manager.UnitListController.SelectedFinished = new Action<List<Tuple<SSvCard, int>>>(this.SelectUnitFinish);
	}

	private void SaveUnitSortData(string sortKey, List<SortAndFilterDef.UnitSortType> sortType)
	{
		this.manager.SaveUnitSortInfo(sortKey, sortType);
	}

	/// <summary>
	/// Rebuilds the icon overlay for all owned cards. The checks form an else-if chain, so team
	/// cards (team == 1) get only the Team icon. Units, captains and supports whose base data has
	/// ng_sell == 1 get NotSell. So do units for which EvolveUtility.IsEvovleUnit is true. Cards of
	/// any other type get neither icon.
	/// </summary>
	protected override void LoadStartInit()
	{
		this.manager.PossessionNum = UserInfo.Inst.CardNum;
		this.manager.PossessionMax = UserInfo.Inst.CardMax;
		this.manager.SelectMax = -1;
		List<Tuple<IconBaseManager.IconType, bool, int, SSvCard>> iconStates = new List<Tuple<IconBaseManager.IconType, bool, int, SSvCard>>();
		foreach (SSvCard current in UserInfo.Inst.CardList)
		{
			if (current.team == 1)
			{
				iconStates.Add(new Tuple<IconBaseManager.IconType, bool, int, SSvCard>(IconBaseManager.IconType.Team, true, -1, current));
			}
			else if (current.type == GameDef.CARD_TYPE_UNIT)
			{
				if (DataContext.GetUnitBaseData(current.bid, false).ng_sell == 1 || EvolveUtility.IsEvovleUnit(current.bid))
				{
					iconStates.Add(new Tuple<IconBaseManager.IconType, bool, int, SSvCard>(IconBaseManager.IconType.NotSell, true, -1, current));
				}
			}
			else if (current.type == GameDef.CARD_TYPE_CAPTAIN)
			{
				if (DataContext.GetCaptainBaseData(current.bid, false).ng_sell == 1)
				{
					iconStates.Add(new Tuple<IconBaseManager.IconType, bool, int, SSvCard>(IconBaseManager.IconType.NotSell, true, -1, current));
				}
			}
			else if (current.type == GameDef.CARD_TYPE_SUPPORT)
			{
				if (DataContext.GetSupportBaseData(current.bid, false).ng_sell == 1)
				{
					iconStates.Add(new Tuple<IconBaseManager.IconType, bool, int, SSvCard>(IconBaseManager.IconType.NotSell, true, -1, current));
				}
			}
		}
		// Pending extracted cards become SelectedNum icons numbered down from the count, so three
		// cards show 3, 2, 1 in list order.
		if (this.cardExtractList != null && this.cardExtractList.Count >= 0)
		{
			int count = this.cardExtractList.Count;
			using (List<SSvCard>.Enumerator enumerator = this.cardExtractList.GetEnumerator())
			{
				while (enumerator.MoveNext())
				{
					SSvCard extractCard = enumerator.Current;
					iconStates.Add(new Tuple<IconBaseManager.IconType, bool, int, SSvCard>(IconBaseManager.IconType.SelectedNum, false, count, extractCard));
					count--;
				}
			}
		}
		this.manager.UnitListController.IconState(iconStates);
	}

	/// <summary>
	/// Given to LoadItemStart as its second callback. Clearing here means later LoadStartInit calls
	/// add no SelectedNum icons until a new extraction.
	/// </summary>
	private void OnLoaded()
	{
		if (this.cardExtractList != null)
		{
			this.cardExtractList.Clear();
		}
	}

	/// <summary>
	/// Entries already carry the card objects, so every entry counts toward both SelectNum and the
	/// totals.
	/// </summary>
	private void SelectUnitAction(List<Tuple<SSvCard, int>> selectedData)
	{
		List<SSvCard> selectedList = new List<SSvCard>();
		using (List<Tuple<SSvCard, int>>.Enumerator enumerator = selectedData.GetEnumerator())
		{
			while (enumerator.MoveNext())
			{
				Tuple<SSvCard, int> current = enumerator.Current;
				selectedList.Add(current.Item1);
			}
		}
		this.manager.SelectNum = selectedList.Count;
		this.manager.EnableDecisionBtn = (this.manager.EnableResetBtn = (selectedList.Count > 0));
		Tuple<int, int> sellCardAddNum = this.GetSellCardAddNum(selectedList);
		this.manager.GetTypeNum = sellCardAddNum.Item1;
		this.manager.GetTypeNum2 = sellCardAddNum.Item2;
	}

	/// <summary>
	/// Logs the sell action, then checks the SS chip limit. A positive Item1 swaps in the
	/// full-limit title, and both check values are passed to the window along with gold (Item2) and
	/// ring (Item1). The callback that calls SellApproval continues the sale.
	/// </summary>
	private void SelectUnitFinish(List<Tuple<SSvCard, int>> selectedData)
	{
		List<SSvCard> cardList = new List<SSvCard>();
		using (List<Tuple<SSvCard, int>>.Enumerator enumerator = selectedData.GetEnumerator())
		{
			while (enumerator.MoveNext())
			{
				Tuple<SSvCard, int> current = enumerator.Current;
				cardList.Add(current.Item1);
			}
		}
		Tuple<int, int> sellCardAddNum = this.GetSellCardAddNum(cardList);
		if (cardList != null)
		{
			Heaven.ToolLog.SetLogAction(LogActionDef.SELL_ITEM);
			Tuple<int, long[]> ssChipCheck = SellUnitMain.CheckSSChipCountAtSell(cardList.ToArray());
			string title = (ssChipCheck.Item1 <= 0) ? string.Format(Localization.Get("SELL_CONFIRMATION_TITLE"), cardList.Count) : Localization.Get("FULL_LIMIT_SELL_SELLITEM_MESSAGE");
			SellConfirmation.OpenSellCardWin(title, cardList.ToArray(), sellCardAddNum.Item2, sellCardAddNum.Item1, ssChipCheck.Item1, ssChipCheck.Item2, null, null, delegate
			{
				SeManager.PlaySE(SECommonDef.WINDOW_CLOSE, false);
			}, delegate
			{
				this.SellApproval(cardList);
			}, null, Localization.Get("SELL_CONFIRMATION_OK"), Localization.Get("SELL_CONFIRMATION_NO"), DialogBase.Option.None, false);
		}
	}

	private void SellApproval(List<SSvCard> cardList)
	{
		this.CheckRarity(cardList, delegate
		{
			this.CheckCampaign(cardList);
		});
	}

	/// <summary>
	/// Stops at the first card with rarity above 2 and shows a single warning; only that dialog's
	/// confirm path runs onFinish. With no such card, onFinish runs at once.
	/// </summary>
	private void CheckRarity(List<SSvCard> cardList, Action onFinish)
	{
		foreach (SSvCard current in cardList)
		{
			if (UnitCardListDataModel.Instance.GetRarity(current) > 2)
			{
				this.AttentionDialog(onFinish);
				return;
			}
		}
		if (onFinish != null)
		{
			onFinish();
		}
	}

	/// <summary>
	/// An expired campaign is dropped so totals revert to rate 1. Once carryOn is set, the second
	/// callback does nothing; otherwise it clears the memo state and the selection and reloads the
	/// list.
	/// </summary>
	private void CheckCampaign(List<SSvCard> cardList)
	{
		if (this.campaignInfo != null && TimeManager.CurrentTime > this.campaignInfo.end_ms)
		{
			this.campaignInfo = null;
			bool carryOn = false;
			CommonDialog.ShowYesNoDialog(null, Localization.Get("SELL_CAMPAIGN_WANING"), Localization.Get("SELL_RARITY_COMFIRMATION_NO"), Localization.Get("SELL_RARITY_COMFIRMATION_YES"), null, delegate
			{
				carryOn = true;
				CommonDialog.ClosePeekDialog(false);
				this.SellCardStart(cardList.ToArray(), this.manager.UnitListController);
			}, delegate
			{
				if (carryOn)
				{
					return;
				}
				UnitCardListDataModel.Instance.MemoState = UnitCardListDataModel.MEMO_STATE.NO_MEMO;
				this.manager.ResetChangedValue();
				this.manager.ClickResetBtn();
				this.manager.UnitListController.ReLoadMultiCondition(null, null, true);
			}, null, false, null, false);
			return;
		}
		this.SellCardStart(cardList.ToArray(), this.manager.UnitListController);
	}

	private void AttentionDialog(Action okButtonDel)
	{
		CommonDialog.ShowYesNoDialog(null, Localization.Get("SELL_RARITY_COMFIRMATION_TITLE"), Localization.Get("SELL_RARITY_COMFIRMATION_NO"), Localization.Get("SELL_RARITY_COMFIRMATION_YES"), null, delegate
		{
			CommonDialog.ClosePeekDialog(false);
			if (okButtonDel != null)
			{
				okButtonDel();
			}
		}, null, null, false, null, false);
	}

	/// <summary>
	/// Units and captains scale base gold by level as gold * (lv + 9), so base 100 yields 1000 at
	/// level 1 and 2000 at level 11. Supports and reinforce cards add flat gold, and other types
	/// add nothing. Only the ring total is multiplied by the campaign rate and rounded; Item1 is
	/// ring and Item2 is gold.
	/// </summary>
	private Tuple<int, int> GetSellCardAddNum(List<SSvCard> cardList)
	{
		float campaignRate = (this.campaignInfo != null) ? this.campaignInfo.param : 1f;
		int gold = 0;
		int ring = 0;
		foreach (SSvCard current in cardList)
		{
			if (current.type == GameDef.CARD_TYPE_UNIT)
			{
				SSvUnitBaseData unitBaseData = DataContext.GetUnitBaseData(current.bid, false);
				gold += unitBaseData.gold * (current.lv + 9);
				ring += unitBaseData.ring;
			}
			else if (current.type == GameDef.CARD_TYPE_CAPTAIN)
			{
				SSvCaptainBaseData captainBaseData = DataContext.GetCaptainBaseData(current.bid, false);
				gold += captainBaseData.gold * (current.lv + 9);
				ring += captainBaseData.ring;
			}
			else if (current.type == GameDef.CARD_TYPE_SUPPORT)
			{
				SSvSupportBaseData supportBaseData = DataContext.GetSupportBaseData(current.bid, false);
				gold += supportBaseData.gold;
				ring += supportBaseData.ring;
			}
			else if (current.type == GameDef.CARD_TYPE_REINFORCE)
			{
				SSvReinforceCardBaseData reinforceCardBaseData = DataContext.GetReinforceCardBaseData(current.bid, false);
				gold += reinforceCardBaseData.gold;
				ring += reinforceCardBaseData.ring;
			}
		}
		ring = Mathf.RoundToInt((float)ring * campaignRate);
		return new Tuple<int, int>(ring, gold);
	}

	/// <summary>
	/// Touch input comes back whatever the result, but counts, the selection and the list refresh
	/// only on success.
	/// </summary>
	private void SellCardStart(SSvCard[] cardList, UnitCardListWin win)
	{
		this.manager.TouchEvent = false;
		this.SellCard(cardList, delegate(bool success)
		{
			this.manager.TouchEvent = true;
			if (success)
			{
				UnitCardListDataModel.Instance.MemoState = UnitCardListDataModel.MEMO_STATE.NO_MEMO;
				this.manager.ResetChangedValue();
				this.manager.ClickResetBtn();
				this.manager.PossessionNum = UserInfo.Inst.CardNum;
				this.manager.NowTypeNum = UserInfo.Inst.Gold;
				this.UpdateList(cardList, win);
			}
		});
	}

	private void SellCard(SSvCard[] cardList, Action<bool> del)
	{
		List<long> uniqIdList = new List<long>();
		foreach (SSvCard card in cardList)
		{
			uniqIdList.Add(card.uniq_id);
		}
		this.SellCardRequest(uniqIdList.ToArray(), del);
	}

	/// <summary>
	/// Gold is overwritten with after_gold, while both chip kinds are incremented. RemoveAll
	/// returns how many cards it removed, so UnitCardNum and ReinforceCardNum drop only by cards of
	/// their own type. Other types stay in CardList here and are removed later by UpdateList. del
	/// receives the success flag even on failure.
	/// </summary>
	private void SellCardRequest(long[] cardUniqIds, Action<bool> del)
	{
		base.Request(GameSellCardRequest.Create(cardUniqIds), delegate(bool success, ServerWebResponse response)
		{
			if (success)
			{
				GameSellCardResponse gameSellCardResponse = response as GameSellCardResponse;
				if (gameSellCardResponse != null)
				{
					UserInfo.Inst.Gold = gameSellCardResponse.after_gold;
					UserInfo.Inst.SChip += gameSellCardResponse.get_ring;
					UserInfo.Inst.SSChip += gameSellCardResponse.get_ss;
					for (int i = 0; i < cardUniqIds.Length; i++)
					{
						long uid = cardUniqIds[i];
						UserInfo.Inst.UnitCardNum -= UserInfo.Inst.CardList.RemoveAll((SSvCard t) => t.uniq_id == uid && t.type == GameDef.CARD_TYPE_UNIT);
						UserInfo.Inst.ReinforceCardNum -= UserInfo.Inst.CardList.RemoveAll((SSvCard t) => t.uniq_id == uid && t.type == GameDef.CARD_TYPE_REINFORCE);
					}
				}
			}
			if (del != null)
			{
				del(success);
			}
		}, true);
	}

	/// <summary>
	/// Removes each sold card by unique id regardless of type, then reloads the window.
	/// </summary>
	private void UpdateList(SSvCard[] deleteCards, UnitCardListWin win)
	{
		for (int i = 0; i < deleteCards.Length; i++)
		{
			SSvCard deleteCard = deleteCards[i];
			UserInfo.Inst.CardList.RemoveAll((SSvCard t) => t.uniq_id == deleteCard.uniq_id);
		}
		win.ReLoadMultiCondition(null, null, true);
	}

	/// <summary>
	/// Maps the current tab to its stored sort key; tabs not listed get string.Empty.
	/// </summary>
	private string GetSortKey()
	{
		switch (this.manager.CurrentTabType)
		{
		case BelongingsList.BelongingsTabType.UNIT:
			return "sell_items_unit_sort_key";
		case BelongingsList.BelongingsTabType.SHIP:
			return "sell_items_ship_sort_key";
		case BelongingsList.BelongingsTabType.SUPPORT:
			return "sell_items_support_sort_key";
		default:
			return string.Empty;
		}
	}

	/// <summary>
	/// Picks the window from currentExtractType rather than from the argument. Only the
	/// ship/support window receives the current tab.
	/// </summary>
	protected override void OpenExtractWin(ExtractWindowType extractType)
	{
		switch (this.currentExtractType)
		{
		case ExtractWindowType.UNIT_REINFORCE:
			SellUnitCardExtractWin.Open(new Action<List<SSvCard>>(this.SelectFilter), null);
			break;
		case ExtractWindowType.SHIP_SUPPORT:
			SellShipCardExtractWin.Open(this.manager.CurrentTabType, new Action<List<SSvCard>>(this.SelectFilter), null);
			break;
		}
	}

	/// <summary>
	/// A null or empty result only shows a warning and keeps the current selection. Otherwise the
	/// cards become the pending extraction, and LoadStartInit queues their SelectedNum icons before
	/// the list reloads with an empty filter group list. The shared filter name is reset to match.
	/// Selection numbers run down from the count as in LoadStartInit, and SelectUnitAction then
	/// updates the totals.
	/// </summary>
	private void SelectFilter(List<SSvCard> cardList)
	{
		if (cardList == null || cardList.Count == 0)
		{
			CommonDialog.ShowOKDialog(null, Localization.Get("SELL_EXTRACT_UNIT_WARNING_MESSAGE"), Localization.Get("SELL_EXTRACT_WARNING_BUTTON"), null, null, null, false, null);
			return;
		}
		this.cardExtractList = cardList;
		this.LoadStartInit();
		if (this.currentExtractType == ExtractWindowType.UNIT_REINFORCE)
		{
			this.manager.UnitListController.ReLoadMultiCondition(new List<FilterGroup>(), null, false);
			if (BelongingsListManager.Instance != null)
			{
				BelongingsListManager.Instance.FilterName = SortAndFilterDef.SortAndFilterContext.GetUnitAndHelperFilterName(new List<FilterGroup>());
			}
		}
		else if (this.currentExtractType == ExtractWindowType.SHIP_SUPPORT)
		{
			this.manager.UnitListController.ReLoadMultiCondition(new List<FilterGroup>(), null, false);
			if (BelongingsListManager.Instance != null)
			{
				BelongingsListManager.Instance.FilterName = SortAndFilterDef.SortAndFilterContext.GetUnitAndHelperFilterName(new List<FilterGroup>());
			}
		}
		List<Tuple<SSvCard, int>> selection = new List<Tuple<SSvCard, int>>();
		int selectNo = cardList.Count;
		foreach (SSvCard current in cardList)
		{
			selection.Add(new Tuple<SSvCard, int>(current, selectNo));
			selectNo--;
		}
		this.SelectUnitAction(selection);
	}
}
