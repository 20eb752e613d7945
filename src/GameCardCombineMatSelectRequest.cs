/*
 * Posts a base card uniq_id and candidate material ids to game/CardCombineMatSelect.do. The
 * private constructor registers the factory delegates and stores the array reference. When
 * RequestFactory runs, it passes NetworkContext.baseURL to RequestFactory_Common, which lists
 * every material under the repeated key "mat".
 */
using UnityEngine;

public class GameCardCombineMatSelectRequest : ServerWebRequestFunctions
{
	public long uniq_id; //!<ベースカードのユニークID
	public long[] mat; //!<素材のユニークID

	/// <summary>
	/// Accepts a null mat array; the form builder checks for null before reading it.
	/// </summary>
	private GameCardCombineMatSelectRequest(long uniq_id, long[] mat)
	{
		this.ReqFactoryDelegate = new ServerWebRequestFunctions.ServerWebRequestFactoryDelegate(RequestFactory);
		this.RespFactoryDelegate = ResponseFactory;

		this.uniq_id = uniq_id;
		this.mat = mat;
	}
	public static GameCardCombineMatSelectRequest Create(long uniq_id, long[] mat)
	{
		return new GameCardCombineMatSelectRequest(uniq_id, mat);
	}

	public ServerWebRequest RequestFactory_Common(ServerResponseDelegate rspDelegate, ServerResponseDelegate rspErrDelegate, ServerWebAccessManager.ErrorMessageHandler errmsgHandler, ServerWebAccessManager.ErrorMessageHandler errmsgHandlerFatal, ServerWebRequestFunctions funcs, string stBaseURL)
	{
		string url = stBaseURL + "game/CardCombineMatSelect.do";

		WWWForm f = new WWWForm();
		f.AddField("uniq_id", this.uniq_id.ToString());
		// The null test comes first, so Length is never read on a null array.
		if(this.mat != null && this.mat.Length > 0)
		{
			foreach(var it in this.mat)
			{
				// No deduplication or sorting is done, so {7, 7, 3} sends three fields in that
				// order.
				f.AddField("mat", it.ToString());
			}
		}

		// The label string is passed along with the handlers, and sessionExist and ServerType are
		// set in the initializer.
		return new ServerWebRequest(url, f, rspDelegate, rspErrDelegate, errmsgHandler, errmsgHandlerFatal, "GameCardCombineMatSelect", funcs)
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
		return new GameCardCombineMatSelectResponse();
	}
}
