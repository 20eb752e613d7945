/*
 * Opens a window listing the history of received presents. Open creates the prefab in its own UI
 * group, makes closing the window clear that group, and calls Init, which asks HistoryConnector
 * for the list. HistoryConnector copies the response into a new list sorted by uid descending and
 * passes it on with the success flag. On success createHistory re-sorts it newest first by time
 * and has a scroll panel fill each row from the list by index.
 */
using System.Collections.Generic;
using UnityEngine;

public class PresentBoxHistoryWin : MonoBehaviour
{
	private HistoryConnector connector = new HistoryConnector();	//通信スクリプト
	private const string WinPrefabPath = "Assets/Design/MenuUI/MenuFlow/PresentBox/Prefab/panel_window_history.prefab";
	private const string Group = "presentbox_history";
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
		PresentBoxHistoryWin win = go.GetComponent<PresentBoxHistoryWin>();
		// Clearing the group when the window closes removes the panel this method created.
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
		connector.GetHistory(createHistory);
	}
	private void createHistory(bool success, List<SSvPresentHistoryList> list)
	{
		if (success)
		{
			// This time sort replaces the uid order from HistoryConnector; the comparer never
			// returns 0, so entries with equal times keep no fixed order.
			list.Sort((x, y) =>
			{
				return (x.time > y.time) ? -1 : 1;
			});

			// The delegate keeps the sorted list, and next is the row's index into it.
			panel.ReplaceDelegate = (prev, next, go) =>
			{
				var history_container = go.GetComponent<PresentBoxContainerView>();
				history_container.SetInfo(list[next], null, true);
			};
			panel.ClearItem();
			// The panel is emptied first so rows from an earlier load are not mixed in; loading
			// starts at index 0.
			panel.StartLoad(list.Count, 0);
		}
	}
	public class HistoryConnector : ConnectBase
	{
		/// <summary>
		/// プレゼント履歴を返す
		/// </summary>
		/// <returns></returns>
		public bool GetHistory(System.Action<bool, List<SSvPresentHistoryList>> dlg)
		{
			bool result = this.Request(GamePresentRecvHistoryListRequest.Create(), (success, response) =>
			{
				// On failure an empty list is passed on with success false, and createHistory
				// leaves the panel as it was.
				List<SSvPresentHistoryList> returnList = new List<SSvPresentHistoryList>();
				if (success)
				{
					GamePresentRecvHistoryListResponse res = response as GamePresentRecvHistoryListResponse;
					if (res != null)
					{
						foreach (var v in res.list)
						{
							returnList.Add(v);
						}
					}

					//プレゼントメッセージ履歴一覧
					returnList.Sort((x, y) =>
					{
						if (x.uid > y.uid)
							return -1;
						else if (x.uid < y.uid)
							return 1;
						else
							return 0;
					});
				}

				//コールバック
				if (dlg != null)
				{
					dlg(success, returnList);
				}
			}, true);

			return result;
		}//public bool GetHistory(System.Action<bool, List<SSvPresentHistoryList>> dlg)
	}//public class HistoryConnector :
}
