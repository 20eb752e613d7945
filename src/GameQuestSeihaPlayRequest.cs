/*
 * Builds the request for game/QuestSeihaPlay.do from qid, uid and pt. Create calls the private
 * constructor, which stores the three values and wires the inherited request and response factory
 * delegates. RequestFactory passes NetworkContext.baseURL to RequestFactory_Common. That method
 * reads the fields, adds them in the order qid, uid, pt, and sets sessionExist to true and
 * ServerType to SIM.
 */
using UnityEngine;

public class GameQuestSeihaPlayRequest : ServerWebRequestFunctions
{
    // パラメーター
    public int qid;
    public int uid;
    public int pt;


    //---------------------------
	// インスタンス取得
	//---------------------------
    private GameQuestSeihaPlayRequest( int qid, int uid, int pt )
    {
        ReqFactoryDelegate = new ServerWebRequestFunctions.ServerWebRequestFactoryDelegate(RequestFactory);
        RespFactoryDelegate = ResponseFactory;

        this.qid = qid;
        this.uid = uid;
        this.pt = pt;
    }

    public static GameQuestSeihaPlayRequest Create( int qid, int uid, int pt )
    {
        return new GameQuestSeihaPlayRequest( qid, uid, pt );
    }


	public ServerWebRequest RequestFactory_Common(ServerResponseDelegate rspDelegate, ServerResponseDelegate rspErrDelegate, ServerWebAccessManager.ErrorMessageHandler errmsgHandler, ServerWebAccessManager.ErrorMessageHandler errmsgHandlerFatal, ServerWebRequestFunctions funcs, string stBaseURL)
	{
		// Request URLを作る
		string stURL = stBaseURL + "game/QuestSeihaPlay.do";
		WWWForm wForm = new WWWForm();

        // パラメーター
        wForm.AddField( "qid", qid.ToString() );
        // All three values go in as decimal text with no check, so qid 4, uid 0 and pt 2 become
        // "4", "0" and "2"; unlike the arena variant, this request includes uid.
        wForm.AddField( "uid", uid.ToString() );
        wForm.AddField( "pt", pt.ToString() );

        ServerWebRequest req = new ServerWebRequest(stURL, wForm, rspDelegate, rspErrDelegate, errmsgHandler, errmsgHandlerFatal, "GameQuestSeihaPlay", funcs);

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
		return new GameQuestSeihaPlayResponse();
	}

}
