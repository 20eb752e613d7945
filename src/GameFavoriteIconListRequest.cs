/*
 * Builds the request for the favorite icon list call and pairs it with a
 * GameFavoriteIconListResponse. Create returns an instance whose constructor points
 * ReqFactoryDelegate at RequestFactory and RespFactoryDelegate at ResponseFactory, so whoever
 * holds those delegates can build both the request and its response object. RequestFactory passes
 * NetworkContext.baseURL to RequestFactory_Common, and no form fields are sent.
 */
using UnityEngine;

public class GameFavoriteIconListRequest : ServerWebRequestFunctions
{

	private GameFavoriteIconListRequest()
	{
		ReqFactoryDelegate = new ServerWebRequestFunctions.ServerWebRequestFactoryDelegate(this.RequestFactory);
		RespFactoryDelegate = ResponseFactory;
	}

	public static GameFavoriteIconListRequest Create()
	{
		return new GameFavoriteIconListRequest();
	}

	public ServerWebRequest RequestFactory_Common(
		ServerResponseDelegate rspDelegate, ServerResponseDelegate rspErrDelegate, ServerWebAccessManager.ErrorMessageHandler errmsgHandler, ServerWebAccessManager.ErrorMessageHandler errmsgHandlerFatal, ServerWebRequestFunctions funcs,
		string stBaseURL
	)
	{
		// The path is appended with no separator, so stBaseURL must end in a slash: a base of "X/"
		// gives "X/game/FavoriteIconList.do".
		string url = stBaseURL + "game/FavoriteIconList.do";
		WWWForm wwwForm = new WWWForm();

		ServerWebRequest req = new ServerWebRequest(url, wwwForm, rspDelegate, rspErrDelegate, errmsgHandler, errmsgHandlerFatal, "GameFavoriteIconList", funcs);

		req.sessionExist = true;
		req.ServerType = SERVER_TYPE.SIM;

		return req;
	}

	public ServerWebRequest RequestFactory(
		ServerResponseDelegate rspDelegate, ServerResponseDelegate rspErrDelegate, ServerWebAccessManager.ErrorMessageHandler errmsgHandler, ServerWebAccessManager.ErrorMessageHandler errmsgHandlerFatal, ServerWebRequestFunctions funcs
	)
	{
		return RequestFactory_Common(rspDelegate,rspErrDelegate,errmsgHandler,errmsgHandlerFatal,funcs,NetworkContext.baseURL);
	}

	public static ServerWebResponse ResponseFactory()
	{
		return new GameFavoriteIconListResponse();
	}
}
