/*
 * Builds a form POST to game/ArenaPartyListRival.do carrying one team id. Create stores the id and
 * registers the factories. RequestFactory reads NetworkContext.baseURL when called and hands it to
 * RequestFactory_Common. That method wraps the form in a ServerWebRequest that needs a session and
 * targets the SIM server.
 */
using UnityEngine;

public class GameArenaPartyListRivalRequest : ServerWebRequestFunctions
{
	public int team_id;

	private GameArenaPartyListRivalRequest(int team_id)
	{
		ReqFactoryDelegate = RequestFactory;
		RespFactoryDelegate = ResponseFactory;
		this.team_id = team_id;
	}

	public static GameArenaPartyListRivalRequest Create(int team_id)
	{
		return new GameArenaPartyListRivalRequest(team_id);
	}

	public ServerWebRequest RequestFactory_Common(ServerResponseDelegate rspDelegate, ServerResponseDelegate rspErrDelegate, ServerWebAccessManager.ErrorMessageHandler errmsgHandler, ServerWebAccessManager.ErrorMessageHandler errmsgHandlerFatal, ServerWebRequestFunctions funcs, string stBaseURL)
	{
		string stURL = stBaseURL + "game/ArenaPartyListRival.do";
		WWWForm wWWForm = new WWWForm();
		// A team_id of 7 is sent as "7".
		wWWForm.AddField("team_id", team_id.ToString());
		return new ServerWebRequest(stURL, wWWForm, rspDelegate, rspErrDelegate, errmsgHandler, errmsgHandlerFatal, "GameArenaPartyListRival", funcs)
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
		// Each call returns a new response object, so no response instance is shared between two
		// requests.
		return new GameArenaPartyListRivalResponse();
	}
}
