/*
 * Builds the contents release list request, which takes no parameters. Create returns a new
 * instance whose constructor registers the request and response factories on the base.
 * RequestFactory then posts an empty form to the endpoint under NetworkContext.baseURL with
 * sessionExist set to true.
 */
using UnityEngine;

public class GameContentsReleaseListRequest : ServerWebRequestFunctions
{

	private GameContentsReleaseListRequest(
	)
	{
		ReqFactoryDelegate = RequestFactory;
		RespFactoryDelegate = ResponseFactory;
	}

	public static GameContentsReleaseListRequest Create(
	)
	{
		return new GameContentsReleaseListRequest(
		);
	}

	public ServerWebRequest RequestFactory_Common(ServerResponseDelegate rspDelegate, ServerResponseDelegate rspErrDelegate, ServerWebAccessManager.ErrorMessageHandler errmsgHandler, ServerWebAccessManager.ErrorMessageHandler errmsgHandlerFatal, ServerWebRequestFunctions funcs, string stBaseURL)
	{
		string url = stBaseURL + "game/ContentsReleaseList.do";
		// No fields are added, but the empty form is still passed to ServerWebRequest.
		WWWForm form = new WWWForm();
		return new ServerWebRequest(url, form, rspDelegate, rspErrDelegate, errmsgHandler, errmsgHandlerFatal, "GameContentsReleaseList", funcs) {
			sessionExist = true, ServerType = SERVER_TYPE.SIM
		};
	}

	public ServerWebRequest RequestFactory(ServerResponseDelegate rspDelegate, ServerResponseDelegate rspErrDelegate, ServerWebAccessManager.ErrorMessageHandler errmsgHandler, ServerWebAccessManager.ErrorMessageHandler errmsgHandlerFatal, ServerWebRequestFunctions funcs)
	{
		return RequestFactory_Common(rspDelegate, rspErrDelegate, errmsgHandler, errmsgHandlerFatal, funcs, NetworkContext.baseURL);
	}

	public static ServerWebResponse ResponseFactory()
	{
		// Returns a new response object on each call, typed as the base ServerWebResponse.
		return new GameContentsReleaseListResponse();
	}
}
