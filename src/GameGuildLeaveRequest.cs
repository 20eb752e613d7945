using UnityEngine;

/// <summary>
/// Sends a request with no parameters to game/GuildLeave.do and supplies a GameGuildLeaveResponse
/// for the reply. The constructor registers RequestFactory and ResponseFactory with the base class
/// delegates. RequestFactory passes the current NetworkContext.baseURL to RequestFactory_Common,
/// which returns a ServerWebRequest carrying an empty form.
/// </summary>
public class GameGuildLeaveRequest : ServerWebRequestFunctions
{
	private GameGuildLeaveRequest()
	{
		this.ReqFactoryDelegate = new ServerWebRequestFunctions.ServerWebRequestFactoryDelegate(this.RequestFactory);
		this.RespFactoryDelegate = new ServerWebRequestFunctions.ServerResponseFactoryDelegate(GameGuildLeaveRequest.ResponseFactory);
	}


	public static GameGuildLeaveRequest Create()
	{
		return new GameGuildLeaveRequest();
	}


	public ServerWebRequest RequestFactory_Common(ServerResponseDelegate rspDelegate, ServerResponseDelegate rspErrDelegate, ServerWebAccessManager.ErrorMessageHandler errmsgHandler, ServerWebAccessManager.ErrorMessageHandler errmsgHandlerFatal, ServerWebRequestFunctions funcs, string stBaseURL)
	{
		string requestURL = stBaseURL + "game/GuildLeave.do";
		// As with GuildGet and GuildSearch, no fields are added, which is why Create takes no
		// arguments and the class has no fields.
		WWWForm wWWForm = new WWWForm();
		return new ServerWebRequest(requestURL, wWWForm, rspDelegate, rspErrDelegate, errmsgHandler, errmsgHandlerFatal, "GameGuildLeave", funcs)
		{
			sessionExist = true,
			ServerType = SERVER_TYPE.SIM
		};
	}


	public ServerWebRequest RequestFactory(ServerResponseDelegate rspDelegate, ServerResponseDelegate rspErrDelegate, ServerWebAccessManager.ErrorMessageHandler errmsgHandler, ServerWebAccessManager.ErrorMessageHandler errmsgHandlerFatal, ServerWebRequestFunctions funcs)
	{
		return this.RequestFactory_Common(rspDelegate, rspErrDelegate, errmsgHandler, errmsgHandlerFatal, funcs, NetworkContext.baseURL);
	}


	public static ServerWebResponse ResponseFactory()
	{
		return new GameGuildLeaveResponse();
	}
}
