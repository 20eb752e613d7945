/*
 * Builds the POST request for game/ArenaCardList.do with an empty form body, and pairs it with a
 * GameArenaCardListResponse that receives the reply. The constructor registers both factories with
 * the ServerWebRequestFunctions base, which calls them later to make the request and the response
 * object.
 */
using UnityEngine;

public class GameArenaCardListRequest : ServerWebRequestFunctions {
	/// <summary>
	/// Private, so Create is the only way in; both delegates are set here so neither factory is
	/// missing once the instance leaves Create.
	/// </summary>
	private GameArenaCardListRequest ()
	{
		ReqFactoryDelegate	= new ServerWebRequestFunctions.ServerWebRequestFactoryDelegate( this.RequestFactory );
		RespFactoryDelegate = ResponseFactory;
	}
	
	public static GameArenaCardListRequest Create ()
	{
		return new GameArenaCardListRequest ();
	}

	/// <summary>
	/// The path is appended to stBaseURL with no separator, so stBaseURL needs its trailing '/'.
	/// The request is marked as needing a session and is sent through the SIM server type.
	/// </summary>
	public ServerWebRequest RequestFactory_Common(ServerResponseDelegate rspDelegate, ServerResponseDelegate rspErrDelegate
		, ServerWebAccessManager.ErrorMessageHandler errmsgHandler, ServerWebAccessManager.ErrorMessageHandler errmsgHandlerFatal, ServerWebRequestFunctions funcs
		, string stBaseURL)
	{
		string stURL = stBaseURL + "game/ArenaCardList.do";
		WWWForm oForm = new WWWForm();
			
		return new ServerWebRequest( stURL, oForm, rspDelegate, rspErrDelegate, errmsgHandler, errmsgHandlerFatal, "GameArenaCardList", funcs )
		{
			sessionExist = true,
			ServerType = SERVER_TYPE.SIM,
		};
	}

	/// <summary>
	/// Supplies the shared NetworkContext.baseURL, so every call targets the configured server.
	/// </summary>
	public ServerWebRequest RequestFactory ( ServerResponseDelegate rspDelegate, ServerResponseDelegate rspErrDelegate, ServerWebAccessManager.ErrorMessageHandler errmsgHandler, ServerWebAccessManager.ErrorMessageHandler errmsgHandlerFatal, ServerWebRequestFunctions funcs )
	{
		return RequestFactory_Common(rspDelegate, rspErrDelegate, errmsgHandler, errmsgHandlerFatal, funcs,
			NetworkContext.baseURL);
	}
	
	public static ServerWebResponse ResponseFactory ()
	{
		return new GameArenaCardListResponse ();
	}
}
