/*
 * Requests the shop contents by posting an empty form to game/ShopSelect.do, with a session
 * required and the SIM server type, and gives GameShopSelectResponse as the type for the reply.
 * With no fields to carry, every instance builds the same request. Create exists because the
 * constructor is private.
 */
using UnityEngine;

/// <summary>
/// This request takes no parameters and posts an empty form to game/ShopSelect.do.
/// </summary>
public class GameShopSelectRequest : ServerWebRequestFunctions
{
			
    private GameShopSelectRequest()
    {
		ReqFactoryDelegate = RequestFactory;	
		RespFactoryDelegate = ResponseFactory;	    	
    }
					
	public static GameShopSelectRequest Create( )
    {			
		return new GameShopSelectRequest();
    }

	public ServerWebRequest RequestFactory_Common (
		ServerResponseDelegate rspDelegate,
		ServerResponseDelegate rspErrDelegate,
		ServerWebAccessManager.ErrorMessageHandler errmsgHandler,
		ServerWebAccessManager.ErrorMessageHandler errmsgHandlerFatal,
		ServerWebRequestFunctions funcs,
		string stBaseURL)
	{
		string url = stBaseURL + "game/ShopSelect.do";
		// The form stays empty, but it is still passed along because the ServerWebRequest
		// constructor takes a form as an argument.
		WWWForm form = new WWWForm();		
								
		return new ServerWebRequest( url, form, rspDelegate, rspErrDelegate, errmsgHandler, errmsgHandlerFatal, "GameShopSelect", funcs){ sessionExist=true, ServerType = SERVER_TYPE.SIM};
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

	/// <summary>
	/// This method is static, so the delegate holds no instance, and each call returns a new empty
	/// response.
	/// </summary>
	public static ServerWebResponse ResponseFactory( )
	{
		return new GameShopSelectResponse();
	}	
	
}
