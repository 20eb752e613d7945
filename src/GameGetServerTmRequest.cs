/**
 * バトルホストと、ナビゲーションホストは共通なので
 * WebServerIdでは判別できない
 * そこでサーバータイプを使って接続先を決定する。
 */

using UnityEngine;

// リクエスト生成
public class GameGetServerTmRequest : ServerWebRequestFunctions
{
    /// <summary>
    /// The constructor is private so instances come only from Create. It wires the request delegate
    /// to this instance's RequestFactory and the response delegate to the static ResponseFactory.
    /// </summary>
    private GameGetServerTmRequest()
    {
        this.ReqFactoryDelegate  = RequestFactory;
        this.RespFactoryDelegate = ResponseFactory;
    }

    /// <summary>
    /// GameGetServerTmリクエスト生成
    /// </summary>
    /// <returns></returns>
    public static GameGetServerTmRequest Create()
    {
        // Each call returns a fresh request object, so delegates are never shared between calls.
        return new GameGetServerTmRequest();
    }

    /// <summary>
    /// GameGetServerTmリクエスト生成(共通)
    /// </summary>
    public ServerWebRequest RequestFactory_Common( ServerResponseDelegate rspDelegate, 
                                            ServerResponseDelegate rspErrDelegate,
                                            ServerWebAccessManager.ErrorMessageHandler errmsgHandler, 
                                            ServerWebAccessManager.ErrorMessageHandler errmsgHandlerFatal,
                                            ServerWebRequestFunctions funcs, 
                                            string stBaseURL )
    {
        // No separator is inserted, so stBaseURL must already end in one; a base ending in "/api/"
        // yields ".../api/game/GetServerTm.do".
        string url = stBaseURL + "game/GetServerTm.do";
        // The form is left empty, so the request carries no fields; the session flag below marks
        // it as needing a session.
        WWWForm form = new WWWForm();
        // リクエスト成立
        ServerWebRequest request = new ServerWebRequest( url, 
                                                    form, 
                                                    rspDelegate, 
                                                    rspErrDelegate, 
                                                    errmsgHandler, 
                                                    errmsgHandlerFatal, 
                                                    "GameGetServerTm", 
                                                    funcs );
        // Marks the call as requiring an existing session.
        request.sessionExist = true;
        // Routing uses this server type rather than a web server id.
        request.ServerType = SERVER_TYPE.SIM;
        return request;
    }

    /// <summary>
    /// GameGetServerTmリクエスト取得
    /// </summary>
    public ServerWebRequest RequestFactory( 
                                 ServerResponseDelegate rspDelegate,
                                 ServerResponseDelegate rspErrDelegate,
                                 ServerWebAccessManager.ErrorMessageHandler errmsgHandler,
                                 ServerWebAccessManager.ErrorMessageHandler errmsgHandlerFatal,
                                 ServerWebRequestFunctions funcs )
    {
        // Delegates to the common builder with NetworkContext.baseURL, which is read at the moment
        // the request is built. A caller can use RequestFactory_Common directly to supply a
        // different base URL.
        return RequestFactory_Common( rspDelegate, 
                               rspErrDelegate, 
                               errmsgHandler, 
                               errmsgHandlerFatal, 
                               funcs, 
                               NetworkContext.baseURL );
    }

    /// <summary>
    /// レスポンスファクトリ
    /// </summary>
    /// <returns></returns>
    public static ServerWebResponse ResponseFactory()
    {
        // Returns a new, empty response each time; ParseResponse fills in server_tm later.
        return new GameGetServerTmResponse();
    }
}
