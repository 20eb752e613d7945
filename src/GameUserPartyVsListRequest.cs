/*
 * Builds the request for the user party versus-list call and pairs it with a
 * GameUserPartyVsListResponse. Create stores qid and party_no and wires the request and response
 * factory delegates. RequestFactory passes NetworkContext.baseURL to RequestFactory_Common, which
 * posts both values as form fields.
 */
using UnityEngine;

public class GameUserPartyVsListRequest : ServerWebRequestFunctions
{
	/// <summary>
	/// Both fields are read only when the request is built, so changes made after Create still
	/// reach the server.
	/// </summary>
	public int qid;
	public int party_no;

	private GameUserPartyVsListRequest(int qid,int party_no)
	{
		ReqFactoryDelegate = new ServerWebRequestFunctions.ServerWebRequestFactoryDelegate(this.RequestFactory);
		RespFactoryDelegate = ResponseFactory;
		this.qid = qid;
		this.party_no = party_no;
	}

	public static GameUserPartyVsListRequest Create(int qid,int party_no)
	{
		return new GameUserPartyVsListRequest(qid,party_no);
	}

	public ServerWebRequest RequestFactory_Common(
		ServerResponseDelegate rspDelegate, ServerResponseDelegate rspErrDelegate, ServerWebAccessManager.ErrorMessageHandler errmsgHandler, ServerWebAccessManager.ErrorMessageHandler errmsgHandlerFatal, ServerWebRequestFunctions funcs,
		string stBaseURL
	)
	{
		string url = stBaseURL + "game/UserPartyVsList.do";
		WWWForm wwwForm = new WWWForm();
		// Fields are added as decimal text in this order: qid 3 and party_no 1 send qid="3" then
		// party_no="1".
		wwwForm.AddField("qid", qid.ToString());
		wwwForm.AddField("party_no", party_no.ToString());

		ServerWebRequest req = new ServerWebRequest(url, wwwForm, rspDelegate, rspErrDelegate, errmsgHandler, errmsgHandlerFatal, "GameUserPartyVsList", funcs);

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
		return new GameUserPartyVsListResponse();
	}
}
