/*
 * Shows room information in a window after a server request. Show does nothing without a
 * MultiController instance. Otherwise it fetches room info through the nested
 * MultiRoomOptionConnect and, on success, instantiates the guild variant of the panel when g_time
 * is positive, else the normal one. Init fills the labels, wires the copy and OK buttons and opens
 * the window base. When the window closes, onClosed receives whether OK was pressed, together with
 * r_cnt. If the request fails, nothing is shown and onClosed is not called.
 */
using System;
using UnityEngine;

/// <summary>
/// ルーム作成結果表示ウィンドウ
/// </summary>
public class MultiRoomOptionWin : MonoBehaviour
{
	public const string Group = "multi_room_window";
	const string PrefabPath = "Assets/Design/FieldMap/UI/Prefab/Dialog/panel_multi_room.prefab";
	const string PrefabPath_guild = "Assets/Design/FieldMap/UI/Prefab/Dialog/panel_multi_room_guild.prefab";
	
	//閉じる時の処理 
	public Action OnClosed = null;

	//ウィンドウベース
	[SerializeField] WindowBase winBase;
	
	//OKボタン
	[SerializeField] protected UIEventListener okBtn;

	//ルーム番号ラベル
	[SerializeField] protected UILabel roomIDLabel;

	//リング数ラベル
	[SerializeField] protected UILabel numLabel;

	//対象ユーザー数ラベル
	[SerializeField] protected UILabel friendNumLabel;

	//対象クランマスター数ラベル
	[SerializeField] protected UILabel guildNumLabel;

	//ルーム戦力ラベル
	[SerializeField] protected UILabel roomPointLabel;

	//ID複写ボタン
	[SerializeField] protected UIEventListener idCopyBtn;

	//終了予定時間
	[SerializeField] protected UILabel eventTemTimeLabel;

	//ギルドバトル 回復量減少警告
	[SerializeField] protected UILabel guildLabel;

	//ルーム番号
	long roomId;

	// 破棄時呼び出し
	void OnDestroy() {
		UIManager.ClearGroup(Group);
	}

	/// <summary>
	/// 表示
	/// </summary>
	/// <param name="datamodel"></param>
	/// <param name="onClosed"></param>
	public static void Show(MultiDatamodel datamodel, Action<bool, int> onClosed)
	{
		if(MultiController.Inst == null)
		{
			return;
		}

		//通信
		var connect = new MultiRoomOptionConnect();
		connect.GetInfo((bool success, GameMultiSenikiInfoResponse response) => {

			if(success)
			{
				var prefab = PrefabPath;

				if(0 < response.seniki.g_time)
				{
					prefab = PrefabPath_guild;
				}

				var win = UIManager.InstantiatePanel(prefab, MultiController.Inst.View.CommandTrans, Group).GetComponent<MultiRoomOptionWin>();
				win.Init(datamodel, response, onClosed);
			}
		});
	}

	/// <summary>
	/// ポップアップ初期化
	/// </summary>
	/// <param name="datamodel"></param>
	/// <param name="response"></param>
	/// <param name="onClosed"></param>
	private void Init(MultiDatamodel datamodel, GameMultiSenikiInfoResponse response, Action<bool, int> onClosed)
	{
		//部屋番号取得
		roomId = response.seniki.id;

		//部屋番号
		roomIDLabel.text = response.seniki.id.ToString();
		//リング数
		numLabel.text = response.seniki.u_num.ToString();
		//対象ユーザー数
		friendNumLabel.text = response.seniki.f_num.ToString();
		//対象クランマスター数
		guildNumLabel.text = response.seniki.g_num.ToString();
		// ルーム戦力
		roomPointLabel.text = response.seniki.pt.ToString();

		//終了予定時間
		eventTemTimeLabel.text = TimeUtil.Date2String(TimeUtil.ServerTime2DateTime(response.end_tm), TimeUtil.DATE_TYPE.DATETIME);

		// ギルドバトル警告テキスト
		if(guildLabel != null)
		{
			// This runs only when the panel has guildLabel assigned. It fills the localized
			// warning's two slots with g_name and with the g_time date formatted as yyyy/MM/dd
			// HH:mm:ss.
			guildLabel.text = string.Format(Localization.Get("MULTI_MAP_ROOM_INFO_GUILD_WARNING"), response.seniki.g_name, TimeUtil.ServerTime2DateTime( response.seniki.g_time ).ToString("yyyy/MM/dd HH:mm:ss") );
		}

		//ID複写ボタンACT
		idCopyBtn.onClick = (GameObject btn) =>
		{
			Clipboard.SetTextToClipboard(response.seniki.id.ToString());
		};

		//新規部屋作成じゃなければ非表示
		if (response.seniki.r_cnt <= 0)
		{
			okBtn.gameObject.SetActive(false);
		}

		// Both lambdas capture this flag, and OK sets it before closing, so ClosedDelegate reports
		// true only when the window was closed through OK.
		bool ok = false;
		okBtn.onClick = (GameObject btn) =>
		{
			ok = true;
			winBase.Close();
		};

		winBase.ClosedDelegate = (win) =>
		{
			if (onClosed != null)
			{
				onClosed(ok, response.seniki.r_cnt);
			}

			// OnDestroy is called directly here to clear the window's group after the callback has
			// run.
			OnDestroy();
		};
		winBase.Open();
	}

	/// <summary>
	/// 通信用class
	/// </summary>
	public class MultiRoomOptionConnect : ConnectBase
	{
		/// <summary>
		/// 情報取得
		/// </summary>
		/// <param name="onFinish"></param>
		public void GetInfo(Action<bool, GameMultiSenikiInfoResponse> onFinish)
		{
			// On success the callback gets the server response cast to the info type, otherwise
			// null, and onFinish receives both values, so callers should check success before
			// reading the response.
			Request(GameMultiSenikiInfoRequest.Create(), (bool success, ServerWebResponse res) =>
			{
				GameMultiSenikiInfoResponse response = null;
				if (success) response = res as GameMultiSenikiInfoResponse;
				if (onFinish != null) onFinish(success, response);
			});
		}

		/// <summary>
		/// とんずら
		/// </summary>
		/// <param name="onFinish"></param>
		public void Escape(Action<bool, GameMultiSenikiEscapeResponse> onFinish)
		{
			Request(GameMultiSenikiEscapeRequest.Create(), (bool success, ServerWebResponse res) =>
			{
				GameMultiSenikiEscapeResponse response = null;
				if (success) response = res as GameMultiSenikiEscapeResponse;
				if (onFinish != null) onFinish(success, response);
			});
		}
	}
}
