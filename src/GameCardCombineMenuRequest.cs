/*
 * Requests game/CardCombineMenu.do with no parameters. Create calls the private constructor, which
 * sets the request and response factory delegates. RequestFactory then builds the URL from
 * NetworkContext.baseURL and posts an empty form.
 */
using UnityEngine;

public class GameCardCombineMenuRequest : ServerWebRequestFunctions
{

	private GameCardCombineMenuRequest()
	{
		this.ReqFactoryDelegate = new ServerWebRequestFunctions.ServerWebRequestFactoryDelegate(RequestFactory);
		this.RespFactoryDelegate = ResponseFactory;

	}
	public static GameCardCombineMenuRequest Create()
	{
		return new GameCardCombineMenuRequest();
	}

	public ServerWebRequest RequestFactory_Common(ServerResponseDelegate rspDelegate, ServerResponseDelegate rspErrDelegate, ServerWebAccessManager.ErrorMessageHandler errmsgHandler, ServerWebAccessManager.ErrorMessageHandler errmsgHandlerFatal, ServerWebRequestFunctions funcs, string stBaseURL)
	{
		string url = stBaseURL + "game/CardCombineMenu.do";

		// No fields are added, so the body is an empty form.
		WWWForm f = new WWWForm();

		// The new request gets the four handlers, the label "GameCardCombineMenu" and the funcs
		// object.
		return new ServerWebRequest(url, f, rspDelegate, rspErrDelegate, errmsgHandler, errmsgHandlerFatal, "GameCardCombineMenu", funcs)
			{
				sessionExist = true,
				ServerType = SERVER_TYPE.SIM
			};
   }

	public ServerWebRequest RequestFactory(ServerResponseDelegate rspDelegate, ServerResponseDelegate rspErrDelegate, ServerWebAccessManager.ErrorMessageHandler errmsgHandler, ServerWebAccessManager.ErrorMessageHandler errmsgHandlerFatal, ServerWebRequestFunctions funcs)
	{
		return RequestFactory_Common(rspDelegate, rspErrDelegate, errmsgHandler, errmsgHandlerFatal, funcs, NetworkContext.baseURL);
	}

	/// <summary>
	/// A new GameCardCombineMenuResponse is created for each call.
	/// </summary>
	public static ServerWebResponse ResponseFactory()
	{
		return new GameCardCombineMenuResponse();
	}
}
