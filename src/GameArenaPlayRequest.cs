/*
 * Builds a form POST to game/ArenaPlay.do carrying one user id. Create stores the id and registers
 * this instance's factories. RequestFactory supplies NetworkContext.baseURL, read at call time, to
 * RequestFactory_Common. That method wraps the form in a session-requiring ServerWebRequest for
 * the SIM server.
 */
using UnityEngine;

public class GameArenaPlayRequest : ServerWebRequestFunctions
{
	public int user_id;

	private GameArenaPlayRequest(int user_id)
	{
		ReqFactoryDelegate = RequestFactory;
		RespFactoryDelegate = ResponseFactory;
		this.user_id = user_id;
	}

	public static GameArenaPlayRequest Create(int user_id)
	{
		return new GameArenaPlayRequest(user_id);
	}

	public ServerWebRequest RequestFactory_Common(ServerResponseDelegate rspDelegate, ServerResponseDelegate rspErrDelegate, ServerWebAccessManager.ErrorMessageHandler errmsgHandler, ServerWebAccessManager.ErrorMessageHandler errmsgHandlerFatal, ServerWebRequestFunctions funcs, string stBaseURL)
	{
		string stURL = stBaseURL + "game/ArenaPlay.do";
		WWWForm wWWForm = new WWWForm();
		// A user_id of 500 is sent as "500"; because the field is an int, ids above 2147483647
		// cannot be passed through this request.
		wWWForm.AddField("user_id", user_id.ToString());
		return new ServerWebRequest(stURL, wWWForm, rspDelegate, rspErrDelegate, errmsgHandler, errmsgHandlerFatal, "GameArenaPlay", funcs)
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
		return new GameArenaPlayResponse();
	}
}
