/*
 * Requests game/CardCombineTop.do without parameters. The constructor wires RequestFactory and
 * ResponseFactory into the base delegates. RequestFactory_Common then builds the URL from the
 * given base and returns a ServerWebRequest with an empty form.
 */
using UnityEngine;

public class GameCardCombineTopRequest : ServerWebRequestFunctions
{

	/// <summary>
	/// The constructor is private, so Create is the entry point from outside.
	/// </summary>
	private GameCardCombineTopRequest()
	{
		this.ReqFactoryDelegate = new ServerWebRequestFunctions.ServerWebRequestFactoryDelegate(RequestFactory);
		this.RespFactoryDelegate = ResponseFactory;

	}
	public static GameCardCombineTopRequest Create()
	{
		return new GameCardCombineTopRequest();
	}

	public ServerWebRequest RequestFactory_Common(ServerResponseDelegate rspDelegate, ServerResponseDelegate rspErrDelegate, ServerWebAccessManager.ErrorMessageHandler errmsgHandler, ServerWebAccessManager.ErrorMessageHandler errmsgHandlerFatal, ServerWebRequestFunctions funcs, string stBaseURL)
	{
		string url = stBaseURL + "game/CardCombineTop.do";

		// The form is left empty because the class has no parameter fields.
		WWWForm f = new WWWForm();

		return new ServerWebRequest(url, f, rspDelegate, rspErrDelegate, errmsgHandler, errmsgHandlerFatal, "GameCardCombineTop", funcs)
			{
				sessionExist = true,
				ServerType = SERVER_TYPE.SIM
			};
   }

	public ServerWebRequest RequestFactory(ServerResponseDelegate rspDelegate, ServerResponseDelegate rspErrDelegate, ServerWebAccessManager.ErrorMessageHandler errmsgHandler, ServerWebAccessManager.ErrorMessageHandler errmsgHandlerFatal, ServerWebRequestFunctions funcs)
	{
		// The base URL comes from NetworkContext at the time of this call, so it is not fixed when
		// Create runs.
		return RequestFactory_Common(rspDelegate, rspErrDelegate, errmsgHandler, errmsgHandlerFatal, funcs, NetworkContext.baseURL);
	}

	public static ServerWebResponse ResponseFactory()
	{
		return new GameCardCombineTopResponse();
	}
}
