/*
 * Builds the form request that posts one user_id to the game/GuildFired.do endpoint and supplies
 * the response object for its reply. Create stores the id, and the private constructor registers
 * RequestFactory and ResponseFactory with the base class delegates. When RequestFactory runs, it
 * reads the current NetworkContext.baseURL and passes it to RequestFactory_Common, which assembles
 * the form and the ServerWebRequest. The form carries a single field.
 */
using UnityEngine;

public class GameGuildFiredRequest : ServerWebRequestFunctions
{
	public int user_id;


	private GameGuildFiredRequest(int user_id)
	{
		this.ReqFactoryDelegate = new ServerWebRequestFunctions.ServerWebRequestFactoryDelegate(this.RequestFactory);
		this.RespFactoryDelegate = new ServerWebRequestFunctions.ServerResponseFactoryDelegate(GameGuildFiredRequest.ResponseFactory);
		this.user_id = user_id;
	}


	public static GameGuildFiredRequest Create(int user_id)
	{
		return new GameGuildFiredRequest(user_id);
	}


	public ServerWebRequest RequestFactory_Common(ServerResponseDelegate rspDelegate, ServerResponseDelegate rspErrDelegate, ServerWebAccessManager.ErrorMessageHandler errmsgHandler, ServerWebAccessManager.ErrorMessageHandler errmsgHandlerFatal, ServerWebRequestFunctions funcs, string stBaseURL)
	{
		string requestURL = stBaseURL + "game/GuildFired.do";
		WWWForm wWWForm = new WWWForm();
		wWWForm.AddField("user_id", this.user_id.ToString());
		// The object initializer runs after the ServerWebRequest constructor returns, so the
		// sessionExist and ServerType values set here override whatever that constructor assigned.
		return new ServerWebRequest(requestURL, wWWForm, rspDelegate, rspErrDelegate, errmsgHandler, errmsgHandlerFatal, "GameGuildFired", funcs)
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
		return new GameGuildFiredResponse();
	}
}
