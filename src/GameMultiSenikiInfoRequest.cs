/*
 * Produces the request for the MultiSenikiInfo endpoint, which sends no form fields and is decoded
 * into a GameMultiSenikiInfoResponse. Create returns a new object whose constructor has stored
 * RequestFactory and ResponseFactory in the inherited delegate fields.
 */
using UnityEngine;

public class GameMultiSenikiInfoRequest:ServerWebRequestFunctions 
{
	//---------------
	private GameMultiSenikiInfoRequest()
	{
		ReqFactoryDelegate = new ServerWebRequestFunctions.ServerWebRequestFactoryDelegate(RequestFactory);
		// Method-group conversion to the response delegate; the static ResponseFactory needs no
		// instance state.
		RespFactoryDelegate = ResponseFactory;
	}
	//---------------
	public static GameMultiSenikiInfoRequest Create()
	{
		return new GameMultiSenikiInfoRequest();
	}
	//---------------
	public ServerWebRequest RequestFactory_Common(ServerResponseDelegate rspDelegate,ServerResponseDelegate rspErrDelegate,ServerWebAccessManager.ErrorMessageHandler errmsgHandler,ServerWebAccessManager.ErrorMessageHandler errmsgHandlerFatal,ServerWebRequestFunctions funcs,string stBaseURL)
	{
		string url = stBaseURL + "game/MultiSenikiInfo.do";
		
	    WWWForm form = new WWWForm();
   
		return new ServerWebRequest(url,form,rspDelegate,rspErrDelegate,errmsgHandler,errmsgHandlerFatal,"GameMultiSenikiInfo",funcs){sessionExist = true,ServerType = SERVER_TYPE.SIM};
	}
	//---------------
	public ServerWebRequest RequestFactory(ServerResponseDelegate rspDelegate,ServerResponseDelegate rspErrDelegate,ServerWebAccessManager.ErrorMessageHandler errmsgHandler,ServerWebAccessManager.ErrorMessageHandler errmsgHandlerFatal,ServerWebRequestFunctions funcs)
	{	
		return RequestFactory_Common(rspDelegate,rspErrDelegate,errmsgHandler,errmsgHandlerFatal,funcs,NetworkContext.baseURL);
	}
	//---------------
	public static ServerWebResponse ResponseFactory() 
	{
		// A new response object is returned on every call, so no response state carries over
		// between requests.
		return new GameMultiSenikiInfoResponse();
	}
}
