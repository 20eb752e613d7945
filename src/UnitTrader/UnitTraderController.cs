using UnityEngine;

namespace UnitTrader
{
	/// <summary>
	/// ユニット交換画面
	/// </summary>
	public class UnitTraderController : MonoBehaviour {
		protected bool backKeyLock = false;
		public bool BackKeyLock { get{ return backKeyLock; } private set{ backKeyLock = value; } }
		
		UnitTraderDataModel dataModel;
		UnitTraderView view;
		
		public UnitTraderController()
		{
			
		}

		/// <summary>
		/// シーン開始処理
		/// </summary>
		/// <param name="dataModel">Data model.</param>
		/// <param name="view">View.</param>
		public void Set(UnitTraderDataModel dataModel, UnitTraderView view)
		{
			this.dataModel = dataModel;
			this.view = view;

			// 共通ビュー
			this.view.SetMenuBar(dataModel.Mode, () => { SceneManager.BackScene(); }, () => { SceneManager.ReturnToScene(SceneManager.SceneList.MyPage); });

			// タイトルリスト
			setupTitleList();

			// ユニットリスト
			this.view.InitUnitList(dataModel.Mode, dataModel.TitleData, dataModel.ItemNum, onUnitSelect, onUnitDetail);

			// 初期選択状態
			if( dataModel.TitleData != null && dataModel.TitleData.Length > 0 )
			{
				this.dataModel.TitleData[this.dataModel.SelectTitleNo].SaveTitleShowFlag();
			}

			// アイテム情報
			this.view.SetItem(dataModel.Mode, dataModel.ItemNum);

			// バックボタン
			this.view.SetBackButton(dataModel.Mode, () => { SceneManager.ReturnToScene(SceneManager.SceneList.ChipTrader, SceneManager.Type.Object, false); }, () => { SceneManager.ReturnToScene(SceneManager.SceneList.EvolveMenu); });

			// ウィンドウアニメ
			this.view.MoveWindowIn();
		}
		/// <summary>
		/// タイトルリストセットアップ
		/// </summary>
		void setupTitleList()
		{
			view.SetTilteList(dataModel, (int titleNo) => {

				dataModel.SelectTitleNo = titleNo;
				
				// ユニットリスト
				view.SetUnitList(dataModel.Mode, dataModel.TitleData[dataModel.SelectTitleNo].UnitList, dataModel.ItemNum, onUnitSelect, onUnitDetail);

				// NEWフラグOFF
				dataModel.TitleData[dataModel.SelectTitleNo].SaveTitleShowFlag();

			});
		}
		/// <summary>
		/// ユニット選択（交換確認へ）
		/// </summary>
		void onUnitSelect(int no)
		{
			UnitData data = dataModel.GetTradeUnitInfo(no);

			int maxtradeCount = 1;

			// eチップ交換最大時100枚まで
			if (UnitTraderMain.Mode == TraderMode.SP)
			{
				maxtradeCount = dataModel.ItemNum / data.NeedItemNum;
				if (data.Remain > 0 && data.Remain < maxtradeCount) maxtradeCount = data.Remain;
				if (maxtradeCount > 100) maxtradeCount = 100;
			}

			// 複数交換可能な場合は交換数入力
			if (maxtradeCount > 1 )
			{				
				// 交換数の決定入力窓
				SeManager.PlaySE(SECommonDef.WINDOW_OPEN);
				GoodsDrumrollWin.Open(data.Name, data.BaseID, dataModel.ItemDef, data.NeedItemNum, maxtradeCount, (WindowBase wb, int itemID, int changeNum, int useChipNum) => {
					wb.Close(SECommonDef.NONE);
					onUnitSelectConfirmation(no, changeNum, false);
				});
			}
			else
			{
				onUnitSelectConfirmation(no);
			}
		}

