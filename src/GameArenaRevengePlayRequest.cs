/*
 * Builds a form POST to game/ArenaRevengePlay.do carrying a long id and an int pt. Create stores
 * both and registers the factories. RequestFactory reads NetworkContext.baseURL when called and
 * passes it to RequestFactory_Common. That method wraps the form in a ServerWebRequest needing a
 * session on the SIM server.
 */
using UnityEngine;

public class GameArenaRevengePlayRequest : ServerWebRequestFunctions
{
	public long id;

	public int pt;

	private GameArenaRevengePlayRequest(long id, int pt)
	{
		ReqFactoryDelegate = RequestFactory;
		RespFactoryDelegate = ResponseFactory;
		this.id = id;
		this.pt = pt;
	}

	public static GameArenaRevengePlayRequest Create(long id, int pt)
	{
		return new GameArenaRevengePlayRequest(id, pt);
	}

	public ServerWebRequest RequestFactory_Common(ServerResponseDelegate rspDelegate, ServerResponseDelegate rspErrDelegate, ServerWebAccessManager.ErrorMessageHandler errmsgHandler, ServerWebAccessManager.ErrorMessageHandler errmsgHandlerFatal, ServerWebRequestFunctions funcs, string stBaseURL)
	{
		string stURL = stBaseURL + "game/ArenaRevengePlay.do";
		WWWForm wWWForm = new WWWForm();
		// id is a long, so a value such as 123456789012 is sent in full as "123456789012"; a pt of
		// 2 is sent as "2".
		wWWForm.AddField("id", id.ToString());
		wWWForm.AddField("pt", pt.ToString());
		return new ServerWebRequest(stURL, wWWForm, rspDelegate, rspErrDelegate, errmsgHandler, errmsgHandlerFatal, "GameArenaRevengePlay", funcs)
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
		return new GameArenaRevengePlayResponse();
	}
}
