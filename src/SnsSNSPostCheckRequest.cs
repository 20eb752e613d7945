/*
 * Create stores the t_id it is given, and the private constructor puts RequestFactory and
 * ResponseFactory into the inherited delegates. When the request is built, RequestFactory supplies
 * NetworkContext.baseURL to RequestFactory_Common. That method adds t_id to the form and returns a
 * session-bound SIM request. ResponseFactory supplies a new SnsSNSPostCheckResponse for the reply.
 */
using UnityEngine;

/// <summary>
/// Posts a single "t_id" field to sns/SNSPostCheck.do.
/// </summary>
public class SnsSNSPostCheckRequest : ServerWebRequestFunctions
{
	public int t_id;
			
    private SnsSNSPostCheckRequest(int t_id)
    {
		ReqFactoryDelegate = RequestFactory;	
		RespFactoryDelegate = ResponseFactory;	    	
		// The field is public and is read only when the form is built, so a change made after
		// Create is what gets posted.
		this.t_id = t_id;
    }
					
	public static SnsSNSPostCheckRequest Create( int t_id)
    {			
		return new SnsSNSPostCheckRequest(t_id);
    }

	public ServerWebRequest RequestFactory_Common (
		ServerResponseDelegate rspDelegate,
		ServerResponseDelegate rspErrDelegate,
		ServerWebAccessManager.ErrorMessageHandler errmsgHandler,
		ServerWebAccessManager.ErrorMessageHandler errmsgHandlerFatal,
		ServerWebRequestFunctions funcs,
		string stBaseURL)
	{
		string url = stBaseURL + "sns/SNSPostCheck.do";
		WWWForm form = new WWWForm();		
		// The value is sent as decimal text: 42 is posted as "42", and a negative id keeps its
		// minus sign.
		form.AddField("t_id", t_id.ToString());
						
		return new ServerWebRequest( url, form, rspDelegate, rspErrDelegate, errmsgHandler, errmsgHandlerFatal, "SnsSNSPostCheck", funcs){ sessionExist=true, ServerType = SERVER_TYPE.SIM};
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
		return new SnsSNSPostCheckResponse();
	}	
	
}
