/*
 * Creates the MultiTop request, which posts an empty form to game/MultiTop.do and pairs it with a
 * GameMultiTopResponse. Callers obtain it through Create, and the constructor stores both
 * factories in the inherited delegate fields.
 */
using UnityEngine;

public class GameMultiTopRequest:ServerWebRequestFunctions 
{
	//---------------
	private GameMultiTopRequest()
	{
		ReqFactoryDelegate = new ServerWebRequestFunctions.ServerWebRequestFactoryDelegate(RequestFactory);
		RespFactoryDelegate = ResponseFactory;
	}
	//---------------
	public static GameMultiTopRequest Create()
	{
		// Each call returns a separate instance; the constructor is private, so this is the only
		// way to create one from outside the class.
		return new GameMultiTopRequest();
	}
	//---------------
	public ServerWebRequest RequestFactory_Common(ServerResponseDelegate rspDelegate,ServerResponseDelegate rspErrDelegate,ServerWebAccessManager.ErrorMessageHandler errmsgHandler,ServerWebAccessManager.ErrorMessageHandler errmsgHandlerFatal,ServerWebRequestFunctions funcs,string stBaseURL)
	{
		string url = stBaseURL + "game/MultiTop.do";
		
	    WWWForm form = new WWWForm();
   
		return new ServerWebRequest(url,form,rspDelegate,rspErrDelegate,errmsgHandler,errmsgHandlerFatal,"GameMultiTop",funcs){sessionExist = true,ServerType = SERVER_TYPE.SIM};
	}
	//---------------
	public ServerWebRequest RequestFactory(ServerResponseDelegate rspDelegate,ServerResponseDelegate rspErrDelegate,ServerWebAccessManager.ErrorMessageHandler errmsgHandler,ServerWebAccessManager.ErrorMessageHandler errmsgHandlerFatal,ServerWebRequestFunctions funcs)
	{	
		// Supplies NetworkContext.baseURL as the base and forwards every other argument unchanged.
		return RequestFactory_Common(rspDelegate,rspErrDelegate,errmsgHandler,errmsgHandlerFatal,funcs,NetworkContext.baseURL);
	}
	//---------------
	public static ServerWebResponse ResponseFactory() 
	{
		return new GameMultiTopResponse();
	}
}
