/*
 * Builds a parameterless form POST to game/CampaignGetList.do. Create registers the factories.
 * RequestFactory passes NetworkContext.baseURL to RequestFactory_Common, which wraps an empty
 * WWWForm in a session-requiring ServerWebRequest for the SIM server. ResponseFactory supplies a
 * fresh GameCampaignGetListResponse for each call.
 */
using UnityEngine;

public class GameCampaignGetListRequest : ServerWebRequestFunctions
{
	private GameCampaignGetListRequest()
	{
		ReqFactoryDelegate = RequestFactory;
		RespFactoryDelegate = ResponseFactory;
	}

	public static GameCampaignGetListRequest Create()
	{
		return new GameCampaignGetListRequest();
	}

	public ServerWebRequest RequestFactory_Common(ServerResponseDelegate rspDelegate, ServerResponseDelegate rspErrDelegate, ServerWebAccessManager.ErrorMessageHandler errmsgHandler, ServerWebAccessManager.ErrorMessageHandler errmsgHandlerFatal, ServerWebRequestFunctions funcs, string stBaseURL)
	{
		// The path is appended directly, so a base URL ending in a slash is needed to form a valid
		// address.
		string stURL = stBaseURL + "game/CampaignGetList.do";
		WWWForm wWWForm = new WWWForm();
		return new ServerWebRequest(stURL, wWWForm, rspDelegate, rspErrDelegate, errmsgHandler, errmsgHandlerFatal, "GameCampaignGetList", funcs)
		{
			sessionExist = true,
			ServerType = SERVER_TYPE.SIM
		};
	}

	public ServerWebRequest RequestFactory(ServerResponseDelegate rspDelegate, ServerResponseDelegate rspErrDelegate, ServerWebAccessManager.ErrorMessageHandler errmsgHandler, ServerWebAccessManager.ErrorMessageHandler errmsgHandlerFatal, ServerWebRequestFunctions funcs)
	{
		return RequestFactory_Common(rspDelegate, rspErrDelegate, errmsgHandler, errmsgHandlerFatal, funcs, NetworkContext.baseURL);
	}

	public static ServerWebResponse ResponseFactory()
	{
		return new GameCampaignGetListResponse();
	}
}
