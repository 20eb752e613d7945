/*
 * Sends one card's uniq_id to the game/CardCombineEvolveMenu.do endpoint. Create calls the private
 * constructor, which sets the request and response factory delegates and keeps the id.
 * RequestFactory_Common reads that id when RequestFactory runs, not when Create runs.
 */
using UnityEngine;

public class GameCardCombineEvolveMenuRequest : ServerWebRequestFunctions
{
	public long uniq_id; //!<カードのユニークID

	/// <summary>
	/// Both delegates are set before the id is stored. Neither delegate reads the id until it is
	/// invoked.
	/// </summary>
	private GameCardCombineEvolveMenuRequest(long uniq_id)
	{
		this.ReqFactoryDelegate = new ServerWebRequestFunctions.ServerWebRequestFactoryDelegate(RequestFactory);
		this.RespFactoryDelegate = ResponseFactory;

		this.uniq_id = uniq_id;
	}
	public static GameCardCombineEvolveMenuRequest Create(long uniq_id)
	{
		return new GameCardCombineEvolveMenuRequest(uniq_id);
	}

	public ServerWebRequest RequestFactory_Common(ServerResponseDelegate rspDelegate, ServerResponseDelegate rspErrDelegate, ServerWebAccessManager.ErrorMessageHandler errmsgHandler, ServerWebAccessManager.ErrorMessageHandler errmsgHandlerFatal, ServerWebRequestFunctions funcs, string stBaseURL)
	{
		// Appending "game/CardCombineEvolveMenu.do" to a base URL ending in "/" gives the full
		// endpoint.
		string url = stBaseURL + "game/CardCombineEvolveMenu.do";

		WWWForm f = new WWWForm();
		f.AddField("uniq_id", this.uniq_id.ToString());

		// The label string and all four handlers are passed through unchanged; sessionExist and
		// ServerType are set on the new object.
		return new ServerWebRequest(url, f, rspDelegate, rspErrDelegate, errmsgHandler, errmsgHandlerFatal, "GameCardCombineEvolveMenu", funcs)
			{
				sessionExist = true,
				ServerType = SERVER_TYPE.SIM
			};
   }

	public ServerWebRequest RequestFactory(ServerResponseDelegate rspDelegate, ServerResponseDelegate rspErrDelegate, ServerWebAccessManager.ErrorMessageHandler errmsgHandler, ServerWebAccessManager.ErrorMessageHandler errmsgHandlerFatal, ServerWebRequestFunctions funcs)
	{
		// Uses NetworkContext.baseURL as it stands at the moment of this call.
		return RequestFactory_Common(rspDelegate, rspErrDelegate, errmsgHandler, errmsgHandlerFatal, funcs, NetworkContext.baseURL);
	}

	public static ServerWebResponse ResponseFactory()
	{
		return new GameCardCombineEvolveMenuResponse();
	}
}
