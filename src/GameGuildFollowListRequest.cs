using UnityEngine;

/// <summary>
/// Sends a request with no parameters to game/GuildFollowList.do and supplies a
/// GameGuildFollowListResponse to hold the reply. Create builds an instance whose constructor
/// registers RequestFactory and ResponseFactory with the base class delegates. RequestFactory then
/// reads NetworkContext.baseURL and hands it to RequestFactory_Common, which builds the
/// ServerWebRequest.
/// </summary>
public class GameGuildFollowListRequest : ServerWebRequestFunctions
{
	private GameGuildFollowListRequest()
	{
		this.ReqFactoryDelegate = new ServerWebRequestFunctions.ServerWebRequestFactoryDelegate(this.RequestFactory);
		this.RespFactoryDelegate = new ServerWebRequestFunctions.ServerResponseFactoryDelegate(GameGuildFollowListRequest.ResponseFactory);
	}


	public static GameGuildFollowListRequest Create()
	{
		return new GameGuildFollowListRequest();
	}


	public ServerWebRequest RequestFactory_Common(ServerResponseDelegate rspDelegate, ServerResponseDelegate rspErrDelegate, ServerWebAccessManager.ErrorMessageHandler errmsgHandler, ServerWebAccessManager.ErrorMessageHandler errmsgHandlerFatal, ServerWebRequestFunctions funcs, string stBaseURL)
	{
		// The path is appended with no separator, so the base URL must already end in a slash: a
		// base ending in "/" yields ".../game/GuildFollowList.do".
		string requestURL = stBaseURL + "game/GuildFollowList.do";
		// No fields are added, so the form is passed on empty.
		WWWForm wWWForm = new WWWForm();
		return new ServerWebRequest(requestURL, wWWForm, rspDelegate, rspErrDelegate, errmsgHandler, errmsgHandlerFatal, "GameGuildFollowList", funcs)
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
		return new GameGuildFollowListResponse();
	}
}
