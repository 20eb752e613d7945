/*
 * Builds a parameterless form POST to game/ArenaTop.do. Create registers this instance's
 * factories, and RequestFactory supplies NetworkContext.baseURL to RequestFactory_Common. That
 * method wraps an empty WWWForm in a ServerWebRequest that needs a session and targets the SIM
 * server.
 */
using UnityEngine;

public class GameArenaTopRequest : ServerWebRequestFunctions
{
	private GameArenaTopRequest()
	{
		ReqFactoryDelegate = RequestFactory;
		RespFactoryDelegate = ResponseFactory;
	}

	public static GameArenaTopRequest Create()
	{
		return new GameArenaTopRequest();
	}

	public ServerWebRequest RequestFactory_Common(ServerResponseDelegate rspDelegate, ServerResponseDelegate rspErrDelegate, ServerWebAccessManager.ErrorMessageHandler errmsgHandler, ServerWebAccessManager.ErrorMessageHandler errmsgHandlerFatal, ServerWebRequestFunctions funcs, string stBaseURL)
	{
		string stURL = stBaseURL + "game/ArenaTop.do";
		WWWForm wWWForm = new WWWForm();
		return new ServerWebRequest(stURL, wWWForm, rspDelegate, rspErrDelegate, errmsgHandler, errmsgHandlerFatal, "GameArenaTop", funcs)
		{
			sessionExist = true,
			ServerType = SERVER_TYPE.SIM
		};
	}

	public ServerWebRequest RequestFactory(ServerResponseDelegate rspDelegate, ServerResponseDelegate rspErrDelegate, ServerWebAccessManager.ErrorMessageHandler errmsgHandler, ServerWebAccessManager.ErrorMessageHandler errmsgHandlerFatal, ServerWebRequestFunctions funcs)
	{
		// NetworkContext.baseURL is read at the moment the factory runs, not when Create was
		// called.
		return RequestFactory_Common(rspDelegate, rspErrDelegate, errmsgHandler, errmsgHandlerFatal, funcs, NetworkContext.baseURL);
	}

	public static ServerWebResponse ResponseFactory()
	{
		return new GameArenaTopResponse();
	}
}
