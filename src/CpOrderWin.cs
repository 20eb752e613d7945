/*
 * Open instantiates the window in the cp_order group, asks the nested connector for the history,
 * then opens the window at once. The server reply arrives later through createOrder and fills the
 * scroll panel. The panel builds rows by index from the list the reply brought. Closing the window
 * clears the group.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// CP履歴ウィンドウ: fetches the player's CP purchase history (GameUserCpOrder) and lists one
/// CpOrderContainer row a record, in the order the server sends them.
/// </summary>
public class CpOrderWin : MonoBehaviour
{
	private OrderConnector connector = new OrderConnector();	//通信スクリプト
	private const string WinPrefabPath = "Assets/Design/MenuUI/MenuFlow/CpOrder/Prefab/panel_window_cp_order.prefab";
	private const string Group = "cp_order";
	public WindowBase WinBase
	{
		get { return this.winBase; }
	}
	[SerializeField]
	private WindowBase winBase;
	[SerializeField]
	private NGUIScrollPanel panel;

	//-------------------------------------------------------
	public static void Open()
	{
		GameObject go = UIManager.InstantiatePanel(WinPrefabPath, Group);
		CpOrderWin win = go.GetComponent<CpOrderWin>();
		// Closing the window clears the whole cp_order group the panel was instantiated into.
		win.WinBase.ClosedDelegate = (x) =>
		{
			UIManager.ClearGroup(Group);
		};
		win.Init();
		win.WinBase.Open(SECommonDef.NONE, true);
	}
	public void Init()
	{
		//情報取得
		connector.GetOrder(createOrder);
	}
	private void createOrder(bool success, List<SSvCpOrder> list)
	{
		// On failure nothing is set up, so the window opens with no rows.
		if (success)
		{
			// The panel asks for rows as it needs them, and next indexes into the list captured by
			// this lambda.
			panel.ReplaceDelegate = (prev, next, go) =>
			{
				var order_container = go.GetComponent<CpOrderContainer>();
				order_container.Setup(list[next], 0);
			};
			panel.ClearItem();
			panel.StartLoad(list.Count, 0);
		}
	}
	public class OrderConnector : ConnectBase
	{
		/// <summary>
		/// CP購入履歴を返す
		/// </summary>
		public bool GetOrder(System.Action<bool, List<SSvCpOrder>> dlg)
		{
			return this.Request(GameUserCpOrderRequest.Create(), (success, response) =>
			{
				List<SSvCpOrder> returnList = new List<SSvCpOrder>();
				// A failed request or a reply with no order field still gives a non-null empty
				// list. Callers can read Count without a null check.
				if (success)
				{
					GameUserCpOrderResponse res = response as GameUserCpOrderResponse;
					if (res != null && res.order != null)
					{
						returnList.AddRange(res.order);
					}
				}

				//コールバック
				if (dlg != null)
				{
					dlg(success, returnList);
				}
			}, true);
		}
	}
}
