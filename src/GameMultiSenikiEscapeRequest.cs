/*
 * Builds the MultiSenikiEscape request, which posts an empty form to a session-bound endpoint. The
 * private constructor wires RequestFactory and ResponseFactory into the inherited delegates.
 * Callers go through Create and then let those delegates produce the request and its
 * GameMultiSenikiEscapeResponse.
 */
using UnityEngine;

public class GameMultiSenikiEscapeRequest:ServerWebRequestFunctions 
{
	//---------------
	private GameMultiSenikiEscapeRequest()
	{
		ReqFactoryDelegate = new ServerWebRequestFunctions.ServerWebRequestFactoryDelegate(RequestFactory);
		RespFactoryDelegate = ResponseFactory;
	}
	//---------------
	public static GameMultiSenikiEscapeRequest Create()
	{
		return new GameMultiSenikiEscapeRequest();
	}
	//---------------
	public ServerWebRequest RequestFactory_Common(ServerResponseDelegate rspDelegate,ServerResponseDelegate rspErrDelegate,ServerWebAccessManager.ErrorMessageHandler errmsgHandler,ServerWebAccessManager.ErrorMessageHandler errmsgHandlerFatal,ServerWebRequestFunctions funcs,string stBaseURL)
	{
		string url = stBaseURL + "game/MultiSenikiEscape.do";
		
	    // No fields are added, but the form is still passed, so this request is built the same way
	    // as those that carry parameters.
	    WWWForm form = new WWWForm();
   
		return new ServerWebRequest(url,form,rspDelegate,rspErrDelegate,errmsgHandler,errmsgHandlerFatal,"GameMultiSenikiEscape",funcs){sessionExist = true,ServerType = SERVER_TYPE.SIM};
	}
	//---------------
	public ServerWebRequest RequestFactory(ServerResponseDelegate rspDelegate,ServerResponseDelegate rspErrDelegate,ServerWebAccessManager.ErrorMessageHandler errmsgHandler,ServerWebAccessManager.ErrorMessageHandler errmsgHandlerFatal,ServerWebRequestFunctions funcs)
	{	
		// NetworkContext.baseURL is read on each call, so a later change to it affects requests
		// built afterwards.
		return RequestFactory_Common(rspDelegate,rspErrDelegate,errmsgHandler,errmsgHandlerFatal,funcs,NetworkContext.baseURL);
	}
	//---------------
	public static ServerWebResponse ResponseFactory() 
	{
		return new GameMultiSenikiEscapeResponse();
	}
}
