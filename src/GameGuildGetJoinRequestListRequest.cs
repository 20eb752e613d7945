using UnityEngine;

/// <summary>
/// Posts one guild_id to game/GuildGetJoinRequestList.do and supplies a
/// GameGuildGetJoinRequestListResponse for the reply. The private constructor stores the id and
/// registers RequestFactory and the static ResponseFactory with the base class delegates.
/// RequestFactory forwards the shared NetworkContext.baseURL to RequestFactory_Common, which builds
/// the one-field form and the ServerWebRequest.
/// </summary>
public class GameGuildGetJoinRequestListRequest : ServerWebRequestFunctions
{
	public int guild_id;


	private GameGuildGetJoinRequestListRequest(int guild_id)
	{
		this.ReqFactoryDelegate = new ServerWebRequestFunctions.ServerWebRequestFactoryDelegate(this.RequestFactory);
		// ResponseFactory is static, so this delegate has no target instance and holds no
		// reference to this request object.
		this.RespFactoryDelegate = new ServerWebRequestFunctions.ServerResponseFactoryDelegate(GameGuildGetJoinRequestListRequest.ResponseFactory);
		this.guild_id = guild_id;
	}


	public static GameGuildGetJoinRequestListRequest Create(int guild_id)
	{
		return new GameGuildGetJoinRequestListRequest(guild_id);
	}


	/// <summary>
	/// The base URL arrives as a parameter, so the same request can be built against a base other
	/// than NetworkContext.baseURL. RequestFactory is the path that uses the shared base URL.
	/// </summary>
	public ServerWebRequest RequestFactory_Common(ServerResponseDelegate rspDelegate, ServerResponseDelegate rspErrDelegate, ServerWebAccessManager.ErrorMessageHandler errmsgHandler, ServerWebAccessManager.ErrorMessageHandler errmsgHandlerFatal, ServerWebRequestFunctions funcs, string stBaseURL)
	{
		string requestURL = stBaseURL + "game/GuildGetJoinRequestList.do";
		WWWForm wWWForm = new WWWForm();
		wWWForm.AddField("guild_id", this.guild_id.ToString());
		return new ServerWebRequest(requestURL, wWWForm, rspDelegate, rspErrDelegate, errmsgHandler, errmsgHandlerFatal, "GameGuildGetJoinRequestList", funcs)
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
		return new GameGuildGetJoinRequestListResponse();
	}
}
