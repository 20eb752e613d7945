/*
 * Builds the parameterless request for game/UserHelpRaidCallMember.do and pairs it with a
 * GameUserHelpRaidCallMemberResponse. The constructor registers both factory methods with the base
 * class delegates, letting generic code create the request and its response. RequestFactory
 * supplies the shared base URL, and RequestFactory_Common assembles the URL, an empty form and the
 * request flags.
 */
using UnityEngine;
public class GameUserHelpRaidCallMemberRequest : ServerWebRequestFunctions
{
	private GameUserHelpRaidCallMemberRequest()
	{
		ReqFactoryDelegate = RequestFactory;
		RespFactoryDelegate = ResponseFactory;
	}
	public static GameUserHelpRaidCallMemberRequest Create()
	{
		return new GameUserHelpRaidCallMemberRequest();
	}
	/// <summary>
	/// Accepting the base URL as an argument lets the same request be built against a base other
	/// than NetworkContext.baseURL.
	/// </summary>
	public ServerWebRequest RequestFactory_Common(ServerResponseDelegate rspDelegate, ServerResponseDelegate rspErrDelegate, ServerWebAccessManager.ErrorMessageHandler errmsgHandler, ServerWebAccessManager.ErrorMessageHandler errmsgHandlerFatal, ServerWebRequestFunctions funcs, string stBaseURL)
	{
		string url = stBaseURL + "game/UserHelpRaidCallMember.do";
		WWWForm form = new WWWForm();
		ServerWebRequest request = new ServerWebRequest(url, form, rspDelegate, rspErrDelegate, errmsgHandler, errmsgHandlerFatal, "GameUserHelpRaidCallMember", funcs);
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
	/// Static, and it returns a new response object on each call.
	/// </summary>
	public static ServerWebResponse ResponseFactory()
	{
		return new GameUserHelpRaidCallMemberResponse();
	}
}
