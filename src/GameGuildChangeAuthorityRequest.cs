/*
 * Builds the POST request that changes a guild member's authority, sending user_id and authority.
 * Create stores both values, and the constructor wires RequestFactory and ResponseFactory into the
 * base class. RequestFactory_Common turns the current field values into form fields on a
 * ServerWebRequest, using the base URL that RequestFactory passes in.
 */
using UnityEngine;

public class GameGuildChangeAuthorityRequest : ServerWebRequestFunctions
{
	public int user_id;

	/// <summary>
	/// An int sent verbatim; the client does not check it against any set of allowed values.
	/// </summary>
	public int authority;

	private GameGuildChangeAuthorityRequest(int user_id, int authority)
	{
		// The request delegate captures this instance, so edits to user_id or authority before it
		// runs change the posted values.
		this.ReqFactoryDelegate = new ServerWebRequestFunctions.ServerWebRequestFactoryDelegate(this.RequestFactory);
		this.RespFactoryDelegate = new ServerWebRequestFunctions.ServerResponseFactoryDelegate(GameGuildChangeAuthorityRequest.ResponseFactory);
		this.user_id = user_id;
		this.authority = authority;
	}

	public static GameGuildChangeAuthorityRequest Create(int user_id, int authority)
	{
		return new GameGuildChangeAuthorityRequest(user_id, authority);
	}

	public ServerWebRequest RequestFactory_Common(ServerWebRequestFunctions.ServerResponseDelegate rspDelegate, ServerWebRequestFunctions.ServerResponseDelegate rspErrDelegate, ServerWebAccessManager.ErrorMessageHandler errmsgHandler, ServerWebAccessManager.ErrorMessageHandler errmsgHandlerFatal, ServerWebRequestFunctions funcs, string stBaseURL)
	{
		// The endpoint path is appended to stBaseURL as-is, so a base without a trailing slash
		// would yield a malformed URL.
		string url = stBaseURL + "game/GuildChangeAuthority.do";
		WWWForm requestForm = new WWWForm();
		requestForm.AddField("user_id", this.user_id.ToString());
		requestForm.AddField("authority", this.authority.ToString());
		// The session flag and server type are set after construction through the object
		// initializer.
		return new ServerWebRequest(url, requestForm, rspDelegate, rspErrDelegate, errmsgHandler, errmsgHandlerFatal, "GameGuildChangeAuthority", funcs)
		{
			sessionExist = true,
			ServerType = SERVER_TYPE.SIM
		};
	}

	public ServerWebRequest RequestFactory(ServerWebRequestFunctions.ServerResponseDelegate rspDelegate, ServerWebRequestFunctions.ServerResponseDelegate rspErrDelegate, ServerWebAccessManager.ErrorMessageHandler errmsgHandler, ServerWebAccessManager.ErrorMessageHandler errmsgHandlerFatal, ServerWebRequestFunctions funcs)
	{
		return this.RequestFactory_Common(rspDelegate, rspErrDelegate, errmsgHandler, errmsgHandlerFatal, funcs, NetworkContext.baseURL);
	}

	/// <summary>
	/// Static, so the base class can create the response without needing this request instance.
	/// </summary>
	public static ServerWebResponse ResponseFactory()
	{
		return new GameGuildChangeAuthorityResponse();
	}
}
