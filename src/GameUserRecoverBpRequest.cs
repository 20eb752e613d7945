/*
 * Builds the request for the user Bp recover call and pairs it with a GameUserRecoverBpResponse.
 * Create stores type and id and wires ReqFactoryDelegate to RequestFactory and RespFactoryDelegate
 * to ResponseFactory. RequestFactory fills in NetworkContext.baseURL and defers to
 * RequestFactory_Common, which posts both values.
 */
using UnityEngine;

public class GameUserRecoverBpRequest : ServerWebRequestFunctions
{
	/// <summary>
	/// Read only when the request is built, so a change after Create is what gets sent.
	/// </summary>
	public int type;
	public int id;

	private GameUserRecoverBpRequest(int type,int id)
	{
		ReqFactoryDelegate = new ServerWebRequestFunctions.ServerWebRequestFactoryDelegate(this.RequestFactory);
		RespFactoryDelegate = ResponseFactory;
		this.type = type;
		this.id = id;
	}

	public static GameUserRecoverBpRequest Create(int type,int id)
	{
		return new GameUserRecoverBpRequest(type,id);
	}

	public ServerWebRequest RequestFactory_Common(
		ServerResponseDelegate rspDelegate, ServerResponseDelegate rspErrDelegate, ServerWebAccessManager.ErrorMessageHandler errmsgHandler, ServerWebAccessManager.ErrorMessageHandler errmsgHandlerFatal, ServerWebRequestFunctions funcs,
		string stBaseURL
	)
	{
		string url = stBaseURL + "game/UserRecoverBp.do";
		WWWForm wwwForm = new WWWForm();
		// Sent as decimal text in this order: type 1 and id 5 send type="1" then id="5".
		wwwForm.AddField("type", type.ToString());
		wwwForm.AddField("id", id.ToString());

		ServerWebRequest req = new ServerWebRequest(url, wwwForm, rspDelegate, rspErrDelegate, errmsgHandler, errmsgHandlerFatal, "GameUserRecoverBp", funcs);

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
		return new GameUserRecoverBpResponse();
	}
}
