/*
 * Builds the request that posts bid and the use flag to the game/UserConsumeBp.do endpoint and
 * pairs it with a GameUserConsumeBpResponse factory. The private constructor stores both values
 * and registers RequestFactory and ResponseFactory as the base class delegates. Callers go through
 * Create.
 */
using UnityEngine;

public class GameUserConsumeBpRequest : ServerWebRequestFunctions
{
	public long bid;
	/// <summary>
	/// 1/0
	/// </summary>
	public int use;

	private static ServerResponseFactoryDelegate respFactoryDlg;

	GameUserConsumeBpRequest(long bid, int use)
		: base()
	{
		this.ReqFactoryDelegate = new ServerWebRequestFactoryDelegate(RequestFactory);
		this.RespFactoryDelegate = ResponseFactory;

		this.bid = bid;
		this.use = use;
	}

	public static GameUserConsumeBpRequest Create(long bid, int use)
	{
		return new GameUserConsumeBpRequest(bid, use);
	}

	public ServerWebRequest RequestFactory_Common(ServerResponseDelegate rspDelegate, ServerResponseDelegate rspErrDelegate, ServerWebAccessManager.ErrorMessageHandler errmsgHandler, ServerWebAccessManager.ErrorMessageHandler errmsgHandlerFatal, ServerWebRequestFunctions funcs, string stBaseURL) 
	{
		// The session flag and the SIM server type match the AP request; only the path and the
		// field names differ.
		string url = stBaseURL + "game/UserConsumeBp.do";
		WWWForm form = new WWWForm();
		// bid is a long and is sent through its own ToString, so values beyond the int range go
		// out unchanged.
		form.AddField("bid", bid.ToString());
		form.AddField("use", use.ToString());
		ServerWebRequest req = new ServerWebRequest(url, form, rspDelegate, rspErrDelegate, errmsgHandler, errmsgHandlerFatal, "GameUserConsumeBp", funcs);
		req.sessionExist = true;
		req.ServerType = SERVER_TYPE.SIM;
		return req;
	}

	public ServerWebRequest RequestFactory(ServerResponseDelegate rspDelegate, ServerResponseDelegate rspErrDelegate, ServerWebAccessManager.ErrorMessageHandler errmsgHandler, ServerWebAccessManager.ErrorMessageHandler errmsgHandlerFatal, ServerWebRequestFunctions funcs)
	{
		// Supplies NetworkContext.baseURL to the shared builder, and is the delegate the
		// constructor registers.
		return RequestFactory_Common(rspDelegate, rspErrDelegate, errmsgHandler, errmsgHandlerFatal, funcs, NetworkContext.baseURL);
	}

	public static ServerWebResponse ResponseFactory()
	{
		return new GameUserConsumeBpResponse();
	}
}
