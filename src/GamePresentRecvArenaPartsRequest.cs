/*
 * Builds the request for the game/PresentRecvArenaParts.do endpoint from three values captured at
 * creation. Create calls the private constructor, which stores the values and points the inherited
 * request and response factory delegates at RequestFactory and ResponseFactory. RequestFactory
 * passes NetworkContext.baseURL to RequestFactory_Common. That method reads the stored fields at
 * that moment, adds them to the form as p, attr and m_type, and sets sessionExist to true and
 * ServerType to SIM.
 */
using UnityEngine;

public class GamePresentRecvArenaPartsRequest : ServerWebRequestFunctions
{
    // パラメーター
    public long p;
    public int attr;
    public int m_type;


    //---------------------------
	// インスタンス取得
	//---------------------------
    private GamePresentRecvArenaPartsRequest( long p, int attr, int m_type )
    {
        ReqFactoryDelegate = new ServerWebRequestFunctions.ServerWebRequestFactoryDelegate(RequestFactory);
        RespFactoryDelegate = ResponseFactory;

        this.p = p;
        this.attr = attr;
        this.m_type = m_type;
    }

    public static GamePresentRecvArenaPartsRequest Create( long p, int attr, int m_type )
    {
        return new GamePresentRecvArenaPartsRequest( p, attr, m_type );
    }


	public ServerWebRequest RequestFactory_Common(ServerResponseDelegate rspDelegate, ServerResponseDelegate rspErrDelegate, ServerWebAccessManager.ErrorMessageHandler errmsgHandler, ServerWebAccessManager.ErrorMessageHandler errmsgHandlerFatal, ServerWebRequestFunctions funcs, string stBaseURL)
	{
		// Request URLを作る
		string stURL = stBaseURL + "game/PresentRecvArenaParts.do";
		// The base URL is joined to the path with no separator, so it must end in '/'; a base
		// ending in '/' yields base + "game/PresentRecvArenaParts.do".
		WWWForm wForm = new WWWForm();

        // パラメーター
        wForm.AddField( "p", p.ToString() );
        // Fields are read here, not in the constructor, so a change to p, attr or m_type after
        // Create still reaches the form; each value goes in as its decimal ToString text, so attr
        // 3 becomes "3".
        wForm.AddField( "attr", attr.ToString() );
        wForm.AddField( "m_type", m_type.ToString() );

        ServerWebRequest req = new ServerWebRequest(stURL, wForm, rspDelegate, rspErrDelegate, errmsgHandler, errmsgHandlerFatal, "GamePresentRecvArenaParts", funcs);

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
		return new GamePresentRecvArenaPartsResponse();
	}

}
