/*
 * Builds the POST request for game/ArenaDetailLog.do from a log_id and a type, and pairs it with a
 * GameArenaDetailLogResponse for the reply. Create stores both values, and RequestFactory_Common
 * later writes them into the form. The base class reaches this code through the two delegates set
 * in the constructor.
 */
using UnityEngine;

public class GameArenaDetailLogRequest : ServerWebRequestFunctions {
	public long log_id;
	public int type;
	
	/// <summary>
	/// Registers this instance's RequestFactory and the static ResponseFactory with the base before
	/// storing the arguments, so a created object is complete.
	/// </summary>
	private GameArenaDetailLogRequest (long log_id, int type)
	{
		ReqFactoryDelegate	= new ServerWebRequestFunctions.ServerWebRequestFactoryDelegate( this.RequestFactory );
		RespFactoryDelegate = ResponseFactory;
		this.log_id = log_id;
		this.type = type;
	}
	
	public static GameArenaDetailLogRequest Create (long log_id, int type)
	{
		return new GameArenaDetailLogRequest (log_id, type);
	}

	/// <summary>
	/// Both values are sent as decimal strings. For example, log_id 9000000000 goes out as
	/// "9000000000", since the field is a long and is not cut to int range.
	/// </summary>
	public ServerWebRequest RequestFactory_Common(ServerResponseDelegate rspDelegate, ServerResponseDelegate rspErrDelegate
		, ServerWebAccessManager.ErrorMessageHandler errmsgHandler, ServerWebAccessManager.ErrorMessageHandler errmsgHandlerFatal, ServerWebRequestFunctions funcs
		, string stBaseURL)
	{
		string stURL = stBaseURL + "game/ArenaDetailLog.do";
		WWWForm oForm = new WWWForm();
		oForm.AddField("log_id", log_id.ToString());
		oForm.AddField("type", type.ToString());
			
		return new ServerWebRequest( stURL, oForm, rspDelegate, rspErrDelegate, errmsgHandler, errmsgHandlerFatal, "GameArenaDetailLog", funcs )
		{
			sessionExist = true,
			ServerType = SERVER_TYPE.SIM,
		};
	}

	/// <summary>
	/// Fills in NetworkContext.baseURL as read when the request is built.
	/// </summary>
	public ServerWebRequest RequestFactory ( ServerResponseDelegate rspDelegate, ServerResponseDelegate rspErrDelegate, ServerWebAccessManager.ErrorMessageHandler errmsgHandler, ServerWebAccessManager.ErrorMessageHandler errmsgHandlerFatal, ServerWebRequestFunctions funcs )
	{
		return RequestFactory_Common(rspDelegate, rspErrDelegate, errmsgHandler, errmsgHandlerFatal, funcs,
			NetworkContext.baseURL);
	}
	
	public static ServerWebResponse ResponseFactory ()
	{
		return new GameArenaDetailLogResponse ();
	}
}
