using UnityEngine;

/// <summary>
/// Posts one user_id to game/GuildJoinRequestAccept.do and supplies a
/// GameGuildJoinRequestAcceptResponse for the reply. Create stores the id through the private
/// constructor, which also registers RequestFactory and ResponseFactory with the base class
/// delegates. RequestFactory reads NetworkContext.baseURL at build time and passes it to
/// RequestFactory_Common, which makes the form and the ServerWebRequest.
/// </summary>
public class GameGuildJoinRequestAcceptRequest : ServerWebRequestFunctions
{
	public int user_id;


	private GameGuildJoinRequestAcceptRequest(int user_id)
	{
		this.ReqFactoryDelegate = new ServerWebRequestFunctions.ServerWebRequestFactoryDelegate(this.RequestFactory);
		// ResponseFactory is stored as a delegate rather than called here, so no response object
		// exists until that delegate is invoked.
		this.RespFactoryDelegate = new ServerWebRequestFunctions.ServerResponseFactoryDelegate(GameGuildJoinRequestAcceptRequest.ResponseFactory);
		this.user_id = user_id;
	}


	public static GameGuildJoinRequestAcceptRequest Create(int user_id)
	{
		return new GameGuildJoinRequestAcceptRequest(user_id);
	}


	public ServerWebRequest RequestFactory_Common(ServerResponseDelegate rspDelegate, ServerResponseDelegate rspErrDelegate, ServerWebAccessManager.ErrorMessageHandler errmsgHandler, ServerWebAccessManager.ErrorMessageHandler errmsgHandlerFatal, ServerWebRequestFunctions funcs, string stBaseURL)
	{
		string requestURL = stBaseURL + "game/GuildJoinRequestAccept.do";
		WWWForm wWWForm = new WWWForm();
		// The single user_id field, sent as decimal text, is the whole payload.
		wWWForm.AddField("user_id", this.user_id.ToString());
		return new ServerWebRequest(requestURL, wWWForm, rspDelegate, rspErrDelegate, errmsgHandler, errmsgHandlerFatal, "GameGuildJoinRequestAccept", funcs)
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
		return new GameGuildJoinRequestAcceptResponse();
	}
}
