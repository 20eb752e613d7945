/*
 * Sends a base card uniq_id and a single material mat_id to game/CardCrossomegaEvolveExec.do.
 * Create stores both longs through the private constructor, which also registers the two factory
 * delegates. RequestFactory passes NetworkContext.baseURL to RequestFactory_Common, which writes
 * both ids as form fields.
 */
using UnityEngine;

public class GameCardCrossomegaEvolveExecRequest : ServerWebRequestFunctions
{
	public long uniq_id; //!<ベースカードのユニークID
	public long mat_id; //!<素材のユニークID

	/// <summary>
	/// The two parameters have the same type, so passing them in swapped order still compiles; the
	/// order is base card first, material second.
	/// </summary>
	private GameCardCrossomegaEvolveExecRequest(long uniq_id, long mat_id)
	{
		this.ReqFactoryDelegate = new ServerWebRequestFunctions.ServerWebRequestFactoryDelegate(RequestFactory);
		this.RespFactoryDelegate = ResponseFactory;

		this.uniq_id = uniq_id;
		this.mat_id = mat_id;
	}
	public static GameCardCrossomegaEvolveExecRequest Create(long uniq_id, long mat_id)
	{
		return new GameCardCrossomegaEvolveExecRequest(uniq_id, mat_id);
	}

	public ServerWebRequest RequestFactory_Common(ServerResponseDelegate rspDelegate, ServerResponseDelegate rspErrDelegate, ServerWebAccessManager.ErrorMessageHandler errmsgHandler, ServerWebAccessManager.ErrorMessageHandler errmsgHandlerFatal, ServerWebRequestFunctions funcs, string stBaseURL)
	{
		// The base URL needs a trailing slash, since the path is joined without one.
		string url = stBaseURL + "game/CardCrossomegaEvolveExec.do";

		WWWForm f = new WWWForm();
		f.AddField("uniq_id", this.uniq_id.ToString());
		// mat_id is a single long, not an array like the "mat" list in the combine requests, so
		// exactly one value is sent.
		f.AddField("mat_id", this.mat_id.ToString());

		return new ServerWebRequest(url, f, rspDelegate, rspErrDelegate, errmsgHandler, errmsgHandlerFatal, "GameCardCrossomegaEvolveExec", funcs)
			{
				sessionExist = true,
				ServerType = SERVER_TYPE.SIM
			};
   }

	public ServerWebRequest RequestFactory(ServerResponseDelegate rspDelegate, ServerResponseDelegate rspErrDelegate, ServerWebAccessManager.ErrorMessageHandler errmsgHandler, ServerWebAccessManager.ErrorMessageHandler errmsgHandlerFatal, ServerWebRequestFunctions funcs)
	{
		// Supplies NetworkContext.baseURL as stBaseURL.
		return RequestFactory_Common(rspDelegate, rspErrDelegate, errmsgHandler, errmsgHandlerFatal, funcs, NetworkContext.baseURL);
	}

	public static ServerWebResponse ResponseFactory()
	{
		return new GameCardCrossomegaEvolveExecResponse();
	}
}
