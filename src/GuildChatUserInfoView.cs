/*
 * Runs a guild chat user-detail window. SetUserInfo fills the shared friend container and the
 * friend code label, and hides the friend request button for existing friends. Start plays the
 * open sound and routes the window's close event and both buttons to public Action fields set by
 * the owner. SetEnable locks the window and toggles the buttons. The isFriend flag links
 * SetUserInfo and SetEnable, so SetUserInfo must run first for SetEnable to show the request
 * button correctly.
 */
using UnityEngine;

/// <summary>
/// ギルドチャットのユーザー情報
/// </summary>
public class GuildChatUserInfoView : MonoBehaviour {

	public const string PrefabName = "Assets/Design/MenuUI/MenuFlow/Chat/Prefab/panel_guild_chat_userDateil.prefab";

	[SerializeField]
	WindowBase windowBase;
	/// <summary>
	/// 閉じるボタン
	/// </summary>
	[SerializeField]
	UIEventListener btnWindowExit;
	
	[SerializeField]
	UILabel textUserFriendCode;

	[SerializeField]
	UILabel txtFriendRequest;
	[SerializeField]
	UILabel txtAddBlackList;
	[SerializeField]
	UIEventListener btnFriendRequest;
	[SerializeField]
	UIEventListener btnAddBlackList;

	/// <summary>
	/// ユーザー表示
	/// </summary>
	[SerializeField]
	GuildFriendContainerView friendContainer;

	/// <summary>
	/// Set from userInfo.friend == 1 so that re-enabling never brings the request button back for
	/// an existing friend.
	/// </summary>
	bool isFriend = false;

	public System.Action OnClickFriendRequest;
	public System.Action OnClickAddBlackList;
	public System.Action OnClosed;

	/// <summary>
	/// ユーザー情報設定
	/// </summary>
	/// <param name="userInfo"></param>
	public void SetUserInfo(GameFriendInfoResponse userInfo)
	{
		isFriend = (userInfo.friend == 1);

		if(friendContainer)
		{
			// Of these arguments GuildFriendContainerView.SetInfo uses only the response, and it
			// chooses the guild-member styling itself.
			friendContainer.SetInfo(userInfo, false, null, false, false, false);
		}

		if(textUserFriendCode)
		{
			textUserFriendCode.text = string.Format(Localization.Get("CHAT_USER_INFO_FRIEND_NO"), userInfo.fcd);
		}

		if(btnFriendRequest)
		{
			btnFriendRequest.GetComponent<NGUIWidgetSwitch>().SetActive(!isFriend, false);
		}
	}

	/// <summary>
	/// 閉じる
	/// </summary>
	public void Close()
	{
		if(windowBase)
		{
			windowBase.Close(SECommonDef.NONE, true);
		}
	}

	/// <summary>
	/// 有効化/無効化
	/// </summary>
	/// <param name="isEnable"></param>
	public void SetEnable(bool isEnable)
	{
		// ウィンドウの操作を関係なくする
		windowBase.Locked = !isEnable;
		// The blacklist button is left untouched here; only the request and exit buttons follow
		// isEnable.
		btnFriendRequest.GetComponent<NGUIWidgetSwitch>().SetActive(isEnable && !isFriend, false);
		btnWindowExit.GetComponent<NGUIWidgetSwitch>().SetActive(isEnable, false);
	}

	void Awake()
	{
		txtFriendRequest.text = Localization.Get("CHAT_USER_INFO_INFO_BTN_FRIEND");
		txtAddBlackList.text = Localization.Get("CHAT_USER_INFO_INFO_BTN_BLACK");
	}

	void Start()
	{
		SeManager.PlaySE(SECommonDef.WINDOW_OPEN, false);

		if(windowBase)
		{
			// Assigning replaces any earlier ClosedDelegate, so OnClosed is the single route by
			// which callers learn of the close.
			windowBase.ClosedDelegate = delegate (WindowBase wb) {
				if(OnClosed != null)
				{
					OnClosed();
				}
			};
		}

		if(btnFriendRequest)
		{
			// The Action field is read at click time, so a callback assigned after Start still
			// fires.
			btnFriendRequest.onClick = delegate(GameObject obj) {
				if(OnClickFriendRequest != null)
				{
					OnClickFriendRequest();
				}
			};
		}

		if(btnAddBlackList)
		{
			btnAddBlackList.onClick = delegate(GameObject obj) {
				if(OnClickAddBlackList != null)
				{
					OnClickAddBlackList();
				}
			};
		}
	}
}
