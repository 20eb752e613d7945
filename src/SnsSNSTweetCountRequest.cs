/*
 * A caller gets a wired instance only through Create, because the private constructor is where
 * RequestFactory and ResponseFactory go into the inherited delegates. RequestFactory hands
 * NetworkContext.baseURL to RequestFactory_Common. That method returns a session-bound SIM request
 * with an empty form. ResponseFactory creates the matching SnsSNSTweetCountResponse.
 */
using UnityEngine;

/// <summary>
/// Posts an empty form to sns/SNSTweetCount.do.
/// </summary>
public class SnsSNSTweetCountRequest : ServerWebRequestFunctions
{
			
    private SnsSNSTweetCountRequest()
    {
		ReqFactoryDelegate = RequestFactory;	
		RespFactoryDelegate = ResponseFactory;	    	
    }
					
	public static SnsSNSTweetCountRequest Create( )
    {			
		return new SnsSNSTweetCountRequest();
    }

	public ServerWebRequest RequestFactory_Common (
		ServerResponseDelegate rspDelegate,
		ServerResponseDelegate rspErrDelegate,
		ServerWebAccessManager.ErrorMessageHandler errmsgHandler,
		ServerWebAccessManager.ErrorMessageHandler errmsgHandlerFatal,
		ServerWebRequestFunctions funcs,
		string stBaseURL)
	{
		string url = stBaseURL + "sns/SNSTweetCount.do";
		WWWForm form = new WWWForm();		
								
		return new ServerWebRequest( url, form, rspDelegate, rspErrDelegate, errmsgHandler, errmsgHandlerFatal, "SnsSNSTweetCount", funcs){ sessionExist=true, ServerType = SERVER_TYPE.SIM};
	}							
    
	public ServerWebRequest RequestFactory(
		ServerResponseDelegate rspDelegate,
		ServerResponseDelegate rspErrDelegate,
		ServerWebAccessManager.ErrorMessageHandler errmsgHandler,
		ServerWebAccessManager.ErrorMessageHandler errmsgHandlerFatal,
		ServerWebRequestFunctions funcs)
    {
		// The base URL is taken when the request is built, so RequestFactory_Common can be called
		// directly with another base.
		return RequestFactory_Common(rspDelegate, rspErrDelegate, errmsgHandler, errmsgHandlerFatal, funcs, NetworkContext.baseURL);		
    }

	/// <summary>
	/// Each call returns a new response object, so two replies never share one instance.
	/// </summary>
	public static ServerWebResponse ResponseFactory( )
	{
		return new SnsSNSTweetCountResponse();
	}	
	
}
