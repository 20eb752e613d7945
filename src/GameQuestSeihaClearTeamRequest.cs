/*
 * Builds the request for game/QuestSeihaClearTeam.do with one qid. The private constructor, used
 * by Create, keeps qid and points the inherited factory delegates at RequestFactory and
 * ResponseFactory. RequestFactory gives NetworkContext.baseURL to RequestFactory_Common, which
 * adds qid and sets sessionExist and ServerType SIM. It has the same shape as the arena variant
 * but uses its own path and response type.
 */
using UnityEngine;

public class GameQuestSeihaClearTeamRequest : ServerWebRequestFunctions
{
    // パラメーター
    public int qid;


    //---------------------------
	// インスタンス取得
	//---------------------------
    private GameQuestSeihaClearTeamRequest( int qid )
    {
        ReqFactoryDelegate = new ServerWebRequestFunctions.ServerWebRequestFactoryDelegate(RequestFactory);
        RespFactoryDelegate = ResponseFactory;

        // qid is only stored here; it is read when RequestFactory_Common builds the form.
        this.qid = qid;
    }

    public static GameQuestSeihaClearTeamRequest Create( int qid )
    {
        return new GameQuestSeihaClearTeamRequest( qid );
    }


	public ServerWebRequest RequestFactory_Common(ServerResponseDelegate rspDelegate, ServerResponseDelegate rspErrDelegate, ServerWebAccessManager.ErrorMessageHandler errmsgHandler, ServerWebAccessManager.ErrorMessageHandler errmsgHandlerFatal, ServerWebRequestFunctions funcs, string stBaseURL)
	{
		// Request URLを作る
		string stURL = stBaseURL + "game/QuestSeihaClearTeam.do";
		// The path is concatenated directly, so the base URL needs a trailing '/'.
		WWWForm wForm = new WWWForm();

        // パラメーター
        wForm.AddField( "qid", qid.ToString() );

        ServerWebRequest req = new ServerWebRequest(stURL, wForm, rspDelegate, rspErrDelegate, errmsgHandler, errmsgHandlerFatal, "GameQuestSeihaClearTeam", funcs);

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
		return new GameQuestSeihaClearTeamResponse();
	}

}
