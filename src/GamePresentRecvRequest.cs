/*
 * Builds the request for game/PresentRecv.do, carrying an array of long values and one cmd value.
 * Create stores both through the private constructor, which also wires the inherited request and
 * response factory delegates. When RequestFactory runs, it hands NetworkContext.baseURL to
 * RequestFactory_Common. That method turns every array element into its own p field, adds cmd, and
 * sets sessionExist and ServerType SIM.
 */
using UnityEngine;

public class GamePresentRecvRequest : ServerWebRequestFunctions
{
    // パラメーター
    public long[] p;
    public int cmd;


    //---------------------------
	// インスタンス取得
	//---------------------------
    private GamePresentRecvRequest( long[] p, int cmd )
    {
        ReqFactoryDelegate = new ServerWebRequestFunctions.ServerWebRequestFactoryDelegate(RequestFactory);
        RespFactoryDelegate = ResponseFactory;

        // Only the array reference is stored, so any change the caller makes to the array before
        // the request is built alters what goes into the form.
        this.p = p;
        this.cmd = cmd;
    }

    public static GamePresentRecvRequest Create( long[] p, int cmd )
    {
        return new GamePresentRecvRequest( p, cmd );
    }


	public ServerWebRequest RequestFactory_Common(ServerResponseDelegate rspDelegate, ServerResponseDelegate rspErrDelegate, ServerWebAccessManager.ErrorMessageHandler errmsgHandler, ServerWebAccessManager.ErrorMessageHandler errmsgHandlerFatal, ServerWebRequestFunctions funcs, string stBaseURL)
	{
		// Request URLを作る
		string stURL = stBaseURL + "game/PresentRecv.do";
		WWWForm wForm = new WWWForm();

        // パラメーター
        if( p!= null && p.Length > 0 )
        {
            // Each element becomes a separate field under the same name, in array order and with
            // duplicates kept, so {5, 7} adds p=5 and p=7. A null or empty array adds no p field
            // at all, while cmd is always added.
            foreach( long param in p)
            {
                wForm.AddField( "p", param.ToString() );
            }
        }
        wForm.AddField( "cmd", cmd.ToString() );

        ServerWebRequest req = new ServerWebRequest(stURL, wForm, rspDelegate, rspErrDelegate, errmsgHandler, errmsgHandlerFatal, "GamePresentRecv", funcs);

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
		return new GamePresentRecvResponse();
	}

}
