/*
 * Builds the parameterless ring request. The constructor registers RequestFactory and
 * ResponseFactory on the base. RequestFactory posts an empty form to the endpoint under
 * NetworkContext.baseURL, with sessionExist set to true and ServerType SIM.
 */
using UnityEngine;

public class GameRingRequest : ServerWebRequestFunctions
{

	private GameRingRequest(
	)
	{
		ReqFactoryDelegate = RequestFactory;
		RespFactoryDelegate = ResponseFactory;
	}

	public static GameRingRequest Create(
	)
	{
		return new GameRingRequest(
		);
	}

	public ServerWebRequest RequestFactory_Common(ServerResponseDelegate rspDelegate, ServerResponseDelegate rspErrDelegate, ServerWebAccessManager.ErrorMessageHandler errmsgHandler, ServerWebAccessManager.ErrorMessageHandler errmsgHandlerFatal, ServerWebRequestFunctions funcs, string stBaseURL)
	{
		string url = stBaseURL + "game/Ring.do";
		// No fields are added, and the empty form is still passed to ServerWebRequest.
		WWWForm form = new WWWForm();
		return new ServerWebRequest(url, form, rspDelegate, rspErrDelegate, errmsgHandler, errmsgHandlerFatal, "GameRing", funcs) {
			sessionExist = true, ServerType = SERVER_TYPE.SIM
		};
	}

	public ServerWebRequest RequestFactory(ServerResponseDelegate rspDelegate, ServerResponseDelegate rspErrDelegate, ServerWebAccessManager.ErrorMessageHandler errmsgHandler, ServerWebAccessManager.ErrorMessageHandler errmsgHandlerFatal, ServerWebRequestFunctions funcs)
	{
		return RequestFactory_Common(rspDelegate, rspErrDelegate, errmsgHandler, errmsgHandlerFatal, funcs, NetworkContext.baseURL);
	}

	public static ServerWebResponse ResponseFactory()
	{
		// Returns a new GameRingResponse for each call.
		return new GameRingResponse();
	}
}
