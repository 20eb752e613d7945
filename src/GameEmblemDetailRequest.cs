/*
 * Requests one emblem's details from the game server by ID. Create calls the private constructor,
 * which stores e_id and registers RequestFactory and ResponseFactory as the inherited delegates.
 * RequestFactory passes NetworkContext.baseURL to RequestFactory_Common, which appends the game
 * path, adds e_id to the form and returns a ServerWebRequest with sessionExist true and
 * SERVER_TYPE.SIM.
 */
using UnityEngine;
public class GameEmblemDetailRequest : ServerWebRequestFunctions
{
	public int e_id; // 取得する称号のID

	private GameEmblemDetailRequest(int e_id)
	{
		this.ReqFactoryDelegate = new ServerWebRequestFunctions.ServerWebRequestFactoryDelegate(RequestFactory);
		this.RespFactoryDelegate = ResponseFactory;
		this.e_id = e_id;
	}

	public static GameEmblemDetailRequest Create(int e_id)
	{
		return new GameEmblemDetailRequest(e_id);
	}

	public ServerWebRequest RequestFactory_Common(ServerResponseDelegate rspDelegate, ServerResponseDelegate rspErrDelegate, ServerWebAccessManager.ErrorMessageHandler errmsgHandler, ServerWebAccessManager.ErrorMessageHandler errmsgHandlerFatal, ServerWebRequestFunctions funcs, string stBaseURL)
	{
		string url = stBaseURL + "game/EmblemDetail.do";
		WWWForm wwwform = new WWWForm();
		// An e_id of 7 is sent as the text "7".
		wwwform.AddField("e_id", this.e_id.ToString());
		return new ServerWebRequest(url, wwwform, rspDelegate, rspErrDelegate, errmsgHandler, errmsgHandlerFatal, "GameEmblemDetail", funcs)
		{
			sessionExist = true,
			ServerType = SERVER_TYPE.SIM
		};
	}

	public ServerWebRequest RequestFactory(ServerResponseDelegate rspDelegate, ServerResponseDelegate rspErrDelegate, ServerWebAccessManager.ErrorMessageHandler errmsgHandler, ServerWebAccessManager.ErrorMessageHandler errmsgHandlerFatal, ServerWebRequestFunctions funcs)
	{
		// Unlike the chat requests, this one uses NetworkContext.baseURL, which goes with the
		// SERVER_TYPE.SIM set in RequestFactory_Common.
		return this.RequestFactory_Common(rspDelegate, rspErrDelegate, errmsgHandler, errmsgHandlerFatal, funcs, NetworkContext.baseURL);
	}

	public static ServerWebResponse ResponseFactory()
	{
		return new GameEmblemDetailResponse();
	}
}
