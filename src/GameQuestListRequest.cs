/*
 * Builds the request for game/QuestList.do from tab and t_id. Create invokes the private
 * constructor, which stores them and wires the inherited request and response factory delegates.
 * RequestFactory hands NetworkContext.baseURL to RequestFactory_Common, which adds tab and t_id as
 * decimal text and sets sessionExist and ServerType SIM. ResponseFactory produces a
 * GameQuestListResponse.
 */
using UnityEngine;

public class GameQuestListRequest : ServerWebRequestFunctions
{
    // パラメーター
    public int tab;
    public int t_id;


    //---------------------------
	// インスタンス取得
	//---------------------------
    private GameQuestListRequest( int tab, int t_id )
    {
        ReqFactoryDelegate = new ServerWebRequestFunctions.ServerWebRequestFactoryDelegate(RequestFactory);
        RespFactoryDelegate = ResponseFactory;

        this.tab = tab;
        this.t_id = t_id;
    }

    public static GameQuestListRequest Create( int tab, int t_id )
    {
        return new GameQuestListRequest( tab, t_id );
    }


	public ServerWebRequest RequestFactory_Common(ServerResponseDelegate rspDelegate, ServerResponseDelegate rspErrDelegate, ServerWebAccessManager.ErrorMessageHandler errmsgHandler, ServerWebAccessManager.ErrorMessageHandler errmsgHandlerFatal, ServerWebRequestFunctions funcs, string stBaseURL)
	{
		// Request URLを作る
		string stURL = stBaseURL + "game/QuestList.do";
		// stBaseURL is prepended with no separator, so it needs a trailing '/'.
		WWWForm wForm = new WWWForm();

        // パラメーター
        wForm.AddField( "tab", tab.ToString() );
        // Both fields are always added, so a value of 0 goes in as "0" rather than being left out.
        wForm.AddField( "t_id", t_id.ToString() );

        ServerWebRequest req = new ServerWebRequest(stURL, wForm, rspDelegate, rspErrDelegate, errmsgHandler, errmsgHandlerFatal, "GameQuestList", funcs);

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
		return new GameQuestListResponse();
	}

}
