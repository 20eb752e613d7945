/*
 * The private constructor puts this class's two factories into the inherited delegates, and Create
 * returns that wired instance. Building the request goes from RequestFactory to
 * RequestFactory_Common with the current base URL. The result is a session-bound SIM request with
 * no fields. The reply is built by ResponseFactory as a new SnsSNSAuthCheckResponse.
 */
using UnityEngine;

/// <summary>
/// Posts an empty form to sns/SNSAuthCheck.do.
/// </summary>
public class SnsSNSAuthCheckRequest : ServerWebRequestFunctions
{
			
    private SnsSNSAuthCheckRequest()
    {
		ReqFactoryDelegate = RequestFactory;	
		RespFactoryDelegate = ResponseFactory;	    	
    }
					
	public static SnsSNSAuthCheckRequest Create( )
    {			
		return new SnsSNSAuthCheckRequest();
    }

	public ServerWebRequest RequestFactory_Common (
		ServerResponseDelegate rspDelegate,
		ServerResponseDelegate rspErrDelegate,
		ServerWebAccessManager.ErrorMessageHandler errmsgHandler,
		ServerWebAccessManager.ErrorMessageHandler errmsgHandlerFatal,
		ServerWebRequestFunctions funcs,
		string stBaseURL)
	{
		string url = stBaseURL + "sns/SNSAuthCheck.do";
		WWWForm form = new WWWForm();		
								
		return new ServerWebRequest( url, form, rspDelegate, rspErrDelegate, errmsgHandler, errmsgHandlerFatal, "SnsSNSAuthCheck", funcs){ sessionExist=true, ServerType = SERVER_TYPE.SIM};
	}							
    
	public ServerWebRequest RequestFactory(
		ServerResponseDelegate rspDelegate,
		ServerResponseDelegate rspErrDelegate,
		ServerWebAccessManager.ErrorMessageHandler errmsgHandler,
		ServerWebAccessManager.ErrorMessageHandler errmsgHandlerFatal,
		ServerWebRequestFunctions funcs)
    {
		// NetworkContext.baseURL is read each time the request is built, not when Create runs, so
		// a base URL changed in between is used.
		return RequestFactory_Common(rspDelegate, rspErrDelegate, errmsgHandler, errmsgHandlerFatal, funcs, NetworkContext.baseURL);		
    }

	public static ServerWebResponse ResponseFactory( )
	{
		return new SnsSNSAuthCheckResponse();
	}	
	
}
