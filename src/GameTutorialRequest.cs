/*
 * Builds the GameTutorial request carrying one int, step. Create stores it, RequestFactory_Common
 * posts it as a form field to game/Tutorial.do on the given base URL, RequestFactory supplies
 * NetworkContext.baseURL, and ResponseFactory makes the GameTutorialResponse for the reply.
 */
using UnityEngine;

public class GameTutorialRequest : ServerWebRequestFunctions
{
	/// <summary>
	/// Read when the form is built, not when Create runs.
	/// </summary>
	public int step;
			
    private GameTutorialRequest(int step)
    {
		ReqFactoryDelegate = RequestFactory;	
		RespFactoryDelegate = ResponseFactory;	    	
		this.step = step;
    }
					
	public static GameTutorialRequest Create( int step)
    {			
		return new GameTutorialRequest(step);
    }

	public ServerWebRequest RequestFactory_Common (
		ServerResponseDelegate rspDelegate,
		ServerResponseDelegate rspErrDelegate,
		ServerWebAccessManager.ErrorMessageHandler errmsgHandler,
		ServerWebAccessManager.ErrorMessageHandler errmsgHandlerFatal,
		ServerWebRequestFunctions funcs,
		string stBaseURL)
	{
		string url = stBaseURL + "game/Tutorial.do";
		WWWForm form = new WWWForm();		
		// A step of 3 is posted as the field step=3.
		form.AddField("step", step.ToString());
						
		// The request is marked as needing a session and is sent to the SIM server type.
		return new ServerWebRequest( url, form, rspDelegate, rspErrDelegate, errmsgHandler, errmsgHandlerFatal, "GameTutorial", funcs){ sessionExist=true, ServerType = SERVER_TYPE.SIM};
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
		return new GameTutorialResponse();
	}	
	
}
