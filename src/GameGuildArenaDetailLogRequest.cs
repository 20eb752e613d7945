/*
 * Builds the POST request for the guild arena detail-log endpoint from a log id and a type. Create
 * stores both values, and the private constructor registers RequestFactory and ResponseFactory as
 * the base class delegates. When the base class invokes RequestFactory, the stored fields become
 * form fields of a ServerWebRequest aimed at NetworkContext.baseURL.
 */
using UnityEngine;

public class GameGuildArenaDetailLogRequest : ServerWebRequestFunctions
{
	/// <summary>
	/// The only long field among these requests; ToString writes all of its digits, so values above
	/// int range reach the form unchanged.
	/// </summary>
	public long log_id;

	public int type;

	private GameGuildArenaDetailLogRequest(long log_id, int type)
	{
		// Bound to this instance, so log_id and type are read when the delegate runs, not when
		// Create is called.
		this.ReqFactoryDelegate = new ServerWebRequestFunctions.ServerWebRequestFactoryDelegate(this.RequestFactory);
		this.RespFactoryDelegate = new ServerWebRequestFunctions.ServerResponseFactoryDelegate(GameGuildArenaDetailLogRequest.ResponseFactory);
		this.log_id = log_id;
		this.type = type;
	}

	public static GameGuildArenaDetailLogRequest Create(long log_id, int type)
	{
		return new GameGuildArenaDetailLogRequest(log_id, type);
	}

	public ServerWebRequest RequestFactory_Common(ServerWebRequestFunctions.ServerResponseDelegate rspDelegate, ServerWebRequestFunctions.ServerResponseDelegate rspErrDelegate, ServerWebAccessManager.ErrorMessageHandler errmsgHandler, ServerWebAccessManager.ErrorMessageHandler errmsgHandlerFatal, ServerWebRequestFunctions funcs, string stBaseURL)
	{
		// Plain concatenation with no separator inserted, so stBaseURL has to end with its own
		// slash.
		string url = stBaseURL + "game/GuildArenaDetailLog.do";
		WWWForm requestForm = new WWWForm();
		requestForm.AddField("log_id", this.log_id.ToString());
		requestForm.AddField("type", this.type.ToString());
		// sessionExist and ServerType are set by the object initializer, after the
		// ServerWebRequest constructor has run.
		return new ServerWebRequest(url, requestForm, rspDelegate, rspErrDelegate, errmsgHandler, errmsgHandlerFatal, "GameGuildArenaDetailLog", funcs)
		{
			sessionExist = true,
			ServerType = SERVER_TYPE.SIM
		};
	}

	public ServerWebRequest RequestFactory(ServerWebRequestFunctions.ServerResponseDelegate rspDelegate, ServerWebRequestFunctions.ServerResponseDelegate rspErrDelegate, ServerWebAccessManager.ErrorMessageHandler errmsgHandler, ServerWebAccessManager.ErrorMessageHandler errmsgHandlerFatal, ServerWebRequestFunctions funcs)
	{
		// NetworkContext.baseURL is read on every call, so a base URL changed between calls is
		// picked up.
		return this.RequestFactory_Common(rspDelegate, rspErrDelegate, errmsgHandler, errmsgHandlerFatal, funcs, NetworkContext.baseURL);
	}

	public static ServerWebResponse ResponseFactory()
	{
		return new GameGuildArenaDetailLogResponse();
	}
}
