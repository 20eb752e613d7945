/*
 * Sends an emblem ID to the game server's set endpoint. Create runs the private constructor, which
 * stores e_id and registers RequestFactory and ResponseFactory as the inherited delegates.
 * RequestFactory passes NetworkContext.baseURL into RequestFactory_Common, which adds e_id to a
 * form and returns a ServerWebRequest with sessionExist true and SERVER_TYPE.SIM.
 */
using UnityEngine;
public class GameEmblemSetRequest : ServerWebRequestFunctions
{
	/// <summary>
	/// Public, so it can be changed after Create; the form reads it only when RequestFactory_Common
	/// runs.
	/// </summary>
	public int e_id; // 設定する称号のID

	private GameEmblemSetRequest(int e_id)
	{
		this.ReqFactoryDelegate = new ServerWebRequestFunctions.ServerWebRequestFactoryDelegate(RequestFactory);
		this.RespFactoryDelegate = ResponseFactory;
		this.e_id = e_id;
	}

	public static GameEmblemSetRequest Create(int e_id)
	{
		return new GameEmblemSetRequest(e_id);
	}

	public ServerWebRequest RequestFactory_Common(ServerResponseDelegate rspDelegate, ServerResponseDelegate rspErrDelegate, ServerWebAccessManager.ErrorMessageHandler errmsgHandler, ServerWebAccessManager.ErrorMessageHandler errmsgHandlerFatal, ServerWebRequestFunctions funcs, string stBaseURL)
	{
		string url = stBaseURL + "game/EmblemSet.do";
		WWWForm wwwform = new WWWForm();
		// No range check is made here, so any int, including 0 or a negative one, is sent.
		wwwform.AddField("e_id", this.e_id.ToString());
		return new ServerWebRequest(url, wwwform, rspDelegate, rspErrDelegate, errmsgHandler, errmsgHandlerFatal, "GameEmblemSet", funcs)
		{
			sessionExist = true,
			ServerType = SERVER_TYPE.SIM
		};
	}

	public ServerWebRequest RequestFactory(ServerResponseDelegate rspDelegate, ServerResponseDelegate rspErrDelegate, ServerWebAccessManager.ErrorMessageHandler errmsgHandler, ServerWebAccessManager.ErrorMessageHandler errmsgHandlerFatal, ServerWebRequestFunctions funcs)
	{
		return this.RequestFactory_Common(rspDelegate, rspErrDelegate, errmsgHandler, errmsgHandlerFatal, funcs, NetworkContext.baseURL);
	}

	public static ServerWebResponse ResponseFactory()
	{
		return new GameEmblemSetResponse();
	}
}
