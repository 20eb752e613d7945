/*
 * Builds the POST request that fetches one guild's data by guild_id. The private constructor
 * stores the id and registers RequestFactory and ResponseFactory as the base class delegates;
 * Create is the public entry. RequestFactory passes NetworkContext.baseURL on, and
 * RequestFactory_Common appends the endpoint path and posts guild_id.
 */
using UnityEngine;

public class GameGuildRequest : ServerWebRequestFunctions
{
	/// <summary>
	/// The only form field; it is read when the request is built, not when Create is called.
	/// </summary>
	public int guild_id;

	private GameGuildRequest(int guild_id)
	{
		this.ReqFactoryDelegate = new ServerWebRequestFunctions.ServerWebRequestFactoryDelegate(this.RequestFactory);
		this.RespFactoryDelegate = new ServerWebRequestFunctions.ServerResponseFactoryDelegate(GameGuildRequest.ResponseFactory);
		this.guild_id = guild_id;
	}

	public static GameGuildRequest Create(int guild_id)
	{
		return new GameGuildRequest(guild_id);
	}

	public ServerWebRequest RequestFactory_Common(ServerWebRequestFunctions.ServerResponseDelegate rspDelegate, ServerWebRequestFunctions.ServerResponseDelegate rspErrDelegate, ServerWebAccessManager.ErrorMessageHandler errmsgHandler, ServerWebAccessManager.ErrorMessageHandler errmsgHandlerFatal, ServerWebRequestFunctions funcs, string stBaseURL)
	{
		// No slash is inserted, so the base URL must supply one at its end.
		string url = stBaseURL + "game/Guild.do";
		WWWForm requestForm = new WWWForm();
		requestForm.AddField("guild_id", this.guild_id.ToString());
		// The label argument is the class name without its Request suffix.
		return new ServerWebRequest(url, requestForm, rspDelegate, rspErrDelegate, errmsgHandler, errmsgHandlerFatal, "GameGuild", funcs)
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
		// Each call returns a new GameGuildResponse for the base class to fill.
		return new GameGuildResponse();
	}
}
