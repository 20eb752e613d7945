/*
 * Builds the POST request for the parts trader exec endpoint, identified by one int id. The
 * private constructor stores id and wires RequestFactory and ResponseFactory into the base class,
 * and callers use Create. When invoked, RequestFactory hands NetworkContext.baseURL to
 * RequestFactory_Common, which posts id to TraderExecForParts.do.
 */
using UnityEngine;

public class GameTraderExecForPartsRequest : ServerWebRequestFunctions
{
	/// <summary>
	/// This value is read at request-build time, so it can still be changed after Create.
	/// </summary>
	public int id;

	private GameTraderExecForPartsRequest(int id)
	{
		this.ReqFactoryDelegate = new ServerWebRequestFunctions.ServerWebRequestFactoryDelegate(this.RequestFactory);
		this.RespFactoryDelegate = new ServerWebRequestFunctions.ServerResponseFactoryDelegate(GameTraderExecForPartsRequest.ResponseFactory);
		this.id = id;
	}

	public static GameTraderExecForPartsRequest Create(int id)
	{
		return new GameTraderExecForPartsRequest(id);
	}

	public ServerWebRequest RequestFactory_Common(ServerWebRequestFunctions.ServerResponseDelegate rspDelegate, ServerWebRequestFunctions.ServerResponseDelegate rspErrDelegate, ServerWebAccessManager.ErrorMessageHandler errmsgHandler, ServerWebAccessManager.ErrorMessageHandler errmsgHandlerFatal, ServerWebRequestFunctions funcs, string stBaseURL)
	{
		// The path is appended without a separator, so the base must end in a slash.
		string url = stBaseURL + "game/TraderExecForParts.do";
		WWWForm requestForm = new WWWForm();
		// This is the only form field; for example, id 7 is posted as "7".
		requestForm.AddField("id", this.id.ToString());
		return new ServerWebRequest(url, requestForm, rspDelegate, rspErrDelegate, errmsgHandler, errmsgHandlerFatal, "GameTraderExecForParts", funcs)
		{
			sessionExist = true,
			ServerType = SERVER_TYPE.SIM
		};
	}

	public ServerWebRequest RequestFactory(ServerWebRequestFunctions.ServerResponseDelegate rspDelegate, ServerWebRequestFunctions.ServerResponseDelegate rspErrDelegate, ServerWebAccessManager.ErrorMessageHandler errmsgHandler, ServerWebAccessManager.ErrorMessageHandler errmsgHandlerFatal, ServerWebRequestFunctions funcs)
	{
		// NetworkContext.baseURL is looked up on every call.
		return this.RequestFactory_Common(rspDelegate, rspErrDelegate, errmsgHandler, errmsgHandlerFatal, funcs, NetworkContext.baseURL);
	}

	public static ServerWebResponse ResponseFactory()
	{
		return new GameTraderExecForPartsResponse();
	}
}
