/*
 * Sends a list of part ids to game/SellParts.do. Create stores the array through the private
 * constructor, which also sets the request and response delegates. RequestFactory_Common reads the
 * array when RequestFactory calls it and emits each id under the repeated key "p".
 */
using UnityEngine;

public class GameSellPartsRequest : ServerWebRequestFunctions
{
	/// <summary>
	/// The field keeps the reference passed to Create, so it reflects any later changes the caller
	/// makes to that array.
	/// </summary>
	public long[] p; //!<パーツユニークID(複数指定可)

	private GameSellPartsRequest(long[] p)
	{
		this.ReqFactoryDelegate = new ServerWebRequestFunctions.ServerWebRequestFactoryDelegate(RequestFactory);
		this.RespFactoryDelegate = ResponseFactory;

		this.p = p;
	}
	public static GameSellPartsRequest Create(long[] p)
	{
		return new GameSellPartsRequest(p);
	}

	public ServerWebRequest RequestFactory_Common(ServerResponseDelegate rspDelegate, ServerResponseDelegate rspErrDelegate, ServerWebAccessManager.ErrorMessageHandler errmsgHandler, ServerWebAccessManager.ErrorMessageHandler errmsgHandlerFatal, ServerWebRequestFunctions funcs, string stBaseURL)
	{
		string url = stBaseURL + "game/SellParts.do";

		WWWForm f = new WWWForm();
		// With a null or empty array the loop is skipped, and the request goes out with no fields.
		if(this.p != null && this.p.Length > 0)
		{
			foreach(var it in this.p)
			{
				// Ids keep their array order, and each is written as decimal text; for example,
				// {30, 31} gives p=30 and p=31.
				f.AddField("p", it.ToString());
			}
		}

		return new ServerWebRequest(url, f, rspDelegate, rspErrDelegate, errmsgHandler, errmsgHandlerFatal, "GameSellParts", funcs)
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
		return new GameSellPartsResponse();
	}
}
