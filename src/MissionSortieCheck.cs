/*
 * Runs a chain of pre-sortie checks in a fixed order (sortie limit, card capacity, parts capacity,
 * stamina) and calls the stored continuation when the stamina step passes or is off. Inst builds
 * the object lazily and queues the four checks; the Set methods turn single checks on and return
 * this for chaining, and CheckStart stores the continuation and runs the first check. Each check
 * either dequeues and runs the next one or stops at a dialog. Capacity purchases and stamina
 * recovery re-run their own check afterwards instead of dequeuing.
 */
using MissionDataInfo;
using MissionSelectionDataInfo;
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// カードまたは強化パーツ枠不足確認
/// </summary>
public class MissionSortieCheck : MonoBehaviour
{
	//------------------------------------------------
	// フィールド
	//------------------------------------------------

	// インスタンス.
	private static MissionSortieCheck inst;
	/// <summary>
	/// Entries are removed as they run, and SetFunctionQueue is called only when Inst creates the
	/// object.
	/// </summary>
	private Queue<Action> funcQueue = new Queue<Action>();
	private Action nextAction;
	private bool checkCardFrame;
	private bool checkPartsFrame;
	private bool checkSortieLimit;
	private int sortieLimitCount;
	private bool checkSt;
	private int needStNum;
	UnitExtensionConnect connecter = new UnitExtensionConnect();
	public class UnitExtensionConnect : ConnectBase
	{
		/// <summary>
		/// Buys one unit of the given shop item and passes the request's success flag to the
		/// callback; the return value is Request's own result.
		/// </summary>
		public bool ExtensionRequest(int itemID, Action<bool> onFinished)
		{
			return Request(GameShopPurchaseRequest.Create(shopitem_id: itemID, cnt: 1), (success, response) =>
			{
				if (onFinished != null) onFinished(success);
			});
		}
	}

	//------------------------------------------------
	// プロパティ
	//------------------------------------------------

	// インスタンス取得.
	public static MissionSortieCheck Inst
	{
		get
		{
			if (inst == null)
			{
				inst = new MissionSortieCheck();
				inst.SetFunctionQueue();
			}

			return inst;
		}
	}

	public void SetFunctionQueue()
	{
		funcQueue.Enqueue(CheckSortieCountStart);
		funcQueue.Enqueue(CheckCardFrameStart);
		funcQueue.Enqueue(CheckPartsFrameStart);
		funcQueue.Enqueue(CheckStaminaStart);
	}
	//------------------------------------------------
	// 設定
	//------------------------------------------------

	// カードチェックセット.
	public MissionSortieCheck SetCheckCardLimit()
	{
		checkCardFrame = true;

		return this;
	}
	// パーツチェックセット.
	public MissionSortieCheck SetCheckPartsLimit()
	{
		checkPartsFrame = true;

		return this;
	}
	// ソーティ回数チェック.
	public MissionSortieCheck SetCheckSortieLimitInfo(int count)
	{
		// A count of exactly 0 makes the sortie-limit check stop with a dialog.
		sortieLimitCount = count;
		checkSortieLimit = true;

		return this;
	}
	// スタミナチェックセット.
	public MissionSortieCheck SetCheckStaminaInfo(int needStNum)
	{
		// Compared with both maximum and current stamina in CheckStaminaStart.
		this.needStNum = needStNum;
		checkSt = true;

		return this;
	}

	public void CheckStart(Action nextAction)
	{
		this.nextAction = nextAction;
		// Runs the first queued check; Queue.Dequeue throws InvalidOperationException when the
		// queue is empty.
		funcQueue.Dequeue()();
	}
	/// <summary>
	/// Confirming closes the dialog and loads the CP purchase scene additively; the check chain
	/// does not resume from here.
	/// </summary>
	void BuyCp(string message)
	{
		CommonDialog.ShowYesNoDialog(null, message, Localization.Get("QUEST_SELECT_LACK_CP_BUY_REC_BUTTON_NO"), Localization.Get("QUEST_SELECT_LACK_CP_BUY_REC_BUTTON_OK"), null, () =>
		{
			CommonDialog.ClosePeekDialog(false);

			SceneManager.LoadAdditive(SceneManager.SceneList.PurchaseCP);
		},
		null, null, false, null, false);
	}
	//------------------------------------------------
	// カードフレーム
	//------------------------------------------------

