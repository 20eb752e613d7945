using UnityEngine;

/// <summary>
/// Posts one guild_id to game/GuildGetMemberProfileList.do and supplies a
/// GameGuildGetMemberProfileListResponse for the reply. Create is the only way to get an instance,
/// and the constructor wires RequestFactory and ResponseFactory into the base class delegates.
/// RequestFactory passes NetworkContext.baseURL to RequestFactory_Common, which forms the URL, adds
/// guild_id as text and sets sessionExist and ServerType on the new ServerWebRequest.
/// </summary>
public class GameGuildGetMemberProfileListRequest : ServerWebRequestFunctions
{
	public int guild_id;


	/// <summary>
	/// The delegates are wired before guild_id is assigned, but this is harmless because nothing
	/// reads guild_id until RequestFactory runs.
	/// </summary>
	private GameGuildGetMemberProfileListRequest(int guild_id)
	{
		this.ReqFactoryDelegate = new ServerWebRequestFunctions.ServerWebRequestFactoryDelegate(this.RequestFactory);
		this.RespFactoryDelegate = new ServerWebRequestFunctions.ServerResponseFactoryDelegate(GameGuildGetMemberProfileListRequest.ResponseFactory);
		this.guild_id = guild_id;
	}


	public static GameGuildGetMemberProfileListRequest Create(int guild_id)
	{
		return new GameGuildGetMemberProfileListRequest(guild_id);
	}


	public ServerWebRequest RequestFactory_Common(ServerResponseDelegate rspDelegate, ServerResponseDelegate rspErrDelegate, ServerWebAccessManager.ErrorMessageHandler errmsgHandler, ServerWebAccessManager.ErrorMessageHandler errmsgHandlerFatal, ServerWebRequestFunctions funcs, string stBaseURL)
	{
		string requestURL = stBaseURL + "game/GuildGetMemberProfileList.do";
		WWWForm wWWForm = new WWWForm();
		wWWForm.AddField("guild_id", this.guild_id.ToString());
		return new ServerWebRequest(requestURL, wWWForm, rspDelegate, rspErrDelegate, errmsgHandler, errmsgHandlerFatal, "GameGuildGetMemberProfileList", funcs)
		{
			sessionExist = true,
			ServerType = SERVER_TYPE.SIM
		};
	}


	public ServerWebRequest RequestFactory(ServerResponseDelegate rspDelegate, ServerResponseDelegate rspErrDelegate, ServerWebAccessManager.ErrorMessageHandler errmsgHandler, ServerWebAccessManager.ErrorMessageHandler errmsgHandlerFatal, ServerWebRequestFunctions funcs)
	{
		return this.RequestFactory_Common(rspDelegate, rspErrDelegate, errmsgHandler, errmsgHandlerFatal, funcs, NetworkContext.baseURL);
	}


	/// <summary>
	/// Each call returns a new GameGuildGetMemberProfileListResponse, so no response object is
	/// shared between requests.
	/// </summary>
	public static ServerWebResponse ResponseFactory()
	{
		return new GameGuildGetMemberProfileListResponse();
	}
}
