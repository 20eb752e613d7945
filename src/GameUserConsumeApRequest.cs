/*
 * Builds the request that posts qid and sid to the game/UserConsumeAp.do endpoint and pairs it
 * with a GameUserConsumeApResponse factory. The constructor is private, so outside code goes
 * through Create. The constructor registers RequestFactory and ResponseFactory as delegates on the
 * base class.
 */
using UnityEngine;

public class GameUserConsumeApRequest : ServerWebRequestFunctions
{
	public int qid;
	public int sid;

	private static ServerResponseFactoryDelegate respFactoryDlg;

	GameUserConsumeApRequest(int qid, int sid)
		: base()
	{
		this.ReqFactoryDelegate = new ServerWebRequestFactoryDelegate(RequestFactory);
		this.RespFactoryDelegate = ResponseFactory;

		this.qid = qid;
		this.sid = sid;
	}

	public static GameUserConsumeApRequest Create(int qid, int sid)
	{
		return new GameUserConsumeApRequest(qid, sid);
	}

	/// <summary>
	/// Takes the base URL as a parameter, so the same form can target another host. The request is
	/// marked as needing a session and tagged with SERVER_TYPE.SIM.
	/// </summary>
	public ServerWebRequest RequestFactory_Common(ServerResponseDelegate rspDelegate, ServerResponseDelegate rspErrDelegate, ServerWebAccessManager.ErrorMessageHandler errmsgHandler, ServerWebAccessManager.ErrorMessageHandler errmsgHandlerFatal, ServerWebRequestFunctions funcs, string stBaseURL) 
	{
		string url = stBaseURL + "game/UserConsumeAp.do";
		WWWForm form = new WWWForm();
		// Both ids are sent as decimal strings in form fields named after the members.
		form.AddField("qid", qid.ToString());
		form.AddField("sid", sid.ToString());
		ServerWebRequest req = new ServerWebRequest(url, form, rspDelegate, rspErrDelegate, errmsgHandler, errmsgHandlerFatal, "GameUserConsumeAp", funcs);
		req.sessionExist = true;
		req.ServerType = SERVER_TYPE.SIM;
		return req;
	}

	public ServerWebRequest RequestFactory(ServerResponseDelegate rspDelegate, ServerResponseDelegate rspErrDelegate, ServerWebAccessManager.ErrorMessageHandler errmsgHandler, ServerWebAccessManager.ErrorMessageHandler errmsgHandlerFatal, ServerWebRequestFunctions funcs)
	{
		// The registered path, which supplies NetworkContext.baseURL to the shared builder.
		return RequestFactory_Common(rspDelegate, rspErrDelegate, errmsgHandler, errmsgHandlerFatal, funcs, NetworkContext.baseURL);
	}

	public static ServerWebResponse ResponseFactory()
	{
		return new GameUserConsumeApResponse();
	}
}
