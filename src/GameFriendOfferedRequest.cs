/*
 * Builds the parameterless request for game/FriendOffered.do and supplies the
 * GameFriendOfferedResponse for its reply. The constructor registers the two factory methods with
 * the base class delegates, so the request and its response can be created through the base type.
 * RequestFactory passes the shared base URL into RequestFactory_Common, which does the assembly.
 */
using UnityEngine;
public class GameFriendOfferedRequest : ServerWebRequestFunctions
{
	private GameFriendOfferedRequest()
	{
		ReqFactoryDelegate = RequestFactory;
		RespFactoryDelegate = ResponseFactory;
	}
	public static GameFriendOfferedRequest Create()
	{
		return new GameFriendOfferedRequest();
	}
	public ServerWebRequest RequestFactory_Common(ServerResponseDelegate rspDelegate, ServerResponseDelegate rspErrDelegate, ServerWebAccessManager.ErrorMessageHandler errmsgHandler, ServerWebAccessManager.ErrorMessageHandler errmsgHandlerFatal, ServerWebRequestFunctions funcs, string stBaseURL)
	{
		// The base must end with "/" for this path to join correctly.
		string url = stBaseURL + "game/FriendOffered.do";
		WWWForm form = new WWWForm();
		ServerWebRequest request = new ServerWebRequest(url, form, rspDelegate, rspErrDelegate, errmsgHandler, errmsgHandlerFatal, "GameFriendOffered", funcs);
		{
			// Both flags are set on the new request before it is returned, so callers always get
			// it fully configured.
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
		return new GameFriendOfferedResponse();
	}
}
