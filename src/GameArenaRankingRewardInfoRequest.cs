/*
 * Builds a form POST to game/ArenaRankingRewardInfo.do that carries no parameters. Create only
 * registers the factories. RequestFactory supplies NetworkContext.baseURL to
 * RequestFactory_Common, which wraps an empty form in a session-requiring ServerWebRequest for the
 * SIM server.
 */
using UnityEngine;

public class GameArenaRankingRewardInfoRequest : ServerWebRequestFunctions
{
	/// <summary>
	/// There are no fields to store, so the constructor only registers the two factory delegates.
	/// </summary>
	private GameArenaRankingRewardInfoRequest()
	{
		ReqFactoryDelegate = RequestFactory;
		RespFactoryDelegate = ResponseFactory;
	}

	public static GameArenaRankingRewardInfoRequest Create()
	{
		return new GameArenaRankingRewardInfoRequest();
	}

	public ServerWebRequest RequestFactory_Common(ServerResponseDelegate rspDelegate, ServerResponseDelegate rspErrDelegate, ServerWebAccessManager.ErrorMessageHandler errmsgHandler, ServerWebAccessManager.ErrorMessageHandler errmsgHandlerFatal, ServerWebRequestFunctions funcs, string stBaseURL)
	{
		string stURL = stBaseURL + "game/ArenaRankingRewardInfo.do";
		// The form has no fields, but it is still created and passed to ServerWebRequest rather
		// than null.
		WWWForm wWWForm = new WWWForm();
		return new ServerWebRequest(stURL, wWWForm, rspDelegate, rspErrDelegate, errmsgHandler, errmsgHandlerFatal, "GameArenaRankingRewardInfo", funcs)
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
		return new GameArenaRankingRewardInfoResponse();
	}
}