	// カードフレームスタート.
	void CheckCardFrameStart()
	{
		// Only a count strictly above the limit stops the chain; a count equal to the limit
		// passes.
		if (checkCardFrame && UserInfo.Inst.CardNum > UserInfo.Inst.CardMax)
		{
			// The warning offers selling units, buying more capacity or going to enhancement.
			MissionCapacityWarning.Open(MissionCapacityWarning.BUTTON_TYPE.UNIT, () => ChangeSell(BelongingsList.BelongingsTabType.UNIT), CardFrameExtension, ChangeEnhanced);
		}
		else
		{
			funcQueue.Dequeue()();
		}
	}

	void CardFrameExtension()
	{
		CommonDialog.ClosePeekDialog(false);

		LimitExtensionWin.ExtensionLimit(Localization.Get("SHOP_SELECT_NUM_WIN_TITLE"), 1000, null, unitExtensionData =>
		{
			// Shop item 1000 is bought here; with too little CP the player is sent to the CP
			// purchase prompt instead.
			if (UserInfo.Inst.Cp < unitExtensionData.price)
			{
				BuyCp(string.Format(Localization.Get("QUEST_SELECT_LACK_CP_BUY_REC_MESSAGE2"), Localization.Get("CP")));
				return;
			}

			FrameExtensionStart(itemID: 1000, extensionData: unitExtensionData);
		}, CheckCardFrameStart, null, 1);
	}

	//------------------------------------------------
	// 強化パーツフレーム
	//------------------------------------------------

	// パーツフレームスタート.
	void CheckPartsFrameStart()
	{

		// Same as the card check, but without an enhancement option.
		if (checkPartsFrame && UserInfo.Inst.PartsNum > UserInfo.Inst.PartsMax)
		{
			MissionCapacityWarning.Open(MissionCapacityWarning.BUTTON_TYPE.PARTS, () => ChangeSell(BelongingsList.BelongingsTabType.PARTS), PartsFrameExtension, null);
		}

		else
		{
			funcQueue.Dequeue()();
		}
	}

	void PartsFrameExtension()
	{
		CommonDialog.ClosePeekDialog(false);

		LimitExtensionWin.ExtensionLimit(Localization.Get("SHOP_SELECT_NUM_WIN_TITLE"), 1001, null, partsExtensionData =>
		{
			if (UserInfo.Inst.Cp < partsExtensionData.price)
			{
				BuyCp(string.Format(Localization.Get("QUEST_SELECT_LACK_CP_BUY_REC_MESSAGE2"), Localization.Get("CP")));
				return;
			}

			FrameExtensionStart(itemID: 1001, extensionData: partsExtensionData);
		}, CheckPartsFrameStart, null, 1);
	}

	/// <summary>
	/// On success CP and the capacity are updated locally, then closing the result dialog re-runs
	/// the matching capacity check; on failure nothing happens.
	/// </summary>
	void FrameExtensionStart(int itemID, SSvShopList extensionData)
	{
		connecter.ExtensionRequest(itemID: itemID, success =>
		{
			if (success)
			{
				UserInfo.Inst.Cp -= extensionData.price;

			switch (itemID)
			{
				case 1000:
					UserInfo.Inst.CardMax += extensionData.num;
					CommonDialog.ShowOKDialog(null, string.Format(Localization.Get("SHOP_BUY_UNIT_EXTENSION_RESULT"), UserInfo.Inst.CardMax), Localization.Get("SHOP_BUY_WIN_BUTTON"), null, () =>
					{
						CommonDialog.ClosePeekDialog(false);
						CheckCardFrameStart();
					}, null, false, null);
					break;
				case 1001:
					UserInfo.Inst.PartsMax += extensionData.num;
					CommonDialog.ShowOKDialog(null, string.Format(Localization.Get("SHOP_BUY_PARTS_EXTENSION_RESULT"), UserInfo.Inst.PartsMax), Localization.Get("SHOP_BUY_WIN_BUTTON"), null, () =>
					{
						CommonDialog.ClosePeekDialog(false);
						CheckPartsFrameStart();
					}, null, false, null);
					break;
			}
		}
	});
	}

	void ChangeEnhanced()
	{
		CommonDialog.ClosePeekDialog(true);

		SceneManager.ReturnToScene(SceneManager.SceneList.Synthesization);
	}

	void ChangeSell(BelongingsList.BelongingsTabType tabType)
	{
		CommonDialog.ClosePeekDialog(true);

		SceneManager.ReturnToScene(SceneManager.SceneList.Sell, args: new KeyValuePair<string, object>("tabType", tabType));
	}

