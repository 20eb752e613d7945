/*
 * Holds the state of a unit-trade screen. Units arrive from one of three server list types and are
 * sorted and grouped by title. The user then picks a group through SelectTitleNo and a unit by its
 * index, and a trade request is sent. On success, the response callback subtracts the spent items
 * from this model and from the shared UserInfo instance, lowers the unit's remaining count, stores
 * the returned cards and calls the action passed with the request. SetTradeUnit must run first,
 * since both requests return false while TradeUnit is null.
 */
using System;
using System.Linq;
using System.Collections.Generic;


namespace UnitTrader
{
	public class UnitTraderDataModel : ConnectBase
	{
		/// <summary>
		/// Stored only when Request returns true, so a rejected request keeps the previous action.
		/// </summary>
		private Action onTradeExec;
		/// <summary>
		/// Count sent with the last special trade; the callback multiplies by it, e.g. NeedItemNum
		/// 3 and spTradeNum 2 deduct 6.
		/// </summary>
		private int spTradeNum;


		public UnitTraderDataModel(TraderMode mode, long now, int itemNum, int itemDef)
		{
			Mode = mode;
			Now = now;
			ItemNum = itemNum;
			ItemDef = itemDef;
			SelectTitleNo = 0;
		}


		public TraderMode Mode { get; private set; }
		public long Now { get; private set; }
		public UnitData[] AllUnitList { get; private set; }
		public int  ItemNum { get; private set; }
		public int ItemDef { get; private set; }
		public TitleUnitData[] TitleData { get; set; }
		public int SelectTitleNo { get; set; }
		public UnitData TradeUnit { get; private set; }
		public string TradeUnitName { get; private set; }
		public SSvGetCard[] GetCards { get; private set; }
		public SSvPresentCard[] PresentCards { get; private set; }
		public SSvCpProductDataOffer[] Offer { get; private set; }


		public void SetEvolveUnitData(SSvTicketUnitList[] list)
		{
			List<UnitData> unitDataList = new List<UnitData>();
			foreach (SSvTicketUnitList src in list) {
				unitDataList.Add(new UnitData(src));
			}
			AllUnitList = unitDataList.ToArray();
			// makeTitleData sorts this same array in place, so AllUnitList ends up in title order
			// too.
			TitleData = makeTitleData(AllUnitList);
		}


		public void SetCrossOmegaUnitData(SSvCrossomegaUnitList[] list)
		{
			List<UnitData> unitDataList = new List<UnitData>();
			foreach (SSvCrossomegaUnitList src in list) {
				unitDataList.Add(new UnitData(src));
			}
			AllUnitList = unitDataList.ToArray();
			TitleData = makeTitleData(AllUnitList);
		}


		public void SetSpUnitData(SSvChipUnitList[] list)
		{
			List<UnitData> unitDataList = new List<UnitData>();
			foreach (SSvChipUnitList src in list) {
				unitDataList.Add(new UnitData(src));
			}
			AllUnitList = unitDataList.ToArray();
			TitleData = makeTitleData(AllUnitList);
		}


		/// <summary>
		/// Sorts Arms items first, tied with each other, then the rest by base-data title
		/// ascending, and groups them by title. Callers index the returned groups by position
		/// through SelectTitleNo.
		/// </summary>
		private TitleUnitData[] makeTitleData(UnitData[] unitDataList)
		{
			// タイトルごとにソート
			Array.Sort(unitDataList, (a, b) => {
				if (a.ItemType == ItemType.Arms && b.ItemType == ItemType.Arms) { return 0; }
				if (a.ItemType == ItemType.Arms) { return -1; }
				if (b.ItemType == ItemType.Arms) { return 1; }
				var aData = DataContext.GetUnitBaseData(a.BaseID);
				var bData = DataContext.GetUnitBaseData(b.BaseID);
				// Subtraction comparison, e.g. titles 2 and 5 give -3, so a sorts first.
				return(aData.title - bData.title);
			});
			// タイトルごとに集計
			Dictionary<int, TitleUnitData> titleDict = new Dictionary<int, TitleUnitData>();
			foreach (var unit in unitDataList) {
				// Stays 0 for every non-Unit item, so those share one group with any unit whose
				// title is 0.
				int titleNo = 0;
				// タイトルを割り出す
				if (unit.ItemType == ItemType.Unit) {
					var baseData = DataContext.GetUnitBaseData(unit.BaseID);
					titleNo = baseData.title;
				}
				if (titleDict.ContainsKey(titleNo)) {
					titleDict[titleNo].UnitList.Add(unit);
				}
				else {
					titleDict.Add(titleNo, new TitleUnitData(titleNo, unit));
				}
			}
			return titleDict.Values.ToArray();
		}


