/*
 * Builds the awake unit ticket lineup request, which takes no parameters. Create returns a new
 * instance whose constructor registers the factories on the base. RequestFactory then sends an
 * empty form to the endpoint under NetworkContext.baseURL with sessionExist set to true.
 */
using UnityEngine;

public class GameTicketAwakeUnitLineupRequest : ServerWebRequestFunctions
{

	private GameTicketAwakeUnitLineupRequest(
	)
	{
		ReqFactoryDelegate = RequestFactory;
		RespFactoryDelegate = ResponseFactory;
	}

	public static GameTicketAwakeUnitLineupRequest Create(
	)
	{
		return new GameTicketAwakeUnitLineupRequest(
		);
	}

	public ServerWebRequest RequestFactory_Common(ServerResponseDelegate rspDelegate, ServerResponseDelegate rspErrDelegate, ServerWebAccessManager.ErrorMessageHandler errmsgHandler, ServerWebAccessManager.ErrorMessageHandler errmsgHandlerFatal, ServerWebRequestFunctions funcs, string stBaseURL)
	{
		// The path is joined directly to the base URL, so the base needs a trailing "/".
		string url = stBaseURL + "game/TicketAwakeUnitLineup.do";
		WWWForm form = new WWWForm();
		return new ServerWebRequest(url, form, rspDelegate, rspErrDelegate, errmsgHandler, errmsgHandlerFatal, "GameTicketAwakeUnitLineup", funcs) {
			sessionExist = true, ServerType = SERVER_TYPE.SIM
		};
	}

	public ServerWebRequest RequestFactory(ServerResponseDelegate rspDelegate, ServerResponseDelegate rspErrDelegate, ServerWebAccessManager.ErrorMessageHandler errmsgHandler, ServerWebAccessManager.ErrorMessageHandler errmsgHandlerFatal, ServerWebRequestFunctions funcs)
	{
		return RequestFactory_Common(rspDelegate, rspErrDelegate, errmsgHandler, errmsgHandlerFatal, funcs, NetworkContext.baseURL);
	}

	public static ServerWebResponse ResponseFactory()
	{
		// Returns a new lineup response object on every call, typed as the base ServerWebResponse.
		return new GameTicketAwakeUnitLineupResponse();
	}
}
