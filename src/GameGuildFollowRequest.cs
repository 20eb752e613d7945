using UnityEngine;

/// <summary>
/// Posts one guild_id to game/GuildFollow.do and supplies a GameGuildFollowResponse for the reply.
/// Create stores the id in a public field, but the form is built only when RequestFactory runs. A
/// guild_id changed between those two points is therefore the value that goes out. RequestFactory
/// reads NetworkContext.baseURL and passes it to RequestFactory_Common.
/// </summary>
public class GameGuildFollowRequest : ServerWebRequestFunctions
{
	public int guild_id;


	private GameGuildFollowRequest(int guild_id)
	{
		this.ReqFactoryDelegate = new ServerWebRequestFunctions.ServerWebRequestFactoryDelegate(this.RequestFactory);
		this.RespFactoryDelegate = new ServerWebRequestFunctions.ServerResponseFactoryDelegate(GameGuildFollowRequest.ResponseFactory);
		this.guild_id = guild_id;
	}


	public static GameGuildFollowRequest Create(int guild_id)
	{
		return new GameGuildFollowRequest(guild_id);
	}


	public ServerWebRequest RequestFactory_Common(ServerResponseDelegate rspDelegate, ServerResponseDelegate rspErrDelegate, ServerWebAccessManager.ErrorMessageHandler errmsgHandler, ServerWebAccessManager.ErrorMessageHandler errmsgHandlerFatal, ServerWebRequestFunctions funcs, string stBaseURL)
	{
		string requestURL = stBaseURL + "game/GuildFollow.do";
		WWWForm wWWForm = new WWWForm();
		// The int is sent as its decimal text, so 42 is posted as "42".
		wWWForm.AddField("guild_id", this.guild_id.ToString());
		return new ServerWebRequest(requestURL, wWWForm, rspDelegate, rspErrDelegate, errmsgHandler, errmsgHandlerFatal, "GameGuildFollow", funcs)
		{
			sessionExist = true,
			ServerType = SERVER_TYPE.SIM
		};
	}


	public ServerWebRequest RequestFactory(ServerResponseDelegate rspDelegate, ServerResponseDelegate rspErrDelegate, ServerWebAccessManager.ErrorMessageHandler errmsgHandler, ServerWebAccessManager.ErrorMessageHandler errmsgHandlerFatal, ServerWebRequestFunctions funcs)
	{
		// NetworkContext.baseURL is read on each call rather than captured at Create, so the base
		// URL current at build time is the one used.
		return this.RequestFactory_Common(rspDelegate, rspErrDelegate, errmsgHandler, errmsgHandlerFatal, funcs, NetworkContext.baseURL);
	}


	public static ServerWebResponse ResponseFactory()
	{
		return new GameGuildFollowResponse();
	}
}
