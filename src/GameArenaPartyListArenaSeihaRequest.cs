/*
 * Builds a form POST to game/ArenaPartyListArenaSeiha.do carrying a single quest id. Create stores
 * the id and registers the factories. When called, RequestFactory reads NetworkContext.baseURL and
 * passes it to RequestFactory_Common. That method wraps the form in a ServerWebRequest needing a
 * session on the SIM server, and ResponseFactory pairs the call with a fresh
 * GameArenaPartyListArenaSeihaResponse.
 */
using UnityEngine;

public class GameArenaPartyListArenaSeihaRequest : ServerWebRequestFunctions
{
	public int quest_id;

	private GameArenaPartyListArenaSeihaRequest(int quest_id)
	{
		ReqFactoryDelegate = RequestFactory;
		RespFactoryDelegate = ResponseFactory;
		this.quest_id = quest_id;
	}

	public static GameArenaPartyListArenaSeihaRequest Create(int quest_id)
	{
		return new GameArenaPartyListArenaSeihaRequest(quest_id);
	}

	public ServerWebRequest RequestFactory_Common(ServerResponseDelegate rspDelegate, ServerResponseDelegate rspErrDelegate, ServerWebAccessManager.ErrorMessageHandler errmsgHandler, ServerWebAccessManager.ErrorMessageHandler errmsgHandlerFatal, ServerWebRequestFunctions funcs, string stBaseURL)
	{
		string stURL = stBaseURL + "game/ArenaPartyListArenaSeiha.do";
		WWWForm wWWForm = new WWWForm();
		// A quest_id of 1001 goes out as "1001"; the field is read here at build time, not when
		// Create ran.
		wWWForm.AddField("quest_id", quest_id.ToString());
		return new ServerWebRequest(stURL, wWWForm, rspDelegate, rspErrDelegate, errmsgHandler, errmsgHandlerFatal, "GameArenaPartyListArenaSeiha", funcs)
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
		return new GameArenaPartyListArenaSeihaResponse();
	}
}
