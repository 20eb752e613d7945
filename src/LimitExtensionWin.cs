using UnityEngine;
using System;
#if RECORD_ACTION_LOG
using Heaven;
#endif


/// <summary>
/// キャラ・パーツ・コスト拡張ウインドウ
/// </summary>
public class LimitExtensionWin : MonoBehaviour
{
	private const string Group = "card_limit_extension_win";
	private const string WinPrefabPath = "Assets/Resources/Prefabs/Common/panel_extension_limit.prefab";

	private const int CardExtensionId = 1000;
	private const int PartsExtensionId = 1001;
	private const int VPartsExtensionId = 1006;

    #region SerializeField
    [SerializeField]
    private WindowBase winBase;
    [SerializeField]
    private UILabel title;
    [SerializeField]
    private UILabel message;
    [SerializeField]
    private UILabel leftLabel;
    [SerializeField]
    private UILabel rightLabel;
    [SerializeField]
    private UILabel beforeLimit;
    [SerializeField]
    private UILabel afterLimit;
    [SerializeField]
    private UILabel currentCp;
    [SerializeField]
    private UILabel postfixBefore;
    [SerializeField]
    private UILabel postfixAfter;
    [SerializeField]
    private UILabel delCp;
    [SerializeField]
    private UILabel cpHint;
    [SerializeField]
    private GameObject[] accountingCpInfo;
    [SerializeField]
    private UIEventListener leftBtn;
    [SerializeField]
    private UIEventListener rightBtn;
    [SerializeField]
    private UIEventListener cpHistoryBtn;
    #endregion

	public int BeforeLimit { set { beforeLimit.text = value.ToString(); } }
	public int AfterLimit { set { afterLimit.text = value.ToString(); } }
	public int Cp { set { currentCp.text = value.ToString(); } }

	// winTitle : ウインドウのタイトル
	// showDataID : 表示するショップデータのID
	// loadStartAction : ロード中に呼ぶアクション内容のためのもの
	// buyAction : OKした時の処理
	// closeAction : Cancelした時の処理
	// shopData : 取得済みのショップデータ(nullならサーバから取得)
	// num : 個数
	public static void ExtensionLimit(string winTitle, int showDataID, Action loadStartAction, Action<SSvShopList> buyAction, Action closeAction, SSvShopList shopData = null, int num = 1)
	{
		// shopDataが無効な場合はサーバと通信して取得
		if (shopData == null)
		{
			ShopConnect connect = new ShopConnect();
			connect.GetShopList((success, list) =>
			{
				if (!success || list == null)
				{
					if (closeAction != null)
					{
						closeAction();
					}
					return;
				}
				SSvShopList targetData = Array.Find(list, t => t.id == showDataID);
				OpenWindow(winTitle, targetData, num, buyAction, closeAction, loadStartAction);
			});
		}
		else
		{
			OpenWindow(winTitle, shopData, num, buyAction, closeAction, loadStartAction);
		}
	}

	/// <summary>
	/// ウインドウを開く
	/// </summary>
	/// <param name="winTitle"></param>
	/// <param name="shopData"></param>
	/// <param name="buyNum"></param>
	/// <param name="buyAction"></param>
	/// <param name="closeAction"></param>
	/// <param name="loadStartAction"></param>
	/// <returns></returns>
	private static LimitExtensionWin OpenWindow(string winTitle, SSvShopList shopData, int buyNum, Action<SSvShopList> buyAction, Action closeAction, Action loadStartAction)
	{
		int limit = GetLimitNum(shopData.id);
		string message = GetShopDataMessage(shopData);
		string postfix = GetPostfix(shopData.id);
		var win = UIManager.InstantiatePanel(WinPrefabPath, Group).GetComponent<LimitExtensionWin>();
		win.Setup(winTitle, message, postfix,
				  limit, limit + shopData.num * buyNum,
				  shopData.price * buyNum, shopData.is_buy == 1,
				  loadStartAction,
				  () => { if (buyAction != null) { buyAction(shopData); } },
				  closeAction);
		win.cpHint.text = GetCpHint(shopData);

		return win;
	}

