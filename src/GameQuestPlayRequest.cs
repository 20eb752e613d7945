/*
 * Builds the request for game/QuestPlay.do from four int values. Create calls the private
 * constructor, which stores qid, uid, pt and fe and wires the inherited request and response
 * factory delegates. When RequestFactory runs, it passes NetworkContext.baseURL to
 * RequestFactory_Common. That method reads the four fields, adds each as decimal text in
 * declaration order, and sets sessionExist and ServerType SIM.
 */
using UnityEngine;

public class GameQuestPlayRequest : ServerWebRequestFunctions
{
    // パラメーター
    public int qid;
    public int uid;
    public int pt;
    public int fe;


    //---------------------------
	// インスタンス取得
	//---------------------------
    private GameQuestPlayRequest( int qid, int uid, int pt, int fe )
    {
        ReqFactoryDelegate = new ServerWebRequestFunctions.ServerWebRequestFactoryDelegate(RequestFactory);
        RespFactoryDelegate = ResponseFactory;

        this.qid = qid;
        this.uid = uid;
        this.pt = pt;
        this.fe = fe;
    }

    /// <summary>
    /// Create takes four ints by position, so swapping two arguments still compiles and puts each
    /// value under the other's field name.
    /// </summary>
    public static GameQuestPlayRequest Create( int qid, int uid, int pt, int fe )
    {
        return new GameQuestPlayRequest( qid, uid, pt, fe );
    }


	public ServerWebRequest RequestFactory_Common(ServerResponseDelegate rspDelegate, ServerResponseDelegate rspErrDelegate, ServerWebAccessManager.ErrorMessageHandler errmsgHandler, ServerWebAccessManager.ErrorMessageHandler errmsgHandlerFatal, ServerWebRequestFunctions funcs, string stBaseURL)
	{
		// Request URLを作る
		string stURL = stBaseURL + "game/QuestPlay.do";
		WWWForm wForm = new WWWForm();

        // パラメーター
        wForm.AddField( "qid", qid.ToString() );
        // Every field is added unconditionally, so a value left at 0 still goes in as "0".
        wForm.AddField( "uid", uid.ToString() );
        wForm.AddField( "pt", pt.ToString() );
        wForm.AddField( "fe", fe.ToString() );

        ServerWebRequest req = new ServerWebRequest(stURL, wForm, rspDelegate, rspErrDelegate, errmsgHandler, errmsgHandlerFatal, "GameQuestPlay", funcs);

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
		return new GameQuestPlayResponse();
	}

}
