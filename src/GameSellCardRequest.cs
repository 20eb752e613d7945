/*
 * Sends a list of card ids to game/SellCard.do. The private constructor stores the array reference
 * and registers the factory delegates. When RequestFactory runs, RequestFactory_Common adds one
 * "c" field per element and returns the ServerWebRequest.
 */
using UnityEngine;

public class GameSellCardRequest : ServerWebRequestFunctions
{
	/// <summary>
	/// Holds the caller's array itself, not a copy.
	/// </summary>
	public long[] c; //!<カードユニークID(複数指定可)

	private GameSellCardRequest(long[] c)
	{
		this.ReqFactoryDelegate = new ServerWebRequestFunctions.ServerWebRequestFactoryDelegate(RequestFactory);
		this.RespFactoryDelegate = ResponseFactory;

		this.c = c;
	}
	public static GameSellCardRequest Create(long[] c)
	{
		return new GameSellCardRequest(c);
	}

	public ServerWebRequest RequestFactory_Common(ServerResponseDelegate rspDelegate, ServerResponseDelegate rspErrDelegate, ServerWebAccessManager.ErrorMessageHandler errmsgHandler, ServerWebAccessManager.ErrorMessageHandler errmsgHandlerFatal, ServerWebRequestFunctions funcs, string stBaseURL)
	{
		string url = stBaseURL + "game/SellCard.do";

		WWWForm f = new WWWForm();
		// Null and zero-length arrays are both skipped, so the post then carries an empty form.
		if(this.c != null && this.c.Length > 0)
		{
			foreach(var it in this.c)
			{
				// The same key is repeated for each id, with no deduplication; for example, {4, 4}
				// sends c=4 twice.
				f.AddField("c", it.ToString());
			}
		}

		return new ServerWebRequest(url, f, rspDelegate, rspErrDelegate, errmsgHandler, errmsgHandlerFatal, "GameSellCard", funcs)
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
		return new GameSellCardResponse();
	}
}