		public void SetTradeUnit(int no)
		{
			// Earlier trade results are cleared before indexing, so an out-of-range index throws
			// with TradeUnit left null.
			TradeUnit = null;
			TradeUnitName = string.Empty;
			GetCards = new SSvGetCard[0];
			PresentCards = new SSvPresentCard[0];
			Offer = null;
			var titleData = TitleData[SelectTitleNo];
			TradeUnit = titleData.UnitList[no];
			TradeUnitName = TradeUnit.UnitName;
		}


		public UnitData GetTradeUnitInfo(int no)
		{
			var titleData = TitleData[SelectTitleNo];
			return titleData.UnitList[no];
		}


		public bool RequestUnitTrade(int changeNum, Action onExec)
		{
			if (TradeUnit == null) { return false; }
			bool result = Request(GameTicketAwakeUnitChangeExecRequest.Create(TradeUnit.ID, TradeUnit.BaseID), callbackTradeExec);
			if (result) {
				onTradeExec = onExec;
			}
			return result;
		}


		public bool RequestSpTrade(int changeNum, Action onExec)
		{
			if (TradeUnit == null) { return false; }
			bool result = Request(GameChipChangeSpecialUnitExecRequest.Create(TradeUnit.ID, TradeUnit.ItemType, TradeUnit.BaseID, TradeUnit.Num, TradeUnit.NeedItemNum, changeNum), callbackSpTradeExec);
			if (result) {
				onTradeExec = onExec;
				spTradeNum = changeNum;
			}
			return result;
		}


		private void callbackTradeExec(bool success, ServerWebResponse response)
		{
			// On failure nothing changes and onTradeExec is not called.
			if (success) {
				var res = response as GameTicketAwakeUnitChangeExecResponse;
				// A ticket trade always deducts NeedItemNum once.
				ItemNum -= TradeUnit.NeedItemNum;
				UserInfo.Inst.AwakeUnitTicket -= TradeUnit.NeedItemNum;
				if (TradeUnit.Remain > 0) {
					TradeUnit.Remain--;
				}
				GetCards = new SSvGetCard[]{res.get_card};
				// Kept only when its id is positive; otherwise PresentCards stays the empty array
				// set by SetTradeUnit.
				if (res.pb_card.id > 0) {
					PresentCards = new SSvPresentCard[]{res.pb_card};
				}
				Offer = res.offer;
				var now = TimeManager.CurrentTime;
				if (Offer != null) {
					for (int i = 0; i < Offer.Length; ++i) {
						if (Offer[i].time > 0) {
							// Positive times become absolute by adding the current time, e.g. 3600
							// at now 1000 becomes 4600.
							Offer[i].time += now;
						}
					}
				}
				if (onTradeExec != null) {
					onTradeExec();
				}
			}
		}


		private void callbackSpTradeExec(bool success, ServerWebResponse response)
		{
			if (success) {
				var res = response as GameChipChangeSpecialUnitExecResponse;
				ItemNum -= TradeUnit.NeedItemNum * spTradeNum;
				UserInfo.Inst.SSChip -= TradeUnit.NeedItemNum * spTradeNum;
				if (TradeUnit.Remain > 0) {
					// Clamped at zero, e.g. Remain 1 with spTradeNum 3 gives 0.
					TradeUnit.Remain = Math.Max(0, TradeUnit.Remain - spTradeNum);
				}
				GetCards = res.get_cards;
				PresentCards = res.pb_cards;
				if (onTradeExec != null) {
					onTradeExec();
				}
			}
		}
	}
}
