/*
 * A MonoBehaviour component that sends the raid help requests: three lists of candidate helpers
 * (open, friends and guild members) and the help call itself. Each Request_ method resets res_code
 * to 0 and sends through the shared connector. On success it stores the typed response and its res
 * code, then forwards to the caller's delegate. On error it records the res code and defers to the
 * caller's error handler, returning false when there is none. The properties expose the stored
 * lists, HelpOfferErrorExit classifies the last res code, and OnDestroy aborts the connector.
 */
using System;
using UnityEngine;

public class EventRaidRequestHelpData : MonoBehaviour
{
    private ConnectBase connector = new ConnectBase();

    /// <summary>
    /// Latest response of each request kind, replaced each time that request succeeds.
    /// </summary>
    private GameUserHelpRaidCallEveryoneResponse respHelpEveryone;
    private GameUserHelpRaidCallFriendResponse respHelpFriend;
    private GameUserHelpRaidCallMemberResponse respHelpGuild;
    private GameRaidCallResponse respHelpOffer;

    /// <summary>
    /// Result code of whichever request reported last; all four requests write it, and each resets
    /// it to 0 when it starts.
    /// </summary>
    private int res_code;
    /// <summary>
    /// Open helper list, kept from the first response that has a non-empty list and never replaced
    /// afterwards.
    /// </summary>
    private SSvFriendList[] helpListAny;


    public SSvFriendList[] HelpListAny
    {
        get
        {
            return helpListAny;
        }
    }

    public SSvFriendList[] HelpListFriend
    {
        get
        {
            // Null until a friend-list request has succeeded.
            return (respHelpFriend != null) ? respHelpFriend.friend_list : null;
        }
    }

    public SSvFriendList[] HelpListGuild
    {
        get
        {
            return (respHelpGuild != null) ? respHelpGuild.helper_list : null;
        }
    }

    /// <summary>
    /// True only when the last recorded res_code is one of the three listed codes; these are the
    /// same codes on which EventRaidRequestHelpMain ends the scene.
    /// </summary>
    public bool HelpOfferErrorExit()
    {
        switch (res_code)
        {
            case 11903:
            case 11906:
            case 11908:
                return true;
        }
        return false;
    }

    public void Request_HelpList(System.Action<bool, ServerWebResponse> dlgt, ServerWebAccessManager.ErrorMessageHandler errorHandler)
    {
        res_code = 0;

        connector.Request(
            GameUserHelpRaidCallEveryoneRequest.Create(),
            (success, resp) =>
            {
                // The stored response is kept for later reads; the caching below then decides
                // whether its list becomes the open list.
                respHelpEveryone = resp as GameUserHelpRaidCallEveryoneResponse;
                res_code = resp.res;

                // First call returns 3 users, so they are cached; a second call returning 5 users
                // leaves the 3 in place. A first call with an empty list caches nothing, so a
                // later call can still fill it.
                if (helpListAny == null)
                {
                    if (respHelpEveryone.helper_list != null && respHelpEveryone.helper_list.Length > 0)
                    {
                        helpListAny = respHelpEveryone.helper_list;
                    }
                }

                if (dlgt != null)
                {
                    dlgt(success, resp);
                }
            },
            true,
            (resp) =>
            {
                // Recording the code here keeps HelpOfferErrorExit correct after failures; the
                // handler's return value is passed back to the connector.
                res_code = resp.res;

                if (errorHandler != null)
                {
                    return errorHandler(resp);
                }

                return false;
            }
        );
    }

    public void Request_HelpFriendList(System.Action<bool, ServerWebResponse> dlgt, ServerWebAccessManager.ErrorMessageHandler errorHandler)
    {
        res_code = 0;

        connector.Request(
            GameUserHelpRaidCallFriendRequest.Create(),
            (success, resp) =>
            {
                respHelpFriend = resp as GameUserHelpRaidCallFriendResponse;
                res_code = resp.res;
                if (dlgt != null)
                {
                    dlgt(success, resp);
                }
            },
            true,
            (resp) =>
            {
                res_code = resp.res;

                if (errorHandler != null)
                {
                    return errorHandler(resp);
                }

                return false;
            }
        );
    }

    public void Request_HelpGuildList(System.Action<bool, ServerWebResponse> dlgt, ServerWebAccessManager.ErrorMessageHandler errorHandler)
    {
        res_code = 0;

        connector.Request(
            GameUserHelpRaidCallMemberRequest.Create(),
            (success, resp) =>
            {
                respHelpGuild = resp as GameUserHelpRaidCallMemberResponse;
                res_code = resp.res;
                if (dlgt != null)
                {
                    dlgt(success, resp);
                }
            },
            true,
            (resp) =>
            {
                res_code = resp.res;

                if (errorHandler != null)
                {
                    return errorHandler(resp);
                }

                return false;
            }
        );
    }

    /// <summary>
    /// The arguments go to Create in the opposite order, helpList first and then helpCount.
    /// </summary>
    public void Request_OfferHelp(int helpCount, int[] helpList, System.Action<bool, ServerWebResponse> dlgt, ServerWebAccessManager.ErrorMessageHandler errorHandler)
    {
        res_code = 0;

        connector.Request(
            GameRaidCallRequest.Create(helpList, helpCount),
            (success, resp) =>
            {
                respHelpOffer = resp as GameRaidCallResponse;
                res_code = resp.res;
                if (dlgt != null)
                {
                    dlgt(success, resp);
                }
            },
            true,
            (resp) =>
            {
                res_code = resp.res;

                if (errorHandler != null)
                {
                    return errorHandler(resp);
                }

                return false;
            }
        );
    }

    /// <summary>
    /// Aborting stops any pending request from calling back into this component after it is
    /// destroyed.
    /// </summary>
    private void OnDestroy()
    {
        connector.Abort();
    }
}
