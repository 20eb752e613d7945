/*
 * Builds the PresentList request, which posts an empty form to game/PresentList.do with
 * sessionExist set and the SIM server type. Create returns a fresh instance whose constructor has
 * stored RequestFactory and ResponseFactory in the inherited delegate fields. The reply is decoded
 * into a GamePresentListResponse.
 */
using UnityEngine;

public class GamePresentListRequest:ServerWebRequestFunctions 
{
	//---------------
	private GamePresentListRequest()
	{
		ReqFactoryDelegate = new ServerWebRequestFunctions.ServerWebRequestFactoryDelegate(RequestFactory);
		RespFactoryDelegate = ResponseFactory;
	}
	//---------------
	public static GamePresentListRequest Create()
	{
		return new GamePresentListRequest();
	}
	//---------------
	public ServerWebRequest RequestFactory_Common(ServerResponseDelegate rspDelegate,ServerResponseDelegate rspErrDelegate,ServerWebAccessManager.ErrorMessageHandler errmsgHandler,ServerWebAccessManager.ErrorMessageHandler errmsgHandlerFatal,ServerWebRequestFunctions funcs,string stBaseURL)
	{
		// The path is fixed; only the base in front of it varies, taken from the stBaseURL
		// argument.
		string url = stBaseURL + "game/PresentList.do";
		
	    WWWForm form = new WWWForm();
   
		return new ServerWebRequest(url,form,rspDelegate,rspErrDelegate,errmsgHandler,errmsgHandlerFatal,"GamePresentList",funcs){sessionExist = true,ServerType = SERVER_TYPE.SIM};
	}
	//---------------
	public ServerWebRequest RequestFactory(ServerResponseDelegate rspDelegate,ServerResponseDelegate rspErrDelegate,ServerWebAccessManager.ErrorMessageHandler errmsgHandler,ServerWebAccessManager.ErrorMessageHandler errmsgHandlerFatal,ServerWebRequestFunctions funcs)
	{	
		return RequestFactory_Common(rspDelegate,rspErrDelegate,errmsgHandler,errmsgHandlerFatal,funcs,NetworkContext.baseURL);
	}
	//---------------
	public static ServerWebResponse ResponseFactory() 
	{
		// Public and static, so it can be used without a request instance; it returns a new object
		// each time.
		return new GamePresentListResponse();
	}
}
