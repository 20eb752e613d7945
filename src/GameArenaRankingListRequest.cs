/*
 * Builds a form POST to game/ArenaRankingList.do carrying two ints, st and ed. Create stores them
 * and registers the factories. RequestFactory reads NetworkContext.baseURL when called and passes
 * it to RequestFactory_Common. That method wraps the form in a ServerWebRequest that needs a
 * session on the SIM server.
 */
using UnityEngine;

public class GameArenaRankingListRequest : ServerWebRequestFunctions
{
	public int st;

	public int ed;

	private GameArenaRankingListRequest(int st, int ed)
	{
		ReqFactoryDelegate = RequestFactory;
		RespFactoryDelegate = ResponseFactory;
		this.st = st;
		this.ed = ed;
	}

	public static GameArenaRankingListRequest Create(int st, int ed)
	{
		return new GameArenaRankingListRequest(st, ed);
	}

	public ServerWebRequest RequestFactory_Common(ServerResponseDelegate rspDelegate, ServerResponseDelegate rspErrDelegate, ServerWebAccessManager.ErrorMessageHandler errmsgHandler, ServerWebAccessManager.ErrorMessageHandler errmsgHandlerFatal, ServerWebRequestFunctions funcs, string stBaseURL)
	{
		string stURL = stBaseURL + "game/ArenaRankingList.do";
		WWWForm wWWForm = new WWWForm();
		// Create(1, 50) sends st=1 and ed=50 as decimal text, in that order; this code does not
		// check that st is at most ed.
		wWWForm.AddField("st", st.ToString());
		wWWForm.AddField("ed", ed.ToString());
		return new ServerWebRequest(stURL, wWWForm, rspDelegate, rspErrDelegate, errmsgHandler, errmsgHandlerFatal, "GameArenaRankingList", funcs)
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
		return new GameArenaRankingListResponse();
	}
}
