/*
 * Requests game/CardCombineEvolveTop.do with no parameters. The private constructor only registers
 * RequestFactory and ResponseFactory as delegates. RequestFactory supplies NetworkContext.baseURL
 * to RequestFactory_Common, which posts an empty form.
 */
using UnityEngine;

public class GameCardCombineEvolveTopRequest : ServerWebRequestFunctions
{

	/// <summary>
	/// The class has no fields, so every instance builds the same request.
	/// </summary>
	private GameCardCombineEvolveTopRequest()
	{
		this.ReqFactoryDelegate = new ServerWebRequestFunctions.ServerWebRequestFactoryDelegate(RequestFactory);
		this.RespFactoryDelegate = ResponseFactory;

	}
	public static GameCardCombineEvolveTopRequest Create()
	{
		return new GameCardCombineEvolveTopRequest();
	}

	public ServerWebRequest RequestFactory_Common(ServerResponseDelegate rspDelegate, ServerResponseDelegate rspErrDelegate, ServerWebAccessManager.ErrorMessageHandler errmsgHandler, ServerWebAccessManager.ErrorMessageHandler errmsgHandlerFatal, ServerWebRequestFunctions funcs, string stBaseURL)
	{
		string url = stBaseURL + "game/CardCombineEvolveTop.do";

		// The form gets no fields, but it is still passed to ServerWebRequest like the forms that
		// do carry values.
		WWWForm f = new WWWForm();

		return new ServerWebRequest(url, f, rspDelegate, rspErrDelegate, errmsgHandler, errmsgHandlerFatal, "GameCardCombineEvolveTop", funcs)
			{
				sessionExist = true,
				ServerType = SERVER_TYPE.SIM
			};
   }

	public ServerWebRequest RequestFactory(ServerResponseDelegate rspDelegate, ServerResponseDelegate rspErrDelegate, ServerWebAccessManager.ErrorMessageHandler errmsgHandler, ServerWebAccessManager.ErrorMessageHandler errmsgHandlerFatal, ServerWebRequestFunctions funcs)
	{
		// Takes the base URL from NetworkContext when the request is built.
		return RequestFactory_Common(rspDelegate, rspErrDelegate, errmsgHandler, errmsgHandlerFatal, funcs, NetworkContext.baseURL);
	}

	/// <summary>
	/// Gives a fresh GameCardCombineEvolveTopResponse for the reply.
	/// </summary>
	public static ServerWebResponse ResponseFactory()
	{
		return new GameCardCombineEvolveTopResponse();
	}
}
