/*
 * Posts a base card uniq_id and a list of material ids to game/CardCombineExec.do. Create stores
 * both values without copying the array. RequestFactory_Common reads them when RequestFactory
 * invokes it and encodes each material as a repeated "mat" form field.
 */
using UnityEngine;

public class GameCardCombineExecRequest : ServerWebRequestFunctions
{
	public long uniq_id; //!<ベースカードのユニークID
	/// <summary>
	/// The array is kept by reference, so the caller's edits to it before the request is built are
	/// sent.
	/// </summary>
	public long[] mat; //!<素材のユニークID

	private GameCardCombineExecRequest(long uniq_id, long[] mat)
	{
		this.ReqFactoryDelegate = new ServerWebRequestFunctions.ServerWebRequestFactoryDelegate(RequestFactory);
		this.RespFactoryDelegate = ResponseFactory;

		this.uniq_id = uniq_id;
		this.mat = mat;
	}
	public static GameCardCombineExecRequest Create(long uniq_id, long[] mat)
	{
		return new GameCardCombineExecRequest(uniq_id, mat);
	}

	public ServerWebRequest RequestFactory_Common(ServerResponseDelegate rspDelegate, ServerResponseDelegate rspErrDelegate, ServerWebAccessManager.ErrorMessageHandler errmsgHandler, ServerWebAccessManager.ErrorMessageHandler errmsgHandlerFatal, ServerWebRequestFunctions funcs, string stBaseURL)
	{
		string url = stBaseURL + "game/CardCombineExec.do";

		WWWForm f = new WWWForm();
		f.AddField("uniq_id", this.uniq_id.ToString());
		// If the array is null or empty, no "mat" field is added and the form carries uniq_id
		// alone.
		if(this.mat != null && this.mat.Length > 0)
		{
			foreach(var it in this.mat)
			{
				// Each element adds another field with the same name, in array order, and
				// duplicates are kept; for example, {5, 9} yields mat=5 and mat=9.
				f.AddField("mat", it.ToString());
			}
		}

		return new ServerWebRequest(url, f, rspDelegate, rspErrDelegate, errmsgHandler, errmsgHandlerFatal, "GameCardCombineExec", funcs)
			{
				sessionExist = true,
				ServerType = SERVER_TYPE.SIM
			};
   }

	public ServerWebRequest RequestFactory(ServerResponseDelegate rspDelegate, ServerResponseDelegate rspErrDelegate, ServerWebAccessManager.ErrorMessageHandler errmsgHandler, ServerWebAccessManager.ErrorMessageHandler errmsgHandlerFatal, ServerWebRequestFunctions funcs)
	{
		return RequestFactory_Common(rspDelegate, rspErrDelegate, errmsgHandler, errmsgHandlerFatal, funcs, NetworkContext.baseURL);
	}

	public static ServerWebResponse ResponseFactory()
	{
		return new GameCardCombineExecResponse();
	}
}
