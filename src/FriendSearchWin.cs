/*
 * Runs a friend-search panel: the player enters a numeric code and gets an error, an
 * already-friend notice, or an offer to send a friend request. Open instantiates the panel, and
 * Init stores the data model, wires the opened and click handlers, then opens the window. Input
 * stays inert from Awake until the opened callback, and TouchMask locks the window while a search
 * is pending.
 */
using UnityEngine;
using System;

public class FriendSearchWin : MonoBehaviour
{
    private const string Group = "friend_search_win";

    private const string WinPrefabPath = "Assets/Design/MenuUI/MenuFlow/Friend/FriendTabBar/Prefab/panel_friend_search.prefab";

    //====================================================

    public UIEventListener searchBtn;

    //====================================================

    [SerializeField]
    private UIInput friendCode;

    [SerializeField]
    private WindowBase winBase;

    [SerializeField]
    private GameObject touchMaskObj;

    //====================================================

    private FriendDatamodel datamodel;

    //====================================================

    public bool TouchMask
    {
        // Locks the window and shows the mask together; it is set true before a search and false
        // in its reply.
        set
        {
            winBase.Locked = value;
            touchMaskObj.SetActive(value);
        }
    }

	void Awake()
	{
		// Both colliders stay off until the opened callback in Init enables them, so taps during
		// the opening are ignored.
		friendCode.GetComponent<BoxCollider>().enabled = false;
        searchBtn.GetComponent<BoxCollider>().enabled = false;
		touchMaskObj.SetActive(false);
	}

	#region ウインドウの生成系

    public static void Open(FriendDatamodel datamodel, int playerCode)
    {
        var window = UIManager.InstantiatePanel(WinPrefabPath, Group).GetComponent<FriendSearchWin>();
        // Closing the window clears this panel's UI group.
        window.winBase.ClosedDelegate = (self) => UIManager.ClearGroup(Group);

        window.Init(datamodel, playerCode);

    }

    private void Init(FriendDatamodel datamodel, int playerCode)
    {
        this.datamodel = datamodel;

        winBase.OpenedDelegate = (_) =>
        {
            friendCode.GetComponent<BoxCollider>().enabled = true;
            searchBtn.GetComponent<BoxCollider>().enabled = true;
        };

        searchBtn.onClick = (GameObject go) =>
        {
            int code = 0;
            // Empty text, letters or a value beyond int range, such as "3000000000", fail to parse
            // and show an error dialog with the window left open.
            bool isParsed = Int32.TryParse(friendCode.value, out code);
            if (isParsed)
            {
                // Entering one's own code closes the window and shows an error without contacting
                // the server.
                if (playerCode == code)
                {
                    winBase.Close();
					CommonDialog.ShowOKDialog(null, Localization.Get("FRIEND_SEARCH_ERROR_IS_MY_CODE"), Localization.Get("FRIEND_SEARCH_ERROR_BUTTON"), null);
				}
                else
                {
					TouchMask = true;
                    datamodel.SeachFriend((success, mycode, isFriend, friend) =>
                    {
						// When success is false only the mask is cleared, leaving the window open
						// for another try.
						TouchMask = false;
                        if (success)
                        {
                            // An isFriend of exactly 1 shows the already-friend notice; any other
                            // value goes to ShowResult.
                            if (isFriend == 1)
                            {
                                winBase.Close();
                                FriendConfirmation.Open(friend, true,
                                    Localization.Get("FRIEND_SEARCH_ERROR_IS_FRIEND_TITLE"),
                                    Localization.Get("FRIEND_SEARCH_ERROR_IS_FRIEND_MESSAGE"),
                                    Localization.Get("FRIEND_SEARCH_ERROR_IS_FRIEND_BUTTON"), null);
                            }
                            else
                            {
                                winBase.Close();
                                ShowResult(friend);
                            }
                        }
                    }, code);
                }
            }
            else
            {
				CommonDialog.ShowOKDialog(null, Localization.Get("FRIEND_ADD_ERROR_MESSAGE"), Localization.Get("FRIEND_ADD_SUCCESS_BUTTON"), null);
			}
        };

        winBase.Open();
    }

    /// <summary>
    /// Only the right button acts: it sends a request for friend.user_id and shows the success
    /// dialog from the request's completion callback.
    /// </summary>
    private void ShowResult(SSvFriendList friend)
    {
        //表示
        FriendConfirmation.Open(friend, false,
            Localization.Get("FRIEND_ADD_TITLE"), Localization.Get("FRIEND_ADD_MESSAGE"), Localization.Get("FRIEND_ADD_BUTTON_NO"), Localization.Get("FRIEND_ADD_BUTTON_OK"),
            leftAction: null,
            rightAction: () => datamodel.FriendRequest(friend.user_id, () =>  CommonDialog.ShowOKDialog(null, Localization.Get("FRIEND_ADD_SUCCESS_MESSAGE"), Localization.Get("FRIEND_ADD_SUCCESS_BUTTON"), null)));
    }

	#endregion
}
