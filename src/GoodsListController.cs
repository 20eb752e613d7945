/*
 * Runs the shop list screen. Setup fills the view's CP labels and campaign badge, hooks up its
 * buttons, and lets the scroll panel build rows from datamodel.ShopList through ReplaceDelegate. A
 * tap on a row goes to ClickContainer. It sends card, parts and plate capacity items and the type
 * 13 cost-up item to their own flows, and sends every other item to a quantity picker. Each
 * purchase path checks CP first. It then sets BackLock and disables input on the view before
 * calling RequestShopPurchase, and clears both when the reply comes back, whether or not the
 * purchase succeeded. Setup must run before any row is tapped, because every handler reads the
 * view and datamodel that it stores.
 */
using System;
using UnityEngine;

public class GoodsListController : MonoBehaviour
{
	GoodsListView view;
	GoodsListDatamodel datamodel;

	/// <summary>
	/// Set to true just before each RequestShopPurchase call in this class, and set back to false
	/// as soon as that call's callback runs.
	/// </summary>
	public bool BackLock
	{
		get;
		set;
	}

	void Start()
	{
		// Keeps the paid-CP label current when CP changes elsewhere. OnUpdateCP ignores any event
		// that arrives before Setup has stored a view.
		UserInfo.Inst.onUpdateCP += OnUpdateCP;
	}
	void OnDestroy()
	{
		// Unsubscribes so the singleton's event stops calling into this destroyed controller.
		UserInfo.Inst.onUpdateCP -= OnUpdateCP;
	}
	
