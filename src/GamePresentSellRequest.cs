/*
 * Builds the request for game/PresentSell.do from an array of long values. The private
 * constructor, reached through Create, stores the array and wires the inherited factory delegates.
 * RequestFactory later feeds NetworkContext.baseURL to RequestFactory_Common. That method reads
 * the array at that moment, adds one p field per element, and sets sessionExist to true and
 * ServerType to SIM.
 */
using UnityEngine;

public class GamePresentSellRequest : ServerWebRequestFunctions
{
    // パラメーター
    public long[] p;


    //---------------------------
	// インスタンス取得
	//---------------------------
    private GamePresentSellRequest( long[] p )
    {
        ReqFactoryDelegate = new ServerWebRequestFunctions.ServerWebRequestFactoryDelegate(RequestFactory);
        RespFactoryDelegate = ResponseFactory;

        this.p = p;
    }

    public static GamePresentSellRequest Create( long[] p )
    {
        return new GamePresentSellRequest( p );
    }


	public ServerWebRequest RequestFactory_Common(ServerResponseDelegate rspDelegate, ServerResponseDelegate rspErrDelegate, ServerWebAccessManager.ErrorMessageHandler errmsgHandler, ServerWebAccessManager.ErrorMessageHandler errmsgHandlerFatal, ServerWebRequestFunctions funcs, string stBaseURL)
	{
		// Request URLを作る
		string stURL = stBaseURL + "game/PresentSell.do";
		WWWForm wForm = new WWWForm();

        // パラメーター
        if( p!= null && p.Length > 0 )
        {
            // Element order is kept and repeats are not merged, so {9, 9} adds p twice. A null or
            // empty array leaves the form with no fields.
            foreach( long param in p)
            {
                wForm.AddField( "p", param.ToString() );
            }
        }

        ServerWebRequest req = new ServerWebRequest(stURL, wForm, rspDelegate, rspErrDelegate, errmsgHandler, errmsgHandlerFatal, "GamePresentSell", funcs);

		req.sessionExist = true;
		req.ServerType = SERVER_TYPE.SIM;

		return req;
	}

    public ServerWebRequest RequestFactory(ServerResponseDelegate rspDelegate, ServerResponseDelegate rspErrDelegate, ServerWebAccessManager.ErrorMessageHandler errmsgHandler, ServerWebAccessManager.ErrorMessageHandler errmsgHandlerFatal, ServerWebRequestFunctions funcs)
	{
		return RequestFactory_Common(rspDelegate, rspErrDelegate, errmsgHandler, errmsgHandlerFatal, funcs, NetworkContext.baseURL);
	}


	//---------------------------
	// レスポンスファクトリ
	//---------------------------
	public static ServerWebResponse ResponseFactory()
	{
		return new GamePresentSellResponse();
	}

}
