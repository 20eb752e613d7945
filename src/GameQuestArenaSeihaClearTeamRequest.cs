/*
 * Builds the request for game/QuestArenaSeihaClearTeam.do with a single qid. Create calls the
 * private constructor, which keeps qid and points the inherited request and response factory
 * delegates at RequestFactory and ResponseFactory. RequestFactory supplies NetworkContext.baseURL
 * to RequestFactory_Common, which adds qid as decimal text and sets sessionExist and ServerType
 * SIM. ResponseFactory yields a GameQuestArenaSeihaClearTeamResponse.
 */
using UnityEngine;

public class GameQuestArenaSeihaClearTeamRequest : ServerWebRequestFunctions
{
    // パラメーター
    public int qid;


    //---------------------------
	// インスタンス取得
	//---------------------------
    private GameQuestArenaSeihaClearTeamRequest( int qid )
    {
        ReqFactoryDelegate = new ServerWebRequestFunctions.ServerWebRequestFactoryDelegate(RequestFactory);
        RespFactoryDelegate = ResponseFactory;

        // qid stays public and is read only when the form is built, so a later assignment still
        // changes the value that goes into the form.
        this.qid = qid;
    }

    public static GameQuestArenaSeihaClearTeamRequest Create( int qid )
    {
        return new GameQuestArenaSeihaClearTeamRequest( qid );
    }


	public ServerWebRequest RequestFactory_Common(ServerResponseDelegate rspDelegate, ServerResponseDelegate rspErrDelegate, ServerWebAccessManager.ErrorMessageHandler errmsgHandler, ServerWebAccessManager.ErrorMessageHandler errmsgHandlerFatal, ServerWebRequestFunctions funcs, string stBaseURL)
	{
		// Request URLを作る
		string stURL = stBaseURL + "game/QuestArenaSeihaClearTeam.do";
		// The path is appended directly, so the base URL must end in '/'.
		WWWForm wForm = new WWWForm();

        // パラメーター
        wForm.AddField( "qid", qid.ToString() );

        ServerWebRequest req = new ServerWebRequest(stURL, wForm, rspDelegate, rspErrDelegate, errmsgHandler, errmsgHandlerFatal, "GameQuestArenaSeihaClearTeam", funcs);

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
		return new GameQuestArenaSeihaClearTeamResponse();
	}

}