	public void Setup(GoodsListView view, GoodsListDatamodel datamodel)
	{
		this.view = view;
		this.datamodel = datamodel;
		
		// Paid and free CP are shown on separate labels. Both values come from UserInfo, which
		// GoodsListDatamodel fills from the server responses.
		view.Cp = UserInfo.Inst.CpAccounting.ToString();
		view.FreeCp = UserInfo.Inst.CPFree.ToString();
		
		// Shows "!" when the datamodel counted at least one campaign, and clears the badge text
		// otherwise.
		view.ShopNotificationInfo = datamodel.ShopcCampaign ? "!" : string.Empty;
		
		view.PolicyBtn.onClick = PolicyBtnEvent;
		view.buyBtn.onClick = BuyCpBtnEvent;
		view.CpHistory.onClick = CpHistoryBtnEvent;
		
		// Slides the window in once the panel reports that its items have loaded.
		view.Panel.onLoadedItem = () => {
			view.MoveWindowIn(true);
		};
		
		// The panel calls this when it binds a row object to list index next. The row is set up
		// from ShopList[next], and a tap on it logs the selection before ClickContainer runs. prev
		// is not read here.
		view.Panel.ReplaceDelegate = (int prev, int next, GameObject go) => {
			var container = go.GetComponent<GoodsListContainerView>();
			
			container.Setup(datamodel.ShopList[next],
			                (GoodsListContainerView cView, SSvShopList shopData) => {
				Heaven.ToolLog.SetLogAction(LogActionDef.SHOP_SELECT_ITEM); // ショップリスト画面　表示
				ClickContainer(cView, shopData);
			});
		};
		
		// Clears the old rows, then loads one row for each ShopList entry, starting at index 0.
		// ShopList must not be null here, because its Length is read.
		view.Panel.ClearItem();
		view.Panel.StartLoad(datamodel.ShopList.Length,0);
	}
	
	
	/// <summary>
	/// アイテム選択時
	/// </summary>
	/// <param name="cView">CView.</param>
	/// <param name="shopData">Shop data.</param>
	void ClickContainer(GoodsListContainerView cView, SSvShopList shopData)
	{
		// Type 2 goes to the card flow, 3 to the parts flow, 16 to the plate flow and 13 to the
		// cost-up flow. Any other type goes to the generic quantity picker.
		switch(shopData.type) {
		case 2:
			BuyCardCapacityUpItem(shopData);
			break;
		case 3:
			BuyPartsCapacityUpItem(shopData);
			break;
		case 16:
			BuyVPartsCapacityUpItem(shopData);
			break;
		case 13:
			// Opens the cost-up window for one unit. Its confirm callback checks CP against a
			// single unit's price, then buys one of the entry the window hands back.
			LimitExtensionWin.ExtensionLimit(Localization.Get("SHOP_COSTUP_WIN_TITLE"), -1, null, (SSvShopList data) => {
				if (CheckCp(shopData.price, shopData.is_buy == 1)) {
					// 通信中に次購入できないようにフラグ設定
					BackLock = true;
					SystemFunction.DisableEvents(view.gameObject, true);
					datamodel.RequestShopPurchase(data.id, 1, (bool success, int id) => {
						// リクエスト戻り
						BackLock = false;
						SystemFunction.EnableEvents(view.gameObject);
						// A failed request only releases the lock. On success, AdditiveCost grows
						// by shopData.num, and the result dialog shows the new MaxCost.
						if (!success) {
							return;
						}

						// 成功表示
						UserInfo.Inst.AdditiveCost += shopData.num;
						view.Cp = UserInfo.Inst.CpAccounting.ToString();
						view.FreeCp = UserInfo.Inst.CPFree.ToString();
						
						string title = null;
						string message = string.Format(Localization.Get("SHOP_BUY_COST_EXTENSION_RESULT"), UserInfo.Inst.MaxCost);
						string okbtn = Localization.Get("SHOP_BUY_WIN_BUTTON");

						var seDef = new CommonDialogSE()
						{
							open = SECommonDef.PURCHESE,
							center = SECommonDef.BUTTON_OK,
							close = SECommonDef.WINDOW_CLOSE
						};
						
						CommonDialog.ShowOKDialog(title, message, okbtn, null, null, seDef);
					});
				}
			}, null, shopData, 1);
			break;
		// A limited item whose bought count has reached its limit (for example limit 3, bought 3)
		// shows a sold-out dialog instead of the picker. A limit of 0 means unlimited, so it never
		// blocks here.
		default:
			// ドラムロールウィンドウ表示
			if (shopData.limit == shopData.bought && shopData.limit != 0) {
				CommonDialog.ShowOKDialog(null, Localization.Get("SHOP_BUY_NG_LIMIT_MESSAGE"), Localization.Get("SHOP_BUY_NG_LIMIT_BUTTON"));
			} else {
				// max is how many are left to buy. For example, limit 5 with 2 bought gives 3.
				// Unlimited items pass 0.
				int max = shopData.limit > 0 ? shopData.limit - shopData.bought : 0;
				GoodsDrumrollWin.Open(shopData.name, shopData.id, shopData.price, max, shopData.is_buy == 1, (WindowBase winBase, int id, int num, int needCP) => {

					// The picker reports needCP for the chosen quantity. That cost is compared
					// with paid CP only when is_buy is 1, and with UserInfo.Cp otherwise.
					if ( ( shopData.is_buy == 1 ? UserInfo.Inst.CpAccounting : UserInfo.Inst.Cp ) >= needCP ) {
						// 通信中に次購入できないようにフラグ設定
						BackLock = true;
						SystemFunction.DisableEvents(view.gameObject, true);
						datamodel.RequestShopPurchase(id, num, (bool success, int _id) => {
							// リクエスト戻り
							BackLock = false;
							SystemFunction.EnableEvents(view.gameObject);
							if (!success) {
								return; // うまくいかない
							}
							// 成功表示
							view.Cp = UserInfo.Inst.CpAccounting.ToString();
							view.FreeCp = UserInfo.Inst.CPFree.ToString();
							
							// 残り回数
							var purchaseItem = Array.Find<SSvShopList>(datamodel.ShopList, t => t.id == id);
							if(purchaseItem.limit > 0) {
								purchaseItem.bought += num;
							}
							cView.SetRemainingNum = purchaseItem.limit - purchaseItem.bought;
							
							string title = Localization.Get("SHOP_SELECT_BUY_NUM_RESULT_TITLE");
							string message = string.Format(Localization.Get("SHOP_SELECT_BUY_NUM_RESULT"), shopData.name, num);
							string okbtn = Localization.Get("SHOP_BUY_WIN_BUTTON");

							var seDef = new CommonDialogSE()
							{
								open = SECommonDef.PURCHESE,
								center = SECommonDef.BUTTON_OK,
								close = SECommonDef.WINDOW_CLOSE
							};
							
							CommonDialog.ShowOKDialog(title, message, okbtn, null, null, seDef);
						});
					} else {
						// When CP is short, the shortage dialog is attached to the picker's
						// ClosedDelegate, so it appears only after the picker closes.
						winBase.ClosedDelegate += (WindowBase w) => {
							// CP不足メッセージ表示
							string message = shopData.is_buy == 1 ? Localization.Get("SHOP_BUY_NG_BUY") : Localization.Get("SHOP_BUY_NG");

							var seDef = new CommonDialogSE()
							{
								open = SECommonDef.WINDOW_CLOSE,
								center = SECommonDef.BUTTON_OK,
								close = SECommonDef.WINDOW_CLOSE
							};

							CommonDialog.ShowOKDialog(Localization.Get("SHOP_BUY_NG_TITLE"), message, Localization.Get("SHOP_BUY_WIN_BUTTON"), null, null, seDef);
						};
					}
					// Closes the picker in both branches, after the request has been sent or the
					// shortage dialog has been queued.
					winBase.Close();
				});
			}
			break;
		}
	}
	
	
	/// <summary>
	/// カード保持枠x2
	/// </summary>
	/// <param name="shopData">Shop data.</param>
	void BuyCardCapacityUpItem(SSvShopList shopData)
	{
		//今の枠数が最大枠数か？
		if (UserInfo.Inst.CardMax == 3000) {
			// 3000 is the card cap. At the cap, the flow stops before the quantity picker opens.
			CommonDialog.ShowOKDialog(null, Localization.Get("SHOP_ADD_CARD_CNT_MAX_MESSAGE"), Localization.Get("SHOP_ADD_CARD_CNT_MAX_BUTTON"));
			return;
		}
		
		//枠数購入数の選択
		SelectBuyItemNum(shopData, (int selectNum) => {
			// Runs after the picker closes with a count. If validation passes, the confirmation
			// window opens. If it fails, the check has already shown its own dialog.
			if (!BuyCardCapacityUpItemErrorCheck(shopData, selectNum)) {
				return;
			}
			
			BuyCardCapacityUpItemConfirmation(shopData, selectNum);
		});
	}
	
	
	/// <summary>
	/// 枠拡張エラーチェック
	/// </summary>
	/// <param name="data">Data.</param>
	/// <param name="buyNum">Buy number.</param>
	bool BuyCardCapacityUpItemErrorCheck(SSvShopList data, int buyNum)
	{
		// CPチェック
		if (!CheckCp(data.price * buyNum, data.is_buy == 1)) {
			// CheckCp has already shown the shortage dialog, so this only returns the result.
			return false;
		}

		// カード枠MAXチェック
		if( UserInfo.Inst.CardMax + data.num * buyNum > 3000 ) {
			// Rejects counts that would push the total past the cap. For example, CardMax 2900
			// with num 50 and buyNum 3 gives 3050, which is over 3000.
			CommonDialog.ShowOKDialog(null, Localization.Get("SHOP_ADD_CARD_CNT_MAX_MESSAGE"), Localization.Get("SHOP_ADD_CARD_CNT_MAX_BUTTON"));
			return false;
		}
		return true;
	}
	
	
	/// <summary>
	/// 枠拡張確認ダイアログ
	/// </summary>
	/// <param name="data">Data.</param>
	/// <param name="buyNum">Buy number.</param>
	void BuyCardCapacityUpItemConfirmation(SSvShopList data, int buyNum)
	{
		// Opens the confirmation with the chosen count. Its callback buys the entry the window
		// returns, buyNum times.
		LimitExtensionWin.ExtensionLimit(Localization.Get("SHOP_SELECT_NUM_WIN_TITLE"), 1000, null, (SSvShopList buyData) => {
			// 購入承認
			BuyCardCapacityUpItemApprove(buyData, buyNum);
		}, null, data, buyNum);
	}
	
	
	/// <summary>
	/// 枠拡張購入承認
	/// </summary>
	/// <param name="data">Data.</param>
	/// <param name="num">Number.</param>
	void BuyCardCapacityUpItemApprove(SSvShopList data, int num) {
		// CardMax is raised locally by num times the per-unit amount, but only after the server
		// confirms. The new cap is then shown in the success dialog.
		BuyRequest(data, num, () => {
			UserInfo.Inst.CardMax += data.num * num;
			BuySuccessMessage(string.Format(Localization.Get("SHOP_BUY_UNIT_EXTENSION_RESULT"),
			                                UserInfo.Inst.CardMax));
		});
	}
	
	
	/// <summary>
	/// パーツ保持枠x2
	/// </summary>
	/// <param name="shopData">Shop data.</param>
	void BuyPartsCapacityUpItem(SSvShopList shopData)
	{
		// 今の枠数が最大枠数か？
		if (UserInfo.Inst.PartsMax == 500) {
			// Same flow as the card capacity flow, with a cap of 500.
			CommonDialog.ShowOKDialog(null, Localization.Get("SHOP_ADD_PARTS_CNT_MAX_MESSAGE"), Localization.Get("SHOP_ADD_PARTS_CNT_MAX_BUTTON"));
			return;
		}
		
		//枠数購入数の選択
		SelectBuyItemNum(shopData, (int selectNum) => {
			if (!BuyPartsCapacityUpItemErrorCheck(shopData, selectNum)) {
				return;
			}
			
			BuyPartsCapacityUpItemConfirmation(shopData, selectNum);
		});
	}
	
	
	/// <summary>
	/// 枠拡張エラーチェック
	/// </summary>
	/// <param name="data">Data.</param>
	/// <param name="buyNum">Buy number.</param>
	bool BuyPartsCapacityUpItemErrorCheck(SSvShopList data, int buyNum)
	{
		// CPチェック
		if (!CheckCp(data.price * buyNum, data.is_buy == 1)) {
			return false;
		}

		// パーツ枠MAXチェック
		if (UserInfo.Inst.PartsMax + data.num * buyNum > 500) {
			// For example, PartsMax 480 with num 10 and buyNum 3 gives 510, which is over 500, so
			// the purchase is refused.
			CommonDialog.ShowOKDialog(null, Localization.Get("SHOP_ADD_PARTS_CNT_MAX_MESSAGE"), Localization.Get("SHOP_ADD_PARTS_CNT_MAX_BUTTON"));
			return false;
		}
		return true;
	}
	
	
	/// <summary>
	/// 枠拡張確認ダイアログ
	/// </summary>
	/// <param name="data">Data.</param>
	/// <param name="buyNum">Buy number.</param>
	void BuyPartsCapacityUpItemConfirmation(SSvShopList data, int buyNum)
	{
		// Passes 1001 where the card flow passes 1000.
		LimitExtensionWin.ExtensionLimit(Localization.Get("SHOP_SELECT_NUM_WIN_TITLE"), 1001, null, (SSvShopList buyData) => {
			// 購入承認
			BuyPartsCapacityUpItemApprove(buyData, buyNum);
		}, null, data, buyNum);
	}
	
	
	/// <summary>
	/// 枠拡張購入承認
	/// </summary>
	/// <param name="data">Data.</param>
	/// <param name="num">Number.</param>
	void BuyPartsCapacityUpItemApprove(SSvShopList data, int num) {
		BuyRequest(data, num, () => {
			// Raised only in the success callback, so a failed request leaves PartsMax unchanged.
			UserInfo.Inst.PartsMax += data.num * num;
			BuySuccessMessage(string.Format(Localization.Get("SHOP_BUY_PARTS_EXTENSION_RESULT"),
			                                UserInfo.Inst.PartsMax));
		});
	}
	
	
	/// <summary>
	/// プレート保持枠拡張アイテムx2
	/// </summary>
	/// <param name="shopData">Shop data.</param>
	void BuyVPartsCapacityUpItem(SSvShopList shopData)
	{
		// 今の枠数が最大枠数か？
		if (UserInfo.Inst.VPartsMax == 1000) {
			// Same flow as the card capacity flow, with a cap of 1000.
			CommonDialog.ShowOKDialog(null, Localization.Get("SHOP_ADD_VPARTS_CNT_MAX_MESSAGE"), Localization.Get("SHOP_ADD_VPARTS_CNT_MAX_BUTTON"));
			return;
		}
		
		// 枠数購入数の選択
		SelectBuyItemNum(shopData, (int selectNum) => {
			if (!BuyVPartsCapacityUpItemErrorCheck(shopData, selectNum)) {
				return;
			}
			
			BuyVPartsCapacityUpItemConfirmation(shopData, selectNum);
		});
	}
	
	
	/// <summary>
	/// 枠拡張エラーチェック
	/// </summary>
	/// <param name="data">Data.</param>
	/// <param name="buyNum">Buy number.</param>
	bool BuyVPartsCapacityUpItemErrorCheck(SSvShopList data, int buyNum)
	{
		// CPチェック
		if (!CheckCp(data.price * buyNum, data.is_buy == 1)) {
			return false;
		}

		// プレート枠MAXチェック
		if (UserInfo.Inst.VPartsMax + data.num * buyNum > 1000) {
			// For example, VPartsMax 950 with num 20 and buyNum 3 gives 1010, which is over 1000.
			CommonDialog.ShowOKDialog(null, Localization.Get("SHOP_ADD_VPARTS_CNT_MAX_MESSAGE"), Localization.Get("SHOP_ADD_VPARTS_CNT_MAX_BUTTON"));
			return false;
		}
		return true;
	}
	
	
	/// <summary>
	/// 枠拡張確認ダイアログ
	/// </summary>
	/// <param name="data">Data.</param>
	/// <param name="buyNum">Buy number.</param>
	void BuyVPartsCapacityUpItemConfirmation(SSvShopList data, int buyNum)
	{
		LimitExtensionWin.ExtensionLimit(Localization.Get("SHOP_SELECT_NUM_WIN_TITLE"), 1006, null, (SSvShopList buyData) => {
			// 購入承認
			CommonDialog.ClosePeekDialog();

			// Unlike the card and parts flows, this one closes the topmost dialog before the
			// purchase is sent.
			BuyVPartsCapacityUpItemApprove(buyData, buyNum);
		}, null, data, buyNum);
	}
	
	
	/// <summary>
	/// 枠拡張購入承認
	/// </summary>
	/// <param name="data">Data.</param>
	/// <param name="num">Number.</param>
	void BuyVPartsCapacityUpItemApprove(SSvShopList data, int num) {
		BuyRequest(data, num, () => {
			UserInfo.Inst.VPartsMax += data.num * num;
			BuySuccessMessage(string.Format(Localization.Get("SHOP_BUY_VPARTS_EXTENSION_RESULT"),
			                                UserInfo.Inst.VPartsMax));
		});
	}
	
	
	/// <summary>
	/// 枠拡張系アイテムの購入数をドラムロールで選択
	/// </summary>
	/// <param name="shopData">Shop data.</param>
	/// <param name="selectedAction">Selected action.</param>
	void SelectBuyItemNum(SSvShopList shopData, Action<int> selectedAction)
	{
		// Passes shopData.limit as the maximum without subtracting bought, unlike the default
		// branch in ClickContainer. The picker closes first, then the chosen count goes to
		// selectedAction. needCP is not read.
		GoodsDrumrollWin.Open(shopData.name, shopData.id, shopData.price, shopData.limit, shopData.is_buy == 1, (WindowBase winBase, int id, int num, int needCP) => {
			winBase.Close();
			if (selectedAction != null) {
				selectedAction(num);
			}
		});
	}
	
	
	/// <summary>
	/// 通常購入系のCPチェック
	/// </summary>
	/// <param name="needCp">Need cp.</param>
	/// <param name="isBuyCy">Is buy cp.</param>
	bool CheckCp(int needCp, bool isBuyCy)
	{
		// CPチェック
		if ((isBuyCy ? UserInfo.Inst.CpAccounting : UserInfo.Inst.Cp) < needCp) {
			// needCp is compared with paid CP when isBuyCy is true, and with UserInfo.Cp
			// otherwise. For example, needing 300 with 250 available shows the matching shortage
			// message and returns false.
			string message = isBuyCy ? Localization.Get("SHOP_BUY_NG_BUY") : Localization.Get("SHOP_BUY_NG");

			var seDef = new CommonDialogSE()
			{
				open = SECommonDef.WINDOW_CLOSE,
				center = SECommonDef.BUTTON_OK,
				close = SECommonDef.WINDOW_CLOSE
			};

			CommonDialog.ShowOKDialog(null, message, Localization.Get("SHOP_BUY_WIN_BUTTON"), null, null, seDef);
			return false;
		}
		return true;
	}
	
	
	/// <summary>
	/// 購入処理リクエスト送信
	/// </summary>
	/// <param name="shopData">Shop data.</param>
	/// <param name="num">Number.</param>
	/// <param name="SuccessAction">Success action.</param>
	void BuyRequest(SSvShopList shopData, int num, Action SuccessAction)
	{
		// 通信中に次購入できないようにフラグ設定
		BackLock = true;
		SystemFunction.DisableEvents(view.gameObject, true);
		// リクエスト送信
		datamodel.RequestShopPurchase(shopData.id, num, (bool success, int id) => {
			// リクエスト戻り
			BackLock = false;
			SystemFunction.EnableEvents(view.gameObject);
			// The lock and input are restored before the success check, so a failed request also
			// unlocks the screen but skips the label refresh and SuccessAction.
			if (!success) {
				return; // うまくいかない
			}
			
			// RequestShopPurchase's own handler updates UserInfo before this callback runs, so
			// these labels show the balance after the purchase.
			view.Cp = UserInfo.Inst.CpAccounting.ToString();
			view.FreeCp = UserInfo.Inst.CPFree.ToString();

			if(SuccessAction != null) {
				SuccessAction();
			}
		});
	}
	
	
	/// <summary>
	/// 購入成功メッセージ
	/// </summary>
	/// <param name="message">Message.</param>
	void BuySuccessMessage(string message)
	{
		string title = null;
		string okbtn = Localization.Get("SHOP_BUY_WIN_BUTTON");

		var seDef = new CommonDialogSE()
			{
				open = SECommonDef.PURCHESE,
				center = SECommonDef.BUTTON_OK,
				close = SECommonDef.WINDOW_CLOSE
			};
		
		CommonDialog.ShowOKDialog(title, message, okbtn, null, null, seDef);
		
	}
	
	
	
