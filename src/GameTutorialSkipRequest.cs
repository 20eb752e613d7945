/*
 * Asks the server to skip the tutorial by posting an empty form, with a session required and the
 * SIM server type, and names GameTutorialSkipResponse as the reply type. Unlike
 * GameTutorialRequest it holds no state, so every instance builds the same request.
 */
using UnityEngine;

/// <summary>
/// Posts an empty form to game/TutorialSkip.do. It sends no step value.
/// </summary>
public class GameTutorialSkipRequest : ServerWebRequestFunctions
{
			
    private GameTutorialSkipRequest()
    {
		ReqFactoryDelegate = RequestFactory;	
		RespFactoryDelegate = ResponseFactory;	    	
    }
					
	public static GameTutorialSkipRequest Create( )
    {			
		return new GameTutorialSkipRequest();
    }

	public ServerWebRequest RequestFactory_Common (
		ServerResponseDelegate rspDelegate,
		ServerResponseDelegate rspErrDelegate,
		ServerWebAccessManager.ErrorMessageHandler errmsgHandler,
		ServerWebAccessManager.ErrorMessageHandler errmsgHandlerFatal,
		ServerWebRequestFunctions funcs,
		string stBaseURL)
	{
		string url = stBaseURL + "game/TutorialSkip.do";
		WWWForm form = new WWWForm();		
								
		// The object initializer sets sessionExist and ServerType after the ServerWebRequest
		// constructor has run.
		return new ServerWebRequest( url, form, rspDelegate, rspErrDelegate, errmsgHandler, errmsgHandlerFatal, "GameTutorialSkip", funcs){ sessionExist=true, ServerType = SERVER_TYPE.SIM};
	}							
    
	/// <summary>
	/// NetworkContext.baseURL is read on every call, so if the base changes between calls, the next
	/// request uses the new base.
	/// </summary>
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
		return new GameTutorialSkipResponse();
	}	
	
}
