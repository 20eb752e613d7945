/*
 * Builds a parameterless POST request for the ship trader endpoint. The private constructor only
 * registers RequestFactory and ResponseFactory with the base class, and Create is the public
 * entry. RequestFactory passes NetworkContext.baseURL to RequestFactory_Common, which appends
 * TraderForShip.do and sends an empty form.
 */
using UnityEngine;

public class GameTraderForShipRequest : ServerWebRequestFunctions
{
	private GameTraderForShipRequest()
	{
		// No state is stored; only the two base class delegates are set here.
		this.ReqFactoryDelegate = new ServerWebRequestFunctions.ServerWebRequestFactoryDelegate(this.RequestFactory);
		this.RespFactoryDelegate = new ServerWebRequestFunctions.ServerResponseFactoryDelegate(GameTraderForShipRequest.ResponseFactory);
	}

	public static GameTraderForShipRequest Create()
	{
		return new GameTraderForShipRequest();
	}

	public ServerWebRequest RequestFactory_Common(ServerWebRequestFunctions.ServerResponseDelegate rspDelegate, ServerWebRequestFunctions.ServerResponseDelegate rspErrDelegate, ServerWebAccessManager.ErrorMessageHandler errmsgHandler, ServerWebAccessManager.ErrorMessageHandler errmsgHandlerFatal, ServerWebRequestFunctions funcs, string stBaseURL)
	{
		// The path is appended without a separator, so stBaseURL must end with a slash.
		string url = stBaseURL + "game/TraderForShip.do";
		// This form stays empty but is still passed to ServerWebRequest, the same as in the
		// requests that carry fields.
		WWWForm requestForm = new WWWForm();
		return new ServerWebRequest(url, requestForm, rspDelegate, rspErrDelegate, errmsgHandler, errmsgHandlerFatal, "GameTraderForShip", funcs)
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
		// Each call returns a new GameTraderForShipResponse for the base class.
		return new GameTraderForShipResponse();
	}
}
