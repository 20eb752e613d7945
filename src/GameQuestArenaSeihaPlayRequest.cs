/*
 * Builds the request for game/QuestArenaSeihaPlay.do from qid and pt. Create goes through the
 * private constructor, which stores both values and wires the inherited factory delegates to
 * RequestFactory and ResponseFactory. RequestFactory passes NetworkContext.baseURL to
 * RequestFactory_Common. That method reads the fields at that point, adds qid and then pt to the
 * form, and sets sessionExist and ServerType SIM.
 */
using UnityEngine;

public class GameQuestArenaSeihaPlayRequest : ServerWebRequestFunctions
{
    // パラメーター
    public int qid;
    public int pt;


    //---------------------------
	// インスタンス取得
	//---------------------------
    private GameQuestArenaSeihaPlayRequest( int qid, int pt )
    {
        ReqFactoryDelegate = new ServerWebRequestFunctions.ServerWebRequestFactoryDelegate(RequestFactory);
        RespFactoryDelegate = ResponseFactory;

        this.qid = qid;
        this.pt = pt;
    }

    public static GameQuestArenaSeihaPlayRequest Create( int qid, int pt )
    {
        return new GameQuestArenaSeihaPlayRequest( qid, pt );
    }


	public ServerWebRequest RequestFactory_Common(ServerResponseDelegate rspDelegate, ServerResponseDelegate rspErrDelegate, ServerWebAccessManager.ErrorMessageHandler errmsgHandler, ServerWebAccessManager.ErrorMessageHandler errmsgHandlerFatal, ServerWebRequestFunctions funcs, string stBaseURL)
	{
		// Request URLを作る
		string stURL = stBaseURL + "game/QuestArenaSeihaPlay.do";
		WWWForm wForm = new WWWForm();

        // パラメーター
        wForm.AddField( "qid", qid.ToString() );
        // Both values go in as int.ToString text, so qid 12 and pt 3 become "12" and "3"; nothing
        // here checks their range, so zero or negative values go through unchanged.
        wForm.AddField( "pt", pt.ToString() );

        ServerWebRequest req = new ServerWebRequest(stURL, wForm, rspDelegate, rspErrDelegate, errmsgHandler, errmsgHandlerFatal, "GameQuestArenaSeihaPlay", funcs);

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
		return new GameQuestArenaSeihaPlayResponse();
	}

}
