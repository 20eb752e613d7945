using System.Collections.Generic;
using UnityEngine;

namespace CommonTrader
{
	/// <summary>
	/// Runs a trader screen: lists the model's offers in the view, and on a tap asks how many to
	/// trade (when several are allowed), confirms, sends the trade and updates the view with the
	/// result. The back key is locked while a trade is in progress.
	/// </summary>
	public class CommonTraderController
	{
		/// <summary>
		/// At most this many trades are made at once.
		/// </summary>
		private const int MaxChangeNum = 100;

		private CommonTraderView view;

		private CommonTraderModelBase model;

		private bool isMultiChange;

		private Dictionary<CommonTraderItem, CommonTraderContainerView> itemViews = new Dictionary<CommonTraderItem, CommonTraderContainerView>();

		public bool BackKeyLock { get; private set; }

		/// <summary>
		/// Lists the model's offers in the view; listIsNullKey names the text shown when there are
		/// none. With isMultiChange an offer can be traded several times at once.
		/// </summary>
		public void Setup(CommonTraderView view, CommonTraderModelBase model, string listIsNullKey, bool isMultiChange = true)
		{
			this.view = view;
			this.model = model;
			this.isMultiChange = isMultiChange;
			itemViews.Clear();

			List<CommonTraderItem> items = model.ItemList;
			bool isEmpty = items == null || items.Count == 0;
			if (view.textListIsNull != null)
			{
				view.textListIsNull.text = Localization.Get(listIsNullKey);
				view.textListIsNull.gameObject.SetActive(isEmpty);
			}
			if (isEmpty)
			{
				return;
			}

			List<CommonTraderContainerView> containers = new List<CommonTraderContainerView>();
			foreach (CommonTraderItem item in items)
			{
				CommonTraderItem target = item;
				CommonTraderContainerView container = CommonTraderContainerView.Create(target, () => OnSelect(target), null);
				itemViews[target] = container;
				containers.Add(container);
			}
			view.AddItem(containers);
		}

		private void OnSelect(CommonTraderItem item)
		{
			if (BackKeyLock)
			{
				return;
			}

			int maxChangeNum = 1;
			if (isMultiChange && item.CostNum > 0)
			{
				maxChangeNum = item.CostType.ToResourceNum() / item.CostNum;
				if (item.RemainingCount > 0 && item.RemainingCount < maxChangeNum)
				{
					maxChangeNum = item.RemainingCount;
				}
				if (maxChangeNum > MaxChangeNum)
				{
					maxChangeNum = MaxChangeNum;
				}
			}

			if (maxChangeNum > 1)
			{
				SeManager.PlaySE(SECommonDef.WINDOW_OPEN);
				GoodsDrumrollWin.Open(item.Name, item.BaseID, item.CostItemID, item.CostNum, maxChangeNum, (WindowBase wb, int itemID, int changeNum, int useNum) => {
					wb.Close(SECommonDef.NONE);
					Confirm(item, changeNum, false);
				});
			}
			else
			{
				Confirm(item, 1, true);
			}
		}

		private void Confirm(CommonTraderItem item, int changeNum, bool isOpenSE)
		{
			string costName = ItemContext.GetItemName(item.CostItemID);
			string message;
			if (changeNum > 1)
			{
				message = Localization.Get("UNIT_TRADER_CONFIRM_MESSAGE_MULTI").Replace("[item]", item.Name).Replace("[item_num]", changeNum.ToString()).Replace("[cost]", costName).Replace("[num]", (item.CostNum * changeNum).ToString());
			}
			else
			{
				message = Localization.Get("UNIT_TRADER_CONFIRM_MESSAGE").Replace("[item]", item.Name).Replace("[cost]", costName).Replace("[num]", item.CostNum.ToString());
			}

			if (isOpenSE)
			{
				SeManager.PlaySE(SECommonDef.WINDOW_OPEN);
			}
			CommonDialog.ShowYesNoDialog(
				Localization.Get("UNIT_TRADER_CONFIRM_TITLE"),
				message,
				Localization.Get("UNIT_TRADER_CONFIRM_NO"),
				Localization.Get("UNIT_TRADER_CONFIRM_YES"),
				() => {
					CommonDialog.ClosePeekDialog();
				},
				() => {
					CommonDialog.ClosePeekDialog();
					Trade(item, changeNum);
				});
		}

		private void Trade(CommonTraderItem item, int changeNum)
		{
			BackKeyLock = true;
			view.TouchCollider = true;
			bool sent = model.TradeStart(item, changeNum, OnTradeFinished);
			if (!sent)
			{
				BackKeyLock = false;
				view.TouchCollider = false;
			}
		}

		private void OnTradeFinished(bool success, GetItem[] gotItems, bool isGotPBCard, CommonTraderItem item, int gachaId)
		{
			BackKeyLock = false;
			view.TouchCollider = false;
			if (!success)
			{
				return;
			}

			view.UpdateResourceCount();
			CommonTraderContainerView container;
			if (item != null && itemViews.TryGetValue(item, out container) && container != null)
			{
				container.UpdateInfo();
			}

			if (isGotPBCard)
			{
				CommonDialog.ShowOKDialog(string.Empty, Localization.Get("GASHA_CHIP_TRADE_ITEM_TXT_CARD_SENT_TO_PRESENTBOX"), "OK", null, () => {
					CommonDialog.ClosePeekDialog(false);
				});
			}
		}
	}
}
