using UnityEngine;

/// <summary>
/// Builds the request that spends EP for one arena match (PVPConsumeConnector); it carries no
/// fields of its own.
/// </summary>
public class GameUserConsumeEpRequest : ServerWebRequestFunctions
{
	GameUserConsumeEpRequest()
		: base()
	{
		this.ReqFactoryDelegate = new ServerWebRequestFactoryDelegate(RequestFactory);
		this.RespFactoryDelegate = ResponseFactory;
	}

	public static GameUserConsumeEpRequest Create()
	{
		return new GameUserConsumeEpRequest();
	}

	/// <summary>
	/// Posts an empty form to UserConsumeEp.do; a session is required and the request targets the
	/// SIM server.
	/// </summary>
	public ServerWebRequest RequestFactory_Common(ServerResponseDelegate rspDelegate, ServerResponseDelegate rspErrDelegate, ServerWebAccessManager.ErrorMessageHandler errmsgHandler, ServerWebAccessManager.ErrorMessageHandler errmsgHandlerFatal, ServerWebRequestFunctions funcs, string stBaseURL)
	{
		string url = stBaseURL + "game/UserConsumeEp.do";
		WWWForm form = new WWWForm();
		ServerWebRequest req = new ServerWebRequest(url, form, rspDelegate, rspErrDelegate, errmsgHandler, errmsgHandlerFatal, "GameUserConsumeEp", funcs);
		req.sessionExist = true;
		req.ServerType = SERVER_TYPE.SIM;
		return req;
	}

	public ServerWebRequest RequestFactory(ServerResponseDelegate rspDelegate, ServerResponseDelegate rspErrDelegate, ServerWebAccessManager.ErrorMessageHandler errmsgHandler, ServerWebAccessManager.ErrorMessageHandler errmsgHandlerFatal, ServerWebRequestFunctions funcs)
	{
		return RequestFactory_Common(rspDelegate, rspErrDelegate, errmsgHandler, errmsgHandlerFatal, funcs, NetworkContext.baseURL);
	}

	public static ServerWebResponse ResponseFactory()
	{
		return new GameUserConsumeEpResponse();
	}
}
