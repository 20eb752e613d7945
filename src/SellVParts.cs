/*
 * Runs the V parts sell screen with the same flow as the pilot chip screen. The list is loaded
 * through VPartsListController with a saved sort, gold is recomputed on every selection change,
 * and a confirmation window opens when the selection is finished. Campaign expiry is rechecked at
 * confirmation, and the parts are sent in one sell request. Totals come from each part's own
 * s_gold. The extract window, enabled with VPARTS, returns a list of parts that SelectFilter
 * applies as the current selection. A successful sale updates gold, count and list in UserInfo and
 * then refreshes the screen.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 売却機能 Vパーツ用処理.
/// </summary>
public class SellVParts : SellCommon
{
	/// <summary>ソートの保存キー.</summary>
	private const string SELL_ITEMS_VPARTS_SORT_KEY = "sell_items_vParts_sort_key";

	/// <summary>
	/// コンストラクタ.
	/// </summary>
	/// <param name="manager">所持品リストマネージャ.</param>
	/// <param name="campaign">売却キャンペーン.</param>
	public SellVParts(BelongingsListManager manager, SSvCampaignList campaign) : base(manager, campaign) { }

	/// <summary>
	/// Vパーツリストの読み込み.
	/// </summary>
	public void LoadVPartsList()
	{
		// VPARTS makes the extract button reach OpenExtractWin below, which opens
		// SellVPartsExtractWin.
		SetupExtractBtnEvent(ExtractWindowType.VPARTS);

		Init();
		// Loads with the ALL filter and the sort saved under this class's key, with GET_NEW passed
		// as the default sort.
		manager.VPartsListController.LoadItemStart(
			SortAndFilterDef.VPartsFilterType.ALL,
			manager.LoadVPartsSortInfo(SELL_ITEMS_VPARTS_SORT_KEY, SortAndFilterDef.VPartsSortType.GET_NEW),
			LoadStartInit,
			null,
			true,
			true,
			false
		);
		// Each sort change is saved under the same key so the next load restores it.
		manager.VPartsSortChangedAction = SaveVPartsSortData;

		manager.VPartsListController.SelectedAction = SelectVPartsAction;
		manager.VPartsListController.SelectedFinished = SelectVPartsFinish;
	}

	/// <summary>
	/// 表示更新処理.
	/// </summary>
	protected override void LoadStartInit()
	{
		// Also refreshes the held count and capacity. SelectFilter calls this directly, so the
		// counters are current before an extracted selection is applied.
		manager.PossessionNum = UserInfo.Inst.VPartsNum;
		manager.PossessionMax = UserInfo.Inst.VPartsMax;
		manager.SelectMax = -1;
	}

	/// <summary>
	/// Vパーツのソートの保存.
	/// </summary>
	/// <param name="sortType">ソートデータ.</param>
	private void SaveVPartsSortData(SortAndFilterDef.VPartsSortType sortType)
	{
		manager.SaveVPartsSortInfo(SELL_ITEMS_VPARTS_SORT_KEY, sortType);
	}

	/// <summary>
	/// Vパーツのアクション.
	/// </summary>
	/// <param name="selectedData">選択されたデータ.</param>
	private void SelectVPartsAction(List<Tuple<long, int>> selectedData)
	{
		manager.SelectNum = selectedData.Count;
		// Both buttons are enabled only while the selection is non-empty.
		manager.EnableResetBtn = manager.EnableDecisionBtn = (selectedData.Count > 0);

		List<SSvInventoryArenaParts> tVpartsList = new List<SSvInventoryArenaParts>();

		foreach (var p in selectedData)
		{
			// Parts are matched by uniq_id; ids no longer in UserInfo's list are skipped and add
			// no gold.
			var vparts = UserInfo.Inst.VPartsList.Find(t => t.uniq_id == p.Item1);

			if (vparts != null)
			{
				tVpartsList.Add(vparts);
			}
		}

		var addNum = GetSellVPartsAddNum(tVpartsList);
		manager.GetTypeNum = addNum.Item1;
		manager.GetTypeNum2 = addNum.Item2;
	}

	/// <summary>
	/// Vパーツ選択完了.
	/// </summary>
	/// <param name="seletedData">選択されたデータ.</param>
	private void SelectVPartsFinish(List<long> seletedData)
	{
		List<SSvInventoryArenaParts> vpartsList = new List<SSvInventoryArenaParts>();
		foreach (long uid in seletedData)
		{
			var vparts = UserInfo.Inst.VPartsList.Find(t => t.uniq_id == uid);

			if (vparts != null)
			{
				vpartsList.Add(vparts);
			}
		}

		var addNum = GetSellVPartsAddNum(vpartsList);
		int nextGold = addNum.Item2;
		// nextGold takes the base total (Item2) and addGold the campaign-scaled total (Item1),
		// passed in that order to the confirmation window.
		int addGold = addNum.Item1;

		if (vpartsList != null)
		{
			// Cancelling only plays the close sound; confirming passes the resolved parts to
			// CheckCampaign.
			SellConfirmation.OpenSellVPartsWin(
				string.Format(Localization.Get("SELL_CONFIRMATION_TITLE"), vpartsList.Count),
				vpartsList.ToArray(),
				nextGold,
				addGold,
				null,
				null,
				() => { SeManager.PlaySE(SECommonDef.WINDOW_CLOSE, false); },
				() => { CheckCampaign(vpartsList); },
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
	/// <param name="vpartsList">売却するVパーツリスト.</param>
	private Tuple<int, int> GetSellVPartsAddNum(List<SSvInventoryArenaParts> vpartsList)
	{
		// Rate is 1 without a campaign. Example: parts with s_gold 80, 120 and 45 at rate 2 give
		// nowGold 245 and resultGold 490.
		float rate = campaignInfo != null ? campaignInfo.param : 1f;

		int nowGold = 0;
		int resultGold = 0;

		foreach (var p in vpartsList)
		{
			// The sale price is read from the inventory entry itself, with no base-data lookup.
			nowGold += p.s_gold;
		}

		resultGold = Mathf.RoundToInt(nowGold * rate);

		return new Tuple<int, int>(resultGold, nowGold);
	}

	/// <summary>
	/// キャンペーンの確認.
	/// </summary>
	/// <param name="vPartsList">vPartsList</param>
	private void CheckCampaign(List<SSvInventoryArenaParts> vPartsList)
	{
		// An expired campaign is dropped before asking, so every later total uses rate 1.
		if (campaignInfo != null && TimeManager.CurrentTime > campaignInfo.end_ms)
		{
			campaignInfo = null;

			// carryOn makes the second callback return early once the first has started the sale,
			// so the list is not reset as well.
			bool carryOn = false;
			CommonDialog.ShowYesNoDialog(
				null,
				Localization.Get("SELL_CAMPAIGN_WANING"),
				Localization.Get("SELL_RARITY_COMFIRMATION_NO"),
				Localization.Get("SELL_RARITY_COMFIRMATION_YES"),
				null,
				() =>
				{
					// はい.
					carryOn = true;
					CommonDialog.ClosePeekDialog(false);
					SellVPartsStart(vPartsList.ToArray(), manager.VPartsListController);
				},
				() =>
				{
					// いいえ.
					if (carryOn)
					{
						return;
					}

					// Declining clears the selection and reloads the list from UserInfo with NONE
					// filter and sort.
					manager.ResetChangedValue();
					manager.ClickResetBtn();
					manager.VPartsListController.VPartsList = UserInfo.Inst.VPartsList;
					manager.VPartsListController.ReLoad(SortAndFilterDef.VPartsFilterType.NONE, SortAndFilterDef.VPartsSortType.NONE, true, true);
				}
			);
		}
		else
		{
			SellVPartsStart(vPartsList.ToArray(), manager.VPartsListController);
		}
	}

	/// <summary>
	/// Vパーツ売却開始.
	/// </summary>
	/// <param name="vPartsList">vPartsList</param>
	/// <param name="win">win</param>
	private void SellVPartsStart(SSvInventoryArenaParts[] vPartsList, VPartsListWin win)
	{
		// Touch stays off until the request answers, then comes back on whether or not the sale
		// succeeded.
		manager.TouchEvent = false;

		SellVPartsStart(vPartsList, (success) =>
		{
			manager.TouchEvent = true;
			if (success)
			{
				// UserInfo was already updated by SellVPartsRequest, so counters and the list are
				// refreshed from it.
				manager.PossessionNum = UserInfo.Inst.VPartsNum;
				manager.NowTypeNum = UserInfo.Inst.Gold;
				manager.ResetChangedValue();
				manager.ClickResetBtn();
				win.VPartsList = UserInfo.Inst.VPartsList;
				win.ReLoad(SortAndFilterDef.VPartsFilterType.NONE, SortAndFilterDef.VPartsSortType.NONE, true, true);
			}
		});
	}

	/// <summary>
	/// Vパーツ売却開始.
	/// </summary>
	/// <param name="vPartsList">vPartsList</param>
	/// <param name="del">del</param>
	private void SellVPartsStart(SSvInventoryArenaParts[] vPartsList, Action<bool> del)
	{
		List<long> temp = new List<long>();
		foreach (var p in vPartsList)
		{
			// Only unique ids are sent in the request.
			temp.Add(p.uniq_id);
		}

		SellVPartsRequest(temp.ToArray(), del);
	}

	/// <summary>
	/// Vパーツ売却リクエスト.
	/// </summary>
	/// <param name="vpartsUniqIsd">vpartsUniqIsd</param>
	/// <param name="del">del</param>
	private void SellVPartsRequest(long[] vpartsUniqIsd, Action<bool> del)
	{
		Request(
			GameSellArenaPartsRequest.Create(vpartsUniqIsd),
			(success, response) =>
			{
				if (success)
				{
					var res = response as GameSellArenaPartsResponse;
					if (res != null)
					{
						// Gold is taken from the server's after_gold. The count drops by the
						// number of ids sent, and each id is removed from the cached list.
						UserInfo.Inst.Gold = res.after_gold;
						UserInfo.Inst.VPartsNum -= vpartsUniqIsd.Length;
						foreach (long uid in vpartsUniqIsd)
						{
							UserInfo.Inst.VPartsList.RemoveAll(t => t.uniq_id == uid);
						}
					}
				}
				// del receives the success flag even when the response could not be read as a
				// parts sell response.
				if (del != null)
				{
					del(success);
				}
			}
		);
	}

	/// <summary>
	/// ウィンドウのオープン.
	/// </summary>
	/// <param name="extractType">extractType</param>
	protected override void OpenExtractWin (ExtractWindowType extractType)
	{
		// Other extract types are ignored here.
		if (extractType == ExtractWindowType.VPARTS) {

			SellVPartsExtractWin.Open (SelectFilter, null);
		}
	}

	/// <summary>
	/// 選択したVパーツのみを表示.
	/// </summary>
	/// <param name="vPartsList">Vパーツリスト</param>
	private void SelectFilter(List<SSvInventoryArenaParts> vPartsList)
	{
		// A null or empty result only shows a warning; the current selection is left as it was.
		if (vPartsList == null || vPartsList.Count == 0) {

			CommonDialog.ShowOKDialog(null, Localization.Get("SELL_EXTRACT_PARTS_WARNING_MESSAGE"), Localization.Get("SELL_EXTRACT_WARNING_BUTTON"), null, null, null);

		} else {

			var selectDatas = new List<Tuple<long, int>>();

			int count = vPartsList.Count;

			foreach (var item in vPartsList) {

				// The second value counts down from the list length in list order: three parts get
				// 3, 2 and 1.
				selectDatas.Add(new Tuple<long, int>(item.uniq_id, count--));
			}

			LoadStartInit ();

			// Marks the extracted parts as selected, then reloads with the ALL filter and no sort
			// and updates the filter label to match.
			manager.VPartsListController.VPartsState (selectDatas);

			manager.VPartsListController.ReLoad(SortAndFilterDef.VPartsFilterType.ALL, SortAndFilterDef.VPartsSortType.NONE, false, false);

			BelongingsListManager.Instance.FilterName = SortAndFilterDef.SortAndFilterContext.GetVPartsFilterName(SortAndFilterDef.VPartsFilterType.ALL);

			// Calling the selection handler directly updates the count, buttons and gold totals as
			// if the user had picked these parts.
			SelectVPartsAction (selectDatas);
		}
	}
}
