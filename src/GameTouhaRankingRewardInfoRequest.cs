/*
 * Builds the parameterless request for game/TouhaRankingRewardInfo.do and supplies a
 * GameTouhaRankingRewardInfoResponse for its reply. The constructor registers RequestFactory and
 * ResponseFactory with the base class delegates, so callers can work through the base type.
 * RequestFactory passes NetworkContext.baseURL on to RequestFactory_Common.
 */
using UnityEngine;
public class GameTouhaRankingRewardInfoRequest : ServerWebRequestFunctions
{
	private GameTouhaRankingRewardInfoRequest()
	{
		ReqFactoryDelegate = RequestFactory;
		RespFactoryDelegate = ResponseFactory;
	}
	public static GameTouhaRankingRewardInfoRequest Create()
	{
		return new GameTouhaRankingRewardInfoRequest();
	}
	public ServerWebRequest RequestFactory_Common(ServerResponseDelegate rspDelegate, ServerResponseDelegate rspErrDelegate, ServerWebAccessManager.ErrorMessageHandler errmsgHandler, ServerWebAccessManager.ErrorMessageHandler errmsgHandlerFatal, ServerWebRequestFunctions funcs, string stBaseURL)
	{
		// The base URL is used as given, so a base of "x/" gives
		// "x/game/TouhaRankingRewardInfo.do".
		string url = stBaseURL + "game/TouhaRankingRewardInfo.do";
		WWWForm form = new WWWForm();
		ServerWebRequest request = new ServerWebRequest(url, form, rspDelegate, rspErrDelegate, errmsgHandler, errmsgHandlerFatal, "GameTouhaRankingRewardInfo", funcs);
		{
			request.sessionExist = true;
			request.ServerType = SERVER_TYPE.SIM;
		}
		return request;
	}
	public ServerWebRequest RequestFactory(ServerResponseDelegate rspDelegate, ServerResponseDelegate rspErrDelegate, ServerWebAccessManager.ErrorMessageHandler errmsgHandler, ServerWebAccessManager.ErrorMessageHandler errmsgHandlerFatal, ServerWebRequestFunctions funcs)
	{
		// The base URL is read at call time, so a change to NetworkContext.baseURL affects every
		// request built afterwards.
		return RequestFactory_Common(rspDelegate, rspErrDelegate, errmsgHandler, errmsgHandlerFatal, funcs, NetworkContext.baseURL);
	}
	public static ServerWebResponse ResponseFactory()
	{
		return new GameTouhaRankingRewardInfoResponse();
	}
}
