using UnityEngine;

/// <summary>
/// Sends a request with no parameters to game/GuildSearch.do and supplies a GameGuildSearchResponse
/// for the reply. The constructor wires RequestFactory and ResponseFactory into the base class
/// delegates. RequestFactory reads NetworkContext.baseURL when called and passes it to
/// RequestFactory_Common, which builds the ServerWebRequest and sets sessionExist and ServerType on
/// it.
/// </summary>
public class GameGuildSearchRequest : ServerWebRequestFunctions
{
	private GameGuildSearchRequest()
	{
		this.ReqFactoryDelegate = new ServerWebRequestFunctions.ServerWebRequestFactoryDelegate(this.RequestFactory);
		this.RespFactoryDelegate = new ServerWebRequestFunctions.ServerResponseFactoryDelegate(GameGuildSearchRequest.ResponseFactory);
	}


	public static GameGuildSearchRequest Create()
	{
		return new GameGuildSearchRequest();
	}


	public ServerWebRequest RequestFactory_Common(ServerResponseDelegate rspDelegate, ServerResponseDelegate rspErrDelegate, ServerWebAccessManager.ErrorMessageHandler errmsgHandler, ServerWebAccessManager.ErrorMessageHandler errmsgHandlerFatal, ServerWebRequestFunctions funcs, string stBaseURL)
	{
		string requestURL = stBaseURL + "game/GuildSearch.do";
		// No search criteria go to GuildSearch.do; the form with criteria is posted to
		// GuildSearchResult.do by GameGuildSearchResultRequest.
		WWWForm wWWForm = new WWWForm();
		return new ServerWebRequest(requestURL, wWWForm, rspDelegate, rspErrDelegate, errmsgHandler, errmsgHandlerFatal, "GameGuildSearch", funcs)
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
		return new GameGuildSearchResponse();
	}
}
