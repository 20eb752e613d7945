/*
 * Runs the parts tab of the sell screen. It loads the owned parts with a saved sort and turns each
 * selection change into counts and sale totals on the shared manager. Selected unique ids are
 * matched against UserInfo.Inst.PartsList before any total is computed. A sale goes through a
 * confirmation window, then a campaign-expiry check, then the sell request. The request updates
 * cached gold, chips and parts before the list reloads. The extract window is a second path: it
 * preselects a filtered set of parts.
 */
using SortAndFilterDef;
using System;
using System.Collections.Generic;
using System.Linq;

public class SellParts : SellCommon
{
	private const string SELL_ITEMS_PARTS_SORT_KEY = "sell_items_parts_sort_key";

	public SellParts(BelongingsListManager manager, SSvCampaignList campaign) : base(manager, campaign)
	{
	}

	/// <summary>
	/// The saved sort falls back to GET_NEW. The callbacks are attached after the load starts; from
	/// then on the controller reports sort changes and selections back here.
	/// </summary>
	public void LoadPartsList()
	{
		base.SetupExtractBtnEvent(SellCommon.ExtractWindowType.PARTS);
		base.Init();
		this.manager.PartsListController.LoadItemStart(SortAndFilterDef.PartsFilterType.ALL, this.manager.LoadPartsSortInfo("sell_items_parts_sort_key", SortAndFilterDef.PartsSortType.GET_NEW), new Action(this.LoadStartInit), null, true, true);
		this.manager.PartsSortChangedAction = new Action<SortAndFilterDef.PartsSortType>(this.SavePartsSortData);
		this.manager.PartsListController.SelectedAction = new Action<List<Tuple<long, int>>>(this.SelectPartsAction);
		this.manager.PartsListController.SelectedFinished = new Action<List<long>>(this.SelectPartsFinish);
	}

	/// <summary>
	/// Saves under the same key LoadPartsList reads, so the tab reopens in the last order used.
	/// </summary>
	private void SavePartsSortData(SortAndFilterDef.PartsSortType sortType)
	{
		this.manager.SavePartsSortInfo("sell_items_parts_sort_key", sortType);
	}

	protected override void LoadStartInit()
	{
		this.manager.PossessionNum = UserInfo.Inst.PartsNum;
		this.manager.PossessionMax = UserInfo.Inst.PartsMax;
		this.manager.SelectMax = -1;
	}

	/// <summary>
	/// SelectNum counts every selected entry, but only ids still found in UserInfo.Inst.PartsList
	/// feed the totals. Reset and decision buttons enable as soon as anything is selected.
	/// </summary>
	private void SelectPartsAction(List<Tuple<long, int>> selectedData)
	{
		this.manager.SelectNum = selectedData.Count;
		this.manager.EnableResetBtn = (this.manager.EnableDecisionBtn = (selectedData.Count > 0));
		List<SSvInventoryParts> selectedList = new List<SSvInventoryParts>();
		using (List<Tuple<long, int>>.Enumerator enumerator = selectedData.GetEnumerator())
		{
			while (enumerator.MoveNext())
			{
				Tuple<long, int> item = enumerator.Current;
				SSvInventoryParts parts = UserInfo.Inst.PartsList.Find((SSvInventoryParts t) => t.uniq_id == item.Item1);
				if (parts != null)
				{
					selectedList.Add(parts);
				}
			}
		}
		// Item1 is the campaign-scaled ring total and Item2 the gold total.
		Tuple<int, int> sellPartsAddNum = this.GetSellPartsAddNum(selectedList);
		this.manager.GetTypeNum = sellPartsAddNum.Item1;
		this.manager.GetTypeNum2 = sellPartsAddNum.Item2;
	}

