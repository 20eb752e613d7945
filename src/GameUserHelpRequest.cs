/*
 * Builds the request for the user help call, carrying one qid value, and pairs it with a
 * GameUserHelpResponse. Create stores qid and wires ReqFactoryDelegate to RequestFactory and
 * RespFactoryDelegate to ResponseFactory. RequestFactory supplies NetworkContext.baseURL to
 * RequestFactory_Common, which posts qid as a form field.
 */
using UnityEngine;

public class GameUserHelpRequest : ServerWebRequestFunctions
{
	/// <summary>
	/// Set by Create but read only when the request is built, so a change made before
	/// RequestFactory runs is what gets sent.
	/// </summary>
	public int qid;

	private GameUserHelpRequest(int qid)
	{
		ReqFactoryDelegate = new ServerWebRequestFunctions.ServerWebRequestFactoryDelegate(this.RequestFactory);
		RespFactoryDelegate = ResponseFactory;
		this.qid = qid;
	}

	public static GameUserHelpRequest Create(int qid)
	{
		return new GameUserHelpRequest(qid);
	}

	public ServerWebRequest RequestFactory_Common(
		ServerResponseDelegate rspDelegate, ServerResponseDelegate rspErrDelegate, ServerWebAccessManager.ErrorMessageHandler errmsgHandler, ServerWebAccessManager.ErrorMessageHandler errmsgHandlerFatal, ServerWebRequestFunctions funcs,
		string stBaseURL
	)
	{
		string url = stBaseURL + "game/UserHelp.do";
		WWWForm wwwForm = new WWWForm();
		// Sent as decimal text: a qid of 42 becomes the field qid="42".
		wwwForm.AddField("qid", qid.ToString());

		ServerWebRequest req = new ServerWebRequest(url, wwwForm, rspDelegate, rspErrDelegate, errmsgHandler, errmsgHandlerFatal, "GameUserHelp", funcs);

		req.sessionExist = true;
		req.ServerType = SERVER_TYPE.SIM;

		return req;
	}

	public ServerWebRequest RequestFactory(
		ServerResponseDelegate rspDelegate, ServerResponseDelegate rspErrDelegate, ServerWebAccessManager.ErrorMessageHandler errmsgHandler, ServerWebAccessManager.ErrorMessageHandler errmsgHandlerFatal, ServerWebRequestFunctions funcs
	)
	{
		return RequestFactory_Common(rspDelegate,rspErrDelegate,errmsgHandler,errmsgHandlerFatal,funcs,NetworkContext.baseURL);
	}

	public static ServerWebResponse ResponseFactory()
	{
		return new GameUserHelpResponse();
	}
}
