/*
 * Builds the request for the game/FriendAcceptAll.do endpoint and supplies the
 * GameFriendAcceptAllResponse that reads its answer. The constructor registers RequestFactory and
 * ResponseFactory with the base class delegates, so code holding only a ServerWebRequestFunctions
 * can produce both the request and its response. RequestFactory fills in the shared base URL and
 * hands off to RequestFactory_Common.
 */
using UnityEngine;
public class GameFriendAcceptAllRequest : ServerWebRequestFunctions
{
	/// <summary>
	/// Private, so Create is the only way to obtain an instance.
	/// </summary>
	private GameFriendAcceptAllRequest()
	{
		ReqFactoryDelegate = RequestFactory;
		RespFactoryDelegate = ResponseFactory;
	}
	public static GameFriendAcceptAllRequest Create()
	{
		return new GameFriendAcceptAllRequest();
	}
	public ServerWebRequest RequestFactory_Common(ServerResponseDelegate rspDelegate, ServerResponseDelegate rspErrDelegate, ServerWebAccessManager.ErrorMessageHandler errmsgHandler, ServerWebAccessManager.ErrorMessageHandler errmsgHandlerFatal, ServerWebRequestFunctions funcs, string stBaseURL)
	{
		// The base is joined without adding a separator, so a base of "x/" gives
		// "x/game/FriendAcceptAll.do".
		string url = stBaseURL + "game/FriendAcceptAll.do";
		// No fields are added, so the endpoint receives an empty form.
		WWWForm form = new WWWForm();
		ServerWebRequest request = new ServerWebRequest(url, form, rspDelegate, rspErrDelegate, errmsgHandler, errmsgHandlerFatal, "GameFriendAcceptAll", funcs);
		{
			request.sessionExist = true;
			request.ServerType = SERVER_TYPE.SIM;
		}
		return request;
	}
	public ServerWebRequest RequestFactory(ServerResponseDelegate rspDelegate, ServerResponseDelegate rspErrDelegate, ServerWebAccessManager.ErrorMessageHandler errmsgHandler, ServerWebAccessManager.ErrorMessageHandler errmsgHandlerFatal, ServerWebRequestFunctions funcs)
	{
		return RequestFactory_Common(rspDelegate, rspErrDelegate, errmsgHandler, errmsgHandlerFatal, funcs, NetworkContext.baseURL);
	}
	public static ServerWebResponse ResponseFactory()
	{
		return new GameFriendAcceptAllResponse();
	}
}
