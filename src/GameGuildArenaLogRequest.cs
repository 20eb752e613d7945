/*
 * Builds the POST request for the guild arena log endpoint, sending type, offset and cnt as form
 * fields. Create is the only way in because the constructor is private. The constructor wires
 * RequestFactory, which forwards the current NetworkContext.baseURL to RequestFactory_Common, and
 * ResponseFactory, which supplies a GameGuildArenaLogResponse.
 */
using UnityEngine;

public class GameGuildArenaLogRequest : ServerWebRequestFunctions
{
	public int type;

	/// <summary>
	/// Sent as-is; no range check is made, so a negative offset or cnt reaches the server
	/// unchanged.
	/// </summary>
	public int offset;

	public int cnt;

	private GameGuildArenaLogRequest(int type, int offset, int cnt)
	{
		// Both delegates must be set here, since the base class creates the request and the
		// response only through them.
		this.ReqFactoryDelegate = new ServerWebRequestFunctions.ServerWebRequestFactoryDelegate(this.RequestFactory);
		this.RespFactoryDelegate = new ServerWebRequestFunctions.ServerResponseFactoryDelegate(GameGuildArenaLogRequest.ResponseFactory);
		this.type = type;
		this.offset = offset;
		this.cnt = cnt;
	}

	public static GameGuildArenaLogRequest Create(int type, int offset, int cnt)
	{
		return new GameGuildArenaLogRequest(type, offset, cnt);
	}

	public ServerWebRequest RequestFactory_Common(ServerWebRequestFunctions.ServerResponseDelegate rspDelegate, ServerWebRequestFunctions.ServerResponseDelegate rspErrDelegate, ServerWebAccessManager.ErrorMessageHandler errmsgHandler, ServerWebAccessManager.ErrorMessageHandler errmsgHandlerFatal, ServerWebRequestFunctions funcs, string stBaseURL)
	{
		string url = stBaseURL + "game/GuildArenaLog.do";
		WWWForm requestForm = new WWWForm();
		// Fields are added in the order type, offset, cnt; for offset 20 and cnt 10 the form
		// carries the strings "20" and "10".
		requestForm.AddField("type", this.type.ToString());
		requestForm.AddField("offset", this.offset.ToString());
		requestForm.AddField("cnt", this.cnt.ToString());
		return new ServerWebRequest(url, requestForm, rspDelegate, rspErrDelegate, errmsgHandler, errmsgHandlerFatal, "GameGuildArenaLog", funcs)
		{
			sessionExist = true,
			ServerType = SERVER_TYPE.SIM
		};
	}

	public ServerWebRequest RequestFactory(ServerWebRequestFunctions.ServerResponseDelegate rspDelegate, ServerWebRequestFunctions.ServerResponseDelegate rspErrDelegate, ServerWebAccessManager.ErrorMessageHandler errmsgHandler, ServerWebAccessManager.ErrorMessageHandler errmsgHandlerFatal, ServerWebRequestFunctions funcs)
	{
		// RequestFactory_Common stays public so a caller can build the same request against
		// another base URL.
		return this.RequestFactory_Common(rspDelegate, rspErrDelegate, errmsgHandler, errmsgHandlerFatal, funcs, NetworkContext.baseURL);
	}

	public static ServerWebResponse ResponseFactory()
	{
		return new GameGuildArenaLogResponse();
	}
}
