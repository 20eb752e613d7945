/*
 * Builds the request for game/QuestSkipResult.do from qid, fe and sp. Create reaches the private
 * constructor, which stores the values and wires the inherited factory delegates to RequestFactory
 * and ResponseFactory. RequestFactory feeds NetworkContext.baseURL into RequestFactory_Common.
 * That method reads the fields at that moment, adds qid, fe and sp as decimal text, and sets
 * sessionExist and ServerType SIM.
 */
using UnityEngine;

public class GameQuestSkipResultRequest : ServerWebRequestFunctions
{
    // パラメーター
    public int qid;
    public int fe;
    public int sp;


    //---------------------------
	// インスタンス取得
	//---------------------------
    private GameQuestSkipResultRequest( int qid, int fe, int sp )
    {
        ReqFactoryDelegate = new ServerWebRequestFunctions.ServerWebRequestFactoryDelegate(RequestFactory);
        RespFactoryDelegate = ResponseFactory;

        this.qid = qid;
        this.fe = fe;
        this.sp = sp;
    }

    /// <summary>
    /// All three parameters share the int type, so argument order at the call site is the only
    /// thing that ties each value to its field name.
    /// </summary>
    public static GameQuestSkipResultRequest Create( int qid, int fe, int sp )
    {
        return new GameQuestSkipResultRequest( qid, fe, sp );
    }


	public ServerWebRequest RequestFactory_Common(ServerResponseDelegate rspDelegate, ServerResponseDelegate rspErrDelegate, ServerWebAccessManager.ErrorMessageHandler errmsgHandler, ServerWebAccessManager.ErrorMessageHandler errmsgHandlerFatal, ServerWebRequestFunctions funcs, string stBaseURL)
	{
		// Request URLを作る
		string stURL = stBaseURL + "game/QuestSkipResult.do";
		WWWForm wForm = new WWWForm();

        // パラメーター
        wForm.AddField( "qid", qid.ToString() );
        wForm.AddField( "fe", fe.ToString() );
        wForm.AddField( "sp", sp.ToString() );

        ServerWebRequest req = new ServerWebRequest(stURL, wForm, rspDelegate, rspErrDelegate, errmsgHandler, errmsgHandlerFatal, "GameQuestSkipResult", funcs);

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
		// A new GameQuestSkipResultResponse is returned on every call, so no response object is
		// shared between requests.
		return new GameQuestSkipResultResponse();
	}

}
