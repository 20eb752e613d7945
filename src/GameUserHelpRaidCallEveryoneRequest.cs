/*
 * Builds the parameterless request for game/UserHelpRaidCallEveryone.do and supplies the matching
 * GameUserHelpRaidCallEveryoneResponse. The constructor registers both factories with the base
 * class delegates so generic code can create the pair. RequestFactory passes
 * NetworkContext.baseURL to RequestFactory_Common, which joins the path, sends an empty form and
 * sets the session and server flags.
 */
using UnityEngine;
public class GameUserHelpRaidCallEveryoneRequest : ServerWebRequestFunctions
{
	private GameUserHelpRaidCallEveryoneRequest()
	{
		ReqFactoryDelegate = RequestFactory;
		RespFactoryDelegate = ResponseFactory;
	}
	public static GameUserHelpRaidCallEveryoneRequest Create()
	{
		return new GameUserHelpRaidCallEveryoneRequest();
	}
	public ServerWebRequest RequestFactory_Common(ServerResponseDelegate rspDelegate, ServerResponseDelegate rspErrDelegate, ServerWebAccessManager.ErrorMessageHandler errmsgHandler, ServerWebAccessManager.ErrorMessageHandler errmsgHandlerFatal, ServerWebRequestFunctions funcs, string stBaseURL)
	{
		// The path is appended without a separator, so the base must end in a slash.
		string url = stBaseURL + "game/UserHelpRaidCallEveryone.do";
		WWWForm form = new WWWForm();
		ServerWebRequest request = new ServerWebRequest(url, form, rspDelegate, rspErrDelegate, errmsgHandler, errmsgHandlerFatal, "GameUserHelpRaidCallEveryone", funcs);
		{
			request.sessionExist = true;
			request.ServerType = SERVER_TYPE.SIM;
		}
		return request;
	}
	/// <summary>
	/// This is a thin wrapper, and only the base URL argument differs from RequestFactory_Common.
	/// </summary>
	public ServerWebRequest RequestFactory(ServerResponseDelegate rspDelegate, ServerResponseDelegate rspErrDelegate, ServerWebAccessManager.ErrorMessageHandler errmsgHandler, ServerWebAccessManager.ErrorMessageHandler errmsgHandlerFatal, ServerWebRequestFunctions funcs)
	{
		return RequestFactory_Common(rspDelegate, rspErrDelegate, errmsgHandler, errmsgHandlerFatal, funcs, NetworkContext.baseURL);
	}
	public static ServerWebResponse ResponseFactory()
	{
		return new GameUserHelpRaidCallEveryoneResponse();
	}
}