	/// <summary>
	/// ウインドウ設定
	/// </summary>
	/// <param name="title"></param>
	/// <param name="message"></param>
	/// <param name="postfix"></param>
	/// <param name="before"></param>
	/// <param name="after"></param>
	/// <param name="delCp"></param>
	/// <param name="isAcCp"></param>
	/// <param name="loadStartAction"></param>
	/// <param name="okAction"></param>
	/// <param name="closeAction"></param>
	/// <returns></returns>
	private LimitExtensionWin Setup(string title, string message, string postfix,
									int before, int after, int delCp, bool isAcCp,
									Action loadStartAction,
									Action okAction,
									Action closeAction)
	{
		// データ読み込み中などの処理
		if (loadStartAction != null)
		{
			loadStartAction();
		}

		int current = isAcCp ? UserInfo.Inst.CpAccounting : UserInfo.Inst.Cp;
		bool callOKAction = false;

		// 文字設定
		this.title.text = title;
		this.message.text = message;
		leftLabel.text  = Localization.Get("SHOP_BUY_EXTENSION_NO");
		rightLabel.text = Localization.Get("SHOP_BUY_EXTENSION_YES");

		// それら値設定
		Cp          = current;
		BeforeLimit = before;
		AfterLimit  = after;
		this.delCp.text = string.Format(current < delCp ? "[ff0000]{0}[-]" : "{0}", delCp);
		postfixBefore.text = postfixAfter.text = postfix;
		ActiveAccountingCpInfo(isAcCp);	// 有償Cp表示ONOFF

		// ボタン
		leftBtn.onClick = CancelBtnAction;
		rightBtn.onClick = (obj) =>
		{
			SeManager.PlaySE(SECommonDef.BUTTON_OK);
			callOKAction = true;
			if (okAction != null)
			{
				okAction();
			}
			winBase.Close(SECommonDef.NONE, true);
#if RECORD_ACTION_LOG
			ToolLog.SetLogAction(LogActionDef.COMMON_LIMIT_EXTENTION_WIN_OK);
#endif
		};

		// 閉じるときの処理
		winBase.ClosedDelegate = (win) =>
		{
			if (!callOKAction && closeAction != null)
			{
				closeAction();
			}
			UIManager.ClearGroup(Group);
#if RECORD_ACTION_LOG
			ToolLog.SetLogAction(LogActionDef.COMMON_LIMIT_EXTENTION_WIN_CANCEL);
#endif
		};

		// cp履歴
		cpHistoryBtn.onClick = (obj) =>
		{
			CpOrderWin.Open();
		};

		winBase.Open(SECommonDef.NONE, true);

		return this;
	}

	/// <summary>
	/// 有償Cp表示を行うかどうかのアクティブ切り替え
	/// </summary>
	/// <param name="ac"></param>
	private void ActiveAccountingCpInfo(bool ac)
	{
		foreach (var info in accountingCpInfo)
		{
			info.SetActive(ac);
		}
	}

	/// <summary>
	/// キャンセル時処理
	/// </summary>
	private void CancelBtnAction(GameObject self)
	{
		SeManager.PlaySE(SECommonDef.BUTTON_NG);
		winBase.Close(SECommonDef.NONE, true);
#if RECORD_ACTION_LOG
		ToolLog.SetLogAction(LogActionDef.COMMON_LIMIT_EXTENTION_WIN_CANCEL);
#endif
	}

	// IDから変える必要のある拡張する値を取得
	private static int GetLimitNum(int shopDataID)
	{
		switch (shopDataID)
		{
			case CardExtensionId:  return UserInfo.Inst.CardMax;
			case PartsExtensionId: return UserInfo.Inst.PartsMax;
			case VPartsExtensionId: return UserInfo.Inst.VPartsMax;
			default:                            return UserInfo.Inst.MaxCost;
		}
	}

	// 上限値の後ろにつける単位
	private static string GetPostfix(int shopDataID)
	{
		switch (shopDataID)
		{
			case CardExtensionId:
			case PartsExtensionId:
			case VPartsExtensionId:
				return Localization.Get("POSSISSION_ADD_CARD_LIMIT_WIN_FRAME");

			default: return string.Empty;
		}
	}

	// ID設定による文章取得
	private static string GetShopDataMessage(SSvShopList shopData)
	{
		switch (shopData.id)
		{
			case CardExtensionId:  return Localization.Get("SHOP_BUY_UNIT_EXTENSION");
			case PartsExtensionId: return Localization.Get("SHOP_BUY_PARTS_EXTENSION");
			case VPartsExtensionId: return Localization.Get("SHOP_BUY_VPARTS_EXTENSION");
			default:                            return Localization.Get("SHOP_BUY_COST_EXTENSION").Replace("[time]", (shopData.val / 24).ToString());
		}
	}

	// ID設定によるCpヒント取得
	private static string GetCpHint(SSvShopList shopData)
	{
		switch (shopData.id)
		{
			case CardExtensionId:
			case PartsExtensionId:
			case VPartsExtensionId:
				return string.Empty;

			default:
				return CpConsumeCommon.GetCpConsumeHintShop(shopData.is_buy == 1);
		}
	}

	/// <summary>
	/// ショップリスト取得用通信
	/// </summary>
	public class ShopConnect : ConnectBase
	{
		public bool GetShopList(Action<bool, SSvShopList[]> dlg)
		{
			return Request(GameShopSelectRequest.Create(), (success, response) =>
			{
				SSvShopList[] list = null;

				if (success)
				{
					GameShopSelectResponse cashResponse = response as GameShopSelectResponse;
					if (cashResponse != null)
					{
						list = cashResponse.list;
					}
				}

				if (dlg != null)
				{
					dlg(success, list);
				}
			}, true);
		}
	}
}
