/*
 * Builds the GameQuestUnitAlbum request. Create makes an instance whose factory delegates point at
 * its own methods. RequestFactory posts an empty form to game/QuestUnitAlbum.do under
 * NetworkContext.baseURL, and ResponseFactory supplies the GameQuestUnitAlbumResponse that takes
 * the reply.
 */
using UnityEngine;

public class GameQuestUnitAlbumRequest : ServerWebRequestFunctions
{
			
    /// <summary>
    /// Private, so instances come only from Create.
    /// </summary>
    private GameQuestUnitAlbumRequest()
    {
		ReqFactoryDelegate = RequestFactory;	
		RespFactoryDelegate = ResponseFactory;	    	
    }
					
	public static GameQuestUnitAlbumRequest Create( )
    {			
		return new GameQuestUnitAlbumRequest();
    }

	public ServerWebRequest RequestFactory_Common (
		ServerResponseDelegate rspDelegate,
		ServerResponseDelegate rspErrDelegate,
		ServerWebAccessManager.ErrorMessageHandler errmsgHandler,
		ServerWebAccessManager.ErrorMessageHandler errmsgHandlerFatal,
		ServerWebRequestFunctions funcs,
		string stBaseURL)
	{
		// stBaseURL is joined as it is, with no separator added, so it must already end where the
		// game/ path can follow.
		string url = stBaseURL + "game/QuestUnitAlbum.do";
		WWWForm form = new WWWForm();		
								
		// The form carries no fields; the request needs a session and goes to the SIM server type.
		return new ServerWebRequest( url, form, rspDelegate, rspErrDelegate, errmsgHandler, errmsgHandlerFatal, "GameQuestUnitAlbum", funcs){ sessionExist=true, ServerType = SERVER_TYPE.SIM};
	}							
    
	public ServerWebRequest RequestFactory(
		ServerResponseDelegate rspDelegate,
		ServerResponseDelegate rspErrDelegate,
		ServerWebAccessManager.ErrorMessageHandler errmsgHandler,
		ServerWebAccessManager.ErrorMessageHandler errmsgHandlerFatal,
		ServerWebRequestFunctions funcs)
    {
		return RequestFactory_Common(rspDelegate, rspErrDelegate, errmsgHandler, errmsgHandlerFatal, funcs, NetworkContext.baseURL);		
    }

	public static ServerWebResponse ResponseFactory( )
	{
		return new GameQuestUnitAlbumResponse();
	}	
	
}
