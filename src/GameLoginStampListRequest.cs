/*
 * Builds the login stamp list request, which has no parameters. The constructor registers the
 * request and response factories on the base. RequestFactory later sends an empty form to the
 * endpoint, using NetworkContext.baseURL as the prefix.
 */
using UnityEngine;

public class GameLoginStampListRequest : ServerWebRequestFunctions
{

	private GameLoginStampListRequest(
	)
	{
		ReqFactoryDelegate = RequestFactory;
		RespFactoryDelegate = ResponseFactory;
	}

	public static GameLoginStampListRequest Create(
	)
	{
		return new GameLoginStampListRequest(
		);
	}

	public ServerWebRequest RequestFactory_Common(ServerResponseDelegate rspDelegate, ServerResponseDelegate rspErrDelegate, ServerWebAccessManager.ErrorMessageHandler errmsgHandler, ServerWebAccessManager.ErrorMessageHandler errmsgHandlerFatal, ServerWebRequestFunctions funcs, string stBaseURL)
	{
		// The path is appended as is, so the base URL needs a trailing "/", for example base "/"
		// giving ".../game/LoginStampList.do".
		string url = stBaseURL + "game/LoginStampList.do";
		WWWForm form = new WWWForm();
		// sessionExist is set to true here, as in the other requests in this set.
		return new ServerWebRequest(url, form, rspDelegate, rspErrDelegate, errmsgHandler, errmsgHandlerFatal, "GameLoginStampList", funcs) {
			sessionExist = true, ServerType = SERVER_TYPE.SIM
		};
	}

	public ServerWebRequest RequestFactory(ServerResponseDelegate rspDelegate, ServerResponseDelegate rspErrDelegate, ServerWebAccessManager.ErrorMessageHandler errmsgHandler, ServerWebAccessManager.ErrorMessageHandler errmsgHandlerFatal, ServerWebRequestFunctions funcs)
	{
		return RequestFactory_Common(rspDelegate, rspErrDelegate, errmsgHandler, errmsgHandlerFatal, funcs, NetworkContext.baseURL);
	}

	public static ServerWebResponse ResponseFactory()
	{
		return new GameLoginStampListResponse();
	}
}
