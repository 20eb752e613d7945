/*
 * Builds a form POST to game/ArenaRookieRewardInfo.do that carries no parameters. Create only
 * registers the factories. RequestFactory passes NetworkContext.baseURL, read at call time, to
 * RequestFactory_Common. That method wraps an empty form in a session-requiring ServerWebRequest
 * for the SIM server.
 */
using UnityEngine;

public class GameArenaRookieRewardInfoRequest : ServerWebRequestFunctions
{
	private GameArenaRookieRewardInfoRequest()
	{
		ReqFactoryDelegate = RequestFactory;
		RespFactoryDelegate = ResponseFactory;
	}

	public static GameArenaRookieRewardInfoRequest Create()
	{
		return new GameArenaRookieRewardInfoRequest();
	}

	public ServerWebRequest RequestFactory_Common(ServerResponseDelegate rspDelegate, ServerResponseDelegate rspErrDelegate, ServerWebAccessManager.ErrorMessageHandler errmsgHandler, ServerWebAccessManager.ErrorMessageHandler errmsgHandlerFatal, ServerWebRequestFunctions funcs, string stBaseURL)
	{
		string stURL = stBaseURL + "game/ArenaRookieRewardInfo.do";
		// The form stays empty, yet a WWWForm object is still built and handed over.
		WWWForm wWWForm = new WWWForm();
		return new ServerWebRequest(stURL, wWWForm, rspDelegate, rspErrDelegate, errmsgHandler, errmsgHandlerFatal, "GameArenaRookieRewardInfo", funcs)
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
		return new GameArenaRookieRewardInfoResponse();
	}
}
