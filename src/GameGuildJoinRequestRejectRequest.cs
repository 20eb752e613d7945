using UnityEngine;

/// <summary>
/// Posts one user_id to game/GuildJoinRequestReject.do and supplies a
/// GameGuildJoinRequestRejectResponse for the reply. The private constructor stores the id and
/// wires RequestFactory and ResponseFactory into the base class delegates. RequestFactory forwards
/// NetworkContext.baseURL to RequestFactory_Common, which joins it to the path, adds the id to the
/// form and returns a ServerWebRequest with sessionExist and ServerType set.
/// </summary>
public class GameGuildJoinRequestRejectRequest : ServerWebRequestFunctions
{
	public int user_id;


	private GameGuildJoinRequestRejectRequest(int user_id)
	{
		this.ReqFactoryDelegate = new ServerWebRequestFunctions.ServerWebRequestFactoryDelegate(this.RequestFactory);
		this.RespFactoryDelegate = new ServerWebRequestFunctions.ServerResponseFactoryDelegate(GameGuildJoinRequestRejectRequest.ResponseFactory);
		this.user_id = user_id;
	}


	public static GameGuildJoinRequestRejectRequest Create(int user_id)
	{
		return new GameGuildJoinRequestRejectRequest(user_id);
	}


	public ServerWebRequest RequestFactory_Common(ServerResponseDelegate rspDelegate, ServerResponseDelegate rspErrDelegate, ServerWebAccessManager.ErrorMessageHandler errmsgHandler, ServerWebAccessManager.ErrorMessageHandler errmsgHandlerFatal, ServerWebRequestFunctions funcs, string stBaseURL)
	{
		string requestURL = stBaseURL + "game/GuildJoinRequestReject.do";
		WWWForm wWWForm = new WWWForm();
		// user_id is read here rather than at Create, so any later change to the public field is
		// what gets posted.
		wWWForm.AddField("user_id", this.user_id.ToString());
		// The name argument "GameGuildJoinRequestReject" is the class name without its trailing
		// "Request", as in the other request classes here.
		return new ServerWebRequest(requestURL, wWWForm, rspDelegate, rspErrDelegate, errmsgHandler, errmsgHandlerFatal, "GameGuildJoinRequestReject", funcs)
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
		return new GameGuildJoinRequestRejectResponse();
	}
}