		void onUnitSelectConfirmation(int no, int changeNum = 1, bool isOpenSE = true)
		{
			// ユニット交換情報の取得
			dataModel.SetTradeUnit(no);

			// 交換メッセージ
			string costName = ItemContext.GetItemName(dataModel.ItemDef);
			string message = string.Empty;
			if (changeNum > 1)
			{
				var totalNeedNum = changeNum * dataModel.TradeUnit.NeedItemNum;
				message = Localization.Get("UNIT_TRADER_CONFIRM_MESSAGE_MULTI").Replace("[item]", dataModel.TradeUnitName).Replace("[item_num]", changeNum.ToString()).Replace("[cost]", costName).Replace("[num]", totalNeedNum.ToString());
			}
			else
			{
				message = Localization.Get("UNIT_TRADER_CONFIRM_MESSAGE").Replace("[item]", dataModel.TradeUnitName).Replace("[cost]", costName).Replace("[num]", dataModel.TradeUnit.NeedItemNum.ToString());
			}

			// 交換確認ダイアログを表示
			if (isOpenSE) { SeManager.PlaySE(SECommonDef.WINDOW_OPEN); }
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
					
					// ユニット交換
					if (dataModel.Mode == TraderMode.SP)
					{
#if RECORD_ACTION_LOG
						Heaven.ToolLog.SetLogAction(LogActionDef.SS_TRADER_TRADE_UNIT);
#endif
						dataModel.RequestSpTrade(changeNum, () => {
							showCardObtain();
						});
					}
					else
					{
#if RECORD_ACTION_LOG
						Heaven.ToolLog.SetLogAction(LogActionDef.EVOLVE_TRADER_TRADE_UNIT);
#endif
						dataModel.RequestUnitTrade(changeNum, () => {
							showCardObtain();
						});
					}
				}
			);
		}
		/// <summary>
		/// ユニット詳細
		/// </summary>
		void onUnitDetail(int no, GameObject go)
		{
			dataModel.SetTradeUnit(no);

			// 決定音
			SeManager.PlaySE(SECommonDef.SELECT);

			// 詳細表示
			int category = 5;
			switch(dataModel.TradeUnit.ItemType)
			{
				case 1:
					category = (int)eCardCategory.UNIT;
					break;
				case 4:
					category = (int)eCardCategory.CHIP;
					break;
				default:
					break;
			}

			//エディットボックス上でスワイプ操作をしてからユニットを選択した場合、スワイプ操作が残り、スクロールが止まらなくなるので、スクロール操作を終わらせる
			//これを行なわないと、エディットボックスにフォーカスが当たった状況で残る。
			UIDragScrollView drag =go.GetComponentInChildren<UIDragScrollView> ();
			if(drag!=null)
			{
				drag.SendMessage("OnPress", false);
			}
			//カード詳細を表示
			CardDetailManager.ShowCardMaxDetail(category, dataModel.TradeUnit.BaseID);
		}
		
		void showCardObtain()
		{
			SSvGetCard newCard = null;
			if (dataModel.GetCards != null && dataModel.GetCards.Length > 0 )
			{
				if (dataModel.GetCards[0].is_new == BIT_FLAG.NEW)
				{
					newCard = dataModel.GetCards[0];
				}
			}

			if (newCard != null)
			{
#if RECORD_ACTION_LOG
				if (UnitTraderMain.Mode == TraderMode.Evolve)
					Heaven.ToolLog.SetLogAction(LogActionDef.EVOLVE_TRADER_EFFECT_GET_UNIT);
				else
					Heaven.ToolLog.SetLogAction(LogActionDef.SS_TRADER_EFFECT_GET_UNIT);
#endif

				BackKeyLock = true;
				CardObtainView.CallCardObtainAnimationPanel(newCard.bid,() =>
				{
					CardObtainView.ActivePilotChipSkinNewMark( newCard.is_new_ps == BIT_FLAG.NEW );
				}, () => {
					BackKeyLock = false;
					openTradeResultWin();
				});
			}
			else
			{
				openTradeResultWin();
			}
		}
		
		/// <summary>
		/// 交換結果
		/// </summary>
		void openTradeResultWin()
		{
			// アイテム情報
			view.SetItem(dataModel.Mode, dataModel.ItemNum);

			// ユニットリスト
			view.SetUnitList(dataModel.Mode, dataModel.TitleData[dataModel.SelectTitleNo].UnitList, dataModel.ItemNum, onUnitSelect, onUnitDetail);

			// 交換結果ダイアログを表示
			string finishMessage = string.Empty;
			if (dataModel.GetCards != null) {
				finishMessage = string.Format( Localization.Get("UNIT_TRADER_CONFIRM_RESULT"), dataModel.TradeUnitName );
			}

			if(dataModel.PresentCards != null && dataModel.PresentCards.Length > 0) {
				foreach(var presentCard in dataModel.PresentCards) {
					if(presentCard.type == GameDef.CARD_TYPE_UNIT || presentCard.type == GameDef.CARD_TYPE_REINFORCE) {
						finishMessage = Localization.Get("UNIT_TRADER_CONFIRM_RESULT_PBOX");
						break;
					}
				}
			}

			CommonDialog.ShowOKDialog(string.Empty, finishMessage, Localization.Get("OTHER_BUTTON_OK"), null,
			() =>
			{
				if( !Tutorial.TutorialManager.IsTutorial )
				{
					PurchaseCpMain.CreateAdditiveSceneSpecialOffer( dataModel.Offer, null, null );
				}
			});
		}
	}
}
