/*
 * Builds a parameterless POST request for game/ArenaMatchListRival.do and pairs it with a
 * GameArenaMatchListRivalResponse. The constructor registers both factories with the base, which
 * invokes them later to produce the request and the object that parses the reply.
 */
using UnityEngine;

public class GameArenaMatchListRivalRequest : ServerWebRequestFunctions {
	/// <summary>
	/// Only Create calls this; it sets both delegates, since there is no other state.
	/// </summary>
	private GameArenaMatchListRivalRequest ()
	{
		ReqFactoryDelegate	= new ServerWebRequestFunctions.ServerWebRequestFactoryDelegate( this.RequestFactory );
		RespFactoryDelegate = ResponseFactory;
	}
	
	public static GameArenaMatchListRivalRequest Create ()
	{
		return new GameArenaMatchListRivalRequest ();
	}

	/// <summary>
	/// The form stays empty, so the body holds no fields. The request is still flagged as needing a
	/// session and routed to SIM.
	/// </summary>
	public ServerWebRequest RequestFactory_Common(ServerResponseDelegate rspDelegate, ServerResponseDelegate rspErrDelegate
		, ServerWebAccessManager.ErrorMessageHandler errmsgHandler, ServerWebAccessManager.ErrorMessageHandler errmsgHandlerFatal, ServerWebRequestFunctions funcs
		, string stBaseURL)
	{
		string stURL = stBaseURL + "game/ArenaMatchListRival.do";
		WWWForm oForm = new WWWForm();
			
		return new ServerWebRequest( stURL, oForm, rspDelegate, rspErrDelegate, errmsgHandler, errmsgHandlerFatal, "GameArenaMatchListRival", funcs )
		{
			sessionExist = true,
			ServerType = SERVER_TYPE.SIM,
		};
	}

	/// <summary>
	/// Binds the common builder to NetworkContext.baseURL.
	/// </summary>
	public ServerWebRequest RequestFactory ( ServerResponseDelegate rspDelegate, ServerResponseDelegate rspErrDelegate, ServerWebAccessManager.ErrorMessageHandler errmsgHandler, ServerWebAccessManager.ErrorMessageHandler errmsgHandlerFatal, ServerWebRequestFunctions funcs )
	{
		return RequestFactory_Common(rspDelegate, rspErrDelegate, errmsgHandler, errmsgHandlerFatal, funcs,
			NetworkContext.baseURL);
	}
	
	public static ServerWebResponse ResponseFactory ()
	{
		return new GameArenaMatchListRivalResponse ();
	}
}
