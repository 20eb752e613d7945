/*
 * Shows the users a help request will go to, with a title and explanation chosen by TYPE and a
 * message that includes the count. The request button is enabled only when the list is non-null
 * and non-empty; otherwise a separate message is shown and no rows load.
 */
using System;
using UnityEngine;

/// <summary>
/// 募集かける人を表示させるダイアログ
/// </summary>
public class EventRaidRequestHelpViewUserList : WindowBase
{
	public enum TYPE
	{
		ANY,
		FRIEND,
		GUILD
	}

	[SerializeField]
	UILabel txtTitle;
	[SerializeField]
	UILabel txtMessage;
	[SerializeField]
	UILabel txtExplain;
	[SerializeField]
	UIEventListener btnBack;
	[SerializeField]
	UIEventListener btnRequst;
	[SerializeField]
	NGUIScrollPanel scrollList;

	/// <summary>
	/// 初期化
	/// </summary>
	/// <param name="friendList">表示するリスト</param>
	/// <param name="onClickRequest">募集掛けるボタンの処理</param>
	public void Init(EventRaidRequestHelpViewUserList.TYPE type, SSvFriendList[] friendList, Action onClickRequest)
	{
		// 募集掛けるボタン
		btnRequst.onClick =
			delegate(GameObject go)
			{
				if (onClickRequest != null)
				{
					onClickRequest();
				}
			};

		// 募集する人が最低でも居ないと募集できない
		if (friendList != null && 0 < friendList.Length)
		{
			string part = string.Empty;
			// ANY has no case here, so "[is_friend]" is replaced with an empty string.
			switch (type)
			{
			case TYPE.FRIEND:	part = Localization.Get("EVENT_RAID_REQUEST_HELP_USERLIST_MESSAGE_IS_FRIEND");	break;
			case TYPE.GUILD:	part = Localization.Get("EVENT_RAID_REQUEST_HELP_USERLIST_MESSAGE_IS_GUILD");	break;
			}

			// For example, 3 users with type FRIEND replace "[num]" with "3" and insert the
			// friend-specific wording.
			txtMessage.text = Localization.Get("EVENT_RAID_REQUEST_HELP_USERLIST_MESSAGE").
				Replace("[is_friend]", part).
				Replace("[num]", friendList != null ? friendList.Length.ToString() : "0");
		}
		else
		{
			// リストが0だった場合のみ別の文言
			txtMessage.text = Localization.Get("EVENT_RAID_REQUEST_HELP_USERLIST_MESSAGE_NONE");
		}

		// 仕組み
		string titleKey = "EVENT_RAID_REQUEST_HELP_USERLIST_TITLE_ALL";
		string explainKey = "EVENT_RAID_REQUEST_HELP_USERLIST_EXPLAIN_ALL";
		switch (type)
		{
		case TYPE.FRIEND:
			titleKey = "EVENT_RAID_REQUEST_HELP_USERLIST_TITLE_FRIEND";
			explainKey = "EVENT_RAID_REQUEST_HELP_USERLIST_EXPLAIN_FRIEND";
			break;
		case TYPE.GUILD:
			titleKey = "EVENT_RAID_REQUEST_HELP_USERLIST_TITLE_GUILD";
			explainKey = "EVENT_RAID_REQUEST_HELP_USERLIST_EXPLAIN_GUILD";
			break;
		}
		txtTitle.text = Localization.Get(titleKey);
		txtExplain.text = Localization.Get(explainKey);

		// リストデータ
		this.scrollList.ClearItem();
		// The scroll list and the request button depend on the same null-or-empty check as the
		// message above.
		if (friendList != null && 0 < friendList.Length)
		{
			this.scrollList.StartLoad(friendList.Length);
			this.scrollList.ReplaceDelegate = delegate(int prev, int next, UnityEngine.GameObject go)
			{
				UILabel label = go.transform.Find("txt_name").GetComponent< UILabel >();
				if (label)
				{
					label.text = friendList[next].name;
				}

				label = go.transform.Find("txt_nb").GetComponent< UILabel >();
				if (label)
				{
					label.text = friendList[next].rank.ToString();
				}
			};

			// 募集できる
			btnRequst.GetComponent< UIButton >().isEnabled = true;
		}
		else
		{
			// リストが0だったら募集できない
			btnRequst.GetComponent< UIButton >().isEnabled = false;
		}
	}

	void Start()
	{
	}
}
