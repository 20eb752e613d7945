/*
 * Builds the POST request for the guild arena party list, sending a type and a user_id. The
 * private constructor registers RequestFactory and ResponseFactory with the base class, and Create
 * is the public entry point. RequestFactory supplies NetworkContext.baseURL to
 * RequestFactory_Common, which appends the endpoint path and adds both ints as form fields.
 */
using UnityEngine;

public class GameGuildArenaPartyListRequest : ServerWebRequestFunctions
{
	/// <summary>
	/// This is the same parameter order as Create; swapping the two ints at a call site would still
	/// compile, because both are int.
	/// </summary>
	public int type;

	public int user_id;

	private GameGuildArenaPartyListRequest(int type, int user_id)
	{
		this.ReqFactoryDelegate = new ServerWebRequestFunctions.ServerWebRequestFactoryDelegate(this.RequestFactory);
		this.RespFactoryDelegate = new ServerWebRequestFunctions.ServerResponseFactoryDelegate(GameGuildArenaPartyListRequest.ResponseFactory);
		this.type = type;
		this.user_id = user_id;
	}

	public static GameGuildArenaPartyListRequest Create(int type, int user_id)
	{
		return new GameGuildArenaPartyListRequest(type, user_id);
	}

	public ServerWebRequest RequestFactory_Common(ServerWebRequestFunctions.ServerResponseDelegate rspDelegate, ServerWebRequestFunctions.ServerResponseDelegate rspErrDelegate, ServerWebAccessManager.ErrorMessageHandler errmsgHandler, ServerWebAccessManager.ErrorMessageHandler errmsgHandlerFatal, ServerWebRequestFunctions funcs, string stBaseURL)
	{
		// No separator is inserted between base and path, so the base must end in a slash.
		string url = stBaseURL + "game/GuildArenaPartyList.do";
		WWWForm requestForm = new WWWForm();
		// Both ints are sent as their decimal strings; for example, type 1 and user_id 500 post
		// "1" and "500".
		requestForm.AddField("type", this.type.ToString());
		requestForm.AddField("user_id", this.user_id.ToString());
		return new ServerWebRequest(url, requestForm, rspDelegate, rspErrDelegate, errmsgHandler, errmsgHandlerFatal, "GameGuildArenaPartyList", funcs)
		{
			sessionExist = true,
			ServerType = SERVER_TYPE.SIM
		};
	}

	public ServerWebRequest RequestFactory(ServerWebRequestFunctions.ServerResponseDelegate rspDelegate, ServerWebRequestFunctions.ServerResponseDelegate rspErrDelegate, ServerWebAccessManager.ErrorMessageHandler errmsgHandler, ServerWebAccessManager.ErrorMessageHandler errmsgHandlerFatal, ServerWebRequestFunctions funcs)
	{
		// The base URL is fetched fresh on each invocation rather than cached in the instance.
		return this.RequestFactory_Common(rspDelegate, rspErrDelegate, errmsgHandler, errmsgHandlerFatal, funcs, NetworkContext.baseURL);
	}

	public static ServerWebResponse ResponseFactory()
	{
		return new GameGuildArenaPartyListResponse();
	}
}
