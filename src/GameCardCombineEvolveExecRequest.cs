/*
 * Sends one card's uniq_id to the game/CardCombineEvolveExec.do endpoint. The constructor wires
 * RequestFactory and ResponseFactory into the base class delegates. RequestFactory then hands
 * NetworkContext.baseURL to RequestFactory_Common, which posts the id as a form field with
 * sessionExist set and ServerType SIM.
 */
using UnityEngine;

public class GameCardCombineEvolveExecRequest : ServerWebRequestFunctions
{
	public long uniq_id; //!<カードのユニークID

	/// <summary>
	/// The constructor is private, so instances come only from Create.
	/// </summary>
	private GameCardCombineEvolveExecRequest(long uniq_id)
	{
		this.ReqFactoryDelegate = new ServerWebRequestFunctions.ServerWebRequestFactoryDelegate(RequestFactory);
		this.RespFactoryDelegate = ResponseFactory;

		this.uniq_id = uniq_id;
	}
	public static GameCardCombineEvolveExecRequest Create(long uniq_id)
	{
		return new GameCardCombineEvolveExecRequest(uniq_id);
	}

	public ServerWebRequest RequestFactory_Common(ServerResponseDelegate rspDelegate, ServerResponseDelegate rspErrDelegate, ServerWebAccessManager.ErrorMessageHandler errmsgHandler, ServerWebAccessManager.ErrorMessageHandler errmsgHandlerFatal, ServerWebRequestFunctions funcs, string stBaseURL)
	{
		// The path has no leading slash, so the base URL has to end with one.
		string url = stBaseURL + "game/CardCombineEvolveExec.do";

		WWWForm f = new WWWForm();
		// The long is sent as its decimal text; for example, 1234567890123 becomes the field value
		// "1234567890123".
		f.AddField("uniq_id", this.uniq_id.ToString());

		return new ServerWebRequest(url, f, rspDelegate, rspErrDelegate, errmsgHandler, errmsgHandlerFatal, "GameCardCombineEvolveExec", funcs)
			{
				sessionExist = true,
				ServerType = SERVER_TYPE.SIM
			};
   }

	public ServerWebRequest RequestFactory(ServerResponseDelegate rspDelegate, ServerResponseDelegate rspErrDelegate, ServerWebAccessManager.ErrorMessageHandler errmsgHandler, ServerWebAccessManager.ErrorMessageHandler errmsgHandlerFatal, ServerWebRequestFunctions funcs)
	{
		// RequestFactory_Common takes the base URL as a parameter, so a caller can build the same
		// request against another base.
		return RequestFactory_Common(rspDelegate, rspErrDelegate, errmsgHandler, errmsgHandlerFatal, funcs, NetworkContext.baseURL);
	}

	public static ServerWebResponse ResponseFactory()
	{
		return new GameCardCombineEvolveExecResponse();
	}
}
