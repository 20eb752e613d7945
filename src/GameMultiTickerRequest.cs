/*
 * Builds the MultiTicker request: an empty form posted to game/MultiTicker.do with the session
 * flag and SIM server type set. The instance holds no data of its own. It only hands
 * RequestFactory and ResponseFactory to the base class through the delegates set in its private
 * constructor.
 */
using UnityEngine;

public class GameMultiTickerRequest:ServerWebRequestFunctions 
{
	//---------------
	private GameMultiTickerRequest()
	{
		ReqFactoryDelegate = new ServerWebRequestFunctions.ServerWebRequestFactoryDelegate(RequestFactory);
		RespFactoryDelegate = ResponseFactory;
	}
	//---------------
	public static GameMultiTickerRequest Create()
	{
		return new GameMultiTickerRequest();
	}
	//---------------
	public ServerWebRequest RequestFactory_Common(ServerResponseDelegate rspDelegate,ServerResponseDelegate rspErrDelegate,ServerWebAccessManager.ErrorMessageHandler errmsgHandler,ServerWebAccessManager.ErrorMessageHandler errmsgHandlerFatal,ServerWebRequestFunctions funcs,string stBaseURL)
	{
		// Calling RequestFactory_Common directly with a different stBaseURL targets another host
		// with the same path, while RequestFactory always uses NetworkContext.baseURL.
		string url = stBaseURL + "game/MultiTicker.do";
		
	    WWWForm form = new WWWForm();
   
		return new ServerWebRequest(url,form,rspDelegate,rspErrDelegate,errmsgHandler,errmsgHandlerFatal,"GameMultiTicker",funcs){sessionExist = true,ServerType = SERVER_TYPE.SIM};
	}
	//---------------
	public ServerWebRequest RequestFactory(ServerResponseDelegate rspDelegate,ServerResponseDelegate rspErrDelegate,ServerWebAccessManager.ErrorMessageHandler errmsgHandler,ServerWebAccessManager.ErrorMessageHandler errmsgHandlerFatal,ServerWebRequestFunctions funcs)
	{	
		return RequestFactory_Common(rspDelegate,rspErrDelegate,errmsgHandler,errmsgHandlerFatal,funcs,NetworkContext.baseURL);
	}
	//---------------
	public static ServerWebResponse ResponseFactory() 
	{
		return new GameMultiTickerResponse();
	}
}
