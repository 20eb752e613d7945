/*
 * Builds a form POST to game/ArenaRivalPlay.do carrying a team id and pt. Create stores both and
 * registers the factories. RequestFactory reads NetworkContext.baseURL when called and hands it to
 * RequestFactory_Common. That method wraps the form in a ServerWebRequest that needs a session and
 * targets the SIM server.
 */
using UnityEngine;

public class GameArenaRivalPlayRequest : ServerWebRequestFunctions
{
	public int team_id;

	public int pt;

	private GameArenaRivalPlayRequest(int team_id, int pt)
	{
		ReqFactoryDelegate = RequestFactory;
		RespFactoryDelegate = ResponseFactory;
		this.team_id = team_id;
		this.pt = pt;
	}

	public static GameArenaRivalPlayRequest Create(int team_id, int pt)
	{
		return new GameArenaRivalPlayRequest(team_id, pt);
	}

	public ServerWebRequest RequestFactory_Common(ServerResponseDelegate rspDelegate, ServerResponseDelegate rspErrDelegate, ServerWebAccessManager.ErrorMessageHandler errmsgHandler, ServerWebAccessManager.ErrorMessageHandler errmsgHandlerFatal, ServerWebRequestFunctions funcs, string stBaseURL)
	{
		string stURL = stBaseURL + "game/ArenaRivalPlay.do";
		WWWForm wWWForm = new WWWForm();
		// Both values are ints turned into decimal text, so Create(15, 1) sends team_id=15 and
		// pt=1.
		wWWForm.AddField("team_id", team_id.ToString());
		wWWForm.AddField("pt", pt.ToString());
		return new ServerWebRequest(stURL, wWWForm, rspDelegate, rspErrDelegate, errmsgHandler, errmsgHandlerFatal, "GameArenaRivalPlay", funcs)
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
		return new GameArenaRivalPlayResponse();
	}
}
