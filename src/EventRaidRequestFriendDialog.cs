/*
 * Lists the users who helped in the raid, with name and rank, and offers a button that runs a
 * caller-supplied action to send friend requests. The title and explanation texts come from fixed
 * localization keys.
 */
using System;
using UnityEngine;

/// <summary>
/// レイド助けてくれた人のリストを表示してフレンド申請を出すか確認するダイアログ
/// </summary>
public class EventRaidRequestFriendDialog : WindowBase
{
	[SerializeField]
	UILabel txtTitle;
	[SerializeField]
	UILabel txtMessage;
	[SerializeField]
	UILabel txtExplain;
	[SerializeField]
	UILabel txtExplainUnder;
	[SerializeField]
	UIEventListener btnBack;
	[SerializeField]
	UIEventListener btnRequst;
	[SerializeField]
	NGUIScrollPanel scrollList;

	/// <summary>
	/// 初期化
	/// </summary>
	/// <param name="userlist">助けてくれた人</param>
	/// <param name="onClickRequest">申請を出すボタンを押した時の処理</param>
	public void Init(SSvRaidNotFriend[] userlist, Action onClickRequest)
	{
		// 申請を出す
		btnRequst.onClick =
			delegate(GameObject go)
			{
				if (onClickRequest != null)
				{
					onClickRequest();
				}
			};

		// タイトル
		txtTitle.text = Localization.Get("EVENT_RAID_REQUEST_FRIEND_TITLE");
		// サブタイトル
		txtMessage.text = Localization.Get("EVENT_RAID_REQUEST_FRIEND_SUBTITLE");
		// 説明
		txtExplain.text = Localization.Get("EVENT_RAID_REQUEST_FRIEND_MESSAGE");
		// 下の説明 確認
		txtExplainUnder.text = Localization.Get("EVENT_RAID_REQUEST_FRIEND_CONFIRM");

		// リストデータ
		scrollList.ClearItem();
		// userlist must not be null, because Length is read directly. An empty list leaves the
		// cleared scroll list with no rows.
		if (userlist.Length > 0)
		{
			scrollList.StartLoad(userlist.Length);
			scrollList.ReplaceDelegate = delegate(int prev, int next, GameObject go)
			{
				UILabel label = go.transform.Find("txt_name").GetComponent< UILabel >();
				// Rows without a matching UILabel component are skipped through Unity's bool
				// conversion.
				if (label)
				{
					label.text = userlist[next].name;
				}

				label = go.transform.Find("txt_nb").GetComponent< UILabel >();
				if (label)
				{
					label.text = userlist[next].rank.ToString();
				}
			};
		}
	}
}