	/// <summary>
	/// Resolves ids the same way as SelectPartsAction. The window takes gold before ring, hence
	/// Item2 then Item1. Only the callback that calls CheckCampaign continues the sale.
	/// </summary>
	private void SelectPartsFinish(List<long> selectedData)
	{
		List<SSvInventoryParts> partsList = new List<SSvInventoryParts>();
		using (List<long>.Enumerator enumerator = selectedData.GetEnumerator())
		{
			while (enumerator.MoveNext())
			{
				long uid = enumerator.Current;
				SSvInventoryParts parts = UserInfo.Inst.PartsList.Find((SSvInventoryParts t) => t.uniq_id == uid);
				if (parts != null)
				{
					partsList.Add(parts);
				}
			}
		}
		Tuple<int, int> sellPartsAddNum = this.GetSellPartsAddNum(partsList);
		if (partsList != null)
		{
			SellConfirmation.OpenSellPartsWin(string.Format(Localization.Get("SELL_CONFIRMATION_TITLE"), partsList.Count), partsList.ToArray(), sellPartsAddNum.Item2, sellPartsAddNum.Item1, null, null, delegate
			{
				SeManager.PlaySE(SECommonDef.WINDOW_CLOSE, false);
			}, delegate
			{
				this.CheckCampaign(partsList);
			}, null, Localization.Get("SELL_CONFIRMATION_OK"), Localization.Get("SELL_CONFIRMATION_NO"), DialogBase.Option.None);
		}
	}

	/// <summary>
	/// Sums sell_gold and sell_ring from each part's base data and skips parts without base data.
	/// Only the ring total is scaled by the campaign rate, which is 1 with no campaign. Example:
	/// ring 10 with param 1.2 gives RoundToInt(12.0) = 12; gold stays unscaled.
	/// </summary>
	private Tuple<int, int> GetSellPartsAddNum(List<SSvInventoryParts> selectedData)
	{
		float campaignRate = (this.campaignInfo != null) ? this.campaignInfo.param : 1f;
		int gold = 0;
		int ring = 0;
		foreach (SSvInventoryParts current in selectedData)
		{
			SSvPartsBaseData powerUpBaseData = DataContext.GetPowerUpBaseData(current.id, false);
			if (powerUpBaseData != null)
			{
				gold += powerUpBaseData.sell_gold;
				ring += powerUpBaseData.sell_ring;
			}
		}
		ring = UnityEngine.Mathf.RoundToInt((float)ring * campaignRate);
		return new Tuple<int, int>(ring, gold);
	}

	/// <summary>
	/// When a held campaign's end_ms has passed, it is dropped before selling, so later totals use
	/// rate 1. carryOn is set by the selling callback, which makes the second callback skip its
	/// reset and reload once a sale has started.
	/// </summary>
	private void CheckCampaign(List<SSvInventoryParts> partsList)
	{
		if (this.campaignInfo != null && TimeManager.CurrentTime > this.campaignInfo.end_ms)
		{
			this.campaignInfo = null;
			bool carryOn = false;
			CommonDialog.ShowYesNoDialog(null, Localization.Get("SELL_CAMPAIGN_WANING"), Localization.Get("SELL_RARITY_COMFIRMATION_NO"), Localization.Get("SELL_RARITY_COMFIRMATION_YES"), null, delegate
			{
				carryOn = true;
				CommonDialog.ClosePeekDialog(false);
				this.SellPartsStart(partsList.ToArray(), this.manager.PartsListController);
			}, delegate
			{
				if (carryOn)
				{
					return;
				}
				this.manager.ResetChangedValue();
				this.manager.ClickResetBtn();
				this.manager.PartsListController.PartsList = UserInfo.Inst.PartsList;
				this.manager.PartsListController.ReLoad(SortAndFilterDef.PartsFilterType.NONE, SortAndFilterDef.PartsSortType.NONE, true, true);
			}, null, false, null, false);
			return;
		}
		this.SellPartsStart(partsList.ToArray(), this.manager.PartsListController);
	}

