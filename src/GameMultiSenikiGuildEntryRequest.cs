/*
 * Creates the MultiSenikiGuildEntry request, a parameterless POST to the
 * game/MultiSenikiGuildEntry.do path under the current base URL. Construction only sets the two
 * inherited factory delegates. The request itself is made later, when RequestFactory is invoked,
 * resolves the base URL and defers to RequestFactory_Common.
 */
using UnityEngine;

public class GameMultiSenikiGuildEntryRequest:ServerWebRequestFunctions 
{
	//---------------
	private GameMultiSenikiGuildEntryRequest()
	{
		ReqFactoryDelegate = new ServerWebRequestFunctions.ServerWebRequestFactoryDelegate(RequestFactory);
		RespFactoryDelegate = ResponseFactory;
	}
	//---------------
	public static GameMultiSenikiGuildEntryRequest Create()
	{
		return new GameMultiSenikiGuildEntryRequest();
	}
	//---------------
	public ServerWebRequest RequestFactory_Common(ServerResponseDelegate rspDelegate,ServerResponseDelegate rspErrDelegate,ServerWebAccessManager.ErrorMessageHandler errmsgHandler,ServerWebAccessManager.ErrorMessageHandler errmsgHandlerFatal,ServerWebRequestFunctions funcs,string stBaseURL)
	{
		string url = stBaseURL + "game/MultiSenikiGuildEntry.do";
		
	    WWWForm form = new WWWForm();
   
		// The object initializer sets sessionExist and ServerType after the ServerWebRequest
		// constructor has run, so these values override whatever that constructor leaves in them.
		return new ServerWebRequest(url,form,rspDelegate,rspErrDelegate,errmsgHandler,errmsgHandlerFatal,"GameMultiSenikiGuildEntry",funcs){sessionExist = true,ServerType = SERVER_TYPE.SIM};
	}
	//---------------
	public ServerWebRequest RequestFactory(ServerResponseDelegate rspDelegate,ServerResponseDelegate rspErrDelegate,ServerWebAccessManager.ErrorMessageHandler errmsgHandler,ServerWebAccessManager.ErrorMessageHandler errmsgHandlerFatal,ServerWebRequestFunctions funcs)
	{	
		return RequestFactory_Common(rspDelegate,rspErrDelegate,errmsgHandler,errmsgHandlerFatal,funcs,NetworkContext.baseURL);
	}
	//---------------
	public static ServerWebResponse ResponseFactory() 
	{
		return new GameMultiSenikiGuildEntryResponse();
	}
}
