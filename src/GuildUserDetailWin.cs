/*
 * Shows a detail window for a guild member or a join request and runs the actions it offers. The
 * static Open overloads instantiate the prefab into the Group panel group, call the matching Init,
 * and register a closed delegate that resets IsOpen and clears the group. The member Init sets
 * labels and shows buttons according to the member's en_leave, en_auth and en_prf_edit values,
 * then binds each button to a handler. Each action confirms through a CommonDialog, then starts a
 * coroutine that issues a ConnectManager request and waits on a busy flag. The result callback
 * clears that flag and reports changes back through changeMemberListAction.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class GuildUserDetailWin : MonoBehaviour
{
    /// <summary>
    /// Panel group name used both to instantiate the window and to clear it when it closes.
    /// </summary>
    private const string Group = "GuildUserDetailWin";
    private const string WinPrefabPath = "Assets/Design/MenuUI/MenuFlow/Guild/Prefabs/panel_guild_intro_base.prefab";

    public UIEventListener closeBtn;
    public UIEventListener guildWithdrawalActionBtn;
    public UIEventListener guildRoleActionBtn;
    public UIEventListener guildImitationFightActionBtn;
    public UIEventListener guildProfileActionBtn;

    [SerializeField]
    private WindowBase winBase = null;

    [SerializeField]
    private UILabel labelTitle = null;
    [SerializeField]
    private UILabel labelImfomation = null;
    [SerializeField]
    private UILabel labelGuildWithdrawalActionBtn = null;
    [SerializeField]
    private UILabel labelGuildRoleActionBtn = null;
    [SerializeField]
    private UILabel labelGuildImitationFightActionBtn = null;
    [SerializeField]
    private UILabel labelGuildProfileActionBtn = null;
    [SerializeField]
    private Transform guildWithdrawalActionRoot = null;
    [SerializeField]
    private Transform guildRoleActionRoot = null;
    [SerializeField]
    private Transform guildImitationFightActionRoot = null;
    [SerializeField]
    private Transform guildProfileActionRoot = null;

    [SerializeField]
    private GuildFriendContainerView friendContainer = null;

    /// <summary>
    /// Static, so it is shared by every instance; set true by either Open and back to false by the
    /// closed delegate.
    /// </summary>
    public static bool IsOpen = false;

    /// <summary>
    /// Authority of the viewing user; OnRoleBtn branches on it together with the target member's
    /// authority.
    /// </summary>
    private int authority = 0;
    /// <summary>
    /// The member shown in the window; its user_id and name feed every request and message below.
    /// </summary>
    private SSvGuildMemberProfileList memberList = null;
    /// <summary>
    /// Invoked with the window, an authority value (0 after a removal, the new role after a change,
    /// -1 for the profile button), the target user id, and the server's member list (null for the
    /// profile button).
    /// </summary>
    private System.Action<WindowBase, int, int, SSvGuildMemberProfileList[]> changeMemberListAction = null;

    private System.Action<WindowBase, int, SSvGuildJoinRequstList[], SSvGuildMemberProfileList[]> changeJoinRequstListAction = null;
    /// <summary>
    /// Busy flags, one per request kind; each is set before its coroutine starts and cleared by the
    /// matching result callback or when the request cannot be issued.
    /// </summary>
    private bool is_Withdrawaling = false;
    private bool is_Leaving = false;
    private bool is_RoleChanging = false;
    /// <summary>
    /// Authority requested by the current action and read back by the result callbacks; a removal
    /// sets it to 0.
    /// </summary>
    private int change_authority = 0;

    /// <summary>
    /// Optional overlay shown during a role change; every use checks it for null first.
    /// </summary>
    [SerializeField]
    private GameObject m_objGuardMask = null;

    /// <summary>
    /// Join-request overload; IsOpen is set before instantiation, and the prefab must carry a
    /// GuildUserDetailWin component.
    /// </summary>
    public static void Open(int _authority, SSvGuildJoinRequstList _joinRequestList, System.Action<WindowBase, int, SSvGuildJoinRequstList[], SSvGuildMemberProfileList[]> _changeJoinRequstListAction)
    {
        IsOpen = true;
        GameObject prefab = UIManager.InstantiatePanel(WinPrefabPath, Group);

        GuildUserDetailWin userDetailWin = prefab.GetComponent<GuildUserDetailWin>();
        userDetailWin.Init(_authority, _joinRequestList, _changeJoinRequstListAction);
        // Undoes what Open set up: IsOpen goes back to false and the whole Group is cleared.
        userDetailWin.winBase.ClosedDelegate = (WindowBase winBase) =>
        {
            IsOpen = false;
            UIManager.ClearGroup(Group);
        };

        SeManager.PlaySE(SECommonDef.WINDOW_OPEN, false);

        userDetailWin.winBase.Open(SECommonDef.NONE);
    }

    public static void Open(int _authority, SSvGuildMemberProfileList _memberList, GameFriendInfoResponse _friend, System.Action<WindowBase, int, int, SSvGuildMemberProfileList[]> _changeMemberListAction)
    {
        IsOpen = true;
        GameObject prefab = UIManager.InstantiatePanel(WinPrefabPath, Group);

        GuildUserDetailWin userDetailWin = prefab.GetComponent<GuildUserDetailWin>();
        userDetailWin.Init(_authority, _memberList, _friend, _changeMemberListAction);
        userDetailWin.winBase.ClosedDelegate = (WindowBase winBase) =>
        {
            IsOpen = false;
            UIManager.ClearGroup(Group);
        };

        SeManager.PlaySE(SECommonDef.WINDOW_OPEN, false);

        userDetailWin.winBase.Open(SECommonDef.NONE);
    }

    /// <summary>
    /// Binds only the close button and stores the callback; labels and action rows keep whatever
    /// state the prefab has.
    /// </summary>
    private void Init(int _authority, SSvGuildJoinRequstList _joinRequestList, System.Action<WindowBase, int, SSvGuildJoinRequstList[], SSvGuildMemberProfileList[]> _changeJoinRequstListAction)
    {
        authority = _authority;

        changeJoinRequstListAction = _changeJoinRequstListAction;

        closeBtn.onClick = (GameObject self) =>
        {
            SeManager.PlaySE(SECommonDef.WINDOW_CLOSE, false);
            this.winBase.Close(SECommonDef.NONE);
        };

        winBase.CloseButtonDelegate = (wb) =>
        {
        };
    }

    private void Init(int _authority, SSvGuildMemberProfileList _memberList, GameFriendInfoResponse _friend, System.Action<WindowBase, int, int, SSvGuildMemberProfileList[]> _changeMemberListAction)
    {
        authority = _authority;

        changeMemberListAction = _changeMemberListAction;

        memberList = _memberList;

        labelTitle.text = Localization.Get("GUILD_MEMBER_DETAIL_WIN_TITLE");
        labelImfomation.text = Localization.Get("GUILD_MEMBER_DETAIL_WIN_INFOMATION");
        // An en_leave of 2 labels the button for removing another member; any other value labels
        // it for leaving oneself.
        switch (memberList.en_leave)
        {
            case 2:
                labelGuildWithdrawalActionBtn.text = Localization.Get("GUILD_MEMBER_DETAIL_WIN_BTN_WITHDRAWAL_OTHER");
                break;

            default:
                labelGuildWithdrawalActionBtn.text = Localization.Get("GUILD_MEMBER_DETAIL_WIN_BTN_WITHDRAWAL_OWN");
                break;
        }
        labelGuildRoleActionBtn.text = Localization.Get("GUILD_MEMBER_DETAIL_WIN_BTN_ROLE");
        labelGuildImitationFightActionBtn.text = Localization.Get("GUILD_MEMBER_DETAIL_WIN_BTN_IMITATION_FIGHT");
        labelGuildProfileActionBtn.text = Localization.Get("GUILD_MEMBER_DETAIL_WIN_BTN_PROFILE");

        // Each action row is shown only when its flag is non-zero, and the imitation-fight row is
        // always hidden.
        guildWithdrawalActionRoot.gameObject.SetActive(_memberList.en_leave != 0);
        guildRoleActionRoot.gameObject.SetActive(_memberList.en_auth != 0);
        guildImitationFightActionRoot.gameObject.SetActive(false);
        guildProfileActionRoot.gameObject.SetActive(_memberList.en_prf_edit != 0);

        friendContainer.SetInfoGuildMember(_friend);

        // The same en_leave split picks the handler: 2 binds removal, and any other value binds
        // leaving, including 0, where the row is hidden.
        switch (memberList.en_leave)
        {
            case 2:
                guildWithdrawalActionBtn.onClick = OnWithdrawalBtn;
                break;

            default:
                guildWithdrawalActionBtn.onClick = OnLeaveBtn;
                break;
        }

        guildRoleActionBtn.onClick = OnRoleBtn;

        guildProfileActionBtn.onClick = OnProfileBtn;

        closeBtn.onClick = (GameObject self) =>
        {
            SeManager.PlaySE(SECommonDef.WINDOW_CLOSE, false);
            this.winBase.Close(SECommonDef.NONE);
        };

        winBase.CloseButtonDelegate = (wb) =>
        {
        };
    }

    /// <summary>
    /// Ignores taps while the window is closing; otherwise asks for confirmation, with the member's
    /// name formatted into the message.
    /// </summary>
    private void OnWithdrawalBtn(GameObject obj)
    {
        if (winBase.IsClosing)
        {
            return;
        }

        string title = Localization.Get("GUILD_REQUEST_WITHDRAWAL_DIALOG_TITLE");
        string message = string.Format(Localization.Get("GUILD_REQUEST_WITHDRAWAL_DIALOG_MESSAGE"), memberList.name);
        bool isClickRight = false;
        CommonDialog.ShowYesNoDialog(
            title,
            message,
            Localization.Get("GUILD_REQUEST_WITHDRAWAL_DIALOG_NO"),
            Localization.Get("GUILD_REQUEST_WITHDRAWAL_DIALOG_YES"),
            null,
            () =>
            {
                // はい
                isClickRight = true;
                is_Withdrawaling = true;
                // Zero is the authority that changeMemberListAction receives after a successful
                // removal.
                change_authority = 0;
                StartCoroutine(WithdrawalStart());
            },
            () =>
            {
                // いいえ
                if (!isClickRight)
                {
                    // ※はいをクリックしてentableになるとバグ状態に入り、解除できなくなってしまう為
                    CommonDialog.ClosePeekDialog();
                }
            });
	}

	private IEnumerator WithdrawalStart()
	{
		Dictionary<string, object> args = new Dictionary<string, object>();
		// The removal targets the shown member by user_id.
		args["user_id"] = (object)memberList.user_id;
		// If the request cannot be issued, the flag is cleared so the wait loop ends at once.
		if (ConnectManager.RequestGuildFired(ResultGuildWithdrawal, args))
		{
			Debug.Log("RequestGuildFired : リクエスト成功");
		}
		else
		{
			is_Withdrawaling = false;
		}

		// 通信中ダイアログ削除
		CommonDialog.ClosePeekDialog();

		// Keeps the coroutine alive until ResultGuildWithdrawal clears the flag.
		while (is_Withdrawaling)
		{
			yield return null;
		}
	}

	private void ResultGuildWithdrawal(bool _success)
	{
		if (_success)
		{
			if (changeMemberListAction != null)
			{
				// The updated member list is read from the last response and handed to the caller
				// together with the target user id.
				GameGuildFiredResponse response = ConnectManager.Response<GameGuildFiredResponse>();
				changeMemberListAction(winBase, change_authority, memberList.user_id, response.mem_list);
			}

			Debug.Log("ResultGuildWithdrawal : 拒否成功");
		}

		// Cleared on failure too, so the button works again.
		is_Withdrawaling = false;
	}

	private void OnLeaveBtn(GameObject obj)
	{
		if (winBase.IsClosing)
		{
			return;
		}

		bool isClickRight = false;
		CommonDialog.ShowYesNoDialog(
			Localization.Get("GUILD_REQUEST_LEAVE_DIALOG_TITLE"),
			Localization.Get("GUILD_REQUEST_LEAVE_DIALOG_MESSAGE"),
			Localization.Get("GUILD_REQUEST_LEAVE_DIALOG_NO"),
			Localization.Get("GUILD_REQUEST_LEAVE_DIALOG_YES"),
			null,
			() =>
			{
				isClickRight = true;
				// はい
				is_Leaving = true;
				StartCoroutine(LeaveStart());
			},
			() =>
			{
				// いいえ
				if (!isClickRight)
				{
					// ※はいをクリックしてentableになるとバグ状態に入り、解除できなくなってしまう為
					CommonDialog.ClosePeekDialog();
				}
			});
	}

	private IEnumerator LeaveStart()
	{
		Dictionary<string, object> args = new Dictionary<string, object>();
		// Leaving sends an empty argument set.
		if (ConnectManager.RequestGuildLeave(ResultGuildLeave, args))
		{
			Debug.Log("RequestGuildLeave : リクエスト成功");
		}
		else
		{
			is_Leaving = false;
		}

		// 通信中ダイアログ削除
		CommonDialog.ClosePeekDialog();

		while (is_Leaving)
		{
			yield return null;
		}
	}

	private void ResultGuildLeave(bool _success)
	{
		if (_success)
		{
			// On success this window and the request list window close, chat is notified, and the
			// scene returns to the my page scene last.
			winBase.Close(SECommonDef.NONE);
			GuildRequestListWin.Close();
			ChatManager.Instance.OnGuildLeave();
			Heaven.ToolLog.SetLogAction(LogActionDef.COMMON_MYPAGE);
			SceneManager.ReturnToScene(SceneManager.SceneList.MyPage);
			Debug.Log("ResultGuildLeave : 離脱成功");
		}

		is_Leaving = false;
	}

	private void OnRoleBtn(GameObject obj)
	{
		if (winBase.IsClosing)
		{
			return;
		}

		// Picks a dialog from the viewer's and target's authority. A master targeting a sub master
		// gets master or member options, and a master targeting a member gets master or sub master
		// options. A sub master gets one demote or promote option, and a member gets only a
		// notice. Any other pairing, such as a master target, does nothing.
		switch (authority)
		{
			case (int)GuildDef.Authority.MASTER:
				switch (memberList.authority)
				{
					case (int)GuildDef.Authority.SUB_MASTER:
						OpenMasterComSubMaster();
						break;

					case (int)GuildDef.Authority.MEMBER:
						OpenMasterComMember();
						break;

					default:
						break;
				}
				break;

			case (int)GuildDef.Authority.SUB_MASTER:
				switch (memberList.authority)
				{
					case (int)GuildDef.Authority.SUB_MASTER:
						OpenSubMasterComSubMaster();
						break;

					case (int)GuildDef.Authority.MEMBER:
						OpenSubMasterComMember();
						break;

					default:
						break;
				}
				break;

			case (int)GuildDef.Authority.MEMBER:
				OpenMember();
				break;

			default:
				break;
		}
	}

    private void OpenMasterComMember()
    {
        // The two flags make the three callbacks exclusive: once one action has run, the others do
        // nothing.
        bool isClickRight = false;
        bool isClickLeft = false;

        string message = string.Format(Localization.Get("GUILD_REQUEST_ROLE_MASTER_COM_MEMBER_DIALOG_MESSAGE"), memberList.name);
        CommonDialog.ShowYesNo(
            Localization.Get("GUILD_REQUEST_ROLE_MASTER_COM_MEMBER_DIALOG_TITLE"),
            message,
            ButtonColor.Blue,
            Localization.Get("GUILD_REQUEST_ROLE_MASTER_COM_MEMBER_DIALOG_MASTER"),
            () =>
            {
                // マスターに変更する
                if (!isClickLeft)
                {
                    isClickRight = true;
                    // The master choice does not send a request here; this dialog closes and a
                    // second confirmation opens.
                    CommonDialog.ClosePeekDialog(true);
                    OpenMasterChangeDialog();
                }
            },
            ButtonColor.Blue,
            Localization.Get("GUILD_REQUEST_ROLE_MASTER_COM_MEMBER_DIALOG_SUB_MASTER"),
            () =>
            {
                // サブマスターにする
                if (!isClickRight)
                {
                    isClickLeft = true;
                    is_RoleChanging = true;
                    // Setting the member as sub master goes straight to the request with no
                    // further confirmation.
                    StartCoroutine(RoleStart((int)GuildDef.Authority.SUB_MASTER));
                }
            },
        () =>
            {
                // キャンセル
                if (!isClickRight && !isClickLeft)
                {
                    // ※他のボタンをクリックしてentableになるとバグ状態に入り、解除できなくなってしまう為
                    CommonDialog.ClosePeekDialog();
                }
            },
            null,
            false,
            true);
    }

    private void OpenMasterComSubMaster()
    {
        bool isClickRight = false;
        bool isClickLeft = false;

        string message = string.Format(Localization.Get("GUILD_REQUEST_ROLE_MASTER_COM_SUB_MASTER_DIALOG_MESSAGE"), memberList.name);
        CommonDialog.ShowYesNo(
            Localization.Get("GUILD_REQUEST_ROLE_MASTER_COM_SUB_MASTER_DIALOG_TITLE"),
            message,
            ButtonColor.Blue,
            Localization.Get("GUILD_REQUEST_ROLE_MASTER_COM_SUB_MASTER_DIALOG_MASTER"),
            () =>
            {
                // マスターに変更する
                if (!isClickLeft)
                {
                    isClickRight = true;
                    CommonDialog.ClosePeekDialog(true);
                    OpenMasterChangeDialog();
                }
            },
            ButtonColor.Blue,
            Localization.Get("GUILD_REQUEST_ROLE_MASTER_COM_SUB_MASTER_DIALOG_MEMBER"),
            () =>
            {
                // メンバーにする
                if (!isClickRight)
                {
                    isClickLeft = true;
                    is_RoleChanging = true;
                    StartCoroutine(RoleStart((int)GuildDef.Authority.MEMBER));
                }
            },
        () =>
            {
                // キャンセル
                if (!isClickRight && !isClickLeft)
                {
                    // ※他のボタンをクリックしてentableになるとバグ状態に入り、解除できなくなってしまう為
                    CommonDialog.ClosePeekDialog();
                }
            },
            null,
            false,
            true);
    }

    /// <summary>
    /// Final confirmation before the master role is handed over; only Yes sends the MASTER
    /// authority request.
    /// </summary>
    private void OpenMasterChangeDialog()
    {
        bool isClickRight = false;

        string message = string.Format(Localization.Get("GUILD_REQUEST_ROLE_MASTER_CHANGE_DIALOG_MESSAGE"), memberList.name);
        CommonDialog.ShowYesNoDialog(
            Localization.Get("GUILD_REQUEST_ROLE_MASTER_CHANGE_DIALOG_TITLE"),
            message,
            Localization.Get("GUILD_REQUEST_ROLE_MASTER_CHANGE_DIALOG_CANCEL"),
            Localization.Get("GUILD_REQUEST_ROLE_MASTER_CHANGE_DIALOG_MASTER"),
            null,
            () =>
            {
                isClickRight = true;
                // マスターに変更する
                is_RoleChanging = true;
                StartCoroutine(RoleStart((int)GuildDef.Authority.MASTER));
            },
            () =>
            {
                // キャンセル
                if (!isClickRight)
                {
                    // ※はいをクリックしてentableになるとバグ状態に入り、解除できなくなってしまう為
                    CommonDialog.ClosePeekDialog();
                }
            });
    }

    private void OpenSubMasterComSubMaster()
    {
        bool isClickRight = false;

        string message = string.Format(Localization.Get("GUILD_REQUEST_ROLE_SUB_MASTER_COM_SUB_MASTER_DIALOG_MESSAGE"), memberList.name);
        // The first button carries the cancel label and no callback, so only the second button
        // starts a request, which demotes the member.
        CommonDialog.ShowYesNo(
            Localization.Get("GUILD_REQUEST_ROLE_SUB_MASTER_COM_SUB_MASTER_DIALOG_TITLE"),
            message,
            ButtonColor.Blue,
            Localization.Get("GUILD_REQUEST_ROLE_SUB_MASTER_COM_SUB_MASTER_DIALOG_CANCEL"),
            null,
            ButtonColor.Blue,
            Localization.Get("GUILD_REQUEST_ROLE_SUB_MASTER_COM_SUB_MASTER_DIALOG_MEMBER"),
            () =>
            {
                isClickRight = true;
                // メンバーにする
                is_RoleChanging = true;
                StartCoroutine(RoleStart((int)GuildDef.Authority.MEMBER));
            },
        () =>
            {
                // キャンセル
                if (!isClickRight)
                {
                    // ※はいをクリックしてentableになるとバグ状態に入り、解除できなくなってしまう為
                    CommonDialog.ClosePeekDialog();
                }
            },
            null,
            false,
            false);
    }

    private void OpenSubMasterComMember()
    {
        bool isClickRight = false;

        string message = string.Format(Localization.Get("GUILD_REQUEST_ROLE_SUB_MASTER_COM_MEMBER_DIALOG_MESSAGE"), memberList.name);
        CommonDialog.ShowYesNo(
            Localization.Get("GUILD_REQUEST_ROLE_SUB_MASTER_COM_MEMBER_DIALOG_TITLE"),
            message,
            ButtonColor.Blue,
            Localization.Get("GUILD_REQUEST_ROLE_SUB_MASTER_COM_MEMBER_DIALOG_CANCEL"),
            null,
            ButtonColor.Blue,
            Localization.Get("GUILD_REQUEST_ROLE_SUB_MASTER_COM_MEMBER_DIALOG_SUB_MASTER"),
            () =>
            {
                isClickRight = true;
                // サブマスターにする
                is_RoleChanging = true;
                StartCoroutine(RoleStart((int)GuildDef.Authority.SUB_MASTER));
            },
        () =>
            {
                // キャンセル
                if (!isClickRight)
                {
                    // ※はいをクリックしてentableになるとバグ状態に入り、解除できなくなってしまう為
                    CommonDialog.ClosePeekDialog();
                }
            },
            null,
            false,
            false);
    }

    /// <summary>
    /// Members get only an OK notice, and no request is made.
    /// </summary>
    private void OpenMember()
    {
        CommonDialog.ShowOKDialog(
            Localization.Get("GUILD_REQUEST_ROLE_CAUTION_TITLE"),
            Localization.Get("GUILD_REQUEST_ROLE_CAUTION_MESSAGE"),
            Localization.Get("GUILD_REQUEST_ROLE_CAUTION_DECISION"),
            null,
            () =>
            {
                CommonDialog.ClosePeekDialog(true);
            });
    }

    /// <summary>
    /// The requested authority is recorded before the request so ResultGuildRole can pick its
    /// message and report the value back.
    /// </summary>
    private IEnumerator RoleStart(int _authority)
    {
        Dictionary<string, object> args = new Dictionary<string, object>();
        args["user_id"] = (object)memberList.user_id;
        args["authority"] = (object)_authority;
        change_authority = _authority;

        // The guard mask goes up before the request; it is lowered below if the request cannot be
        // issued, and otherwise by ResultGuildRole.
        if (m_objGuardMask != null)
        {
            m_objGuardMask.SetActive(true);
        }

        if (ConnectManager.RequestGuildChangeAuthority(ResultGuildRole, args))
        {
            Debug.Log("RequestGuildChangeAuthority : リクエスト成功");
        }
        else
        {
            is_RoleChanging = false;
            if (m_objGuardMask != null)
            {
                m_objGuardMask.SetActive(false);
            }
        }

        // 通信中ダイアログ削除
        CommonDialog.ClosePeekDialog();

        // Waits until ResultGuildRole or the failed-request branch clears the flag.
        while (is_RoleChanging)
        {
            yield return null;
        }
    }

    private void ResultGuildRole(bool _success)
    {
        if (_success)
        {
            Debug.Log("ResultGuildRole : 役割変更成功");

            string message = string.Empty;

            // The message follows the requested authority; for a value outside the three cases it
            // stays empty.
            switch (change_authority)
            {
                case (int)GuildDef.Authority.MASTER:
                    message = string.Format(Localization.Get("GUILD_REQUEST_ROLE_CHANGE_SUCCESS_MASTER_MESSAGE"), memberList.name);
                    break;

                case (int)GuildDef.Authority.SUB_MASTER:
                    message = string.Format(Localization.Get("GUILD_REQUEST_ROLE_CHANGE_SUCCESS_SUB_MASTER_MESSAGE"), memberList.name);
                    break;

                case (int)GuildDef.Authority.MEMBER:
                    message = string.Format(Localization.Get("GUILD_REQUEST_ROLE_CHANGE_SUCCESS_MEMBER_MESSAGE"), memberList.name);
                    break;
            }

            CommonDialog.ShowOKDialog(
                Localization.Get("GUILD_REQUEST_ROLE_CHANGE_SUCCESS_TITLE"),
                message,
                Localization.Get("GUILD_REQUEST_ROLE_CHANGE_SUCCESS_DECISION"),
                null,
                () =>
                {
                    // The member list is read from the response only when OK is pressed, and the
                    // guard mask stays up until then.
                    if (changeMemberListAction != null)
                    {
                        GameGuildChangeAuthorityResponse response = ConnectManager.Response<GameGuildChangeAuthorityResponse>();
                        changeMemberListAction(winBase, change_authority, memberList.user_id, response.mem_list);
                    }
                    CommonDialog.ClosePeekDialog(true);

                    if (m_objGuardMask != null)
                    {
                        m_objGuardMask.SetActive(false);
                    }
                });
        }
        else if (m_objGuardMask != null)
        {
            m_objGuardMask.SetActive(false);
        }

        // Cleared right after the success dialog is shown, so the coroutine ends before the user
        // presses OK.
        is_RoleChanging = false;
    }

    private void OnProfileBtn(GameObject obj)
    {
        if (winBase.IsClosing)
        {
            return;
        }

        // Profile editing is signalled to the caller with authority -1 and a null member list, and
        // no request is sent from this class.
        if (changeMemberListAction != null)
        {
            changeMemberListAction(winBase, -1, memberList.user_id, null);
        }
    }
}
