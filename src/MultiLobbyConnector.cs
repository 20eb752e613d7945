/*
 * Wraps the multiplayer lobby server calls. Each public method builds a request, sends it through
 * the base class Request, casts the answer to its matching response type and passes the result to
 * the caller's callback. All calls share one failure handler, which shows the network exception
 * dialog and sends the player back to MyPage when the response code is 21012. The two room-list
 * methods create their result list before sending, so their callback always gets a list object,
 * which stays empty when the request fails or the cast gives null.
 */
using UnityEngine;
using System.Collections.Generic;

public class MultiLobbyConnector : ConnectBase {
    public enum SenikiListType
    {
        ENTY_AUTO = 0 ,
        ENTY_SELECT,
        ENTY_INPUT,
    }
	public MultiLobbyConnector() : base()
	{
	}
	
    /// <summary>
    /// Gives the caller two values: the success flag, and whether the top response has a nonzero
    /// seniki field. The callback runs only when the request succeeds, so a failed request ends
    /// without a call to the caller.
    /// </summary>
    public void MultiTop(System.Action<bool, bool> finishAction)
    {
        Request(GameMultiTopRequest.Create(), (bool success, ServerWebResponse res) =>
            {
                bool is_here = false;
                if (success == true)
                {
                    GameMultiTopResponse response = res as GameMultiTopResponse;
                    if (response != null)
                    {
                        // A null cast result leaves is_here false, and the call is still reported
                        // as a success.
                        is_here = (response.seniki != 0);
                    }
                    if (finishAction != null)
                    {
                        finishAction(success, is_here);
                    }
                }
            }, true, UpdateFiledErrorHandlerResponse);
    }

    /// <summary>
    /// Unlike MultiTop, the callback runs after both success and failure. On failure, or when the
    /// response is not a GameMultiSenikiEntryResponse, the list passed back is empty.
    /// </summary>
    public void GetSenikiList(System.Action<bool, List<SSvMultiSeniki>> finishAction)
    {
        List<SSvMultiSeniki> seniki_list = new List<SSvMultiSeniki>();
        Request(GameMultiSenikiEntryRequest.Create(), (bool success, ServerWebResponse res) =>
            {
                if (success == true)
                {
                    GameMultiSenikiEntryResponse response = res as GameMultiSenikiEntryResponse;
                    if (response != null)
                    {
                        seniki_list.AddRange(response.seniki);
                    }
                }
                if (finishAction != null)
                {
                    finishAction(success, seniki_list);
                }
            }, true, UpdateFiledErrorHandlerResponse);
    }

    /// <summary>
    /// Follows the same flow as GetSenikiList, but uses the guild entry request and response types.
    /// </summary>
    public void GetGuildSenikiList(System.Action<bool, List<SSvMultiSeniki>> finishAction)
    {
        List<SSvMultiSeniki> seniki_list = new List<SSvMultiSeniki>();
        Request(GameMultiSenikiGuildEntryRequest.Create(), (bool success, ServerWebResponse res) =>
        {
            if (success == true)
            {
                GameMultiSenikiGuildEntryResponse response = res as GameMultiSenikiGuildEntryResponse;
                if (response != null)
                {
                    seniki_list.AddRange(response.seniki);
                }
            }
            if (finishAction != null)
            {
                finishAction(success, seniki_list);
            }
        }, true, UpdateFiledErrorHandlerResponse);
    }

    /// <summary>
    /// Fetches the captains for one room id, together with the room record taken from the same
    /// response. The controller passes -1 here to get an automatic room choice. The callback runs
    /// only on success.
    /// </summary>
    public void GetSenkanList(long seniki_id, System.Action<bool, SSvMultiSeniki, List<SSvMultiCaptain>> finishAction)
    {
        List<SSvMultiCaptain> senkan_list = new List<SSvMultiCaptain>();
        Request(GameMultiSenikiCaptainRequest.Create(seniki_id), (bool success, ServerWebResponse res) =>
            {
                if (success == true)
                {
                    GameMultiSenikiCaptainResponse response = res as GameMultiSenikiCaptainResponse;
                    if (response != null)
                    {
                        senkan_list.AddRange(response.captain);
                    }
                    if (finishAction != null)
                    {
                        finishAction(success, response.seniki, senkan_list);
                    }
                }
            }, true, UpdateFiledErrorHandlerResponse);
    }

    /// <summary>
    /// Sends the chosen room and ship. Only the success flag reaches the caller, and the response
    /// body is not read.
    /// </summary>
    public void SelectSenkan(long seniki_id, int senkan_id, System.Action<bool> finishAction)
    {
        Request(GameMultiSenikiEntryResultRequest.Create(seniki_id, senkan_id), (bool success, ServerWebResponse res) =>
            {
                if (finishAction != null)
                {
                    finishAction(success);
                }
            }, true, UpdateFiledErrorHandlerResponse);
    }

	//Error Message ---------------------------------------------------

    private bool UpdateFiledErrorHandlerResponse(ServerWebResponse res)
    {
        // The callback given to the dialog checks the response code. For 21012 it returns to the
        // MyPage scene; every other code only shows the dialog.
        NetworkExceptionDialog.Request(NetworkExceptionDialog.CALLER_ID.WEBACCESS_NORMAL, res.exception, () =>
        {
            if (res != null)
            {
                if (res.res == 21012)
                {
                    SceneManager.ReturnToScene(SceneManager.SceneList.MyPage, SceneManager.Type.Object, true, 0.3f);
                }
            }
        });
        return true;
    }

	//Error Message ---------------------------------------------------
}
