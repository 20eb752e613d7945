/*
 * Builds the SNSAuth server call. The constructor is private, so outside code gets an instance
 * only through Create, and the constructor wires RequestFactory and ResponseFactory into the base
 * class's delegates. RequestFactory appends "sns/SNSAuth.do" to NetworkContext.baseURL and sends
 * an empty form, with sessionExist set and SERVER_TYPE.SIM. ResponseFactory supplies an
 * SnsSNSAuthResponse for the reply.
 */
using UnityEngine;

public class SnsSNSAuthRequest : ServerWebRequestFunctions
{
			
    private SnsSNSAuthRequest()
    {
		ReqFactoryDelegate = RequestFactory;	
		RespFactoryDelegate = ResponseFactory;	    	
    }
					
	public static SnsSNSAuthRequest Create( )
    {			
		return new SnsSNSAuthRequest();
    }

	/// <summary>
	/// The base URL comes in as a parameter, so a caller can aim the request elsewhere;
	/// RequestFactory passes NetworkContext.baseURL.
	/// </summary>
	public ServerWebRequest RequestFactory_Common (
		ServerResponseDelegate rspDelegate,
		ServerResponseDelegate rspErrDelegate,
		ServerWebAccessManager.ErrorMessageHandler errmsgHandler,
		ServerWebAccessManager.ErrorMessageHandler errmsgHandlerFatal,
		ServerWebRequestFunctions funcs,
		string stBaseURL)
	{
		string url = stBaseURL + "sns/SNSAuth.do";
		WWWForm form = new WWWForm();		
								
		return new ServerWebRequest( url, form, rspDelegate, rspErrDelegate, errmsgHandler, errmsgHandlerFatal, "SnsSNSAuth", funcs){ sessionExist=true, ServerType = SERVER_TYPE.SIM};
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
		return new SnsSNSAuthResponse();
	}	
	
}
