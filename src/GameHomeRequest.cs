/*
 * Builds the parameterless home request. Create returns a new instance, and its constructor
 * registers RequestFactory and ResponseFactory on the base. RequestFactory posts an empty form to
 * the endpoint under NetworkContext.baseURL.
 */
using UnityEngine;

public class GameHomeRequest : ServerWebRequestFunctions
{

	private GameHomeRequest(
	)
	{
		ReqFactoryDelegate = RequestFactory;
		RespFactoryDelegate = ResponseFactory;
	}

	public static GameHomeRequest Create(
	)
	{
		return new GameHomeRequest(
		);
	}

	public ServerWebRequest RequestFactory_Common(ServerResponseDelegate rspDelegate, ServerResponseDelegate rspErrDelegate, ServerWebAccessManager.ErrorMessageHandler errmsgHandler, ServerWebAccessManager.ErrorMessageHandler errmsgHandlerFatal, ServerWebRequestFunctions funcs, string stBaseURL)
	{
		string url = stBaseURL + "game/Home.do";
		WWWForm form = new WWWForm();
		// "GameHome" is passed to ServerWebRequest together with the URL. The initializer sets
		// sessionExist to true and ServerType to SIM on the new object.
		return new ServerWebRequest(url, form, rspDelegate, rspErrDelegate, errmsgHandler, errmsgHandlerFatal, "GameHome", funcs) {
			sessionExist = true, ServerType = SERVER_TYPE.SIM
		};
	}

	public ServerWebRequest RequestFactory(ServerResponseDelegate rspDelegate, ServerResponseDelegate rspErrDelegate, ServerWebAccessManager.ErrorMessageHandler errmsgHandler, ServerWebAccessManager.ErrorMessageHandler errmsgHandlerFatal, ServerWebRequestFunctions funcs)
	{
		return RequestFactory_Common(rspDelegate, rspErrDelegate, errmsgHandler, errmsgHandlerFatal, funcs, NetworkContext.baseURL);
	}

	public static ServerWebResponse ResponseFactory()
	{
		// Returns a new response object for this endpoint each time it is called.
		return new GameHomeResponse();
	}
}
