/*
 * Posts a base card uniq_id and one material mat_id to game/CardCrossomegaMatSelect.do. Create
 * calls the private constructor, which sets the factory delegates and keeps both ids.
 * RequestFactory_Common reads them when RequestFactory runs, so field changes made after Create
 * still count.
 */
using UnityEngine;

public class GameCardCrossomegaMatSelectRequest : ServerWebRequestFunctions
{
	public long uniq_id; //!<ベースカードのユニークID
	public long mat_id; //!<素材のユニークID

	/// <summary>
	/// The argument order is base id, then material id, and both are longs.
	/// </summary>
	private GameCardCrossomegaMatSelectRequest(long uniq_id, long mat_id)
	{
		this.ReqFactoryDelegate = new ServerWebRequestFunctions.ServerWebRequestFactoryDelegate(RequestFactory);
		this.RespFactoryDelegate = ResponseFactory;

		this.uniq_id = uniq_id;
		this.mat_id = mat_id;
	}
	public static GameCardCrossomegaMatSelectRequest Create(long uniq_id, long mat_id)
	{
		return new GameCardCrossomegaMatSelectRequest(uniq_id, mat_id);
	}

	public ServerWebRequest RequestFactory_Common(ServerResponseDelegate rspDelegate, ServerResponseDelegate rspErrDelegate, ServerWebAccessManager.ErrorMessageHandler errmsgHandler, ServerWebAccessManager.ErrorMessageHandler errmsgHandlerFatal, ServerWebRequestFunctions funcs, string stBaseURL)
	{
		string url = stBaseURL + "game/CardCrossomegaMatSelect.do";

		WWWForm f = new WWWForm();
		f.AddField("uniq_id", this.uniq_id.ToString());
		// Both ids are always sent, including zero or negative values; nothing is checked here.
		f.AddField("mat_id", this.mat_id.ToString());

		return new ServerWebRequest(url, f, rspDelegate, rspErrDelegate, errmsgHandler, errmsgHandlerFatal, "GameCardCrossomegaMatSelect", funcs)
			{
				sessionExist = true,
				ServerType = SERVER_TYPE.SIM
			};
   }

	public ServerWebRequest RequestFactory(ServerResponseDelegate rspDelegate, ServerResponseDelegate rspErrDelegate, ServerWebAccessManager.ErrorMessageHandler errmsgHandler, ServerWebAccessManager.ErrorMessageHandler errmsgHandlerFatal, ServerWebRequestFunctions funcs)
	{
		// Resolves the base URL from NetworkContext at call time.
		return RequestFactory_Common(rspDelegate, rspErrDelegate, errmsgHandler, errmsgHandlerFatal, funcs, NetworkContext.baseURL);
	}

	/// <summary>
	/// Creates the GameCardCrossomegaMatSelectResponse that will receive the reply.
	/// </summary>
	public static ServerWebResponse ResponseFactory()
	{
		return new GameCardCrossomegaMatSelectResponse();
	}
}
