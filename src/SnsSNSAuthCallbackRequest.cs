/*
 * Create is the only way to get an instance, because the constructor is private. The constructor
 * puts RequestFactory and ResponseFactory into the inherited delegates, so whoever holds them can
 * build the outgoing request and, for its reply, a new SnsSNSAuthCallbackResponse. RequestFactory
 * passes NetworkContext.baseURL to RequestFactory_Common, which appends the path and marks the
 * request as needing a session on the SIM server.
 */
using UnityEngine;

/// <summary>
/// Posts an empty form to sns/SNSAuthCallback.do. It carries no parameters of its own.
/// </summary>
public class SnsSNSAuthCallbackRequest : ServerWebRequestFunctions
{
			
    private SnsSNSAuthCallbackRequest()
    {
		ReqFactoryDelegate = RequestFactory;	
		RespFactoryDelegate = ResponseFactory;	    	
    }
					
	public static SnsSNSAuthCallbackRequest Create( )
    {			
		return new SnsSNSAuthCallbackRequest();
    }

	public ServerWebRequest RequestFactory_Common (
		ServerResponseDelegate rspDelegate,
		ServerResponseDelegate rspErrDelegate,
		ServerWebAccessManager.ErrorMessageHandler errmsgHandler,
		ServerWebAccessManager.ErrorMessageHandler errmsgHandlerFatal,
		ServerWebRequestFunctions funcs,
		string stBaseURL)
	{
		// The path is appended without a separator, so stBaseURL must already end with one for the
		// URL to be right.
		string url = stBaseURL + "sns/SNSAuthCallback.do";
		WWWForm form = new WWWForm();		
								
		return new ServerWebRequest( url, form, rspDelegate, rspErrDelegate, errmsgHandler, errmsgHandlerFatal, "SnsSNSAuthCallback", funcs){ sessionExist=true, ServerType = SERVER_TYPE.SIM};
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
		return new SnsSNSAuthCallbackResponse();
	}	
	
}
