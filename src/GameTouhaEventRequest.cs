/*
 * Builds the parameterless request for game/TouhaEvent.do and pairs it with a
 * GameTouhaEventResponse. Hooking both factories into the base class delegates in the constructor
 * lets generic code create the request and its response object. RequestFactory supplies
 * NetworkContext.baseURL, and RequestFactory_Common forms the URL, sends an empty form and sets
 * the request flags.
 */
using UnityEngine;
public class GameTouhaEventRequest : ServerWebRequestFunctions
{
	private GameTouhaEventRequest()
	{
		ReqFactoryDelegate = RequestFactory;
		RespFactoryDelegate = ResponseFactory;
	}
	public static GameTouhaEventRequest Create()
	{
		return new GameTouhaEventRequest();
	}
	public ServerWebRequest RequestFactory_Common(ServerResponseDelegate rspDelegate, ServerResponseDelegate rspErrDelegate, ServerWebAccessManager.ErrorMessageHandler errmsgHandler, ServerWebAccessManager.ErrorMessageHandler errmsgHandlerFatal, ServerWebRequestFunctions funcs, string stBaseURL)
	{
		// Concatenation adds no separator, so the base URL must end in a slash.
		string url = stBaseURL + "game/TouhaEvent.do";
		WWWForm form = new WWWForm();
		ServerWebRequest request = new ServerWebRequest(url, form, rspDelegate, rspErrDelegate, errmsgHandler, errmsgHandlerFatal, "GameTouhaEvent", funcs);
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
	/// <summary>
	/// Static, so it creates the response object without needing the request instance's state.
	/// </summary>
	public static ServerWebResponse ResponseFactory()
	{
		return new GameTouhaEventResponse();
	}
}
