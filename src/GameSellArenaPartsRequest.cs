/*
 * Sends a list of part ids to game/SellArenaParts.do. Create keeps a reference to the caller's
 * array. RequestFactory_Common later writes each element as a repeated "p" field, using the base
 * URL that RequestFactory takes from NetworkContext.
 */
using UnityEngine;

public class GameSellArenaPartsRequest : ServerWebRequestFunctions
{
	/// <summary>
	/// The array is not copied, so edits made to it before the request is built are sent.
	/// </summary>
	public long[] p; //!<パーツユニークID(複数指定可)

	private GameSellArenaPartsRequest(long[] p)
	{
		this.ReqFactoryDelegate = new ServerWebRequestFunctions.ServerWebRequestFactoryDelegate(RequestFactory);
		this.RespFactoryDelegate = ResponseFactory;

		this.p = p;
	}
	public static GameSellArenaPartsRequest Create(long[] p)
	{
		return new GameSellArenaPartsRequest(p);
	}

	public ServerWebRequest RequestFactory_Common(ServerResponseDelegate rspDelegate, ServerResponseDelegate rspErrDelegate, ServerWebAccessManager.ErrorMessageHandler errmsgHandler, ServerWebAccessManager.ErrorMessageHandler errmsgHandlerFatal, ServerWebRequestFunctions funcs, string stBaseURL)
	{
		string url = stBaseURL + "game/SellArenaParts.do";

		WWWForm f = new WWWForm();
		// A null or empty array leaves the form with no fields, and the request is still built and
		// returned.
		if(this.p != null && this.p.Length > 0)
		{
			foreach(var it in this.p)
			{
				// Every element becomes its own "p" entry, in array order and with duplicates
				// kept; for example, {11, 12} posts p=11 and p=12.
				f.AddField("p", it.ToString());
			}
		}

		return new ServerWebRequest(url, f, rspDelegate, rspErrDelegate, errmsgHandler, errmsgHandlerFatal, "GameSellArenaParts", funcs)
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
		return new GameSellArenaPartsResponse();
	}
}
