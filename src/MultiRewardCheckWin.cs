/*
 * Opens a point-reward dialog after fetching reward data from the server. Open sends the request
 * through the nested RewardCheckConnect. On success it instantiates the dialog, and Init stores
 * the point total, the reward list and the close callback, then opens the window base. Once the
 * window has opened, LoadList fills a recycling scroll panel, and when it closes, Destory runs the
 * callback and clears the group. If the request fails, no dialog appears and the close callback
 * runs at once.
 */
using UnityEngine;
using System;

/// <summary>
/// マルチ報酬確認ウィンドウ
/// </summary>
public class MultiRewardCheckWin : MonoBehaviour
{
	/// <summary>プレハブパス</summary>
	public const string PrefabPath = "Assets/Design/FieldMap/UI/Prefab/Dialog/RewardInfo/panel_point_info_window.prefab";
	/// <summary>グループ名</summary>
	public const string Group = "multi_order_win";

	/// <summary>所持ポイントラベル</summary>
	[SerializeField]
	private UILabel userPoint = null;

	/// <summary>ウィンドウベース</summary>
	[SerializeField]
	private WindowBase winBase = null;

	/// <summary>スクロールパネル</summary>
	[SerializeField]
	private NGUIScrollPanel panel = null;

	/// <summary>所持ポイント</summary>
	private long currentPoint = 0;

	/// <summary>報酬リスト</summary>
	private SSvPointRewardPrize[] rewardList = null;

	/// <summary>ポップアップ終了時デリゲート</summary>
	private Action closeDelegate = null;

	/// <summary>
	/// 開く
	/// </summary>
	/// <param name="closeDelegate"></param>
	public static void Open(Action closeDelegate)
	{
		var connect = new RewardCheckConnect();

		connect.GetRewardInfo((bool success, GameMultiPointRewardInfoResponse response) =>
		{
			if(success)
			{
				var win = UIManager.InstantiateDialog(PrefabPath, Group).GetComponent<MultiRewardCheckWin>();
				win.Init(response, closeDelegate);
			}
			else
			{
				if(closeDelegate != null)
				{
					closeDelegate();
				}
			}
		});
	}

	/// <summary>
	/// 初期化
	/// </summary>
	private void Init(GameMultiPointRewardInfoResponse res, Action closeDelegate)
	{
		this.closeDelegate = closeDelegate;

		currentPoint = res.pt_total;

		userPoint.text = string.Format("{0}", res.pt_total);

		rewardList = res.reward_list;

		winBase.OpenedDelegate = LoadList;
		winBase.ClosedDelegate = Destory;

		winBase.Open();
	}

	/// <summary>
	/// リスト読み込み
	/// </summary>
	private void LoadList(WindowBase win)
	{
		panel.ReplaceDelegate = (prev, next, obj) =>    // 再利用タイミングで
		{
			var container = obj.GetComponent<MultiRewardContainer>();
			// next is the list index that a recycled row now shows. The stamp appears once the
			// total reaches that reward's pt, so 500 points against pt 500 shows it.
			container.Setup(rewardList[next], currentPoint >= rewardList[next].pt);
		};

		// This is the index of the last reward strictly below the current total: with pts 100, 200
		// and 300 and 250 points it is 1, and it is -1 when none is below.
		var showIndex = Array.FindLastIndex(rewardList, t => t.pt < currentPoint);

		panel.ClearItem();
		panel.StartLoad(rewardList.Length, showIndex);
	}

	/// <summary>
	/// 終了処理
	/// </summary>
	private void Destory(WindowBase win)
	{
		if(closeDelegate != null)
		{
			closeDelegate();
		}

		UIManager.ClearGroup(Group);
	}

	/// <summary>
	/// 報酬詳細確認通信クラス
	/// </summary>
	public class RewardCheckConnect : ConnectBase
	{
		/// <summary>
		/// 報酬詳細情報を取得
		/// </summary>
		public void GetRewardInfo(Action<bool, GameMultiPointRewardInfoResponse> onFinish)
		{
			Request(GameMultiPointRewardInfoRequest.Create(0), (bool success, ServerWebResponse res) =>
			{
				GameMultiPointRewardInfoResponse response = null;
				if(success) response = res as GameMultiPointRewardInfoResponse;
				if(onFinish != null) onFinish(success, response);
			});
		}
	}
}
