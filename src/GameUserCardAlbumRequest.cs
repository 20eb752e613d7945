/*
 * Builds the request for the user card album call and pairs it with a GameUserCardAlbumResponse.
 * The private constructor, reached only through Create, points ReqFactoryDelegate at
 * RequestFactory and RespFactoryDelegate at ResponseFactory. RequestFactory fills in
 * NetworkContext.baseURL and defers to RequestFactory_Common, which posts an empty form.
 */
using UnityEngine;

public class GameUserCardAlbumRequest : ServerWebRequestFunctions
{

	private GameUserCardAlbumRequest()
	{
		ReqFactoryDelegate = new ServerWebRequestFunctions.ServerWebRequestFactoryDelegate(this.RequestFactory);
		RespFactoryDelegate = ResponseFactory;
	}

	public static GameUserCardAlbumRequest Create()
	{
		return new GameUserCardAlbumRequest();
	}

	public ServerWebRequest RequestFactory_Common(
		ServerResponseDelegate rspDelegate, ServerResponseDelegate rspErrDelegate, ServerWebAccessManager.ErrorMessageHandler errmsgHandler, ServerWebAccessManager.ErrorMessageHandler errmsgHandlerFatal, ServerWebRequestFunctions funcs,
		string stBaseURL
	)
	{
		// The path is appended directly, so the base must end in a slash: "X/" gives
		// "X/game/UserCardAlbum.do".
		string url = stBaseURL + "game/UserCardAlbum.do";
		WWWForm wwwForm = new WWWForm();

		ServerWebRequest req = new ServerWebRequest(url, wwwForm, rspDelegate, rspErrDelegate, errmsgHandler, errmsgHandlerFatal, "GameUserCardAlbum", funcs);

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
		return new GameUserCardAlbumResponse();
	}
}
