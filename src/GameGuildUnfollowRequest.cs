using UnityEngine;

/// <summary>
/// Posts one guild_id to game/GuildUnfollow.do and supplies a GameGuildUnfollowResponse for the
/// reply. Create stores the id, and the constructor registers RequestFactory and ResponseFactory
/// with the base class delegates. RequestFactory reads NetworkContext.baseURL when it runs and
/// passes it to RequestFactory_Common, which builds the one-field form and the ServerWebRequest.
/// </summary>
public class GameGuildUnfollowRequest : ServerWebRequestFunctions
{
	public int guild_id;


	private GameGuildUnfollowRequest(int guild_id)
	{
		this.ReqFactoryDelegate = new ServerWebRequestFunctions.ServerWebRequestFactoryDelegate(this.RequestFactory);
		this.RespFactoryDelegate = new ServerWebRequestFunctions.ServerResponseFactoryDelegate(GameGuildUnfollowRequest.ResponseFactory);
		this.guild_id = guild_id;
	}


	public static GameGuildUnfollowRequest Create(int guild_id)
	{
		return new GameGuildUnfollowRequest(guild_id);
	}


	public ServerWebRequest RequestFactory_Common(ServerResponseDelegate rspDelegate, ServerResponseDelegate rspErrDelegate, ServerWebAccessManager.ErrorMessageHandler errmsgHandler, ServerWebAccessManager.ErrorMessageHandler errmsgHandlerFatal, ServerWebRequestFunctions funcs, string stBaseURL)
	{
		string requestURL = stBaseURL + "game/GuildUnfollow.do";
		WWWForm wWWForm = new WWWForm();
		// guild_id is sent under the same key that GameGuildFollowRequest uses; the two requests
		// differ only in path and name string.
		wWWForm.AddField("guild_id", this.guild_id.ToString());
		return new ServerWebRequest(requestURL, wWWForm, rspDelegate, rspErrDelegate, errmsgHandler, errmsgHandlerFatal, "GameGuildUnfollow", funcs)
		{
			sessionExist = true,
			ServerType = SERVER_TYPE.SIM
		};
	}


	public ServerWebRequest RequestFactory(ServerResponseDelegate rspDelegate, ServerResponseDelegate rspErrDelegate, ServerWebAccessManager.ErrorMessageHandler errmsgHandler, ServerWebAccessManager.ErrorMessageHandler errmsgHandlerFatal, ServerWebRequestFunctions funcs)
	{
		return this.RequestFactory_Common(rspDelegate, rspErrDelegate, errmsgHandler, errmsgHandlerFatal, funcs, NetworkContext.baseURL);
	}


	public static ServerWebResponse ResponseFactory()
	{
		return new GameGuildUnfollowResponse();
	}
}
