/*
 * Builds the POST request for the ship trader exec endpoint, with one int id as its only form
 * field. Create calls the private constructor, which stores id and registers RequestFactory and
 * ResponseFactory with the base class. RequestFactory_Common then combines the base URL with
 * TraderExecForShip.do and attaches the form.
 */
using UnityEngine;

public class GameTraderExecForShipRequest : ServerWebRequestFunctions
{
	/// <summary>
	/// Posted as its decimal string without validation, so zero or negative values are sent as
	/// given.
	/// </summary>
	public int id;

	private GameTraderExecForShipRequest(int id)
	{
		// This instance-bound delegate reads id at build time rather than at Create time.
		this.ReqFactoryDelegate = new ServerWebRequestFunctions.ServerWebRequestFactoryDelegate(this.RequestFactory);
		this.RespFactoryDelegate = new ServerWebRequestFunctions.ServerResponseFactoryDelegate(GameTraderExecForShipRequest.ResponseFactory);
		this.id = id;
	}

	public static GameTraderExecForShipRequest Create(int id)
	{
		return new GameTraderExecForShipRequest(id);
	}

	public ServerWebRequest RequestFactory_Common(ServerWebRequestFunctions.ServerResponseDelegate rspDelegate, ServerWebRequestFunctions.ServerResponseDelegate rspErrDelegate, ServerWebAccessManager.ErrorMessageHandler errmsgHandler, ServerWebAccessManager.ErrorMessageHandler errmsgHandlerFatal, ServerWebRequestFunctions funcs, string stBaseURL)
	{
		// Concatenation only: stBaseURL must already end with a slash.
		string url = stBaseURL + "game/TraderExecForShip.do";
		WWWForm requestForm = new WWWForm();
		requestForm.AddField("id", this.id.ToString());
		return new ServerWebRequest(url, requestForm, rspDelegate, rspErrDelegate, errmsgHandler, errmsgHandlerFatal, "GameTraderExecForShip", funcs)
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
		// Gives the base class a fresh GameTraderExecForShipResponse for each request.
		return new GameTraderExecForShipResponse();
	}
}
