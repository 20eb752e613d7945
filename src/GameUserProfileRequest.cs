/*
 * Builds the request for the user profile call and pairs it with a GameUserProfileResponse. The
 * private constructor, reached only through Create, points ReqFactoryDelegate at RequestFactory
 * and RespFactoryDelegate at ResponseFactory. RequestFactory supplies NetworkContext.baseURL to
 * RequestFactory_Common, which posts an empty form.
 */
using UnityEngine;

public class GameUserProfileRequest : ServerWebRequestFunctions
{

	private GameUserProfileRequest()
	{
		ReqFactoryDelegate = new ServerWebRequestFunctions.ServerWebRequestFactoryDelegate(this.RequestFactory);
		RespFactoryDelegate = ResponseFactory;
	}

	public static GameUserProfileRequest Create()
	{
		return new GameUserProfileRequest();
	}

	public ServerWebRequest RequestFactory_Common(
		ServerResponseDelegate rspDelegate, ServerResponseDelegate rspErrDelegate, ServerWebAccessManager.ErrorMessageHandler errmsgHandler, ServerWebAccessManager.ErrorMessageHandler errmsgHandlerFatal, ServerWebRequestFunctions funcs,
		string stBaseURL
	)
	{
		// The base must end in a slash, since "X/" plus this path gives "X/game/UserProfile.do".
		string url = stBaseURL + "game/UserProfile.do";
		WWWForm wwwForm = new WWWForm();

		ServerWebRequest req = new ServerWebRequest(url, wwwForm, rspDelegate, rspErrDelegate, errmsgHandler, errmsgHandlerFatal, "GameUserProfile", funcs);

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
		return new GameUserProfileResponse();
	}
}
