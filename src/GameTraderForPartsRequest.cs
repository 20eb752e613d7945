/*
 * Builds a parameterless POST request for the parts trader endpoint. Create calls the private
 * constructor, which only registers RequestFactory and ResponseFactory with the base class.
 * Because the instance holds no fields, every request it builds is the same apart from the base
 * URL read from NetworkContext.baseURL when RequestFactory runs.
 */
using UnityEngine;

public class GameTraderForPartsRequest : ServerWebRequestFunctions
{
	private GameTraderForPartsRequest()
	{
		// With no fields to store, wiring the two delegates is the constructor's whole job.
		this.ReqFactoryDelegate = new ServerWebRequestFunctions.ServerWebRequestFactoryDelegate(this.RequestFactory);
		this.RespFactoryDelegate = new ServerWebRequestFunctions.ServerResponseFactoryDelegate(GameTraderForPartsRequest.ResponseFactory);
	}

	public static GameTraderForPartsRequest Create()
	{
		return new GameTraderForPartsRequest();
	}

	public ServerWebRequest RequestFactory_Common(ServerWebRequestFunctions.ServerResponseDelegate rspDelegate, ServerWebRequestFunctions.ServerResponseDelegate rspErrDelegate, ServerWebAccessManager.ErrorMessageHandler errmsgHandler, ServerWebAccessManager.ErrorMessageHandler errmsgHandlerFatal, ServerWebRequestFunctions funcs, string stBaseURL)
	{
		// This is a direct join with the base URL, which must end in a slash.
		string url = stBaseURL + "game/TraderForParts.do";
		// The form is created even though it has no fields, so the request is still sent as a form
		// post with an empty body.
		WWWForm requestForm = new WWWForm();
		return new ServerWebRequest(url, requestForm, rspDelegate, rspErrDelegate, errmsgHandler, errmsgHandlerFatal, "GameTraderForParts", funcs)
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
		// Pairs this request with a new GameTraderForPartsResponse on each call.
		return new GameTraderForPartsResponse();
	}
}
