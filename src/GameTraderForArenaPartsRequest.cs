/*
 * Builds the POST request for the arena-parts trader endpoint, sending one int named cp. Create
 * stores cp through the private constructor, which also hooks RequestFactory and ResponseFactory
 * into the base class. RequestFactory_Common appends TraderForArenaParts.do to the base URL and
 * posts cp as the single form field.
 */
using UnityEngine;

public class GameTraderForArenaPartsRequest : ServerWebRequestFunctions
{
	/// <summary>
	/// Formatted with ToString and sent unchecked; it is read when the request is built.
	/// </summary>
	public int cp;

	private GameTraderForArenaPartsRequest(int cp)
	{
		// Both delegates must be assigned, because the base class builds requests and responses
		// only through them.
		this.ReqFactoryDelegate = new ServerWebRequestFunctions.ServerWebRequestFactoryDelegate(this.RequestFactory);
		this.RespFactoryDelegate = new ServerWebRequestFunctions.ServerResponseFactoryDelegate(GameTraderForArenaPartsRequest.ResponseFactory);
		this.cp = cp;
	}

	public static GameTraderForArenaPartsRequest Create(int cp)
	{
		return new GameTraderForArenaPartsRequest(cp);
	}

	public ServerWebRequest RequestFactory_Common(ServerWebRequestFunctions.ServerResponseDelegate rspDelegate, ServerWebRequestFunctions.ServerResponseDelegate rspErrDelegate, ServerWebAccessManager.ErrorMessageHandler errmsgHandler, ServerWebAccessManager.ErrorMessageHandler errmsgHandlerFatal, ServerWebRequestFunctions funcs, string stBaseURL)
	{
		// No separator is inserted, so the base URL has to end with a slash.
		string url = stBaseURL + "game/TraderForArenaParts.do";
		WWWForm requestForm = new WWWForm();
		requestForm.AddField("cp", this.cp.ToString());
		return new ServerWebRequest(url, requestForm, rspDelegate, rspErrDelegate, errmsgHandler, errmsgHandlerFatal, "GameTraderForArenaParts", funcs)
		{
			sessionExist = true,
			ServerType = SERVER_TYPE.SIM
		};
	}

	public ServerWebRequest RequestFactory(ServerWebRequestFunctions.ServerResponseDelegate rspDelegate, ServerWebRequestFunctions.ServerResponseDelegate rspErrDelegate, ServerWebAccessManager.ErrorMessageHandler errmsgHandler, ServerWebAccessManager.ErrorMessageHandler errmsgHandlerFatal, ServerWebRequestFunctions funcs)
	{
		// The base URL is read from NetworkContext each time this runs.
		return this.RequestFactory_Common(rspDelegate, rspErrDelegate, errmsgHandler, errmsgHandlerFatal, funcs, NetworkContext.baseURL);
	}

	public static ServerWebResponse ResponseFactory()
	{
		return new GameTraderForArenaPartsResponse();
	}
}
