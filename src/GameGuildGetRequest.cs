using UnityEngine;

/// <summary>
/// Sends a request with no parameters to game/GuildGet.do and supplies a GameGuildGetResponse for
/// the reply. The constructor registers RequestFactory and ResponseFactory with the base class
/// delegates. RequestFactory builds the request from the current NetworkContext.baseURL by way of
/// RequestFactory_Common, so the class holds no state of its own.
/// </summary>
public class GameGuildGetRequest : ServerWebRequestFunctions
{
	private GameGuildGetRequest()
	{
		this.ReqFactoryDelegate = new ServerWebRequestFunctions.ServerWebRequestFactoryDelegate(this.RequestFactory);
		this.RespFactoryDelegate = new ServerWebRequestFunctions.ServerResponseFactoryDelegate(GameGuildGetRequest.ResponseFactory);
	}


	public static GameGuildGetRequest Create()
	{
		return new GameGuildGetRequest();
	}


	public ServerWebRequest RequestFactory_Common(ServerResponseDelegate rspDelegate, ServerResponseDelegate rspErrDelegate, ServerWebAccessManager.ErrorMessageHandler errmsgHandler, ServerWebAccessManager.ErrorMessageHandler errmsgHandlerFatal, ServerWebRequestFunctions funcs, string stBaseURL)
	{
		string requestURL = stBaseURL + "game/GuildGet.do";
		// The form stays empty; only the path and the "GameGuildGet" name string set this call
		// apart from the other guild requests built the same way.
		WWWForm wWWForm = new WWWForm();
		return new ServerWebRequest(requestURL, wWWForm, rspDelegate, rspErrDelegate, errmsgHandler, errmsgHandlerFatal, "GameGuildGet", funcs)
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
		return new GameGuildGetResponse();
	}
}
