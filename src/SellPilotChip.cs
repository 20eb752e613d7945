/*
 * Runs the pilot-chip sell screen. LoadPilotChipStart loads the list through the manager's pilot
 * chip controller and hooks the selection callbacks. Each selection change recomputes the gold
 * shown, and finishing a selection opens a confirmation window. Confirming goes through
 * CheckCampaign, which re-checks whether the sale campaign has expired, and the chip ids are then
 * sent in one sell request. On a successful response the cached gold, chip count and chip list in
 * UserInfo are updated before the screen is reset and reloaded. Prices come from each chip's base
 * data, scaled by the campaign rate held in campaignInfo.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 売却機能 パイロットチップ用処理.
/// </summary>
public class SellPilotChip : SellCommon
{
	/// <summary>ソートの保存キー.</summary>
	private const string SELL_ITEMS_PILOT_CHIP_SORT_KEY = "sell_items_pilot_chip_sort_key";

	/// <summary>.
	/// コンストラクタ.
	/// </summary>
	/// <param name="manager">所持品リストマネージャ.</param>
	/// <param name="campaign">売却キャンペーン.</param>
	public SellPilotChip (BelongingsListManager manager, SSvCampaignList campaign) : base (manager, campaign) { }

	/// <summary>
	/// パイロットチップリストの読み込み.
	/// </summary>
	public void LoadPilotChipStart()
	{
		// NONE sets up the extract button with no extract window type for pilot chips, unlike the
		// V parts screen, which passes VPARTS.
		SetupExtractBtnEvent(ExtractWindowType.NONE);

		Init();
		// The sort stored under this class's key is used, with GET_HIGH passed as the default
		// sort, and LoadStartInit is handed over as the load callback.
		manager.PilotChipListController.LoadItemStart(
			new List<FilterGroup>(),
			manager.LoadPilotChipSortInfo(SELL_ITEMS_PILOT_CHIP_SORT_KEY, SortAndFilterDef.UnitSortType.GET_HIGH),
			LoadStartInit,
			null,
			true,
			true,
			false
		);
		// Every sort change is written back under the same key, so the next LoadPilotChipStart
		// restores it.
		manager.PilotChipSortChangedAction = SavePilotChipSortData;

		manager.PilotChipListController.SelectedAction = SelectPilotChipAction;
		manager.PilotChipListController.SelectedFinished = SelectPilotChipFinish;
	}

	/// <summary>
	/// パイロットチップのソートの保存.
	/// </summary>
	/// <param name="sortType">ソートデータ.</param>
	private void SavePilotChipSortData(List<SortAndFilterDef.UnitSortType> sortType)
	{
		manager.SavePilotChipSortInfo(SELL_ITEMS_PILOT_CHIP_SORT_KEY, sortType);
	}

	/// <summary>
	/// 表示更新処理.
	/// </summary>
	protected override void LoadStartInit()
	{
		manager.SelectMax = -1;
	}

	/// <summary>
	/// パイロットチップのアクション.
	/// </summary>
	/// <param name="selectedData">選択されたデータ.</param>
	private void SelectPilotChipAction(List<Tuple<long, int>> selectedData)
	{
		// Reset and decision buttons are enabled only while at least one chip is selected; an
		// empty selection sets the count to 0 and disables both.
		manager.SelectNum = selectedData.Count;

		manager.EnableResetBtn = manager.EnableDecisionBtn = (selectedData.Count > 0);

		List<SSvInventoryPilotChip> tPilotChipList = new List<SSvInventoryPilotChip>();

		foreach (var p in selectedData)
		{
			// Selected ids missing from UserInfo's chip list are skipped, so the gold totals cover
			// only chips still held.
			var pilotChip = UserInfo.Inst.PilotChipList.Find(t => t.u_id == p.Item1);

			if (pilotChip != null)
			{
				tPilotChipList.Add(pilotChip);
			}
		}

		// Item1 is the campaign-scaled total and Item2 the base total, stored in GetTypeNum and
		// GetTypeNum2 respectively.
		var addNum = GetSellPilotChipAddNum(tPilotChipList);
		manager.GetTypeNum = addNum.Item1;
		manager.GetTypeNum2 = addNum.Item2;
	}

	/// <summary>
	/// パイロットチップ選択完了.
	/// </summary>
	/// <param name="selectedData">選択されたデータ.</param>
	private void SelectPilotChipFinish(List<long> selectedData)
	{
		List<SSvInventoryPilotChip> pilotChipList = new List<SSvInventoryPilotChip>();
		foreach (long uid in selectedData)
		{
			var pilotChip = UserInfo.Inst.PilotChipList.Find(t => t.u_id == uid);

			if (pilotChip != null)
			{
				pilotChipList.Add(pilotChip);
			}
		}

		// The tuple is read crosswise: nextGold takes the base total (Item2) and addGold the
		// scaled total (Item1), and both are passed in that order to the confirmation window.
		var addNum = GetSellPilotChipAddNum(pilotChipList);
		int nextGold = addNum.Item2;
		int addGold = addNum.Item1;

		if (pilotChipList != null)
		{
			// Cancelling only plays the close sound; confirming hands the resolved chip list, not
			// the raw ids, to CheckCampaign.
			SellConfirmation.OpenSellPilotChipWin(
				string.Format(Localization.Get("SELL_CONFIRMATION_TITLE"), pilotChipList.Count),
				pilotChipList.ToArray(),
				nextGold,
				addGold,
				null,
				null,
				() => { SeManager.PlaySE(SECommonDef.WINDOW_CLOSE, false); },
				() => { CheckCampaign(pilotChipList); },
				null,
				Localization.Get("SELL_CONFIRMATION_OK"),
				Localization.Get("SELL_CONFIRMATION_NO"),
				DialogBase.Option.None
			);
		}
	}

	/// <summary>
	/// 売却のゴールド数を取得.
	/// </summary>
	/// <param name="pilotChipList">売却するパイロットチップリスト.</param>
	private Tuple<int, int> GetSellPilotChipAddNum(List<SSvInventoryPilotChip> pilotChipList)
	{
		// Without a campaign the rate is 1, so both totals are equal. Example: chips with
		// sale_gold 100 and 250 at a rate of 1.2 give nowGold 350 and resultGold RoundToInt(420) =
		// 420.
		float rate = campaignInfo != null ? campaignInfo.param : 1f;
		int nowGold = 0;
		int resultGold = 0;
		foreach (var p in pilotChipList)
		{
			SSvPilotChipBaseData data = DataContext.GetPilotChipBaseData(p.b_id);
			// Chips whose base data cannot be found add nothing to either total.
			if (data != null)
			{
				nowGold += data.sale_gold;
			}
		}

		resultGold = Mathf.RoundToInt(nowGold * rate);

		return new Tuple<int, int>(resultGold, nowGold);
	}


	/// <summary>
	/// キャンペーンの確認.
	/// </summary>
	/// <param name="pilotChipList">pilotChipList</param>
	private void CheckCampaign (List<SSvInventoryPilotChip> pilotChipList)
	{
		// Campaign end is compared with the current time only at confirmation, so an expiry while
		// the window was open is caught here. campaignInfo is cleared first, so every later total
		// uses rate 1.
		if (campaignInfo != null && TimeManager.CurrentTime > campaignInfo.end_ms) {

			campaignInfo = null;

			// carryOn lets the second callback return early if it runs after the first has already
			// started the sale, so the selection is not also reset.
			bool carryOn = false;

			CommonDialog.ShowYesNoDialog (
				null,
				Localization.Get ("SELL_CAMPAIGN_WANING"),
				Localization.Get ("SELL_RARITY_COMFIRMATION_NO"),
				Localization.Get ("SELL_RARITY_COMFIRMATION_YES"),
				null,
				() => {
					// はい.
					carryOn = true;

					CommonDialog.ClosePeekDialog (false);

					SellPilotChipStart (pilotChipList.ToArray (), manager.PilotChipListController);

				},
				() => {
					// いいえ.

					if (carryOn) { return; }

					// Declining clears the selection and rebuilds the list from UserInfo without
					// selling.
					manager.ResetChangedValue ();

					manager.ClickResetBtn ();

					manager.PilotChipListController.PilotChipList = UserInfo.Inst.PilotChipList;

					manager.PilotChipListController.ReLoad (null, null, true, true);
				}
			);

		} else {

			SellPilotChipStart (pilotChipList.ToArray (), manager.PilotChipListController);
		}
	}

	/// <summary>
	/// パイロットチップ売却開始.
	/// </summary>
	/// <param name="pilotChipList">pilotChipList</param>
	/// <param name="win">win</param>
	private void SellPilotChipStart (SSvInventoryPilotChip[] pilotChipList, PilotChipListWin win)
	{
		// Touch input stays off until the request answers. It is turned back on whether or not the
		// sale succeeded.
		manager.TouchEvent = false;

		SellPilotChipStart (pilotChipList, (success) => {

			manager.TouchEvent = true;

			if (success) {

				// SellPilotChipRequest has already updated UserInfo by this point, so the counters
				// and the list are refreshed from it.
				manager.PossessionNum = UserInfo.Inst.PilotChipNum;

				manager.NowTypeNum = UserInfo.Inst.Gold;

				manager.ResetChangedValue ();

				manager.ClickResetBtn ();

				win.PilotChipList = UserInfo.Inst.PilotChipList;

				win.ReLoad (null, null, true, true);
			}
		});
	}

	/// <summary>
	/// パイロットチップ売却開始.
	/// </summary>
	/// <param name="pilotChipList">pilotChipList</param>
	/// <param name="del">del</param>
	private void SellPilotChipStart (SSvInventoryPilotChip[] pilotChipList, Action<bool> del)
	{
		// Only the unique ids are sent in the request.
		List<long> temp = new List<long> ();

		foreach (var p in pilotChipList) {
			temp.Add (p.u_id);
		}

		SellPilotChipRequest (temp.ToArray (), del);
	}

	/// <summary>
	/// パイロットチップ売却リクエスト.
	/// </summary>
	/// <param name="pilotChipUniqId">pilotChipUniqId</param>
	/// <param name="del">del</param>
	private void SellPilotChipRequest (long[] pilotChipUniqId, Action<bool> del)
	{
		Request (
			GameSellPilotChipRequest.Create (pilotChipUniqId),
			(success, response) => {

				if (success) {
					GameSellPilotChipResponse res = response as GameSellPilotChipResponse;
					if (res != null) {

						// Gold is taken from the server's after_gold rather than added locally.
						// The count drops by the number of ids sent, and each id is removed from
						// the cached list.
						UserInfo.Inst.Gold = res.after_gold;

						UserInfo.Inst.PilotChipNum -= pilotChipUniqId.Length;

						foreach (long uid in pilotChipUniqId) {

							UserInfo.Inst.PilotChipList.RemoveAll (t => t.u_id == uid);
						}
					}
				}
			
				// del receives the request's success flag even when the response could not be read
				// as a pilot chip sell response.
				if (del != null) {

					del (success);
				}
			});
	}
}