	/// <summary>
	/// Purchase commercial transacts act ウインドウ表示
	/// </summary>
	/// <param name="btnObj">Button object.</param>
	void PolicyBtnEvent(GameObject btnObj) {
		Heaven.ToolLog.SetLogAction(LogActionDef.SHOP_POLICY); // 特商法　表示
		// The first callback disables input on the view, and the second enables it again.
		WebViewWin.Open(Localization.Get("PURCHASE_CP_LIST_SPECIFIED_COMMERCIAL_TRANSACTION_ACT"),
		                NetworkContext.transactionWebURL, () => {
			SystemFunction.DisableEvents(view.gameObject, true);
		}, () => {
			SystemFunction.EnableEvents(view.gameObject);
		});
	}
	
	/// <summary>
	/// Purchase cp ボタン
	/// </summary>
	/// <param name="btnObj">Button object.</param>
	void BuyCpBtnEvent(GameObject btnObj) {
		Heaven.ToolLog.SetLogAction(LogActionDef.SHOP_PURCHASE_CP); // CP購入画面　表示
		SystemFunction.DisableEvents(view.gameObject, true);
		// Loads the CP purchase scene additively with input disabled. When that scene ends, input
		// comes back and the paid label shows the reported cp minus CPFree. For example, 1200 with
		// 200 free shows 1000.
		var script = SceneManager.LoadAdditive("purchase_cp").GetComponent<PurchaseCpMain>();
		script.OnEndScene = new PurchaseCpMain.DelegateEndScene((int cp) => {
			SystemFunction.EnableEvents(view.gameObject);
			// 無償CPを分けるか判定
			view.Cp = (cp - UserInfo.Inst.CPFree).ToString ();
		});
	}
	
	/// <summary>
	/// Cp history ボタン
	/// </summary>
	/// <param name="btnObj">Button object.</param>
	void CpHistoryBtnEvent(GameObject btnObj) {
		Heaven.ToolLog.SetLogAction(LogActionDef.SHOP_CHECK_CP_LIST); // CP使用履歴　表示
		CpOrderWin.Open();
	}
	
	void OnUpdateCP()
	{
		// view is null until Setup runs. Only the paid label is refreshed here, not the free
		// label.
		if(view != null)
		{
			view.Cp = UserInfo.Inst.CpAccounting.ToString();
		}
	}
	
}