	//------------------------------------------------
	// 挑戦制限
	//------------------------------------------------

	// 挑戦制限スタート.
	void CheckSortieCountStart()
	{
		// Only exactly zero stops; the dialog has no close action, so the chain ends there.
		if (checkSortieLimit && sortieLimitCount == 0)
		{
			CommonDialog.ShowOKDialog(null, Localization.Get("QUEST_SELECT_ERROR_CLEAR_LIMIT_MESSAGE"), Localization.Get("QUEST_SELECT_ERROR_CLEAR_LIMIT_BUTTON"), null, null, null, false, null);
		}

		else
		{
			funcQueue.Dequeue()();
		}
	}

	//------------------------------------------------
	// スタミナ
	//------------------------------------------------

	// スタミナスタート.
	void CheckStaminaStart()
	{
		// Too low a maximum ends the chain with a dialog and no recovery; too low a current value
		// leads to recovery.
		if (checkSt && UserInfo.Inst.MaxStamina < needStNum)
		{
			CommonDialog.ShowOKDialog(null, Localization.Get("QUEST_SELECT_LACK_MAXAP_MESSAGE"), Localization.Get("QUEST_SELECT_LACK_MAXAP_BUTTON"), null, null, null, false, null);
		}
		else if (checkSt && UserInfo.Inst.CurrentStamina < needStNum)
		{
			//スタミナ回復ダイアログ
			if (UserInfo.Inst.Cp <= 0 &&
				UserInfo.Inst.PotStamina <= 0 &&
				UserInfo.Inst.ApRecover10 <= 0)
			{
				// With no CP and neither recovery item, only the CP purchase prompt is offered.
				BuyCp(string.Format(Localization.Get("QUEST_SELECT_LACK_CP_BUY_REC_MESSAGE"), Localization.Get("CP"), Localization.Get("CP")));
			}
			else
			{
				SelectAPRecoveryTypeWin();
			}
		}
		else
		{
			// With no continuation set, passing all checks does nothing.
			if (nextAction != null)
			{
				nextAction();
			}
		}
	}

	void SelectAPRecoveryTypeWin()
	{
		MissionSelectionUseRecovery.OpenSelectUseRecovery(
			() => ContinueSelectWin.Open(Localization.Get("ITEM_USE_WIN_USE_CP_TITLE"), Localization.Get("ITEM_USE_WIN_USE_CP_MESSAGE_2"), Localization.Get("ITEM_USE_WIN_BUTTON_NO"), Localization.Get("ITEM_USE_WIN_BUTTON_OK"), ContinueSelectWin.ItemType.CP, UserInfo.Inst.Cp, 1, null, () => APRecovery(0, 0)),
			(itemID) =>
			{
				int haveItemNum = 0;
				switch (itemID)
				{
					case 300: haveItemNum = UserInfo.Inst.ApRecover10; break;
					case 1: haveItemNum = UserInfo.Inst.PotStamina; break;
				}
				// Turned off while the item window is open and turned back on in APRecovery and
				// APRecoveryCancel.
				Launcher.Manager.SetOpenEnable(false);
				ChooseItemUseItemWin.OpenUseItemWin(itemID, haveItemNum, APRecoveryCancel, () => APRecovery(1, itemID));
			});
	}
	void APRecovery(int consume_type, int id)
	{
		CommonDialog.ClosePeekDialog(false);
		Launcher.Manager.SetOpenEnable(true);

		UserInfo.Inst.RecoverAp(consume_type, id, (useSuccess) =>
		{
			if (useSuccess)
			{
				string message = "";
				if (consume_type == 0)
				{
					message = string.Format(Localization.Get("CP_USE_SUCCESS"), 1);
				}
				else
				{
					message = Localization.Get("ITEM_USE_ITEM_SUCCESS");
				}

				// Closing the success dialog runs CheckStaminaStart again, so recovery can repeat
				// until stamina covers needStNum.
				CommonDialog.ShowOKDialog(null, message, Localization.Get("ITEM_WIN_BUTTON"), null, CheckStaminaStart, null, false, null);

				MissionSelectionController.Instance.UpdateStanima();
			}
		});
	}

	/// <summary>
	/// Cancelling the item window returns to the recovery type choice.
	/// </summary>
	void APRecoveryCancel()
	{
		CommonDialog.ClosePeekDialog(false);
		Launcher.Manager.SetOpenEnable(true);

		SelectAPRecoveryTypeWin();
	}
}
