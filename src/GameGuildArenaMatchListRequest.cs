/*
 * Builds the POST request that fetches the guild arena match list for one guild. Create stores
 * guild_id, and the constructor hooks RequestFactory and ResponseFactory into the base class
 * delegates. RequestFactory joins NetworkContext.baseURL with the endpoint path, and
 * RequestFactory_Common posts guild_id as the only form field.
 */
using UnityEngine;

public class GameGuildArenaMatchListRequest : ServerWebRequestFunctions
{
	/// <summary>
	/// Public and read only when the request is built, so changing it after Create changes what is
	/// sent.
	/// </summary>
	public int guild_id;

	private GameGuildArenaMatchListRequest(int guild_id)
	{
		this.ReqFactoryDelegate = new ServerWebRequestFunctions.ServerWebRequestFactoryDelegate(this.RequestFactory);
		this.RespFactoryDelegate = new ServerWebRequestFunctions.ServerResponseFactoryDelegate(GameGuildArenaMatchListRequest.ResponseFactory);
		this.guild_id = guild_id;
	}

	public static GameGuildArenaMatchListRequest Create(int guild_id)
	{
		return new GameGuildArenaMatchListRequest(guild_id);
	}

	public ServerWebRequest RequestFactory_Common(ServerWebRequestFunctions.ServerResponseDelegate rspDelegate, ServerWebRequestFunctions.ServerResponseDelegate rspErrDelegate, ServerWebAccessManager.ErrorMessageHandler errmsgHandler, ServerWebAccessManager.ErrorMessageHandler errmsgHandlerFatal, ServerWebRequestFunctions funcs, string stBaseURL)
	{
		// The relative path is appended directly, so the base URL needs a trailing slash.
		string url = stBaseURL + "game/GuildArenaMatchList.do";
		WWWForm requestForm = new WWWForm();
		requestForm.AddField("guild_id", this.guild_id.ToString());
		// The fifth-from-last argument is a label that repeats the class name without its Request
		// suffix.
		return new ServerWebRequest(url, requestForm, rspDelegate, rspErrDelegate, errmsgHandler, errmsgHandlerFatal, "GameGuildArenaMatchList", funcs)
		{
			sessionExist = true,
			ServerType = SERVER_TYPE.SIM
		};
	}

	public ServerWebRequest RequestFactory(ServerWebRequestFunctions.ServerResponseDelegate rspDelegate, ServerWebRequestFunctions.ServerResponseDelegate rspErrDelegate, ServerWebAccessManager.ErrorMessageHandler errmsgHandler, ServerWebAccessManager.ErrorMessageHandler errmsgHandlerFatal, ServerWebRequestFunctions funcs)
	{
		return this.RequestFactory_Common(rspDelegate, rspErrDelegate, errmsgHandler, errmsgHandlerFatal, funcs, NetworkContext.baseURL);
	}

	public static ServerWebResponse ResponseFactory()
	{
		// Returns a fresh response object on each call, so no response state is shared between
		// requests.
		return new GameGuildArenaMatchListResponse();
	}
}