	/// <summary>
	/// Touch input stays blocked until the request returns. The callback then refreshes counts,
	/// gold, the selection and the list whether or not the sale succeeded.
	/// </summary>
	private void SellPartsStart(SSvInventoryParts[] partsList, EquipPartsListWin win)
	{
		this.manager.TouchEvent = false;
		this.SellPartsStart(partsList, delegate(bool success)
		{
			this.manager.TouchEvent = true;
			this.manager.PossessionNum = UserInfo.Inst.PartsNum;
			this.manager.NowTypeNum = UserInfo.Inst.Gold;
			this.manager.ResetChangedValue();
			this.manager.ClickResetBtn();
			win.PartsList = UserInfo.Inst.PartsList;
			win.ReLoad(SortAndFilterDef.PartsFilterType.NONE, SortAndFilterDef.PartsSortType.NONE, true, true);
		});
	}

	private void SellPartsStart(SSvInventoryParts[] partsList, Action<bool> del)
	{
		List<long> uniqIdList = new List<long>();
		foreach (SSvInventoryParts parts in partsList)
		{
			uniqIdList.Add(parts.uniq_id);
		}
		this.SellPartsRequest(uniqIdList.ToArray(), del);
	}

	/// <summary>
	/// Gold is overwritten with the server's after_gold, while chips are increased by get_ring.
	/// PartsNum drops by the number of ids sent. del also runs on failure and receives the success
	/// flag.
	/// </summary>
	private void SellPartsRequest(long[] uniqIds, Action<bool> del)
	{
		base.Request(GameSellPartsRequest.Create(uniqIds), delegate(bool success, ServerWebResponse response)
		{
			if (success)
			{
				GameSellPartsResponse gameSellPartsResponse = response as GameSellPartsResponse;
				if (gameSellPartsResponse != null)
				{
					UserInfo.Inst.Gold = gameSellPartsResponse.after_gold;
					UserInfo.Inst.SChip += gameSellPartsResponse.get_ring;
					UserInfo.Inst.PartsNum -= uniqIds.Length;
					for (int i = 0; i < uniqIds.Length; i++)
					{
						long uid = uniqIds[i];
						UserInfo.Inst.PartsList.RemoveAll((SSvInventoryParts t) => t.uniq_id == uid);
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
	/// Only the PARTS type opens a window; other types do nothing.
	/// </summary>
	protected override void OpenExtractWin(SellCommon.ExtractWindowType extractType)
	{
		if (extractType == SellCommon.ExtractWindowType.PARTS)
		{
			SellPartsExtractWin.Open(new Action<List<SSvInventoryParts>>(this.SelectFilter), null);
		}
	}

	/// <summary>
	/// A null or empty result only shows a warning. Otherwise selection numbers run down from the
	/// count, so three parts become 3, 2, 1 in list order. The list reloads without a new filter or
	/// sort, and SelectPartsAction recomputes totals as a manual pick would.
	/// </summary>
	private void SelectFilter(List<SSvInventoryParts> partsList)
	{
		if (partsList == null || partsList.Count == 0)
		{
			CommonDialog.ShowOKDialog(null, Localization.Get("SELL_EXTRACT_PARTS_WARNING_MESSAGE"), Localization.Get("SELL_EXTRACT_WARNING_BUTTON"), null, null, null, false, null);
			return;
		}
		List<Tuple<long, int>> selection = new List<Tuple<long, int>>();
		int selectNo = partsList.Count;
		using (List<SSvInventoryParts>.Enumerator enumerator = partsList.GetEnumerator())
		{
			while (enumerator.MoveNext())
			{
				SSvInventoryParts current = enumerator.Current;
				selection.Add(new Tuple<long, int>(current.uniq_id, selectNo--));
			}
		}
		this.LoadStartInit();
		this.manager.PartsListController.PartsState(selection);
		this.manager.PartsListController.ReLoad(SortAndFilterDef.PartsFilterType.NONE, SortAndFilterDef.PartsSortType.NONE, false, false);
		this.SelectPartsAction(selection);
	}
}
