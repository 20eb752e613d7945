/*
 * Builds the request for game/QuestPlayBattleNone.do with one quest_id. Create reaches the private
 * constructor, which stores quest_id and binds the inherited factory delegates to RequestFactory
 * and ResponseFactory. RequestFactory supplies NetworkContext.baseURL to RequestFactory_Common,
 * which adds quest_id under that name and sets sessionExist to true and ServerType to SIM.
 */
using UnityEngine;

public class GameQuestPlayBattleNoneRequest : ServerWebRequestFunctions
{
    // パラメーター
    public int quest_id;


    //---------------------------
	// インスタンス取得
	//---------------------------
    private GameQuestPlayBattleNoneRequest( int quest_id )
    {
        ReqFactoryDelegate = new ServerWebRequestFunctions.ServerWebRequestFactoryDelegate(RequestFactory);
        RespFactoryDelegate = ResponseFactory;

        this.quest_id = quest_id;
    }

    public static GameQuestPlayBattleNoneRequest Create( int quest_id )
    {
        return new GameQuestPlayBattleNoneRequest( quest_id );
    }


	public ServerWebRequest RequestFactory_Common(ServerResponseDelegate rspDelegate, ServerResponseDelegate rspErrDelegate, ServerWebAccessManager.ErrorMessageHandler errmsgHandler, ServerWebAccessManager.ErrorMessageHandler errmsgHandlerFatal, ServerWebRequestFunctions funcs, string stBaseURL)
	{
		// Request URLを作る
		string stURL = stBaseURL + "game/QuestPlayBattleNone.do";
		// The form key is quest_id, not the qid used by the other quest requests here, so the two
		// keys are not interchangeable.
		WWWForm wForm = new WWWForm();

        // パラメーター
        wForm.AddField( "quest_id", quest_id.ToString() );

        ServerWebRequest req = new ServerWebRequest(stURL, wForm, rspDelegate, rspErrDelegate, errmsgHandler, errmsgHandlerFatal, "GameQuestPlayBattleNone", funcs);

		req.sessionExist = true;
		req.ServerType = SERVER_TYPE.SIM;

		return req;
	}

    public ServerWebRequest RequestFactory(ServerResponseDelegate rspDelegate, ServerResponseDelegate rspErrDelegate, ServerWebAccessManager.ErrorMessageHandler errmsgHandler, ServerWebAccessManager.ErrorMessageHandler errmsgHandlerFatal, ServerWebRequestFunctions funcs)
	{
		// RequestFactory_Common is public, so a caller can build the same request against a base
		// URL other than NetworkContext.baseURL.
		return RequestFactory_Common(rspDelegate, rspErrDelegate, errmsgHandler, errmsgHandlerFatal, funcs, NetworkContext.baseURL);
	}


	//---------------------------
	// レスポンスファクトリ
	//---------------------------
	public static ServerWebResponse ResponseFactory()
	{
		return new GameQuestPlayBattleNoneResponse();
	}

}
