/*
 * Builds the parameterless request for game/FriendList.do and pairs it with a
 * GameFriendListResponse. Registering both factories with the base class in the constructor lets
 * generic code create the request and build the object for its reply. RequestFactory supplies
 * NetworkContext.baseURL, and RequestFactory_Common assembles the URL, the empty form and the
 * request flags.
 */
using UnityEngine;
public class GameFriendListRequest : ServerWebRequestFunctions
{
	private GameFriendListRequest()
	{
		ReqFactoryDelegate = RequestFactory;
		RespFactoryDelegate = ResponseFactory;
	}
	public static GameFriendListRequest Create()
	{
		return new GameFriendListRequest();
	}
	public ServerWebRequest RequestFactory_Common(ServerResponseDelegate rspDelegate, ServerResponseDelegate rspErrDelegate, ServerWebAccessManager.ErrorMessageHandler errmsgHandler, ServerWebAccessManager.ErrorMessageHandler errmsgHandlerFatal, ServerWebRequestFunctions funcs, string stBaseURL)
	{
		// The base URL is concatenated as is, so it must already end in a slash.
		string url = stBaseURL + "game/FriendList.do";
		WWWForm form = new WWWForm();
		ServerWebRequest request = new ServerWebRequest(url, form, rspDelegate, rspErrDelegate, errmsgHandler, errmsgHandlerFatal, "GameFriendList", funcs);
		{
			request.sessionExist = true;
			request.ServerType = SERVER_TYPE.SIM;
		}
		return request;
	}
	public ServerWebRequest RequestFactory(ServerResponseDelegate rspDelegate, ServerResponseDelegate rspErrDelegate, ServerWebAccessManager.ErrorMessageHandler errmsgHandler, ServerWebAccessManager.ErrorMessageHandler errmsgHandlerFatal, ServerWebRequestFunctions funcs)
	{
		// NetworkContext.baseURL is read on every call, so a change to it affects every request
		// built afterwards.
		return RequestFactory_Common(rspDelegate, rspErrDelegate, errmsgHandler, errmsgHandlerFatal, funcs, NetworkContext.baseURL);
	}
	public static ServerWebResponse ResponseFactory()
	{
		return new GameFriendListResponse();
	}
}
