/*
 * Builds the SNSPost server call that carries t_msg and t_id. Create hands both to the private
 * constructor, which stores them and wires RequestFactory and ResponseFactory into the base
 * delegates. RequestFactory then sends them as form fields to baseURL plus "sns/SNSPost.do", with
 * sessionExist set and SERVER_TYPE.SIM. ResponseFactory supplies an SnsSNSPostResponse.
 */
using UnityEngine;

public class SnsSNSPostRequest : ServerWebRequestFunctions
{
	public string t_msg;
	public int t_id;
			
    private SnsSNSPostRequest(string t_msg, int t_id)
    {
		ReqFactoryDelegate = RequestFactory;	
		RespFactoryDelegate = ResponseFactory;	    	
		this.t_msg = t_msg;
		this.t_id = t_id;
    }
					
	public static SnsSNSPostRequest Create( string t_msg, int t_id)
    {			
		return new SnsSNSPostRequest(t_msg, t_id);
    }

	public ServerWebRequest RequestFactory_Common (
		ServerResponseDelegate rspDelegate,
		ServerResponseDelegate rspErrDelegate,
		ServerWebAccessManager.ErrorMessageHandler errmsgHandler,
		ServerWebAccessManager.ErrorMessageHandler errmsgHandlerFatal,
		ServerWebRequestFunctions funcs,
		string stBaseURL)
	{
		string url = stBaseURL + "sns/SNSPost.do";
		WWWForm form = new WWWForm();		
		// The fields are read here, when the request is built, not at Create, so a change to the
		// public t_msg or t_id in between changes what is sent; t_id goes as its decimal text.
		form.AddField("t_msg", t_msg);
		form.AddField("t_id", t_id.ToString());
						
		return new ServerWebRequest( url, form, rspDelegate, rspErrDelegate, errmsgHandler, errmsgHandlerFatal, "SnsSNSPost", funcs){ sessionExist=true, ServerType = SERVER_TYPE.SIM};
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
		return new SnsSNSPostResponse();
	}	
	
}
