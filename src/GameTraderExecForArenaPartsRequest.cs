/*
 * Builds the POST request for the arena-parts trader exec endpoint, sending a single field named
 * no. Create constructs the instance, and the constructor binds RequestFactory and ResponseFactory
 * for the base class. RequestFactory_Common joins the endpoint path to the base URL that
 * RequestFactory reads from NetworkContext.
 */
using UnityEngine;

public class GameTraderExecForArenaPartsRequest : ServerWebRequestFunctions
{
	/// <summary>
	/// Formatted with ToString; no range check is made before it is posted.
	/// </summary>
	public int no;

	private GameTraderExecForArenaPartsRequest(int no)
	{
		// Because this delegate is bound to the instance, a change to no after Create still
		// reaches the form.
		this.ReqFactoryDelegate = new ServerWebRequestFunctions.ServerWebRequestFactoryDelegate(this.RequestFactory);
		this.RespFactoryDelegate = new ServerWebRequestFunctions.ServerResponseFactoryDelegate(GameTraderExecForArenaPartsRequest.ResponseFactory);
		this.no = no;
	}

	public static GameTraderExecForArenaPartsRequest Create(int no)
	{
		return new GameTraderExecForArenaPartsRequest(no);
	}

	public ServerWebRequest RequestFactory_Common(ServerWebRequestFunctions.ServerResponseDelegate rspDelegate, ServerWebRequestFunctions.ServerResponseDelegate rspErrDelegate, ServerWebAccessManager.ErrorMessageHandler errmsgHandler, ServerWebAccessManager.ErrorMessageHandler errmsgHandlerFatal, ServerWebRequestFunctions funcs, string stBaseURL)
	{
		// This is a plain string join, so stBaseURL needs a trailing slash.
		string url = stBaseURL + "game/TraderExecForArenaParts.do";
		WWWForm requestForm = new WWWForm();
		requestForm.AddField("no", this.no.ToString());
		// sessionExist and ServerType are set by the initializer, the same as in every sibling
		// request.
		return new ServerWebRequest(url, requestForm, rspDelegate, rspErrDelegate, errmsgHandler, errmsgHandlerFatal, "GameTraderExecForArenaParts", funcs)
		{
			sessionExist = true,
			ServerType = SERVER_TYPE.SIM
		};
	}

	public ServerWebRequest RequestFactory(ServerWebRequestFunctions.ServerResponseDelegate rspDelegate, ServerWebRequestFunctions.ServerResponseDelegate rspErrDelegate, ServerWebAccessManager.ErrorMessageHandler errmsgHandler, ServerWebAccessManager.ErrorMessageHandler errmsgHandlerFatal, ServerWebRequestFunctions funcs)
	{
		return this.RequestFactory_Common(rspDelegate, rspErrDelegate, errmsgHandler, errmsgHandlerFatal, funcs, NetworkContext.baseURL);
	}

	public static ServerWebResponse ResponseFactory()
	{
		// Supplies the matching GameTraderExecForArenaPartsResponse through RespFactoryDelegate.
		return new GameTraderExecForArenaPartsResponse();
	}
}
