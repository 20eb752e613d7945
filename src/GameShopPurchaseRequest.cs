/*
 * Sends a shop purchase of an item id and a count, and names GameShopPurchaseResponse as the
 * object the reply is parsed into. Create only stores the two ints. RequestFactory_Common reads
 * them only when the inherited RequestFactory delegate is called, so the form holds the values
 * current at that moment.
 */
using UnityEngine;

/// <summary>
/// Posts "shopitem_id" and "cnt" to game/ShopPurchase.do.
/// </summary>
public class GameShopPurchaseRequest : ServerWebRequestFunctions
{
	/// <summary>
	/// Both fields are public and can be changed after Create, and nothing here checks shopitem_id
	/// against any list.
	/// </summary>
	public int shopitem_id;
	public int cnt;
			
    /// <summary>
    /// cnt is not checked here. Zero or a negative count is sent to the server unchanged, for
    /// example cnt -1 is sent as "-1".
    /// </summary>
    private GameShopPurchaseRequest(int shopitem_id, int cnt)
    {
		ReqFactoryDelegate = RequestFactory;	
		RespFactoryDelegate = ResponseFactory;	    	
		this.shopitem_id = shopitem_id;
		this.cnt = cnt;
    }
					
	public static GameShopPurchaseRequest Create( int shopitem_id, int cnt)
    {			
		return new GameShopPurchaseRequest(shopitem_id, cnt);
    }

	public ServerWebRequest RequestFactory_Common (
		ServerResponseDelegate rspDelegate,
		ServerResponseDelegate rspErrDelegate,
		ServerWebAccessManager.ErrorMessageHandler errmsgHandler,
		ServerWebAccessManager.ErrorMessageHandler errmsgHandlerFatal,
		ServerWebRequestFunctions funcs,
		string stBaseURL)
	{
		string url = stBaseURL + "game/ShopPurchase.do";
		WWWForm form = new WWWForm();		
		// The fields are added as shopitem_id and then cnt, each as decimal text; shopitem_id 1000
		// with cnt 2 posts "1000" and "2".
		form.AddField("shopitem_id", shopitem_id.ToString());
		form.AddField("cnt", cnt.ToString());
						
		return new ServerWebRequest( url, form, rspDelegate, rspErrDelegate, errmsgHandler, errmsgHandlerFatal, "GameShopPurchase", funcs){ sessionExist=true, ServerType = SERVER_TYPE.SIM};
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
		return new GameShopPurchaseResponse();
	}	
	
}
