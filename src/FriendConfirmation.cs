/*
 * Shows a confirmation dialog about a friend entry, built on CommonDialog. Each Open overload
 * builds the dialog from WinPrefabPath through ShowOKDialogBase and wraps the caller's actions so
 * the top dialog closes before they run. It then calls Init with the matching button layout. Init
 * toggles the left, right and center buttons and instantiates a friend card under locator,
 * choosing the card's display type from isFriend and guild membership.
 */
using System;
using UnityEngine;
using System.Diagnostics.CodeAnalysis;

public class FriendConfirmation : CommonDialog
{
    // 表示名のグループ名
    public const string Group = "friend_confirmation";
    /// <summary>
    /// ウィンドウのプレハブのパス
    /// </summary>
    public const string WinPrefabPath = "Assets/Design/MenuUI/MenuFlow/Friend/FriendTabBar/Prefab/panel_friend_confirmation.prefab";
    [SerializeField]
    private Transform locator;
    [SerializeField]
    private GameObject friendContainer;

    /// <summary>
    /// ボタンの種類
    /// </summary>
    public enum ButtonType
    {
        /// <summary>
        /// One center button; DOUBLE uses the left and right buttons instead.
        /// </summary>
        SIGNLE,
        DOUBLE
    }

    /// <summary>
    /// 表示名ウィンドウ表示(左)
    /// </summary>
    public static void Open
    (
        SSvFriendList friend,
        bool isFriend,
        string title,
        string message,
        string leftBtnName,
        string rightBtnName,
        Action leftAction,
        Action rightAction,
        bool useGuildData = false
    )
    {
        // Arguments are positional: the center slot is null, and the right button name and action
        // come before the left pair, so keep this order when editing.
        var confirmation_obj = ShowOKDialogBase
        (
            WinPrefabPath,
            title, message,
            null,
            null,
            rightBtnName,
            () =>
            {
                // Closes the dialog first; a null rightAction only closes it.
                ClosePeekDialog(false);
                if (rightAction != null)
                {
                    rightAction();
                }
            },
            leftBtnName,
            () =>
            {
                ClosePeekDialog(false);
                if (leftAction != null)
                {
                    leftAction();
                }
            },
            null,
            null,
            null,
            false,
            true
        ).GetComponent<FriendConfirmation>();
        // Requires the prefab to carry a FriendConfirmation component.
        confirmation_obj.Init(friend, isFriend, ButtonType.DOUBLE, useGuildData);
    }

    /// <summary>
    /// 表示名ウィンドウ表示(中央)
    /// </summary>
    public static void Open
    (
        SSvFriendList friend,
        bool isFriend,
        string title,
        string message,
        string centerBtnName,
        Action centerAction,
        bool useGuildData = false
    )
    {
        var confirmation_obj = ShowOKDialogBase
        (
            WinPrefabPath,
            title, message,
            centerBtnName,
            () =>
            {
                ClosePeekDialog(false);
                if (centerAction != null)
                {
                    centerAction();
                }
            },
            null,
            null,
            null,
            null,
            null,
            null,
            null,
            false,
            true
        ).GetComponent<FriendConfirmation>();
        confirmation_obj.Init(friend, isFriend, ButtonType.SIGNLE, useGuildData);
    }

    private void Init(SSvFriendList friend, bool isFriend, ButtonType type, bool useGuildData = false)
    {
        m_buttonLeftEvent.gameObject.SetActive(type == ButtonType.DOUBLE);
        m_buttonRightEvent.gameObject.SetActive(type == ButtonType.DOUBLE);
        m_buttonCenterEvent.gameObject.SetActive(type == ButtonType.SIGNLE);

        // Example: isFriend false with useGuildData false gives NO_FRIENDS_NO_LOGIN_PARAM; with
        // useGuildData true and is_g_member 1, the guild type wins regardless of isFriend.
        var container_view_type = isFriend ? FriendContainerView.ShowType.GENERAL_PARAM : FriendContainerView.ShowType.NO_FRIENDS_NO_LOGIN_PARAM;
        if (useGuildData && friend.is_g_member != 0)
        {
            container_view_type = FriendContainerView.ShowType.GUILD_PARAM;
        }
        // The card is cloned from the friendContainer template under locator each time Init runs.
        var container_view = friendContainer.InstantiateRefTransform(locator).GetComponent<FriendContainerView>();
        container_view.SetInfo(friend, container_view_type, false, null, false, false, true, false);
    }
}
