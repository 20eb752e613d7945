/*
 * Builds a parameterless POST request for game/ArenaMedal.do and pairs it with a
 * GameArenaMedalResponse. The constructor hands both factories to the ServerWebRequestFunctions
 * base, which uses them to produce the request and its response.
 */
using UnityEngine;

public class GameArenaMedalRequest : ServerWebRequestFunctions {
	/// <summary>
	/// Reachable only through Create; wires both delegates so the base can build the request and
	/// response.
	/// </summary>
	private GameArenaMedalRequest ()
	{
		ReqFactoryDelegate	= new ServerWebRequestFunctions.ServerWebRequestFactoryDelegate( this.RequestFactory );
		RespFactoryDelegate = ResponseFactory;
	}
	
	public static GameArenaMedalRequest Create ()
	{
		return new GameArenaMedalRequest ();
	}

	/// <summary>
	/// Sends an empty form to the endpoint. The request is flagged as needing a session and is
	/// routed through the SIM server type.
	/// </summary>
	public ServerWebRequest RequestFactory_Common(ServerResponseDelegate rspDelegate, ServerResponseDelegate rspErrDelegate
		, ServerWebAccessManager.ErrorMessageHandler errmsgHandler, ServerWebAccessManager.ErrorMessageHandler errmsgHandlerFatal, ServerWebRequestFunctions funcs
		, string stBaseURL)
	{
		string stURL = stBaseURL + "game/ArenaMedal.do";
		WWWForm oForm = new WWWForm();
			
		return new ServerWebRequest( stURL, oForm, rspDelegate, rspErrDelegate, errmsgHandler, errmsgHandlerFatal, "GameArenaMedal", funcs )
		{
			sessionExist = true,
			ServerType = SERVER_TYPE.SIM,
		};
	}

	/// <summary>
	/// Resolves the URL prefix from NetworkContext.baseURL.
	/// </summary>
	public ServerWebRequest RequestFactory ( ServerResponseDelegate rspDelegate, ServerResponseDelegate rspErrDelegate, ServerWebAccessManager.ErrorMessageHandler errmsgHandler, ServerWebAccessManager.ErrorMessageHandler errmsgHandlerFatal, ServerWebRequestFunctions funcs )
	{
		return RequestFactory_Common(rspDelegate, rspErrDelegate, errmsgHandler, errmsgHandlerFatal, funcs,
			NetworkContext.baseURL);
	}
	
	public static ServerWebResponse ResponseFactory ()
	{
		return new GameArenaMedalResponse ();
	}
}
