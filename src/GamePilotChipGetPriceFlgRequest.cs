/*
 * Creates the PilotChipGetPriceFlg request, an empty form posted to game/PilotChipGetPriceFlg.do,
 * with the answer read into a GamePilotChipGetPriceFlgResponse. The private constructor only wires
 * the two factory delegates. RequestFactory supplies the current base URL before
 * RequestFactory_Common builds the ServerWebRequest.
 */
using UnityEngine;

public class GamePilotChipGetPriceFlgRequest:ServerWebRequestFunctions 
{
	//---------------
	private GamePilotChipGetPriceFlgRequest()
	{
		ReqFactoryDelegate = new ServerWebRequestFunctions.ServerWebRequestFactoryDelegate(RequestFactory);
		// Both delegates are set in the constructor, so they are ready as soon as Create returns.
		RespFactoryDelegate = ResponseFactory;
	}
	//---------------
	public static GamePilotChipGetPriceFlgRequest Create()
	{
		return new GamePilotChipGetPriceFlgRequest();
	}
	//---------------
	public ServerWebRequest RequestFactory_Common(ServerResponseDelegate rspDelegate,ServerResponseDelegate rspErrDelegate,ServerWebAccessManager.ErrorMessageHandler errmsgHandler,ServerWebAccessManager.ErrorMessageHandler errmsgHandlerFatal,ServerWebRequestFunctions funcs,string stBaseURL)
	{
		string url = stBaseURL + "game/PilotChipGetPriceFlg.do";
		
	    WWWForm form = new WWWForm();
   
		// The literal name passed here is the class name without its Request suffix, as in the
		// other requests of this kind.
		return new ServerWebRequest(url,form,rspDelegate,rspErrDelegate,errmsgHandler,errmsgHandlerFatal,"GamePilotChipGetPriceFlg",funcs){sessionExist = true,ServerType = SERVER_TYPE.SIM};
	}
	//---------------
	public ServerWebRequest RequestFactory(ServerResponseDelegate rspDelegate,ServerResponseDelegate rspErrDelegate,ServerWebAccessManager.ErrorMessageHandler errmsgHandler,ServerWebAccessManager.ErrorMessageHandler errmsgHandlerFatal,ServerWebRequestFunctions funcs)
	{	
		return RequestFactory_Common(rspDelegate,rspErrDelegate,errmsgHandler,errmsgHandlerFatal,funcs,NetworkContext.baseURL);
	}
	//---------------
	public static ServerWebResponse ResponseFactory() 
	{
		return new GamePilotChipGetPriceFlgResponse();
	}
}
