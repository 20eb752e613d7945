using UnityEngine;

/// <summary>
/// Posts one guild_id to game/GuildJoinRequest.do and supplies a GameGuildJoinRequestResponse for
/// the reply. Create stores the id, and the constructor registers RequestFactory and
/// ResponseFactory with the base class delegates. RequestFactory reads NetworkContext.baseURL when
/// it runs and passes it to RequestFactory_Common, which builds the one-field form and the
/// ServerWebRequest.
/// </summary>
public class GameGuildJoinRequestRequest : ServerWebRequestFunctions
{
	public int guild_id;


	private GameGuildJoinRequestRequest(int guild_id)
	{
		this.ReqFactoryDelegate = new ServerWebRequestFunctions.ServerWebRequestFactoryDelegate(this.RequestFactory);
		this.RespFactoryDelegate = new ServerWebRequestFunctions.ServerResponseFactoryDelegate(GameGuildJoinRequestRequest.ResponseFactory);
		this.guild_id = guild_id;
	}


	public static GameGuildJoinRequestRequest Create(int guild_id)
	{
		return new GameGuildJoinRequestRequest(guild_id);
	}


	public ServerWebRequest RequestFactory_Common(ServerResponseDelegate rspDelegate, ServerResponseDelegate rspErrDelegate, ServerWebAccessManager.ErrorMessageHandler errmsgHandler, ServerWebAccessManager.ErrorMessageHandler errmsgHandlerFatal, ServerWebRequestFunctions funcs, string stBaseURL)
	{
		// Despite the similar class names, this posts to GuildJoinRequest.do, not to
		// GuildJoinRequestAccept.do or GuildJoinRequestReject.do. Those two send user_id, while
		// this one sends guild_id.
		string requestURL = stBaseURL + "game/GuildJoinRequest.do";
		WWWForm wWWForm = new WWWForm();
		wWWForm.AddField("guild_id", this.guild_id.ToString());
		return new ServerWebRequest(requestURL, wWWForm, rspDelegate, rspErrDelegate, errmsgHandler, errmsgHandlerFatal, "GameGuildJoinRequest", funcs)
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
		return new GameGuildJoinRequestResponse();
	}
}
