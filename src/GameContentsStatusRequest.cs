/*
 * Builds the contents status request, which has no parameters. The constructor registers the
 * request and response factories on the base. RequestFactory_Common posts an empty form to the
 * endpoint with sessionExist set and ServerType SIM.
 */
using UnityEngine;

public class GameContentsStatusRequest : ServerWebRequestFunctions
{

	private GameContentsStatusRequest(
	)
	{
		ReqFactoryDelegate = RequestFactory;
		RespFactoryDelegate = ResponseFactory;
	}

	public static GameContentsStatusRequest Create(
	)
	{
		return new GameContentsStatusRequest(
		);
	}

	/// <summary>
	/// Because the base URL comes in as a parameter, the same form can be sent to another host.
	/// RequestFactory passes NetworkContext.baseURL.
	/// </summary>
	public ServerWebRequest RequestFactory_Common(ServerResponseDelegate rspDelegate, ServerResponseDelegate rspErrDelegate, ServerWebAccessManager.ErrorMessageHandler errmsgHandler, ServerWebAccessManager.ErrorMessageHandler errmsgHandlerFatal, ServerWebRequestFunctions funcs, string stBaseURL)
	{
		string url = stBaseURL + "game/ContentsStatus.do";
		// No fields are added, so the request carries only what ServerWebRequest itself attaches.
		WWWForm form = new WWWForm();
		return new ServerWebRequest(url, form, rspDelegate, rspErrDelegate, errmsgHandler, errmsgHandlerFatal, "GameContentsStatus", funcs) {
			sessionExist = true, ServerType = SERVER_TYPE.SIM
		};
	}

	public ServerWebRequest RequestFactory(ServerResponseDelegate rspDelegate, ServerResponseDelegate rspErrDelegate, ServerWebAccessManager.ErrorMessageHandler errmsgHandler, ServerWebAccessManager.ErrorMessageHandler errmsgHandlerFatal, ServerWebRequestFunctions funcs)
	{
		return RequestFactory_Common(rspDelegate, rspErrDelegate, errmsgHandler, errmsgHandlerFatal, funcs, NetworkContext.baseURL);
	}

	public static ServerWebResponse ResponseFactory()
	{
		return new GameContentsStatusResponse();
	}
}
